/*
 * Runs a popup page where a user searches employees under an organization level, ticks them across
 * grid pages, collects their email addresses into a semicolon-separated box, validates it and
 * pushes it into the TO or CC box of the parent page. Page_Load sets resources, culture,
 * stylesheets and captions, and btn_Go_Click fills the grid through EmployeeDataBind. The
 * check-box and paging handlers keep the codes of employees ticked on other pages in
 * Session["EmployeeIds"], while ticks on the shown page live in the check boxes themselves.
 * btnAddCC_Click combines both with the cached Session["dsEmployees"] into addresses, and
 * btn_Ok_Click validates them and writes a script that fills the parent field and hides the modal.
 * The query-string value MailType chooses between CC and TO.
 */
using System.Data;
using System.Resources;
using System;
using System.Web.UI.WebControls;
public partial class Reports_GetEmailIds : System.Web.UI.Page
{
   
    /// <summary>
    /// Shared helper whose getNodes turns a level ID and the session's LevelRights into the node
    /// list that filters the employee query in EmployeeDataBind.
    /// </summary>
    Rpt_Common rptcommon = new Rpt_Common();
    /// <summary>
    /// Data access used to bind the grid and, in GetEmployeeIdsInOtherPagesOfGrid, to re-run the
    /// same query so that rows not on the shown page can be listed.
    /// </summary>
    EmployeeEventData objEmployeeEventData = new EmployeeEventData();
    /// <summary>
    /// Organization level read from Session["currentSession"]; zero means no level was chosen,
    /// which EmployeeDataBind reports as an error instead of querying.
    /// </summary>
    int gintLevelID = 0;
    /// <summary>
    /// rm and ci are set in Page_Load only when the session has an active language; every handler
    /// that calls rm.GetString relies on that path having run in the same request.
    /// </summary>
    private ResourceManager rm;
    private System.Globalization.CultureInfo ci;
    /// <summary>
    /// Each request gets a new page object, so this starts false, is set true in Page_Load and is
    /// cleared by EmployeeDataBind when the query returns no table or no rows; btn_Go_Click reads
    /// it afterwards.
    /// </summary>
    private bool gblnCheckRecordExists;
    /// <summary>
    /// Set only when EmployeeDataBind finds no level selected, telling btn_Go_Click to stop without
    /// touching the grid or button again.
    /// </summary>
    private bool gblnCheckLevel;
    #region "PageLoad"
    protected void Page_Load(object sender, EventArgs e)
    {

        #region "Checksession"

        // Pins the session locale to LCID 1033 on every request, independent of the resource
        // culture chosen below.
        Session.LCID = 1033;
         // Without an active language the session is treated as expired: the script alerts and
         // hides the parent modal, and no resources, styles or captions are set up for this
         // request.
         if (Session["Session_ActiveLanguage"] == null)
        {
           string strScript1 = "<script language='javascript' type='text/javascript'>";
             strScript1 +=  "alert('Session Expired...');parent.$('#myModal').modal('hide');";
             strScript1 += " </script>";
             this.RegisterStartupScript("closeScript1", strScript1);
        }
        else
        {
            // for Controlling Text-Align Specific to Selected Culture(Language).
            string pstrCultureName = Session["Session_ActiveLanguage"].ToString();
            // The session value is used as the resource base name (loadcss compares it to
            // "Resources.Resource_AR") and is loaded from the App_GlobalResources assembly.
            rm = new ResourceManager(pstrCultureName, System.Reflection.Assembly.Load("App_GlobalResources"));
            aspnetForm.Attributes.CssStyle.Add("Direction", rm.GetString("Direction", ci));
            // Thread culture used for every later rm.GetString call, including LoadStrings and the
            // alert texts in the button handlers.
            ci = System.Threading.Thread.CurrentThread.CurrentCulture;


            LoadStrings(ci);
            loadcss();
        #endregion

            if (!IsPostBack)
            {
                // MailType must be present on the first request, since ToString on a missing value
                // throws; JavaScriptStringEncode escapes it so quotes cannot end the JavaScript
                // string passed to GetEmailList.
                string value = Request.QueryString["MailType"].ToString();
                string setScript;
                setScript = "<script language='javascript' type='text/javascript'>";
                 setScript = setScript + "GetEmailList('" + System.Web.HttpUtility.JavaScriptStringEncode(value.ToString()) + "');";
                 setScript += " </script>";
                 this.RegisterStartupScript("setScript", setScript);            
                 // Only the exact value "CC" gives the CC caption; any other value is treated as
                 // TO, the same rule btn_Ok_Click uses to pick the parent field.
                 if (Request.QueryString["MailType"] == "CC")
                 {
                     btnAddCC.Text = "Add CC";
                 }
                 else {

                     btnAddCC.Text = "Add TO";
                 }
            }
            // Restored to true on each request so that only the current EmployeeDataBind call can
            // report an empty result.
            gblnCheckRecordExists = true;
            // Back closes the popup in the browser; returning false stops the button from posting
            // back.
            btn_Back.Attributes.Add("onclick", "window.close();return false;");
        }

    }

