/*
 * Runs a popup page that lists employees for the level given in the query string and lets the user
 * mark the checked ones as flexible or non-flexible. Page_Load reads the level, the filters and
 * the company shift settings, binds the grid, and caches the result table in ViewState; BindGrid
 * and SearchBindGrid query again and rebind on paging. Checked IDs on pages not shown are carried
 * in the comma-separated Session["EmpIDs"] list, while those on the visible page live in the row
 * checkboxes, so paging moves IDs between the two. The Flexi and NonFlexi buttons merge both
 * sources, or use the whole cached table when the header checkbox is on, update each matching
 * employee, then alert and, after any update, close the window.
 */
using System;
using System.Data;
using System.Globalization;
using System.Resources;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

public partial class Organization_Settings_Organization_EmployeeFlexiPopup : System.Web.UI.Page
{
    /// <summary>
    /// Resource set chosen from Session["Session_ActiveLanguage"]; every caption and alert is read
    /// through it, and Page_Load sets it in both branches before any event handler runs.
    /// </summary>
    ResourceManager rm;
    /// <summary>
    /// Culture passed to every GetString call; it stays null on the expired-session path, where
    /// ResourceManager falls back to the current UI culture.
    /// </summary>
    CultureInfo ci;
    cls_Common objClassCommon = new cls_Common();
    /// <summary>
    /// Row count of the cached employee table, set by the two update handlers before they scan it.
    /// </summary>
    int intCount;
    /// <summary>
    /// Date format used to convert the FromDate and ToDate query values before they reach
    /// SelectEmployees.
    /// </summary>
    string gstrDateFormat;
    int isFlexible = 0;
    /// <summary>
    /// Set when at least one update call is made in btnFlexi_Click; it chooses between the
    /// select-a-record alert and the success alert. It starts false on every request.
    /// </summary>
    bool CheckGrid = false;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a language in session the page only shows the expired message and binds no grid.
        if (Session["Session_ActiveLanguage"] == null)
        {
            rm = new ResourceManager("Resources.Resource_EN", System.Reflection.Assembly.Load("App_GlobalResources"));
            lblErr.Text = rm.GetString("Message_SessionExpired", ci);
            btnFlexi.Visible = true;
            btnNonFlexi.Visible = true;
        }
        else
        {
            string strlang = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(strlang, System.Reflection.Assembly.Load("App_GlobalResources"));
            ci = System.Threading.Thread.CurrentThread.CurrentCulture;

            // Sets the form's CSS direction from the resource value, so right-to-left languages
            // lay out from the right.
            aspnetForm.Attributes.CssStyle.Add("Direction", rm.GetString("Direction", ci));
            LoadStrings(ci);
            loadcss();

            // Runs on every request because BindGrid and SearchBindGrid read gstrDateFormat on
            // postbacks; Session["MDateFormat"] must be set or ToString throws.
            gstrDateFormat = Session["MDateFormat"].ToString();
            if (IsPostBack)
                isFlexible = Convert.ToInt32(ViewState["isFlexible"]);
            if (!IsPostBack)
            {
                // Makes paging use BindGrid until Search is clicked, and zeroes the counter that
                // grv_Check_CheckedChanged compares with the page size.
                Session["SearchBut"] = 0;
                Session["TotalSwipes"] = 0;
                // The confirm returns false on Cancel, which stops the postback, so the click
                // handler never runs.
                btnFlexi.OnClientClick = "return confirm('" + rm.GetString("Alert_AreyousuretoSetFlexible", ci) + "');";
                btnNonFlexi.OnClientClick = "return confirm('" + rm.GetString("Alert_AreyousuretoSetNonFlexible", ci) + "');";
                string empId = "";
                string empName = "";
                int empCat = 0;
                int empType = 0;
                string fromDate = "";
                string toDate = "";

                string LevelIDs = "";
                Rpt_Common objHistory = new Rpt_Common();
                // getNodes builds the LevelIDs value passed to every SelectEmployees call; here
                // the level comes from the query string, while the rebind methods read
                // Session["parentLevelId"].
                LevelIDs = objHistory.getNodes(Convert.ToInt16(Request.QueryString["parentLevelId"]), Convert.ToString(Session["LevelRights"]));

                org_levelsEventData objOrgLevel_Ed = new org_levelsEventData();
                // The LevelID of the first parent-level row is taken as the company ID; with no
                // rows it stays 0 and the shift settings are looked up for 0.
                objOrgLevel_Ed.GetOrgParentLevels_FromID(Convert.ToInt16(Request.QueryString["parentLevelId"]));
                DataSet dsLevel = new DataSet();
                dsLevel = objOrgLevel_Ed.GetOrgParentLevels();
                int CompanyId = 0;
                if (dsLevel != null)
                {
                    if (dsLevel.Tables[0].Rows.Count > 0)
                    {
                        CompanyId = Convert.ToInt32(dsLevel.Tables[0].Rows[0]["LevelID"].ToString());
                    }
                }
                int IsFlexible = 0;
                int FlexibleFlag = 0;
                ShiftSettingsEventData objSSED = new ShiftSettingsEventData();
                DataSet dsShiftSettings = new DataSet();
                dsShiftSettings = objSSED.GetShiftSettingsByComId(CompanyId);
                // Only the first settings row is read. IsFlexible counts only when its text is
                // "True", and FlexibleFlag is read only then and only for "1" or "2"; anything
                // else, DBNull included, leaves both at 0.
                if (dsShiftSettings != null && dsShiftSettings.Tables.Count > 0 && dsShiftSettings.Tables[0].Rows.Count > 0)
                {
                    if (dsShiftSettings.Tables[0].Rows[0]["IsFlexible"] != System.DBNull.Value)
                    {
                        if (Convert.ToString(dsShiftSettings.Tables[0].Rows[0]["IsFlexible"]) == "True")
                        {
                            IsFlexible = 1;
                            if (dsShiftSettings.Tables[0].Rows[0]["FlexibleFlag"] != System.DBNull.Value)
                            {
                                if (Convert.ToString(dsShiftSettings.Tables[0].Rows[0]["FlexibleFlag"]) == "1")
                                {
                                    FlexibleFlag = 1;
                                }
                                if (Convert.ToString(dsShiftSettings.Tables[0].Rows[0]["FlexibleFlag"]) == "2")
                                {
                                    FlexibleFlag = 2;
                                }
                            }
                        }
                    }
                }
                // Both buttons are shown when the company is not flexible or uses flag 1; for flag
                // 2 they keep the visibility set in markup.
                if (IsFlexible != 1 || FlexibleFlag == 1)
                {
                    btnFlexi.Visible = true;
                    btnNonFlexi.Visible = true;
                    
                }

                // Each filter is taken only when present and non-empty, else the default above;
                // the numeric ones must parse as Int16 or Convert throws FormatException. BindGrid
                // and SearchBindGrid repeat this parsing.
                if (Request.QueryString["EmpId"] != null && Convert.ToString(Request.QueryString["EmpId"]) != "")
                    empId = Convert.ToString(Request.QueryString["EmpId"]);
                // This sets the field, not a local. Page fields start fresh on every request, so
                // the value is kept in ViewState for the rebind methods on postbacks.
                if (Request.QueryString["isFlexible"] != null && Convert.ToString(Request.QueryString["isFlexible"]) != "")
                    isFlexible = Convert.ToInt16(Request.QueryString["isFlexible"]);
                ViewState["isFlexible"] = isFlexible;
                if (Request.QueryString["EmpName"] != null && Convert.ToString(Request.QueryString["EmpName"]) != "")
                    empName = Convert.ToString(Request.QueryString["EmpName"]);
                if (Request.QueryString["EmpCategory"] != null && Convert.ToString(Request.QueryString["EmpCategory"]) != "")
                    empCat = Convert.ToInt16(Request.QueryString["EmpCategory"]);
                if (Request.QueryString["EmpType"] != null && Convert.ToString(Request.QueryString["EmpType"]) != "")
                    empType = Convert.ToInt16(Request.QueryString["EmpType"]);
                if (Request.QueryString["FromDate"] != null && Convert.ToString(Request.QueryString["FromDate"]) != "")
                {
                    fromDate = Convert.ToString(Request.QueryString["FromDate"]);
                    fromDate = objClassCommon.DateConvertion(gstrDateFormat, fromDate);
                }
                if (Request.QueryString["ToDate"] != null && Convert.ToString(Request.QueryString["ToDate"]) != "")
                {
                    toDate = Convert.ToString(Request.QueryString["ToDate"]);
                    toDate = objClassCommon.DateConvertion(gstrDateFormat, toDate);
                }
                GetReports objGetReports = new GetReports();
                DataSet dsEmployees = new DataSet();
                FlexiEventData objFlexiEd = new FlexiEventData();
             
                // The literal 3 is the flexibility filter for all employees, the same value
                // SearchBindGrid sends when ddlChoice index 0 is selected.
                dsEmployees = objFlexiEd.SelectEmployees(fromDate, toDate, empId, empName, LevelIDs, empCat, empType, 3, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(Request.QueryString["parentLevelId"]), isFlexible,Convert.ToInt32(Session["EmpAutoID"]));

                if (dsEmployees != null && dsEmployees.Tables.Count > 0)
                {
                    grd.DataSource = dsEmployees;
                    grd.DataBind();
                    // The full result table is cached in ViewState; select-all, the other-pages
                    // lookup and both update buttons read it back, and each rebind overwrites it.
                    ViewState["dtEmployee"] = dsEmployees.Tables[0];
                    
                    // Total rows across all pages, compared with the checked count in
                    // grv_Check_CheckedChanged; only this first load sets it.
                    Session["TotalEmployees"] = Convert.ToInt32(dsEmployees.Tables[0].Rows.Count);
                    // With no employees the popup alerts and closes itself, and the popup and
                    // heading divs are hidden.
                    if (dsEmployees.Tables[0].Rows.Count == 0)
                    {
                        string strScript = "<script language='javascript' type='text/javascript'>";
                        strScript = strScript + "alert('" + rm.GetString("Alert_No_Employees_Found", ci) + "');self.close();";
                        strScript += " </script>";
                        RegisterStartupScript("closeScript", strScript);
                        divFlexiPopup.Style.Add("Display", "none");
                        divModuleHeading.Style.Add("Display", "none");
                    }
                }

                // Flag 1 fixes the list: search and the choice dropdown are disabled with All
                // selected, and the Level column at index 5 is hidden.
                if (FlexibleFlag == 1)
                {

                    btnNonFlexi.Enabled = true;
                    btnFlexi.Enabled = true;
                    btnSearch.Enabled = false;
                    ddlChoice.SelectedIndex = 0;
                    ddlChoice.Enabled = false;
                    grd.Columns[5].Visible = false;
                }
                // Flag 2 allows filtering by flexibility and shows the Flexible Hours column at
                // index 6.
                if (FlexibleFlag == 2)
                {
                    ddlChoice.SelectedIndex = 0;
                    ddlChoice.Enabled = true;
                    btnNonFlexi.Enabled = true;
                    btnFlexi.Enabled = true;
                    btnSearch.Enabled = true;
                    grd.Columns[6].Visible = true;
                }
                // Starts an empty selection list; the grid handlers and CheckSwipes_CheckBox call
                // ToString or Length on it, so it must not be null.
                Session["EmpIDs"] = "";
            }
        
        }
    }
    /// <summary>
    /// Column indexes 2 to 6 and the three ddlChoice items must match the markup order; ddlChoice
    /// index 0 is All, 1 Flexible and 2 NonFlexible, which SearchBindGrid maps to filter values 3,
    /// 1 and 0.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        btnFlexi.Text = rm.GetString("Flexible", ci);
        btnNonFlexi.Text = rm.GetString("NonFlexible", ci);
        btnSearch.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Search", ci);
        grd.Columns[2].HeaderText = rm.GetString("email_EmployeeName", ci);
        grd.Columns[3].HeaderText = rm.GetString("email_EmployeeId", ci);
        grd.Columns[4].HeaderText = rm.GetString("EmployeeMaster_Designation", ci);
        grd.Columns[5].HeaderText = rm.GetString("Level", ci);
        grd.Columns[6].HeaderText = rm.GetString("FlexibleHours", ci);
        lblFlexibleHoursApplicability.Text = rm.GetString("Caption_FlexibleHoursApplicability", ci);
        ddlChoice.Items[0].Text = rm.GetString("ExportData_All", ci);
        ddlChoice.Items[1].Text = rm.GetString("Flexible", ci);
        ddlChoice.Items[2].Text = rm.GetString("NonFlexible", ci);
        lblSelect.Text = rm.GetString("Caption_Select", ci);
        
    }

    //to address other pages of grid.......
    protected string GetEmployeeIdsInOtherPagesOfGrid()
    {
        // Builds the comma-separated IDs of cached table rows not shown on the current grid page,
        // e.g. a table of IDs 1 to 5 with page rows 1 and 2 gives "3,4,5". The grid's lblEID label
        // holds the same empAutoID value.
        DataTable dtEmp = new DataTable();
        dtEmp = (DataTable)ViewState["dtEmployee"];
        string empIDs = string.Empty;
        string empIDUnchecked = string.Empty;

        foreach (DataRow dr in dtEmp.Rows)
        {
            // The inner scan stops at the first page row that matches or whose checkbox is
            // disabled; either way the table row is left out, so a disabled checkbox met before
            // the match also excludes it.
            bool skipRow = false;
            foreach (GridViewRow row in grd.Rows)
            {
                empIDs = ((Label)row.FindControl("lblEID")).Text.ToString();
                CheckBox dc = (CheckBox)row.FindControl("deletethis");
                if (!dc.Enabled) { skipRow = true; break; }
                if (empIDs == dr["empAutoID"].ToString()) { skipRow = true; break; }
            }
            if (skipRow) continue;
            // Joins without a leading comma, the format CheckSwipes_CheckBox and the update
            // handlers split on.
            if (empIDUnchecked == "")
            {
                empIDUnchecked = dr["empAutoID"].ToString();
            }
            else
            {
                empIDUnchecked += "," + dr["empAutoID"].ToString();
            }

        }
        return empIDUnchecked;
    }

    /// <summary>
    /// Rebinds the current page with the all-employees (value 3) query; grd_PageIndexChanging calls
    /// it when Search has not been clicked.
    /// </summary>
    public void BindGrid()
    {
        string empId = "";
        string empName = "";
        int empCat = 0;
        int empType = 0;
        string fromDate = "";
        string toDate = "";
        string LevelIDs = "";

        Rpt_Common objHistory = new Rpt_Common();
        LevelIDs = objHistory.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));

        if (Request.QueryString["EmpId"] != null && Convert.ToString(Request.QueryString["EmpId"]) != "")
            empId = Convert.ToString(Request.QueryString["EmpId"]);
        if (Request.QueryString["EmpName"] != null && Convert.ToString(Request.QueryString["EmpName"]) != "")
            empName = Convert.ToString(Request.QueryString["EmpName"]);
        if (Request.QueryString["EmpCategory"] != null && Convert.ToString(Request.QueryString["EmpCategory"]) != "")
            empCat = Convert.ToInt16(Request.QueryString["EmpCategory"]);
        if (Request.QueryString["EmpType"] != null && Convert.ToString(Request.QueryString["EmpType"]) != "")
            empType = Convert.ToInt16(Request.QueryString["EmpType"]);
        if (Request.QueryString["FromDate"] != null && Convert.ToString(Request.QueryString["FromDate"]) != "")
        {
            fromDate = Convert.ToString(Request.QueryString["FromDate"]);
            fromDate = objClassCommon.DateConvertion(gstrDateFormat, fromDate);
        }
        if (Request.QueryString["ToDate"] != null && Convert.ToString(Request.QueryString["ToDate"]) != "")
        {
            toDate = Convert.ToString(Request.QueryString["ToDate"]);
            toDate = objClassCommon.DateConvertion(gstrDateFormat, toDate);
        }

        GetReports objGetReports = new GetReports();
        DataSet dsEmployees = new DataSet();
        FlexiEventData objFlexiEd = new FlexiEventData();
        dsEmployees = objFlexiEd.SelectEmployees(fromDate, toDate, empId, empName, LevelIDs, empCat, empType, 3, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(Session["parentLevelId"]),isFlexible,Convert.ToInt32(Session["EmpAutoID"]));
        if (dsEmployees != null && dsEmployees.Tables.Count > 0)
        {
            // Refreshes the cached table so later select-all and update handlers see the same rows
            // as the grid.
            ViewState["dtEmployee"] = dsEmployees.Tables[0];
            grd.DataSource = dsEmployees;
            grd.DataBind();
            // DataBind rebuilds the header row, so its checkbox is restored from
            // Session["SelectAllStatus"], which must already be set, as grd_PageIndexChanging does
            // before calling this.
            CheckBox objGridSelectCheckbox = new CheckBox();
            objGridSelectCheckbox = (CheckBox)grd.HeaderRow.Cells[0].FindControl("checkall");
            objGridSelectCheckbox.Checked = Convert.ToBoolean(Session["SelectAllStatus"].ToString());
        }

    }
    /// <summary>
    /// Re-checks rows on the freshly bound page whose IDs are in Session["EmpIDs"] and removes each
    /// such ID from the list, so the list keeps only selections on other pages; it must run after
    /// the rebind.
    /// </summary>
    public void CheckSwipes_CheckBox()
    {
        string chkValidEmpIDs = "";
        chkValidEmpIDs = (string)Session["EmpIDs"];
        // i tracks the list length after each removal; words1 is split once, so removals do not
        // change the tokens being matched.
        int i =chkValidEmpIDs.Length;
        char[] chkEmpID = { ',' };
        string[] words1 = chkValidEmpIDs.Split(chkEmpID);
        CheckBox chk = new CheckBox();
        foreach (GridViewRow row in grd.Rows)
        {
            string empID = ((Label)row.FindControl("lblEID")).Text.ToString();
            foreach (string word in words1)
            {
                if (word == empID)
                {
                    chk = (CheckBox)row.Cells[0].FindControl("deletethis");
                    chk.Checked = true;
                    int l = empID.Length;
                    // Each removal takes the ID with one comma: in "3,7,9" the match ",7," at
                    // index 1 loses two characters, giving "3,9"; a leading "7," in "7,9" gives
                    // "9"; a trailing ",9" in "3,9" gives "3". When the list is no longer than the
                    // ID it holds only that ID and becomes empty.
                    if (i > l)
                    {
                        int in1 = chkValidEmpIDs.IndexOf("," + word + ",");
                        if (in1 != -1)
                        {
                            chkValidEmpIDs = chkValidEmpIDs.Remove(in1, l + 1);
                        }
                        else
                        {
                            if ((chkValidEmpIDs.IndexOf(word + ",") != -1) && (chkValidEmpIDs.IndexOf(word + ",") == 0))
                            {
                                chkValidEmpIDs = chkValidEmpIDs.Remove(0, l + 1);    
                            }
                            else
                            {
                                if ((chkValidEmpIDs.IndexOf("," + word) != -1) && ((chkValidEmpIDs.IndexOf("," + word) + l + 1 )==i))
                                {
                                    chkValidEmpIDs = chkValidEmpIDs.Substring(0, i - (l + 1));
                                }
                            }
                        }
                        
                    }
                    else
                    {
                        chkValidEmpIDs = chkValidEmpIDs.Replace(empID, "");
                    }
                    i = chkValidEmpIDs.Length;
                    Session["EmpIDs"] = chkValidEmpIDs;
                    // Stops at the first matching token, so each page row is handled once.
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Registers an alert under the key "setScript"; a startup script key is emitted only once per
    /// request.
    /// </summary>
    private void Message(string messageContent)
    {
        string strScript = "<script language='javascript' type='text/javascript'>";
        strScript = strScript + "alert('" + messageContent + "');";
        strScript += " </script>";
        RegisterStartupScript("setScript", strScript);
    }

    /// <summary>
    /// Rebinds like BindGrid but takes the flexibility filter from ddlChoice; grd_PageIndexChanging
    /// uses it after Search has set Session["SearchBut"] to 1.
    /// </summary>
    protected void SearchBindGrid()
    {
        string empId = "";
        string empName = "";
        int empCat = 0;
        int empType = 0;
        string fromDate = "";
        string toDate = "";
        string LevelIDs = "";
       
        Rpt_Common objHistory = new Rpt_Common();
        LevelIDs = objHistory.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
        
        if (Request.QueryString["EmpId"] != null && Convert.ToString(Request.QueryString["EmpId"]) != "")
            empId = Convert.ToString(Request.QueryString["EmpId"]);
        if (Request.QueryString["EmpName"] != null && Convert.ToString(Request.QueryString["EmpName"]) != "")
            empName = Convert.ToString(Request.QueryString["EmpName"]);
        if (Request.QueryString["EmpCategory"] != null && Convert.ToString(Request.QueryString["EmpCategory"]) != "")
            empCat = Convert.ToInt16(Request.QueryString["EmpCategory"]);
        if (Request.QueryString["EmpType"] != null && Convert.ToString(Request.QueryString["EmpType"]) != "")
            empType = Convert.ToInt16(Request.QueryString["EmpType"]);
        if (Request.QueryString["FromDate"] != null && Convert.ToString(Request.QueryString["FromDate"]) != "")
        {
            fromDate = Convert.ToString(Request.QueryString["FromDate"]);
            fromDate = objClassCommon.DateConvertion(gstrDateFormat, fromDate);
        }
        if (Request.QueryString["ToDate"] != null && Convert.ToString(Request.QueryString["ToDate"]) != "")
        {
            toDate = Convert.ToString(Request.QueryString["ToDate"]);
            toDate = objClassCommon.DateConvertion(gstrDateFormat, toDate);
        }

        GetReports objGetReports = new GetReports();
        DataSet dsEmployees = new DataSet();
        FlexiEventData objFlexiEd = new FlexiEventData();
        int FlexiFlag = 0;
        // Index 0 (All) gives 3, index 1 (Flexible) gives 1, and any other index, the NonFlexible
        // item, gives 0.
        if (ddlChoice.SelectedIndex == 0)
        {
            FlexiFlag = 3;
        }
        else if (ddlChoice.SelectedIndex == 1)
        {
            FlexiFlag = 1;
        }
        else
        {
            FlexiFlag = 0;
        }
       
        dsEmployees = objFlexiEd.SelectEmployees(fromDate, toDate, empId, empName, LevelIDs, empCat, empType, FlexiFlag, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(Session["parentLevelId"]), isFlexible,Convert.ToInt32(Session["EmpAutoID"]));
      
        if (dsEmployees != null && dsEmployees.Tables.Count > 0)
        {
            ViewState["dtEmployee"] = dsEmployees.Tables[0]; 
            grd.DataSource = dsEmployees;
            grd.DataBind();
            // An empty result disables both update buttons and alerts without closing, so another
            // choice can be searched; Session["TotalEmployees"] is not changed here.
            if (dsEmployees.Tables[0].Rows.Count > 0)
            {
                btnNonFlexi.Enabled = true;
                btnFlexi.Enabled = true;
            }
            else
            {
                btnNonFlexi.Enabled = false;
                btnFlexi.Enabled = false;
                string strScript = "<script language='javascript' type='text/javascript'>";
                strScript = strScript + "alert('" + rm.GetString("Alert_No_Employees_Found", ci) + "');";
                strScript += " </script>";
                RegisterStartupScript("closeScript", strScript);
            }

        }
        
    }
    /// <summary>
    /// Rebuilds rm from the session language and sets the page's dir attribute; the Arabic resource
    /// set switches the stylesheet links to their RTL variants, while fonts.css is the same in
    /// both.
    /// </summary>
    private void loadcss()
    {

        string strlang = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strlang, System.Reflection.Assembly.Load("App_GlobalResources"));
        System.Globalization.CultureInfo ci;
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        htmlFlexi.Attributes.Add("dir", rm.GetString("Direction", ci));
        if (strlang == "Resources.Resource_AR")
        {

            stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";
            stylecustom.Href = "../dist/css/custom-rtl.css";
            stylefonts.Href = "../dist/css/fonts.css";
        }
        else
        {

            stylebootstrap.Href = "../bootstrap/css/bootstrap.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min.css";
            stylecustom.Href = "../dist/css/custom.css";
            stylefonts.Href = "../dist/css/fonts.css";
        }
    }
    /// <summary>
    /// Header checkbox handler. Checking it appends the IDs on other pages to Session["EmpIDs"],
    /// since visible rows are tracked by their own checkboxes; unchecking clears the whole list.
    /// Every row on the page then takes the header's state.
    /// </summary>
    protected void grv_CheckAll_CheckedChanged(object sender, EventArgs e)
    {
        CheckBox objGridSelectCheckbox = new CheckBox();
        objGridSelectCheckbox = (CheckBox)grd.HeaderRow.Cells[0].FindControl("checkall");//CheckBox
        string empIDs = string.Empty;
        if (objGridSelectCheckbox.Checked)
        {
            empIDs = GetEmployeeIdsInOtherPagesOfGrid();
            // Avoids a leading comma when the list is empty and skips appending an empty result.
            if (Convert.ToString(Session["EmpIDs"]) == "")
            {
                Session["EmpIDs"] = empIDs;
            }
            else if(empIDs != "")
            {
                Session["EmpIDs"] = Session["EmpIDs"] + "," + empIDs;
            }
        }
        else
        {
            Session["EmpIDs"] = string.Empty;
        }
        foreach (GridViewRow row in grd.Rows)
        {
            objGridSelectCheckbox = (CheckBox)row.Cells[0].FindControl("deletethis");
            objGridSelectCheckbox.Checked = ((CheckBox)sender).Checked;
        }
    }
    /// <summary>
    /// Row checkbox handler that keeps the header checkbox in step. Unchecking any row clears it;
    /// checking counts checked rows on the page and sets the header when that count equals
    /// Session["TotalEmployees"], e.g. 8 checked of 8 employees on one page.
    /// </summary>
    protected void grv_Check_CheckedChanged(object sender, EventArgs e)
    {
        string empIDCol = string.Empty;
        int i = 0;
        int PageSize = grd.PageSize;
        int PageCount = grd.PageCount;
        bool flag = false;
        CheckBox objGridSelectCheckbox = new CheckBox();
        CheckBox objHeaderSelectCheckbox = new CheckBox();
        objHeaderSelectCheckbox = (CheckBox)grd.HeaderRow.Cells[0].FindControl("checkall");
        if (!((CheckBox)sender).Checked)
        {
            objHeaderSelectCheckbox.Checked = false;
        }
        else
        {
            foreach (GridViewRow row in grd.Rows)
            {
                objGridSelectCheckbox = (CheckBox)row.Cells[0].FindControl("deletethis");
                if (objGridSelectCheckbox.Checked)
                    i++;
            }
            if (Convert.ToInt32(Session["TotalEmployees"].ToString()) == i)
            {
                objHeaderSelectCheckbox.Checked = true;
            }
            else
            {
                // With more employees than checked rows, the header is set only if the page is
                // fully checked and the sorted saved IDs match the sorted IDs on other pages one
                // for one.
                if (i > 0 && (Convert.ToInt32(Session["TotalEmployees"].ToString()) > i) && (Convert.ToInt32(Session["TotalSwipes"].ToString()) > PageSize))
                {
                    if (i == PageSize)
                    {
                        if (!(Session["EmpIDs"] == null && Session["EmpIDs"].ToString() != string.Empty))
                        {
                            empIDCol = GetEmployeeIdsInOtherPagesOfGrid();
                            char[] id = { ',' };
                            String[] abc = Session["EmpIDs"].ToString().Split(id);
                            String[] xyz = empIDCol.Split(id);
                            Array.Sort(abc);
                            Array.Sort(xyz);
                            // Arrays of different length leave flag false; equal lengths need
                            // every sorted pair equal.
                            if (abc.Length == xyz.Length)
                            {
                                for (int j = 0; j < xyz.Length; j++)
                                {
                                    if (abc[j] != xyz[j])
                                    {
                                        flag = false;
                                        break;
                                    }
                                    else
                                        flag = true;
                                }
                            }
                            if (flag)
                            {
                                objHeaderSelectCheckbox.Checked = true;
                            }
                        }
                    }
                    else
                        if (grd.PageIndex == PageCount - 1)
                        {
                            // Row count of the last page, e.g. 23 employees, PageSize 10 and
                            // PageCount 3 give 23 - 10 * 2 = 3, so checking all three rows there
                            // counts as a full page.
                            int LastPageSize = Convert.ToInt32(Session["TotalEmployees"].ToString()) - (PageSize * (PageCount - 1));
                            if (i == LastPageSize)
                            {
                                if (!(Session["EmpIDs"] == null && Session["EmpIDs"].ToString() != string.Empty))
                                {
                                    empIDCol = GetEmployeeIdsInOtherPagesOfGrid();
                                    char[] id = { ',' };
                                    String[] abc = Session["EmpIDs"].ToString().Split(id);
                                    String[] xyz = empIDCol.Split(id);
                                    Array.Sort(abc);
                                    Array.Sort(xyz);
                                    if (abc.Length == xyz.Length)
                                    {
                                        for (int j = 0; j < xyz.Length; j++)
                                        {
                                            if (abc[j] != xyz[j])
                                            {
                                                flag = false;
                                                break;
                                            }
                                            else
                                                flag = true;
                                        }
                                    }
                                    if (flag)
                                    {
                                        objHeaderSelectCheckbox.Checked = true;
                                    }
                                }
                            }
                        }
                }
            }
        }
    }
    /// <summary>
    /// Before the page changes, checked IDs on the current page are appended to Session["EmpIDs"]
    /// and the header state saved, because rebinding replaces the row checkboxes; after the new
    /// page is bound, CheckSwipes_CheckBox moves its listed IDs back into checkboxes.
    /// </summary>
    protected void grd_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        grd.EnableViewState = true;
        string empIDCol = "";
        CheckBox objGridSelectCheckbox = new CheckBox();
        foreach (GridViewRow row in grd.Rows)
        {
            objGridSelectCheckbox = (CheckBox)row.Cells[0].FindControl("deletethis");
            if (objGridSelectCheckbox.Checked)
            {
                if (empIDCol == "")
                {
                    empIDCol = ((Label)row.FindControl("lblEID")).Text.ToString();
                }
                else
                {
                    empIDCol = empIDCol + "," + ((Label)row.FindControl("lblEID")).Text.ToString();
                }
            }
        }
        // Session["EmpIDs"] must be non-null here; Page_Load sets it to an empty string on first
        // load.
        if (Session["EmpIDs"].ToString() == "")
        {
            Session["EmpIDs"] = empIDCol;
        }
        else if (empIDCol != "")
        {
            Session["EmpIDs"] = Session["EmpIDs"] + "," + empIDCol;
        }
        CheckBox objGridSelectCheckbox1 = new CheckBox();
        objGridSelectCheckbox1 = (CheckBox)grd.HeaderRow.Cells[0].FindControl("checkall");
        Session["SelectAllStatus"] = objGridSelectCheckbox1.Checked;
        grd.PageIndex = e.NewPageIndex;
        // Once Search has been clicked, paging rebinds with the dropdown filter instead of all
        // employees.
        if (Convert.ToInt16(Session["SearchBut"]) == 1)
        {
            SearchBindGrid();
        }
        else
        {
            BindGrid();
        }
        CheckSwipes_CheckBox();
    }

    protected void grd_PageIndexChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Shows the flexible column as a localized Yes in blue when the bound text is "True"; any
    /// other value, an empty one included, reads No.
    /// </summary>
    protected void grd_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label lblFlexi = (Label)e.Row.Cells[1].FindControl("lblFlexi");
            if (lblFlexi.Text == "True")
            {
                lblFlexi.ForeColor = System.Drawing.Color.Blue;
                lblFlexi.Text = rm.GetString("ShiftSetting_Yes", ci);
            }
            else
            {
                lblFlexi.Text = rm.GetString("ShiftSetting_No", ci);
            }
        }
        if (e.Row.RowType == DataControlRowType.Header)
        {
        }

    }
    
    /// <summary>
    /// Sets the flexible flag to 1. With the header checkbox on, the whole cached table is written
    /// as XML and sent in one UpdateFlexi_All call; otherwise each checked page row and each ID in
    /// Session["EmpIDs"] is updated one by one.
    /// </summary>
    protected void btnFlexi_Click(object sender, System.EventArgs e)
    {
        FlexiEventData objFlexiEd = new FlexiEventData();
        int i = 0;
        int empID=0;
        string chkValidID = string.Empty;
        string chkUnValidID = string.Empty;
        DataTable dtEmp = new DataTable();
        dtEmp = (DataTable)ViewState["dtEmployee"];
        string empIDs = System.Convert.ToString(Session["EmpIDs"]);
        char[] charComma = { ',' };
        string[] words = empIDs.Split(charComma);
        CheckBox objGridSelectCheckbox = new CheckBox();
        CheckBox objHeaderSelectCheckbox = new CheckBox();
        intCount = dtEmp.Rows.Count;
        objHeaderSelectCheckbox = (CheckBox)grd.HeaderRow.Cells[0].FindControl("checkall");
        if (objHeaderSelectCheckbox.Checked)
        {

            StringWriter swriter = new StringWriter();
            dtEmp.WriteXml(swriter);       
            objFlexiEd.UpdateFlexi_All(1, swriter.ToString());
            CheckGrid = true;
        }
        else
        {
            foreach (GridViewRow row in grd.Rows)
            {
                objGridSelectCheckbox = (CheckBox)row.Cells[0].FindControl("deletethis");
                if (objGridSelectCheckbox.Checked)
                {
                    string empID_Grid = ((Label)row.FindControl("lblEID")).Text.ToString();
                    // The checked row is matched against the cached table to get its numeric
                    // empAutoID; IDs not in the table are skipped.
                    for (i = 0; i < intCount; i++)
                    {
                        if (dtEmp.Rows[i]["empAutoID"].ToString() == empID_Grid)
                        {
                            empID = Convert.ToInt32(dtEmp.Rows[i]["empAutoID"]);
                            objFlexiEd.UpdateFlexi(empID, 1);
                            CheckGrid = true;
                        }
                    }
                }
            }


            // Then the selections saved from other pages; splitting an empty list gives one empty
            // token, which matches no row.
            foreach (string word in words)
            {
                for (i = 0; i < intCount; i++)
                {
                    if (dtEmp.Rows[i]["empAutoID"].ToString() == word)
                    {
                        empID = Convert.ToInt32(dtEmp.Rows[i]["empAutoID"].ToString());
                        objFlexiEd.UpdateFlexi(empID, 1);
                        CheckGrid = true;
                    }
                }
            }

        }
        // No update call gives the select-a-record alert; otherwise a success alert closes the
        // popup.
        if (CheckGrid == false)
        {
            Message(rm.GetString("Alert_SelectAnyRecord", ci));
        }
        else
        {
            string strScript = "<script language='javascript' type='text/javascript'>";
            strScript = strScript + "alert('" + rm.GetString("Alert_Flexible_flag_Updated_Successfully", ci) + "');self.close();";
            strScript += " </script>";
            RegisterStartupScript("closeScript", strScript);
        }
    }

    /// <summary>
    /// Same steps as btnFlexi_Click with flag 0, tracking success in the local flag instead of
    /// CheckGrid.
    /// </summary>
    protected void btnNonFlexi_Click(object sender, EventArgs e)
    {
        FlexiEventData objFlexiEd = new FlexiEventData();
        bool flag = false;
        int i = 0;
        int empID=0;
        string chkValidID = string.Empty;
        string chkUnValidID = string.Empty;
        DataTable dtEmp = new DataTable();
        dtEmp = (DataTable)ViewState["dtEmployee"];
        string empIDs = System.Convert.ToString(Session["EmpIDs"]);
        char[] charComma = { ',' };

        string[] words = empIDs.Split(charComma);
        CheckBox objGridSelectCheckbox = new CheckBox();
        CheckBox objHeaderSelectCheckbox = new CheckBox();
        intCount = dtEmp.Rows.Count;
        objHeaderSelectCheckbox = (CheckBox)grd.HeaderRow.Cells[0].FindControl("checkall");
        if (objHeaderSelectCheckbox.Checked)
        {
            StringWriter swriter = new StringWriter();
            dtEmp.WriteXml(swriter);
            string s1 = swriter.ToString();    
            objFlexiEd.UpdateFlexi_All(0, s1);
            flag = true;
        }
        else
        {
            foreach (GridViewRow row in grd.Rows)
            {
                objGridSelectCheckbox = (CheckBox)row.Cells[0].FindControl("deletethis");
                if (objGridSelectCheckbox.Checked)
                {
                    string empID_Grid = ((Label)row.FindControl("lblEID")).Text.ToString();
                    for (i = 0; i < intCount; i++)
                    {
                        if (dtEmp.Rows[i]["empAutoID"].ToString() == empID_Grid)
                        {
                            empID = Convert.ToInt32(dtEmp.Rows[i]["empAutoID"]);
                            objFlexiEd.UpdateFlexi(empID, 0);
                            flag = true;
                        }
                    }
                }
            }
            foreach (string word in words)
            {
                for (i = 0; i < intCount; i++)
                {
                    if (dtEmp.Rows[i]["empAutoID"].ToString() == word)
                    {
                        empID = Convert.ToInt32(dtEmp.Rows[i]["empAutoID"].ToString());
                        objFlexiEd.UpdateFlexi(empID, 0);
                        flag = true;
                    }
                }
            }
        }
        if (flag == false)
        {
            Message(rm.GetString("Alert_SelectAnyRecord", ci));
        }
        else
        {
            string strScript = "<script language='javascript' type='text/javascript'>";
            strScript = strScript + "alert('" + rm.GetString("Alert_Flexible_flag_Updated_Successfully", ci) + "');self.close();";
            strScript += " </script>";
            RegisterStartupScript("closeScript", strScript);
        }
    }

    /// <summary>
    /// Marks that paging must keep the dropdown filter and restarts at the first page, since the
    /// filtered result may have fewer pages.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        Session["SearchBut"] = 1;
        grd.PageIndex = 0;
        SearchBindGrid();
    }
}
