/*
 * Runs a pop-up page that lists the employees of the organisation level held in
 * Session["currentSession"], filtered by code, name, category, type and religion, in a paged grid
 * with one checkbox per row and a select-all checkbox in the header. Selections on pages other
 * than the one shown are kept in Session["EmployeeIds"] as a comma-separated list of employee
 * codes. Leaving a page adds its checked codes to that list, and CheckEmployeeId_CheckBox removes
 * the codes of the newly shown page, re-ticking their boxes. butGo_Click starts each search by
 * clearing that state; btn_done1_Click writes the selection through InsertEmployeeDetails, then
 * reloads the top window and hides the modal. The fetched result set is cached in
 * ViewState["Employees"] so later postbacks reuse it instead of querying again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Reflection;
using System.Threading;       //--Added on 17/10/2016 for Adding Current culture
using System.Globalization;  //--Added on 17/10/2016 for Adding Current culture 
public partial class Transactions_PopUp_ShiftAllocation : System.Web.UI.Page
{
    #region --Objects--

    /// <summary>
    /// Holds the latest employee result set. shiftDataBind, InsertEmployeeDetails and
    /// GetEmployeeIdsInOtherPagesOfGrid all overwrite it, and btn_done1_Click hides it behind a
    /// local of the same name.
    /// </summary>
    DataSet ds = new DataSet();
    /// <summary>
    /// Data-access object for the shift allocation queries and inserts. Methods that declare a
    /// local Rpt_Common named obj still reach this field as this.obj.
    /// </summary>
    ShiftAllocationEvendata obj = new ShiftAllocationEvendata();
    EmployeeEventData objEmployee = new EmployeeEventData();
    /// <summary>
    /// rm and ci are set in Page_Load only when a language is in session; every handler that builds
    /// a localized alert depends on them.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
    private int LevelID;
    private int loginEmployeeId;
    /// <summary>
    /// Reset to true on every request. shiftDataBind clears it when there are no rows or no level,
    /// and butGo_Click then picks its message from it.
    /// </summary>
    private bool checkRecordExists;
    /// <summary>
    /// Set only when no organisation level is chosen. shiftDataBind has already alerted in that
    /// case, so butGo_Click adds nothing.
    /// </summary>
    private bool checkLevel;
    
    #endregion

    #region --Methods--

    protected void Page_Load(object sender, EventArgs e)
    {
        // The dropdowns are filled and the category/type filters reset to 0 only on the first GET.
        // Later postbacks keep what Session and ViewState hold.
        if (!IsPostBack)
        {
            btn_done1.Visible = false;
            this.BindingEmployeeCategoryandType();
            Session["EmpCategoryShift"] = 0;
            Session["EmpTypeShift"] = 0;
            this.BindingReligion();
        }
        
        // Reset before any event handler runs, so a value left by an earlier request never carries
        // over.
        checkRecordExists = true;
        loadcss();
        // With no active language the page cannot be localized. The script focuses the opener,
        // reloads it with ?fl=1 appended and closes this window; rm and ci are left unset for the
        // request.
        if (Session["Session_ActiveLanguage"] == null)
        {
            string StrScript = "<script language=\"javascript\">";
            StrScript += "opener.focus();";

            StrScript = StrScript + "opener.location.href = opener.location + '?fl=1';";
            StrScript += "self.close();";

            StrScript += "</script>";

            Response.Write(StrScript);
        }
        else
        {
            // Convert.ToInt32 reads the login employee id across the full int range.
            loginEmployeeId = Convert.ToInt32(Session["EmpAutoID"]);
            string culture = Convert.ToString(Session["Session_ActiveLanguage"]);
            // The session value is used as the resource base name, e.g. "Resources.Resource_AR",
            // which loadcss also tests for.
            rm = new ResourceManager(culture, Assembly.Load("App_GlobalResources"));

            ci = System.Threading.Thread.CurrentThread.CurrentCulture;
            aspnetForm.Attributes.CssStyle.Add("Direction", rm.GetString("Direction", ci));

            LoadStrings(ci);

            //to get Localized message
            string Isconfirm;
            Isconfirm = "<script language='javascript'>";
            // Passes seven localized alert texts to a client-side function. The last two are
            // looked up without ci, so they use the thread's UI culture rather than
            // CurrentCulture.
            Isconfirm += "SetAlertMessages_DeleteRestore('"

             + rm.GetString("Alert_ConfirmDelete", ci) + "','"
              + rm.GetString("Alert_SelectItemsToDelete", ci) + "','"
              + rm.GetString("Alert_ConfirmDeletePermanent", ci) + "','"
              + rm.GetString("Alert_Areyousuretorestore", ci) + "','"
              + rm.GetString("Alert_SelectItemsToRestore", ci) + "','"
              + rm.GetString("Alert_SelectItemToForwarded") + "','"
              + rm.GetString("Alert_SelectItemToApproved") + "');";

            Isconfirm += "</script>";
            // Startup scripts are registered by key, so only the first script under a given key is
            // emitted per request.
            this.Page.RegisterStartupScript("SetAlertMessages", Isconfirm);
        }


    }
    /// <summary>
    /// Binds the grid for the current level. A level of 0 (also the result when the session value
    /// is null) clears the grid, hides the panel and OK button, alerts, sets checkLevel and returns
    /// early. Otherwise getNodes turns the level and the user's level rights into the nodes string
    /// the query filters on.
    /// </summary>
    public void shiftDataBind()
    {
        LevelID =Convert.ToInt32(Session["currentSession"]);
        string EmpCode = "";
        EmpCode = Convert.ToString(txtEmpCodeID.Text).Replace("'", "''");

        Rpt_Common obj = new Rpt_Common();
        string nodes = "";

        if (LevelID != 0)
        {
            nodes = obj.getNodes(LevelID, Convert.ToString(Session["LevelRights"]));
            lblError.Text = "";
        }

        else
        {
            grv_Shift.DataBind();

            Div1.Visible = false;
            btn_done1.Visible = false;
            String strdisplay = "<script language='javascript'>";
            strdisplay = strdisplay + "alert('" + rm.GetString("Alert_Selectallorganizationlevels", ci) + "');";
            strdisplay += "</script>";
            this.Page.RegisterStartupScript("Display Message", strdisplay);
            checkLevel = true;
            checkRecordExists = false;

            return;
        }
       
        // The code filter comes from Session["PopShiftEmpId"], set by butGo_Click, not from the
        // textbox directly; null means no code filter.
        string PopEmpId=null;
        if (Session["PopShiftEmpId"] != null)
        {
            PopEmpId = Convert.ToString(Session["PopShiftEmpId"]);
        }

        // The category and type filters go through Convert.ToInt16, so their session values must
        // fit in a short; religion goes through Convert.ToInt32.
        ds = this.obj.SelectEmployeeForShiftAlloc(Convert.ToInt32(Session["EmpAutoId"]), nodes, Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(), PopEmpId, LevelID, txtEmployeeName.Text,(int)Convert.ToInt16(Session["EmpCategoryShift"]),(int)Convert.ToInt16(Session["EmpTypeShift"]), Convert.ToInt32(ddlReligion.SelectedValue));
       
        if (ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                grv_Shift.DataSource = ds.Tables[0];
                grv_Shift.DataBind();
                
                // TotalEmployees is the row count across all pages, not just the visible page;
                // grv_Check_CheckedChanged compares checked counts against it.
                Session["TotalEmployees"] = ds.Tables[0].Rows.Count;
                // Caches the full result so InsertEmployeeDetails and
                // GetEmployeeIdsInOtherPagesOfGrid can read every row without re-querying.
                this.ViewState["Employees"] = ds;
                Div1.Visible = true;
                btn_done1.Visible = true;
            }
            else
            {
                btn_done1.Visible = false;
                checkRecordExists = false;
            }
        }
        else
        {
            checkRecordExists = false;
        }
        // Restores the header checkbox. SelectAllStatus holds either a bool (from paging) or the
        // string "False" (from butGo_Click); going through ToString lets Convert.ToBoolean read
        // both.
        if (checkRecordExists)
        {
            CheckBox chk = new CheckBox();
            chk = (CheckBox)grv_Shift.HeaderRow.Cells[0].FindControl("checkall");
            chk.Checked = Convert.ToBoolean(Session["SelectAllStatus"].ToString());
            
        }
        

       
       
    }
    /// <summary>
    /// Re-ticks rows on the current page whose code is in Session["EmployeeIds"] and removes each
    /// match from that list. The session list then holds only codes on other pages, and the current
    /// page's codes live in the checkboxes until the next page change collects them again. Example:
    /// list "A1,B2,C3" with B2 on the page: ",B2," is found at 2, and Remove(2,3) leaves "A1,C3".
    /// </summary>
    public void CheckEmployeeId_CheckBox()
    {
        string cat = "";
        
            cat = (string)Session["EmployeeIds"];
        

        int Len = cat.Length;
        char[] ch = new char[] { ',' };
        string[] arr = cat.Split(ch);
        CheckBox chk = new CheckBox();

        foreach (GridViewRow gvdr in grv_Shift.Rows)
        {
            string check1 = ((Label)gvdr.FindControl("lbl_EmpId")).Text.ToString();

            foreach (string id in arr)
            {
                if (id == check1)
                {
                    chk = (CheckBox)gvdr.Cells[0].FindControl("deletethis");
                    chk.Checked = true;

                    int lenght = check1.Length;

                    // A list no longer than the code can only be that single code, so Replace
                    // empties it. Example: list "C3", row C3: Len 2 is not greater than 2, giving
                    // "".
                    if (Len > lenght)
                    {
                        // Three positions are tried in turn. In the middle, ",B2," is removed from
                        // its leading comma. At the start, "A1," with "A1,B2" gives "B2". At the
                        // end, ",C3" in "B2,C3" is found at 2, and 2+3 equals Len 5, so Substring
                        // keeps "B2".
                        int start = cat.IndexOf("," + id + ",");

                        if (start != -1)
                        {
                            cat = cat.Remove(start, lenght + 1);
                        }
                        else if (cat.IndexOf(id + ",") != -1 && cat.IndexOf(id + ",") == 0)
                        {
                            cat = cat.Remove(0, lenght + 1);
                        }
                        else if (cat.IndexOf("," + id) != -1 && cat.IndexOf("," + id) + (lenght + 1) == Len)
                        {
                            cat = cat.Substring(0, Len - (lenght + 1));
                        }
                    }
                    else
                        cat = cat.Replace(check1, "");
                    // Len must follow cat after each removal, or the later length test and
                    // end-position check would use the old size.
                    Len = cat.Length;
                    Session["EmployeeIds"] = cat;
                    break;

                }

            }
        }
    }
    /// <summary>
    /// Order matters: the checks on the page being left are read before rebinding replaces the
    /// rows. They are then appended to the session list, the page index moves, the grid rebinds and
    /// CheckEmployeeId_CheckBox restores ticks for the new page.
    /// </summary>
    protected void grv_Shift_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        grv_Shift.EnableViewState = true;
      

        string Employees = "";
        CheckBox chk1 = new CheckBox();

        foreach (GridViewRow gvdr in grv_Shift.Rows)
        {
            chk1 = (CheckBox)gvdr.Cells[0].FindControl("deletethis");
            if (chk1.Checked)
            {
                if (Employees == "")
                {
                    Employees = ((Label)gvdr.FindControl("lbl_EmpId")).Text.ToString();
                }
                else
                {
                    Employees = Employees + "," + ((Label)gvdr.FindControl("lbl_EmpId")).Text.ToString();
                }

            }
        }
        // Avoids a leading comma when the list is empty. Example: session "A1" plus checked B2 and
        // C3 gives "A1,B2,C3".
        if (Session["EmployeeIds"].ToString() == "")
        {
            Session["EmployeeIds"] = Employees;
        }
        else
        {
            if (Employees != "")
            {
                Session["EmployeeIds"] = Session["EmployeeIds"] + "," + Employees;
            }
        }

        CheckBox Cb = new CheckBox();
        Cb = (CheckBox)grv_Shift.HeaderRow.Cells[0].FindControl("checkall");
        // Keeps the header state so shiftDataBind can restore it after the rebind.
        Session["SelectAllStatus"] = Cb.Checked;

        grv_Shift.PageIndex = e.NewPageIndex;
       
        shiftDataBind();

        CheckEmployeeId_CheckBox();
    }
    /// <summary>
    /// Looks up the parent levels of the current level and treats the first row's LevelID as the
    /// company. If the data is marked single-entry, or the company differs from
    /// Session["previousCompanyId"], DeleteEmpShiftDetails is called with the login employee id
    /// before InsertEmployeeDetails. Otherwise the inserts are added without a delete.
    /// </summary>
    protected void btn_done1_Click(object sender, EventArgs e)
    {
        if ((Session["currentSession"] != null) && (Session["currentSession"] != string.Empty))
        {
            org_levelsEventData OBJ = new org_levelsEventData();
            OBJ.GetOrgParentLevels_FromID(Convert.ToInt32(Session["currentSession"]));
            DataSet ds = new DataSet();
            ds = OBJ.GetOrgParentLevels();
            if (ds != null)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    int CompanyID = Convert.ToInt32(ds.Tables[0].Rows[0]["LevelID"].ToString());

                    if (Session["DataAddedby"] == "IsSingle")
                    {
                        int EmployeeID = int.Parse(Session["EmpAutoID"].ToString());
                        obj.DeleteEmpShiftDetails(EmployeeID);
                        // Switches the mode so a later click under the same company adds to the
                        // inserts instead of deleting first.
                        Session["DataAddedby"] = "IsMultiple";

                    }
                    if (Convert.ToInt32(Session["previousCompanyId"]) == CompanyID)
                    {
                        InsertEmployeeDetails();
                        Session["CheckRecordsAddInPopUP"] = "TEst";
                        Session["ISSingleorMultiple"] = "IsMultiple";


                    }
                    else
                    {
                        int EmployeeID = int.Parse(Session["EmpAutoID"].ToString());
                        obj.DeleteEmpShiftDetails(EmployeeID);
                        InsertEmployeeDetails();
                        Session["CheckRecordsAddInPopUP"] = "TEst";
                        Session["ISSingleorMultiple"] = "IsMultiple";


                    }

               }
            }
        }
        // Runs whether or not anything was inserted, so the parent page is refreshed and the modal
        // is hidden on every click that gets this far.
        DataSet dsEmpDet = new DataSet();
        dsEmpDet = obj.SelectEmployeeDetails(loginEmployeeId);
        Session["EmpDetails"] = dsEmpDet;
        string StrScript = "<script language=\"javascript\">";
        StrScript = StrScript + "window.top.location.href = window.top.location.href + '?fl=1';";
        StrScript += "parent.$('#myModal').modal('hide');";
        StrScript += "</script>";
        Response.Write(StrScript);


    }
    /// <summary>
    /// Writes the selected employees through InsertEmpDetails, with single quotes in names doubled.
    /// Rows come from the ViewState cache, or from a fresh query with the same filters as
    /// shiftDataBind. Matching is by Employee_Code_Id, the same value shown in lbl_EmpId.
    /// </summary>
    protected void InsertEmployeeDetails()
    {
        int Empid = 0;
        int DSCount=0;
        string Empcode=string.Empty;
        string EmpName = string.Empty;
        String Employees = Convert.ToString(Session["EmployeeIds"]);
        char[] ch = new char[] { ',' };
        string[] arr = Employees.Split(ch);

        LevelID = Convert.ToInt32(Session["currentSession"]);

        Rpt_Common obj = new Rpt_Common();
        string nodes = "";

        if (LevelID != 0)
            nodes = obj.getNodes(LevelID, Convert.ToString(Session["LevelRights"]));
        
        string EmpCode = "";
        EmpCode = Convert.ToString(txtEmpCodeID.Text).Replace("'", "''");

       
        string PopEmpId=null;
        if (Session["PopShiftEmpId"] != null)
        {
            PopEmpId =Convert.ToString(Session["PopShiftEmpId"]);
        }

        if (this.ViewState["Employees"] != null)
        {
            ds =(DataSet) this.ViewState["Employees"];
        }
        else
        {
            ds = this.obj.SelectEmployeeForShiftAlloc(Convert.ToInt32(Session["EmpAutoId"]), nodes, Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(), PopEmpId, LevelID, txtEmployeeName.Text, (int)Convert.ToInt16(Session["EmpCategoryShift"]), (int)Convert.ToInt16(Session["EmpTypeShift"]),Convert.ToInt32(ddlReligion.SelectedValue));
        }
        // DSCount is the full row count. Each checked row and each session code triggers a scan of
        // all rows to find its match.
        DSCount = ds.Tables[0].Rows.Count;
        {
            CheckBox chk = new CheckBox();
            CheckBox chk3 = new CheckBox();
            chk3 = (CheckBox)grv_Shift.HeaderRow.Cells[0].FindControl("checkall");
            // A ticked header inserts every row in the result set, including rows on pages never
            // shown, and ignores individual checkboxes and the session list.
            if (chk3.Checked)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    Empid = Convert.ToInt32(dr["Employee_Id"].ToString());
                    Empcode = dr["Employee_Code_Id"].ToString();
                    EmpName = dr["Employee Name"].ToString();
                    
                    this.obj.InsertEmpDetails(Empid, Empcode, EmpName.Replace("'","''"), loginEmployeeId);

                }
            }
            else
            {

                // Without select-all, the checked rows on the visible page are inserted first,
                // then the codes from other pages held in the session list.
                // CheckEmployeeId_CheckBox strips visible codes from that list, so in the paging
                // flow the two loops cover different employees.
                foreach (GridViewRow gvdr in grv_Shift.Rows)
                {
                    chk = (CheckBox)gvdr.Cells[0].FindControl("deletethis");
                    if (chk.Checked)
                    {
                        string gridValue = ((Label)gvdr.FindControl("lbl_EmpId")).Text.ToString();

                        for (int i = 0; i < DSCount; i++)
                        {

                            if (ds.Tables[0].Rows[i]["Employee_Code_Id"].ToString() == gridValue)
                            {

                                Empid = Convert.ToInt32(ds.Tables[0].Rows[i]["Employee_Id"].ToString());
                                Empcode = ds.Tables[0].Rows[i]["Employee_Code_Id"].ToString();
                                EmpName = ds.Tables[0].Rows[i]["Employee Name"].ToString();
                                
                                this.obj.InsertEmpDetails(Empid, Empcode, EmpName.Replace("'","''"), loginEmployeeId);
                            }



                        }
                    }
                }
                foreach (string str in arr)
                {
                    for (int i = 0; i < DSCount; i++)
                    {
                        if (ds.Tables[0].Rows[i]["Employee_Code_Id"].ToString() == str)
                        {
                            Empid = Convert.ToInt32(ds.Tables[0].Rows[i]["Employee_Id"].ToString());
                            Empcode = ds.Tables[0].Rows[i]["Employee_Code_Id"].ToString();
                            EmpName = ds.Tables[0].Rows[i]["Employee Name"].ToString();
                            
                            this.obj.InsertEmpDetails(Empid, Empcode, EmpName.Replace("'","''"), loginEmployeeId);
                        }
                    }


                }
            }

        }





    }
    /// <summary>
    /// Starts a new search by clearing selection state, promoting parentLevelId to the current
    /// level and storing the trimmed code filter. After binding, one of three paths runs: no level
    /// (the alert is already registered), rows found (show OK and scroll down), or no rows (alert
    /// and hide the panel).
    /// </summary>
    protected void butGo_Click(object sender, EventArgs e)
    {
        Session["SelectAllStatus"] = "False";
        Session["EmployeeIds"] = "";

        // parentLevelId is consumed here. If it was not set, currentSession becomes null,
        // shiftDataBind reads level 0 and shows the select-level alert.
        Session["currentSession"] = Session["parentLevelId"];
        Session["parentLevelId"] = null;
        if (txtEmpCodeID.Text.Trim() != string.Empty)
        {
            Session["PopShiftEmpId"] = txtEmpCodeID.Text.Trim();
        }
        else
        {
            Session["PopShiftEmpId"] = null;
        }

     

        shiftDataBind();
        if (checkLevel)
        {

        }
        else if (checkRecordExists)
        {
            btn_done1.Visible = true;

            string strScript = "<script language='javascript'>";
            strScript += "$('html, body').animate({scrollTop: 800}, 'slow');";
            strScript += "</script>";

            // Both branches use the same key, but only one runs per request, so there is no clash.
            this.Page.RegisterStartupScript("Display Message ShiftAllocationAdd", strScript);
        }
        else
        {
            btn_done1.Visible = false;
            String strdisplay = "<script language='javascript'>";
            strdisplay = strdisplay + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";
            strdisplay += "</script>";
            this.Page.RegisterStartupScript("Display Message ShiftAllocationAdd", strdisplay);
            Div1.Visible = false;
        }
    }
    /// <summary>
    /// Grid column 1 holds the employee code and column 2 the name, so reordering the grid columns
    /// would mislabel them. Item 0 of each filter dropdown must exist when this runs, since it is
    /// relabelled as the localized Select prompt.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        butGo.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Go", ci);
        btn_done1.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Ok", ci);
        grv_Shift.Columns[1].HeaderText = rm.GetString("email_EmployeeId", ci);
        grv_Shift.Columns[2].HeaderText = rm.GetString("email_EmployeeName", ci);

        lblEmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblEmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lblEmpCategory.Text = rm.GetString("Master_Category", ci);
        lblEmpType.Text = rm.GetString("Master_Type", ci);

        // The &nbsp; prefixes above only pad the button captions.
        ddlEmpCatagory.Items[0].Text = rm.GetString("Select", ci); ;
        ddlEmpType.Items[0].Text = rm.GetString("Select", ci); 
        lblFilter.Text = rm.GetString("lblFilter", ci);
        lblReligion.Text = rm.GetString("EmployeeMaster_Religion", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
    }

    /// <summary>
    /// Fills the category and type dropdowns from two separate queries. Each binds only when rows
    /// come back, and each item gets a title attribute equal to its text for hover display.
    /// </summary>
    private void BindingEmployeeCategoryandType()
    { 
        {
            DataSet ds = new DataSet();
            ds = objEmployee.SelectCategoryDetailsEmployee("");
            if (ds != null)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddlEmpCatagory.DataSource = ds;
                    ddlEmpCatagory.DataTextField = "CategoryName";
                    ddlEmpCatagory.DataValueField = "CategoryId";                   
                    ddlEmpCatagory.DataBind();
                }
                ds.Dispose();
                foreach (ListItem item in ddlEmpCatagory.Items)
                {
                    item.Attributes.Add("title", item.Text);
                }
            }
        }

        {
            DataSet ds = new DataSet();
            ds = objEmployee.SelectTypeDetailsEmployee("");
            if (ds != null)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddlEmpType.DataSource = ds;
                    ddlEmpType.DataTextField = "TypeName";
                    ddlEmpType.DataValueField = "TypeId";
                    
                    ddlEmpType.DataBind();
                }   
                ds.Dispose();

                foreach (ListItem item in ddlEmpType.Items)
                {
                    item.Attributes.Add("title", item.Text);
                }
            }
        }
    }

    /// <summary>
    /// Ticking the header appends the codes of every employee not on the visible page to the
    /// session list; unticking clears the list entirely. Example: 25 employees, page size 10, on
    /// page 1: 15 codes are appended. Every visible row checkbox then follows the header.
    /// </summary>
    protected void grv_CheckAll_CheckedChanged(object sender, EventArgs e)
    {
        CheckBox chk = new CheckBox();
        chk = (CheckBox)grv_Shift.HeaderRow.Cells[0].FindControl("checkall");
        string EmployeeIdsInOtherPage= string.Empty;
        if (chk.Checked)
        {
            EmployeeIdsInOtherPage = GetEmployeeIdsInOtherPagesOfGrid();
            
                if (Session["EmployeeIds"].ToString() == "")
                {
                    Session["EmployeeIds"] = EmployeeIdsInOtherPage;
                }
                else
                {
                    if (EmployeeIdsInOtherPage != "")
                    {
                        Session["EmployeeIds"] = Session["EmployeeIds"] + "," + EmployeeIdsInOtherPage;
                    }
                }
            
        }
        else
        {
        Session["EmployeeIds"] = string.Empty;
        }
        
        
        foreach (GridViewRow grdr in grv_Shift.Rows)
        {
            chk = (CheckBox)grdr.Cells[0].FindControl("deletethis");
            chk.Checked = ((CheckBox)sender).Checked;
           
        }
    }
    /// <summary>
    /// Keeps the header consistent with the row boxes. Unticking any row unticks the header.
    /// Ticking one sets the header only when every employee on every page is selected: either the
    /// whole result fits on this page, or this page is fully ticked and the session list equals the
    /// set of codes on other pages.
    /// </summary>
    protected void grv_Check_CheckedChanged(object sender, EventArgs e)
    {
        String EmployeeIdsInOtherPage = string.Empty;
        int checkedCount=0;
        int pgSZ = this.grv_Shift.PageSize;
        int pgCnt = this.grv_Shift.PageCount;
        bool checkFlag = false;
        
        
        CheckBox chk = new CheckBox();
        CheckBox ChekHeader = new CheckBox();
        ChekHeader = (CheckBox)grv_Shift.HeaderRow.Cells[0].FindControl("checkall");
        if (((CheckBox)sender).Checked == false)
        {
            ChekHeader.Checked = false;
        }
        else
        {
            foreach (GridViewRow grdr in grv_Shift.Rows)
            {
                chk = (CheckBox)grdr.Cells[0].FindControl("deletethis");
                if (chk.Checked)
                {
                    checkedCount = checkedCount + 1;

                }
            }
            if (Convert.ToInt32(Session["TotalEmployees"].ToString()) == checkedCount)
            {
                ChekHeader.Checked = true;
            }
            else if (checkedCount > 0 && Convert.ToInt32(Session["TotalEmployees"].ToString()) > checkedCount && Convert.ToInt32(Session["TotalEmployees"].ToString()) > pgSZ)
            {
                if (checkedCount == pgSZ)
                {
                    if (Session["EmployeeIds"] != null || Session["EmployeeIds"].ToString() != string.Empty)
                    {
                        EmployeeIdsInOtherPage = GetEmployeeIdsInOtherPagesOfGrid();
                        char[] ch = new char[] { ',' };
                        string[] arr = Session["EmployeeIds"].ToString().Split(ch);
                        string[] arr1 = EmployeeIdsInOtherPage.Split(ch);
                        // Sorting both lists lets the element-by-element comparison ignore the
                        // order in which codes were collected.
                        Array.Sort(arr);
                        Array.Sort(arr1);
                        if (arr.Length == arr1.Length)
                        {
                            checkFlag = true;
                            for (int i = 0; i < arr1.Length; i++)
                            {
                                if (arr[i] != arr1[i])
                                {
                                    checkFlag = false; break;
                                }

                            }
                        }
                        if (checkFlag)
                        {
                            ChekHeader.Checked = true;
                        }
                    }
                }
                else if (grv_Shift.PageIndex == pgCnt - 1)
                {
                    // Rows on the last page are the total minus the full pages. Example: 25
                    // employees, page size 10, 3 pages gives 25 - 10*2 = 5.
                    int wholeSz = Convert.ToInt32(Session["TotalEmployees"].ToString()) - (pgSZ * (pgCnt - 1));
                    if (checkedCount == wholeSz)
                    {
                        if (Session["EmployeeIds"] != null || Session["EmployeeIds"].ToString() != string.Empty)
                        {
                            EmployeeIdsInOtherPage = GetEmployeeIdsInOtherPagesOfGrid();
                            char[] ch = new char[] { ',' };
                            string[] arr = Session["EmployeeIds"].ToString().Split(ch);
                            string[] arr1 = EmployeeIdsInOtherPage.Split(ch);
                            Array.Sort(arr);
                            Array.Sort(arr1);
                            if (arr.Length == arr1.Length)
                            {
                                checkFlag = true;
                                for (int i = 0; i < arr1.Length; i++)
                                {
                                    if (arr[i] != arr1[i])
                                    {
                                        checkFlag = false; break;
                                    }

                                }
                            }
                            if (checkFlag)
                            {
                                ChekHeader.Checked = true;
                            }
                        }
                        
                    }
                }
            }
            
        }
        
    }
    /// <summary>
    /// Returns the comma-joined codes of every result row not shown on the current grid page, or an
    /// empty string when all rows are visible. The result set comes from the ViewState cache, or is
    /// re-queried with the shiftDataBind filters. Each row is checked against every grid row.
    /// </summary>
    protected string GetEmployeeIdsInOtherPagesOfGrid()
    {

        LevelID = Convert.ToInt32(Session["currentSession"]);

        Rpt_Common obj = new Rpt_Common();
        string nodes = "";

        if (LevelID != 0)
            nodes = obj.getNodes(LevelID, Convert.ToString(Session["LevelRights"]));
        
        string EmpCode = "";
        EmpCode = Convert.ToString(txtEmpCodeID.Text).Replace("'", "''");

       
        string PopEmpId=null;
        if (Session["PopShiftEmpId"] != null)
        {
            PopEmpId = Session["PopShiftEmpId"].ToString();
        }

        if (this.ViewState["Employees"] != null)
        {
            ds = (DataSet)this.ViewState["Employees"];
        }
        else
        {
            ds = this.obj.SelectEmployeeForShiftAlloc(Convert.ToInt32(Session["EmpAutoId"]), nodes, Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(), PopEmpId, LevelID, txtEmployeeName.Text, (int)Convert.ToInt16(Session["EmpCategoryShift"]), (int)Convert.ToInt16(Session["EmpTypeShift"]), Convert.ToInt32(ddlReligion.SelectedValue));
        }
        string check=string.Empty;
        string EmployeeIdsInOtherPage=string.Empty;
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            bool isOnCurrentPage = false;
            foreach (GridViewRow gvdr in grv_Shift.Rows)
            {
                check = ((Label)gvdr.FindControl("lbl_EmpId")).Text.ToString();
                if (check == dr["Employee_Code_Id"].ToString())
                {
                    isOnCurrentPage = true;
                    break;
                }
            }
            if (isOnCurrentPage)
            {
                continue;
            }


            if (EmployeeIdsInOtherPage == "")
            {
                EmployeeIdsInOtherPage = dr["Employee_Code_Id"].ToString();
            }
            else
            {
                EmployeeIdsInOtherPage = EmployeeIdsInOtherPage + "," + dr["Employee_Code_Id"].ToString();
            }
        }


        return EmployeeIdsInOtherPage;
    }
    protected void grv_Shift_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        
    }

    /// <summary>
    /// Stores the selected value as a string. The next search reads it with Convert.ToInt16, which
    /// throws for a value outside the short range.
    /// </summary>
    protected void ddlEmpCatagory_SelectedIndexChanged(object sender, EventArgs e)
    {
        Session["EmpCategoryShift"] = ddlEmpCatagory.SelectedValue;
    }
    protected void ddlEmpType_SelectedIndexChanged(object sender, EventArgs e)
    {
        Session["EmpTypeShift"] = ddlEmpType.SelectedValue;
    }
    /// <summary>
    /// Fills the religion dropdown when rows come back. Its selected value feeds every employee
    /// query through Convert.ToInt32.
    /// </summary>
    private void BindingReligion()
    {
        
            DataSet ds = new DataSet();
            ds = objEmployee.SelectReligion();
            if (ds != null)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddlReligion.DataSource = ds;
                    ddlReligion.DataTextField = "Name";
                    ddlReligion.DataValueField = "Id";
                    ddlReligion.DataBind();
                }
                ds.Dispose();
            }
                
            foreach (ListItem item in ddlReligion.Items)
            {
                item.Attributes.Add("title", item.Text);
            }
        
    }
    /// <summary>
    /// Runs on every request, before the language check in Page_Load. It sets the html dir
    /// attribute from the resource Direction string and switches each stylesheet link between RTL
    /// and LTR files. Only the Arabic resource name selects the RTL set, and fonts.css is the same
    /// file in both.
    /// </summary>
    private void loadcss()
    {
        string culture = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(culture, Assembly.Load("App_GlobalResources"));
        CultureInfo Ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        htmlShiftAllocation.Attributes.Add("dir", rm.GetString("Direction", Ci));
   
        if (culture == "Resources.Resource_AR")
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";
            stylecustom.Href = "../dist/css/custom-rtl.css";
            stylefonts.Href = "../dist/css/fonts.css";
            styleselect2.Href = "../plugins/select2/select2.min-rtl.css";
            styleAutocomp.Href = "../bootstrap/css/autoCompleteNew-rtl.css";
        
        }
        
        else
        {   
            stylebootstrap.Href = "../bootstrap/css/bootstrap.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min.css";
            stylecustom.Href = "../dist/css/custom.css";
            styleselect2.Href = "../plugins/select2/select2.min.css";
            stylefonts.Href = "../dist/css/fonts.css";
            styleAutocomp.Href = "../bootstrap/css/autoCompleteNew.css";
           
        }

    }




    #endregion
}