    #region "Loadcss"

    /// <summary>
    /// Picks mirrored right-to-left stylesheets when the active resource is the Arabic one and the
    /// left-to-right files otherwise, and sets the page's dir attribute from the Direction
    /// resource.
    /// </summary>
    private void loadcss()
    {
        string Culture = System.Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(Culture, System.Reflection.Assembly.Load("App_GlobalResources"));
        System.Globalization.CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        Report_htmlGetEmail.Attributes.Add("dir", rm.GetString("Direction", ci));
        // Exact, case-sensitive match on the resource base name; any other culture falls through
        // to the left-to-right files.
        if (Culture == "Resources.Resource_AR")
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";
            stylecustom.Href = "../dist/css/custom-rtl.css";
            stylefonts.Href = "../dist/css/fonts.css";
            styleselect2.Href = "../plugins/select2/select2.min-rtl.css";
            styleGrid.Href = "../bootstrap/css/GridView-rtl.css";
            styleAutocomp.Href = "../bootstrap/css/autoCompleteNew-rtl.css";
        }
        else
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min.css";
            stylecustom.Href = "../dist/css/custom.css";
            styleGrid.Href = "../bootstrap/css/GridView.css";
            stylefonts.Href = "../dist/css/fonts.css";
            styleselect2.Href = "../plugins/select2/select2.min-rtl.css";
            styleAutocomp.Href = "../bootstrap/css/autoCompleteNew.css";
        }
    }
    #endregion

    #endregion

    #region "Save"

    /// <summary>
    /// Merges the addresses of selected employees into txtAddCC, keeping what is already there.
    /// With the header box ticked it takes every row of the cached Session["dsEmployees"];
    /// otherwise it takes ticked rows on the shown page plus the codes saved in
    /// Session["EmployeeIds"] from other pages. Rows with an empty EmailId are skipped in both
    /// cases.
    /// </summary>
    protected void btnAddCC_Click(object sender, EventArgs e)
    {
        // Nothing happens while the grid is hidden, as it is after a search without a level or
        // without results.
        if (grv_Employee.Visible)
        {
            Rpt_Common objCommon = new Rpt_Common();
            CheckBox chkEmployee = new CheckBox();
            CheckBox chkselectAll = new CheckBox();

            DataSet ds = new DataSet();
            int intEmpID = 0;
            string strEmpCodeID = string.Empty;
            string strEmpName = string.Empty;
            string strEmailId = string.Empty;
            string strNodes = string.Empty;
            string allEmailIds = string.Empty;
            // Starts from the current box text, so repeated clicks only append addresses not yet
            // present.
            allEmailIds = txtAddCC.Text;
            // Comma-separated codes of employees ticked on pages other than the shown one;
            // btn_Go_Click sets it to an empty string, so it exists once a search has run.
            string AllEmpIds = Session["EmployeeIds"].ToString();
            string[] empIds = AllEmpIds.Split(',');

            gintLevelID = System.Convert.ToInt32(Session["currentSession"]);
            if (gintLevelID != 0)
                strNodes = objCommon.getNodes(gintLevelID, System.Convert.ToString(Session["LevelRights"]));
            if (Session["dsEmployees"] != null)
            {
                // The data set stored by the last successful EmployeeDataBind; addresses are
                // looked up here by Employee_Code_Id instead of re-querying.
                ds = ((DataSet)Session["dsEmployees"]);
            }
            int dsSelectedEmployees = ds.Tables[0].Rows.Count;

            // When ticked, the header box stands for the whole result set across all pages, not
            // just the shown rows.
            chkselectAll = (CheckBox)grv_Employee.HeaderRow.Cells[0].FindControl("checkall");
            if (chkselectAll.Checked == true)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    intEmpID = System.Convert.ToInt32(dr["Employee_Id"].ToString());
                    strEmpCodeID = dr["Employee_Code_Id"].ToString();
                    strEmpName = dr["Employee Name"].ToString();
                    strEmailId = dr["EmailId"].ToString();
                    // An empty EmailId means no address; such employees are skipped, matching the
                    // disabled check boxes set in grv_Employee_RowDataBound.
                    if (!strEmailId.Equals(string.Empty))
                    {
                        if (allEmailIds == string.Empty)
                        {
                            allEmailIds = strEmailId;
                        }
                        else
                        {
                            // Duplicates are detected by exact match against the ';'-separated
                            // entries already in the list.
                            if (Array.IndexOf(allEmailIds.Split(';'), strEmailId) < 0)
                            {
                                allEmailIds = allEmailIds + ";" + strEmailId;
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (GridViewRow grvRow in grv_Employee.Rows)
                {
                    chkEmployee = (CheckBox)(grvRow.Cells[0].FindControl("deletethis"));
                    if (chkEmployee.Checked)
                    {
                        // The label holds the employee code; each ticked row is matched against
                        // every data-set row with that code.
                        string strEmployeeCode = ((Label)grvRow.FindControl("lbl_EmpId")).Text.ToString();
                        for (int i = 0; i < dsSelectedEmployees; i++)
                        {
                            
                            
                            if (ds.Tables[0].Rows[i]["Employee_Code_Id"].ToString() == strEmployeeCode)
                            {
                                intEmpID = System.Convert.ToInt32(ds.Tables[0].Rows[i]["Employee_Id"].ToString());
                                strEmpCodeID = ds.Tables[0].Rows[i]["Employee_Code_Id"].ToString();
                                strEmpName = ds.Tables[0].Rows[i]["Employee Name"].ToString();
                                strEmailId = ds.Tables[0].Rows[i]["EmailId"].ToString();
                                if (!strEmailId.Equals(string.Empty))
                                {
                                    if (allEmailIds == string.Empty)
                                    {
                                        allEmailIds = strEmailId;
                                    }
                                    else
                                    {
                                        if (Array.IndexOf(allEmailIds.Split(';'), strEmailId) < 0)
                                        {
                                            allEmailIds = allEmailIds + ";" + strEmailId;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Adds employees ticked on other pages; codes for the shown page were removed from
                // this list by CheckEmployeeId_CheckBox and are covered by the row loop above. An
                // empty list splits into one empty string, which matches no row.
                foreach(string empId in empIds) 
                {
                    for (int i = 0; i < dsSelectedEmployees; i++)
                        {
                            if (ds.Tables[0].Rows[i]["Employee_Code_Id"].ToString() == empId)
                            { 
                                intEmpID = System.Convert.ToInt32(ds.Tables[0].Rows[i]["Employee_Id"].ToString());
                                strEmpCodeID = ds.Tables[0].Rows[i]["Employee_Code_Id"].ToString();
                                strEmpName = ds.Tables[0].Rows[i]["Employee Name"].ToString();
                                strEmailId = ds.Tables[0].Rows[i]["EmailId"].ToString();
                                if (!strEmailId.Equals(string.Empty))
                                {
                                    if (allEmailIds == string.Empty)
                                    {
                                        allEmailIds = strEmailId;
                                    }
                                    else
                                    {
                                        if (Array.IndexOf(allEmailIds.Split(';'), strEmailId) < 0)
                                        {
                                            allEmailIds = allEmailIds + ";" + strEmailId;
                                        }
                                    }
                                }
                            }
                        }
                }
            
            }
            // Writes the merged list back; the addresses are validated only later, in
            // btn_Ok_Click.
            txtAddCC.Text = allEmailIds;
        }
    }
    #endregion

    /// <summary>
    /// Validates each ';'-separated entry and, when all pass, sends the cleaned list to the parent
    /// page's TO or CC field and closes the modal.
    /// </summary>
    protected void btn_Ok_Click(object sender, EventArgs e)
    {
        string[] strEmroll;
        string strEmail = string.Empty;
        string strEmailID;
        if (txtAddCC.Text != string.Empty)
        {
            strEmail = string.Empty;
            strEmroll = txtAddCC.Text.Split(';');
            foreach (string strEmrollNo in strEmroll)
            {
                // Email Validation
                if (!System.Text.RegularExpressions.Regex.IsMatch(strEmrollNo, @"^(?("")("".+?""@)|(([0-9a-zA-Z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-zA-Z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-zA-Z][-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,6}))$"))
                {
                    // The first non-empty invalid entry shows the localized alert with that entry
                    // and returns, so neither the box nor the parent field changes.
                    if (strEmrollNo != string.Empty)
                    {
                        strEmailID = "<script language='javascript' type='text/javascript'>";
                        strEmailID = strEmailID + "alert('" + rm.GetString("Alert_InvalidEmail", ci) + " -  " + System.Web.HttpUtility.JavaScriptStringEncode(strEmrollNo) + "');";
                        strEmailID +=" </script>";                        
                        this.RegisterStartupScript("Incorrect", strEmailID);
                        return;
                    }
                }
                else
                {
                    if (strEmrollNo != string.Empty)
                    {
                        if (strEmail == string.Empty)
                        {
                            strEmail = strEmrollNo;
                        }
                        else
                        {
                            strEmail = strEmail + ";" + strEmrollNo;
                        }
                    }
                }

            }
            txtAddCC.Text = strEmail;
        }
           // Also reached when the box is empty, in which case the parent field is set to an empty
           // string.
           string  strScript2 = "<script language=\"javascript\">";
            if (Request.QueryString["MailType"] == "CC")
            {
               // The parent field is found by its rendered client ID; the value is escaped with
               // JavaScriptStringEncode before it goes into the quoted string.
               strScript2 = strScript2 + "{window.top.parent.document.getElementById('ctl00_BodyContentPH_txtApprovalCC').value='" + System.Web.HttpUtility.JavaScriptStringEncode(txtAddCC.Text) + "';}";
            }
            else
            {
                strScript2 = strScript2 + "{window.top.parent.document.getElementById('ctl00_BodyContentPH_txtApprovalTO').value='" + System.Web.HttpUtility.JavaScriptStringEncode(txtAddCC.Text) + "';}";
            } 
            strScript2 += "parent.$('#myModal').modal('hide');";
            strScript2 += "</script>";
            // Response.Write emits the script straight into the response rather than registering
            // it with the page.
            Response.Write(strScript2);
    }
    #region "btn_Go_Click"
    /// <summary>
    /// Starts a fresh search: clears codes saved from earlier pages and moves the level chosen in
    /// the parent (parentLevelId) into currentSession, which EmployeeDataBind and the other
    /// handlers read; parentLevelId is cleared so it is consumed once.
    /// </summary>
    protected void btn_Go_Click(object sender, EventArgs e)
    {
        Session["EmployeeIds"] = string.Empty;
        Session["currentSession"] =  Session["parentLevelId"];
        Session["parentLevelId"] = null;
        EmployeeDataBind();
        string strCloseScript;
        // A missing level has already hidden the grid and set the message in EmployeeDataBind.
        if (gblnCheckLevel)
        {
            return;
        }
        else if (gblnCheckRecordExists)
        {
            btn_Ok.Visible = true;
        }
        else
        {
            // No rows: the grid and OK button are hidden and the message is shown; the localized
            // alert text is built into strCloseScript.
            grv_Employee.Visible = false;
            btn_Ok.Visible = false;
            this.lblError.Text = "There is no records";
            strCloseScript = "<script language='javascript'>";
            strCloseScript = strCloseScript + "alert('" + rm.GetString("DeletionRecordAlert", ci) + "');";
            strCloseScript +="</script>";
        }
    }
    #endregion

    #region "RowDataBound"
    /// <summary>
    /// Runs for each bound data row; employees whose email label is empty get a disabled check box
    /// with an explanatory tooltip, so they cannot be ticked.
    /// </summary>
    protected void grv_Employee_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox chkEmployee = (CheckBox)e.Row.Cells[0].FindControl("deletethis");
            string email = System.Convert.ToString(((Label)e.Row.Cells[0].FindControl("lbl_EmailId")).Text);
            if (email == string.Empty)
            {
                chkEmployee.Enabled = false;
                chkEmployee.ToolTip = "No Email Id for this Employee";
            }
            else
            {
                chkEmployee.Enabled = true;
                chkEmployee.ToolTip = string.Empty;
            }
        }
    }
    #endregion

    #region "EmployeeDataBind"

    /// <summary>
    /// Queries employees for the current level with the name and code filters, binds the grid and
    /// caches the result in Session["dsEmployees"] and its row count in Session["TotalEmployees"],
    /// which btnAddCC_Click and grv_Check_CheckedChanged depend on.
    /// </summary>
    public void EmployeeDataBind()
    {
        DataSet ds = new DataSet();
        string nodeslist = string.Empty;
        gintLevelID = System.Convert.ToInt32(Session["currentSession"]);
        if (gintLevelID != 0)
        {
            nodeslist = rptcommon.getNodes(gintLevelID, System.Convert.ToString(Session["LevelRights"]));
            lblError.Text = string.Empty;
        }
        else
        {
            // With no level the grid is emptied and hidden, and both flags are set so btn_Go_Click
            // stops after this call.
            grv_Employee.DataSourceID = string.Empty;
            grv_Employee.DataBind();
            grv_Employee.Visible = false;
            btn_Ok.Visible = false;
            lblError.Text = "Select Organization level";
            gblnCheckLevel = true;
            gblnCheckRecordExists = false;
            return;
        }
        // UserGroupName and GradeLevel must be in the session; ToString on a missing value throws.
        ds = objEmployeeEventData.SelectEmployeeEmailId(nodeslist, txtEmployeeName.Text, txtEmployeeCode.Text, Session["UserGroupName"].ToString(), Session["GradeLevel"].ToString());
        if (ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                grv_Employee.DataSource = ds;
                grv_Employee.DataBind();
                Session["TotalEmployees"] = ds.Tables[0].Rows.Count;
                Session["dsEmployees"] = ds;
                grv_Employee.Visible = true;
                btn_Ok.Visible = true;
            }
            else
            {
                // An empty result drops the cached data set while TotalEmployees keeps its earlier
                // value; btn_Go_Click then hides the grid.
                Session["dsEmployees"] = null;
                btn_Ok.Visible = false;
                gblnCheckRecordExists = false;
            }
        }
        else
        {
            gblnCheckRecordExists = false;
        }
    }
    #endregion

    #region "checkallCheckChanged"

    /// <summary>
    /// Handles the header box. Ticking it adds the codes of every result row not on the shown page
    /// to Session["EmployeeIds"]; unticking clears that list. Row boxes on the shown page then
    /// follow the header, except rows without an email.
    /// </summary>
    protected void grv_CheckAll_CheckedChanged(object sender, System.EventArgs e)
    {
        CheckBox chkselectAll = new CheckBox();
        chkselectAll = (CheckBox)grv_Employee.HeaderRow.Cells[0].FindControl("checkall");

        string empCode=string.Empty ;


        if (chkselectAll.Checked == true)
        {
            // Re-runs the query, so the list covers all other-page rows including ones without an
            // email; btnAddCC_Click later skips those.
            empCode = GetEmployeeIdsInOtherPagesOfGrid();
            if (Session["EmployeeIds"].ToString() == string.Empty)
            {
                Session["EmployeeIds"] = empCode;
            }
            else
            {
                if (empCode != string.Empty)
                {
                    // Appends to any codes already saved by page changes.
                    Session["EmployeeIds"] = Session["EmployeeIds"] + "," + empCode;
                }
            }
        }
        else
        {
            Session["EmployeeIds"] = string.Empty;
        }

        
    
        foreach (GridViewRow grvRow in grv_Employee.Rows)
        {
            string email = System.Convert.ToString(((Label)grvRow.Cells[0].FindControl("lbl_EmailId")).Text);
            // Rows without an email keep their disabled, unticked box.
            if (email != string.Empty)
            {
                chkselectAll = (CheckBox)grvRow.Cells[0].FindControl("deletethis");
                chkselectAll.Checked = ((CheckBox)sender).Checked;
                
            }
        }
    }

    #endregion

    #region "grv_Check_CheckedChanged"
    /// <summary>
    /// Keeps the header box in step with row ticks. Unticking a row unticks the header. Ticking one
    /// counts the ticked rows on the shown page into unSelectedChkCount and ticks the header when
    /// the whole result is ticked: either one page holds every row, or the shown page is fully
    /// ticked and the saved codes equal the codes of all other pages.
    /// </summary>
    protected void grv_Check_CheckedChanged(object sender, System.EventArgs e)
    {
        string empID = string.Empty;
        int unSelectedChkCount = 0;
        int PageSize = grv_Employee.PageSize;
        int pageCount = grv_Employee.PageCount;
        bool chkSelectAll = false;
       
        
        CheckBox chkEmployee = new CheckBox();
        CheckBox chkselectAll = new CheckBox();
        
        chkselectAll = (CheckBox)grv_Employee.HeaderRow.Cells[0].FindControl("checkall");

        if (((CheckBox)(sender)).Checked == false)
        {
            chkselectAll.Checked = false;
        }
        else
        {
            foreach (GridViewRow grvRow in grv_Employee.Rows)
            {
                chkEmployee = (CheckBox)grvRow.Cells[0].FindControl("deletethis");
                if (chkEmployee.Checked == true)
                {
                    unSelectedChkCount = unSelectedChkCount + 1;
                }
            }
            // Equal only when every result row is on this page and ticked, e.g. 7 rows with page
            // size 10 and all 7 ticked.
            if (System.Convert.ToInt32(Session["TotalEmployees"].ToString()) == unSelectedChkCount)
            {
                chkselectAll.Checked = true;
            }
            else
            {
                // The multi-page checks run only when some but not all rows are ticked and the
                // result is larger than one page.
                if (unSelectedChkCount > 0 && (System.Convert.ToInt32(Session["TotalEmployees"].ToString()) > unSelectedChkCount && System.Convert.ToInt32(Session["TotalEmployees"].ToString()) > PageSize))
                {
                    // A full page fully ticked; a last page holding exactly PageSize rows also
                    // takes this branch.
                    if (unSelectedChkCount == PageSize)
                    {
                        if (Session["EmployeeIds"] != null && Session["EmployeeIds"].ToString()!=string.Empty)
                        {
                            empID = GetEmployeeIdsInOtherPagesOfGrid();

                            // String to Array
                            string[] empArrPresent = Session["EmployeeIds"].ToString().Split(',');
                            // An empty empID splits into one empty string, which then matches no
                            // non-empty saved list.
                            string[] empArrThispage = empID.Split(',');

                            //Sorting Arrays
                            Array.Sort(empArrPresent);
                            // Sorting both lists makes the element-by-element test ignore the
                            // order in which codes were saved; lists of different length never
                            // match.
                            Array.Sort(empArrThispage);

                            // Comparing Arrays.
                            if (empArrPresent.Length == empArrThispage.Length)
                            {
                                chkSelectAll = true;
                                for (int i = 0; i < empArrThispage.Length; i++)
                                {
                                    if (empArrPresent[i] != empArrThispage[i])
                                    {
                                        chkSelectAll = false;
                                        break;
                                    }
                                    else
                                    {
                                        continue;
                                    }                                 
                                }
                            }
                            else
                            {
                                 chkSelectAll = false;
                            }

                        if (chkSelectAll)
                        {
                            chkselectAll.Checked = true;
                        }
                            
                        }
                    }
                    else
                    {
                        // A partly filled last page: the header can be ticked here only when every
                        // row of that page is ticked.
                        if (grv_Employee.PageIndex == pageCount - 1)
                        {
                            // Rows on the last page, e.g. 23 employees, PageSize 10 and pageCount
                            // 3 give 23 - 10 * 2 = 3, so all 3 rows must be ticked.
                            int LastPageRows = System.Convert.ToInt32(Session["TotalEmployees"].ToString()) - (PageSize * (pageCount - 1));
                            if (unSelectedChkCount == LastPageRows)
                            {
                                if (Session["EmployeeIds"] != null && Session["EmployeeIds"].ToString()!=string.Empty)
                                {
                                    // Same comparison as the full-page case: the saved codes must
                                    // equal the codes of every row on the other pages.
                                    empID = GetEmployeeIdsInOtherPagesOfGrid();
                                    // String to Array
                                    string[] empArrPresent = Session["EmployeeIds"].ToString().Split(',');

                                    string[] empArrThispage = empID.Split(',');

                                    //Sorting Arrays
                                    Array.Sort(empArrPresent);
                                    Array.Sort(empArrThispage);

                                    // Comparing Arrays.
                                    if (empArrPresent.Length == empArrThispage.Length)
                                    {
                                        chkSelectAll = true;
                                        for (int i = 0; i < empArrThispage.Length; i++)
                                        {
                                            if (empArrPresent[i] != empArrThispage[i])
                                            {
                                                chkSelectAll = false;
                                                break;
                                            }
                                            else
                                            {
                                                continue;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        chkSelectAll = false;
                                    }
                                    if(chkSelectAll)
                                    {
                                        chkselectAll.Checked = true;
                                    }
                                    
                                }
                            }
                        }
                    }
                }

            }
        }
    }

    /// <summary>
    /// Re-runs the grid's query with the same level and filters and returns, comma-separated, the
    /// Employee_Code_Id of each result row not shown in the grid now. For example, with codes E1 to
    /// E5 and E1, E2 on screen it returns "E3,E4,E5"; with every row shown it returns an empty
    /// string.
    /// </summary>
    protected string GetEmployeeIdsInOtherPagesOfGrid()
    {
        Rpt_Common rpt = new Rpt_Common();
        DataSet ds = new DataSet();
        string nodeslist = string.Empty;
        string crrEmpCode = string.Empty;
        string empCode = string.Empty;
        gintLevelID = System.Convert.ToInt32(Session["currentSession"]);
        // With no level an empty node list is passed to the query.
        if (gintLevelID != 0)
            nodeslist = rpt.getNodes(gintLevelID, System.Convert.ToString(Session["LevelRights"]));
        ds = objEmployeeEventData.SelectEmployeeEmailId(nodeslist, txtEmployeeName.Text, txtEmployeeCode.Text, Session["UserGroupName"].ToString(), Session["GradeLevel"].ToString());
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            bool isOnCurrentPage = false;
            // Scans the shown rows once for each result row, stopping at the first code match.
            foreach (GridViewRow grvRow in grv_Employee.Rows)
            {
                crrEmpCode = ((Label)grvRow.FindControl("lbl_EmpId")).Text.ToString();
                if (crrEmpCode == dr["Employee_Code_Id"].ToString())
                {
                    isOnCurrentPage = true;
                    break;
                }
            }
            if (isOnCurrentPage)
            {
                continue;
            }
            if (empCode == string.Empty)
            {
                empCode = dr["Employee_Code_Id"].ToString();
            }
            else
            {
                empCode = empCode + "," + dr["Employee_Code_Id"].ToString();
            }
        }
        return empCode;
    }

    #endregion

    #region "grv_Employee_PageIndexChanging"
    /// <summary>
    /// Before the page changes, codes ticked on the outgoing page are appended to
    /// Session["EmployeeIds"], since the rebind replaces those rows and their boxes. The header
    /// state is saved, the grid rebinds on the new page, and CheckEmployeeId_CheckBox restores
    /// ticks for codes saved earlier.
    /// </summary>
    protected void grv_Employee_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        CheckBox chkEmployee = new CheckBox();
        string empId = string.Empty;
        grv_Employee.EnableViewState = true;

        foreach (GridViewRow grvRow in grv_Employee.Rows)
        {
            chkEmployee = (CheckBox)grvRow.Cells[0].FindControl("deletethis");
            if (chkEmployee.Checked)
            {
                if (empId == string.Empty)
                {
                    empId = ((Label)grvRow.FindControl("lbl_EmpId")).Text.ToString();
                }
                else
                {
                    empId = empId + "," + ((Label)grvRow.FindControl("lbl_EmpId")).Text.ToString();
                }
            }
        }
        // Needs Session["EmployeeIds"] to exist, as set by btn_Go_Click.
        if (Session["EmployeeIds"].ToString() == string.Empty)
        {
            Session["EmployeeIds"] = empId;
        }
        else
        {
            if (empId != string.Empty)
            {
                Session["EmployeeIds"] = Session["EmployeeIds"] + "," + empId;
            }
        }

        CheckBox checkAll = new CheckBox();
        checkAll = (CheckBox)grv_Employee.HeaderRow.Cells[0].FindControl("checkall");
        Session["SelectAllStatus"] = checkAll.Checked;
        grv_Employee.PageIndex = e.NewPageIndex;
        // Order matters: the ticks are read before this rebind and restored right after it.
        EmployeeDataBind();
        CheckEmployeeId_CheckBox();
    }

    #endregion

    /// <summary>
    /// Ticks each shown row whose code is in Session["EmployeeIds"] and removes that code from the
    /// list, so the list holds only codes ticked on pages not shown; the shown page's ticks live in
    /// its boxes until the next page change saves them again.
    /// </summary>
    public void CheckEmployeeId_CheckBox()
    {
        CheckBox chkselectAll = new CheckBox();
        System.String selectedEmpIds = string.Empty;
        selectedEmpIds = (string)Session["EmployeeIds"];
        int strLen = selectedEmpIds.Length;
        string[] selectedEmpid = selectedEmpIds.Split(',');

        foreach (GridViewRow grvRow in grv_Employee.Rows)
        {
            string empid = ((Label)grvRow.FindControl("lbl_EmpId")).Text.ToString();

            foreach (string empIds in selectedEmpid)
            {
                if (empIds == empid)
                {
                    chkselectAll = (CheckBox)(grvRow.Cells[0].FindControl("deletethis"));
                    chkselectAll.Checked = true;

                    // Array remove
                    int empIdLen = empid.Length;
                    if (strLen > empIdLen)
                    {
                        // Middle entry: ",E3," is found in "E1,E3,E5" at index 2, and removing
                        // empIdLen + 1 = 3 characters drops ",E3", giving "E1,E5".
                        int startIndx = selectedEmpIds.IndexOf("," + empIds + ",");
                        if (startIndx != -1)
                        {
                            selectedEmpIds = selectedEmpIds.Remove(startIndx, empIdLen + 1);
                        }
                        else if (selectedEmpIds.IndexOf(empIds + ",") != -1 && selectedEmpIds.IndexOf(empIds + ",") == 0)
                        {
                            // First entry: "E3,E5" starts with "E3,", so its first 3 characters
                            // are removed, leaving "E5".
                            selectedEmpIds = selectedEmpIds.Remove(0, empIdLen + 1);
                        }
                        else if (selectedEmpIds.IndexOf("," + empIds) != -1 && selectedEmpIds.IndexOf("," + empIds) + empIdLen + 1 == strLen)
                        {
                            // Last entry: in "E1,E3" (length 5) ",E3" starts at 2 and 2 + 2 + 1
                            // equals 5, so the last 3 characters are cut, leaving "E1".
                            selectedEmpIds = selectedEmpIds.Substring(0, strLen - (empIdLen + 1));
                        }
                    }
                    else
                    {
                        // The list is no longer than the code, so it holds just that code and
                        // becomes empty.
                        selectedEmpIds = selectedEmpIds.Replace(empid, "");
                    }
                      // strLen follows the shortened list so later matches are measured against
                      // the current length.
                      strLen = selectedEmpIds.Length;
                      Session["EmployeeIds"] = selectedEmpIds;

                    // Stops at the first saved code that matches this row.
                    break;
                }
            }
        }

    }

    #region "LoadStrings"

    /// <summary>
    /// Fills the search labels and button captions from the active resource set for the given
    /// culture; each button caption is prefixed with two &amp;nbsp; entities.
    /// </summary>
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {

        lblEmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lblEmployeeCode.Text = rm.GetString("email_EmployeeId", ci);

        btn_Go.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Go", ci);
        btn_Ok.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Ok", ci);
        btn_Back.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);

    }

    #endregion
}
