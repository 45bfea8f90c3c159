/*
 * Code-behind for a page that picks a date and two employee filters for a daily leave and
 * permission report. Page_Load checks view rights, sets the default date and a client-side layout
 * from the query string, and binds the reporting-person and sanctioning-authority lists.
 * btn_View_Click runs four queries and redirects to the grid page if any of them returns rows;
 * otherwise it shows an alert. In schedule mode, IDTest1_Click switches the layout, and
 * btnSave_Click writes a filter string into the opener window and closes the popup. strFromdate is
 * set in Page_Load, which ASP.NET runs before the click handlers that read it.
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
using System.Globalization;
using System.Text;

public class Reports_TA_UI_LeavePermissionDailyReport : Base.BasePage
{
    #region "Class declaration"
    /// <summary>
    /// Serves both the individual-user check in Page_Load and the rights lookup in UserRights.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();

    HeaderInformation hdrTable = new HeaderInformation();
    GetReports rptEmp = new GetReports();
    cls_Common objCommon = new cls_Common();
    EmployeeEventData objEmployee = new EmployeeEventData();
    Rpt_Common rptcommon = new Rpt_Common();
    /// <summary>
    /// Recomputed on every request in Page_Load from the user group name. A value of 1 or more
    /// marks an individual user, which drives the list binding and the level and employee choice in
    /// the click handlers.
    /// </summary>
    int intIndividualUser = 0;
    #endregion

    protected System.Web.UI.WebControls.Label lblShiftReport;

    protected System.Web.UI.WebControls.SiteMapPath site;

    protected System.Web.UI.HtmlControls.HtmlGenericControl conHeader;

    protected System.Web.UI.WebControls.Label lblFilter;

    protected System.Web.UI.WebControls.HiddenField Hidden1;

    protected System.Web.UI.WebControls.HiddenField hdnReportFilters;

    protected System.Web.UI.WebControls.HiddenField hdnReportType1;

    protected System.Web.UI.WebControls.HiddenField hdnCompanyId1;

    protected System.Web.UI.WebControls.Label lblTimePeriod;

    protected System.Web.UI.WebControls.TextBox txtFromDate;

    protected System.Web.UI.WebControls.RequiredFieldValidator reqFromDate;

    protected UserControls_TA_uc_OrgLevelFilter_Updated TA_uc_OrgLevel_Filter1;

    protected System.Web.UI.WebControls.PlaceHolder PlaceHolderShift;

    protected System.Web.UI.WebControls.Button IDTest1;

    protected System.Web.UI.WebControls.Label lbl_ReportingTo;

    protected System.Web.UI.WebControls.DropDownList ddl_ReportingToNew;

    protected System.Web.UI.WebControls.Label lbl_LeaveSanctioninguthority;

    protected System.Web.UI.WebControls.DropDownList ddl_LeaveSancAuthorityNew;

    protected System.Web.UI.WebControls.LinkButton btn_View;

    protected System.Web.UI.WebControls.Button btnSave;

    protected System.Web.UI.WebControls.Button btnBack;

    protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;

    /// <summary>
    /// rm and ci are rebuilt on every request in Page_Load, because page fields do not survive
    /// between requests. LoadStrings needs both of them.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;

    #region "Property Declaration"
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }
    #endregion
    /// <summary>
    /// This method is used to initialize control resources, check user rights and load report filter values if any
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">EventArgs</param>
    protected override void Page_Load(object sender, EventArgs e)
    {

        objCommon.menu("LeaveReports", "112");
        base.Page_Load(sender, e);
        if (!Page.IsPostBack)
        {
            // Set only on the first load, since a hidden field keeps its value across postbacks.
            // If the Session["IDateFormat"] entry is missing, ToString throws a
            // NullReferenceException.
            Hidden1.Value = Session["IDateFormat"].ToString();
            CheckPages(0);
        }

        String szResourceName;
        szResourceName = Session["Session_ActiveLanguage"].ToString();
        // The base name of the resource set comes from the session's active language, looked up in
        // the App_GlobalResources assembly.
        rm = new ResourceManager(szResourceName, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // UserRights may redirect to the landing page. Response.Redirect ends the request there,
        // so the rest of Page_Load does not run.
        UserRights();
        if (!IsPostBack)
        {
            // Round-tripping through ToShortDateString and Convert.ToDateTime drops the time of
            // day. Today's date is then shown in the session's MDateFormat as the default
            // from-date.
            this.txtFromDate.Text = Convert.ToDateTime(System.DateTime.Now.ToShortDateString()).ToString(Session["MDateFormat"].ToString());
            if (Request.QueryString["Source"] != null)
            {
                // Email mode hides the menus, the logo header and the modify-level and time-period
                // sections. It shows Save and Back in place of View, so the page only collects
                // filters.
                if (Request.QueryString["Source"].ToString() == "Email")
                {
                    string sScript = "";
                    sScript += "<script language='javascript'>";
                    sScript += "document.getElementById('ctl00_TA_uc_MainMenu1_divMenu').style.display = 'none';";
                    sScript += "document.getElementById('ctl00_TA_uc_MainMenu1_Div1').style.display = 'none';";
                    sScript += "document.getElementById('ctl00_TA_uc_MainMenu1_Div2').style.display = 'none';";
                    sScript += "document.getElementById('ctl00_TA_uc_MainMenu1_Div3').style.display = 'none';";
                    sScript += "document.getElementById('ctl00_TA_uc_Header1_RptLogoHeader').style.display = 'none';";
                    sScript += "document.getElementById('ctl00_BodyContentPHRpt_Modifylevel').style.display = 'none';";
                    sScript += "document.getElementById('ctl00_BodyContentPHRpt_TimePeriod').style.display = 'none';";
                    sScript += "</script>";
                    // This registration shares the key "Script" with the else branch. Only one of
                    // the two runs on a given load.
                    Page.RegisterStartupScript("Script", sScript);
                    btnSave.Visible = true;
                    btn_View.Visible = false;
                    btnBack.Visible = true;
                    IDTest1.Visible = false;
                }
            }
            else
            {
                // Without a Source parameter, only the modify-level section is hidden and the
                // normal View button stays.
                string sScript = "";
                sScript += "<script language='javascript'>";
                sScript += "document.getElementById('ctl00_BodyContentPHRpt_Modifylevel').style.display = 'none';";
                sScript += "</script>";
                Page.RegisterStartupScript("Script", sScript);
                IDTest1.Visible = false;
            }

            // This check runs after the Source branch, so with a ScheduleId present IDTest1 ends
            // up visible even when Email mode hid it. The client function GethiddenValue is called
            // on load.
            if (Request.QueryString["ScheduleId"] != null)
            {
                string strData = "<script language='javascript' type='text/javascript'>";
                strData += "GethiddenValue();";
                strData += " </script>";
                Page.RegisterStartupScript("setScript", strData);
                IDTest1.Visible = true;
            }

        }

        // Runs on every request, including postbacks, so the click handlers always see the current
        // user's status.
        intIndividualUser = objCheckUser.CheckIndividualUser(Session["UserGroupName"].ToString());
        if (intIndividualUser >= 1)
        {
            // Individual users lose every control in this placeholder.
            PlaceHolderShift.Controls.Clear();
        }

        gstrDateFormat = Session["MDateFormat"].ToString();
        strFromdate = txtFromDate.Text;
        // On a postback, txtFromDate.Text holds the posted value. strFromdate therefore reflects
        // the user's entry before any click handler reads it.
        strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
        // Both lists are bound on the first load only. Their items and the posted selection are
        // kept in view state across postbacks. An individual user's lists are out of the page
        // (no view state), so they are bound on every request.
        if (!IsPostBack || intIndividualUser >= 1)
        {
            // Reached on the first load, and on every request for an individual user.
            fillReportingddl();
            fillSanctioningddl();
        }
    }

    /// <summary>
    /// This method is used to the compare the From date
    /// </summary>
    /// <param name="s">sender</param>
    /// <param name="e">server validate event argument</param>
    public void ValidateFromDate(object s, System.Web.UI.WebControls.ServerValidateEventArgs e)
    {
        try
        {
            strFromdate = txtFromDate.Text;
            gstrDateFormat = Session["MDateFormat"].ToString();
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);

            // Today's date at midnight, so the difference below counts whole days only.
            DateTime ls_Currentdate = Convert.ToDateTime(DateTime.Today.Date);
            DateTime ldt_date = DateTime.Parse(strFromdate);
            System.TimeSpan diffResult = ldt_date.Subtract(ls_Currentdate);
            int result = diffResult.Days;
            // Today gives 0 and is valid; any past date gives a negative count and is valid.
            // Tomorrow gives 1 and fails, so future from-dates are rejected.
            if (result <= 0)
                e.IsValid = true;
            else
                e.IsValid = false;
        }
        catch
        {
            // Any failure to convert or parse the text, such as an empty or malformed date, marks
            // the field invalid.
            e.IsValid = false;
        }
    }
    #region "Events handling "

    /// <summary>
    /// This method is used to fetch the leave and permission data and open the report grid
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">EventArgs</param>
    protected void btn_View_Click(object sender, EventArgs e)
    {
        // Every step below runs only when all validators on the page pass.
        if (Page.IsValid)
        {
            DataTable dtt = new DataTable();
            // Builds a one-row header table. Its FromDate is shown as dd-MMM-yyyy, for example
            // "05-Mar-…" style, and its ToDate stays empty.
            dtt = hdrTable.CreateHeader();
            dtt.TableName = "Header";

            DataRow drr;

            drr = dtt.NewRow();
            drr["Link"] = 1;
            drr["Hdr1"] = "";
            drr["Hdr2"] = "";
            drr["Address1"] = "";
            drr["Address2"] = "";
            drr["ReportName"] = "Monthly Attendance Report";
            if (txtFromDate.Text != "")
            {
                // strFromdate is parsed with the current thread culture, which Page_Load leaves in
                // ci.
                DateTime dat = DateTime.Parse(strFromdate);
                drr["FromDate"] = dat.ToString("dd-MMM-yyyy");
            }
            else
                drr["FromDate"] = "";
            drr["ToDate"] = "";
            dtt.Rows.Add(drr);

            string dtFrom;
            dtFrom = "";
            if (txtFromDate.Text != "")
                dtFrom = strFromdate;
            System.Data.DataSet dscount = new System.Data.DataSet();
            int intDummyEmployeeCodeID1;
            string Applicationtype = string.Empty;
            string levelid = string.Empty;
            string EmployeeCodeId = string.Empty;
            // An individual user gets an empty level id. Other users get a level id that getNodes
            // derives from the session's parentLevelId and LevelRights.
            if (intIndividualUser >= 1)
            {
                Applicationtype = string.Empty;
                intDummyEmployeeCodeID1 = 0;
                levelid = string.Empty;
                EmployeeCodeId = this.Session["EmployeeCodeId"].ToString();
            }
            else
            {
                levelid = rptcommon.getNodes((int)(Convert.ToInt16(this.Session["parentLevelId"])), Convert.ToString(this.Session["LevelRights"]));
            }

            System.Data.DataSet dstt = new System.Data.DataSet();
            System.Data.DataSet ds = new System.Data.DataSet();
            System.Data.DataSet dss = new System.Data.DataSet();

            string EmpAutoID = string.Empty;

            // "False" sends 0 as the employee id, and any other value sends the session's
            // EmpAutoID. If ReportsBasedOn is absent, EmpAutoID stays empty and Convert.ToInt64
            // below throws FormatException.
            if (this.Session["ReportsBasedOn"] != null)
            {
                if (this.Session["ReportsBasedOn"].ToString() == "False")
                {
                    EmpAutoID = "0";

                }
                else
                {
                    EmpAutoID = this.Session["EmpAutoID"].ToString();

                }

            }

            // Leave data is queried with "P" and "U", and permission data likewise, making four
            // calls with the same filters. In each list, index 0 sends 0; any other item sends its
            // employee_id value parsed as a 64-bit integer.
            dscount = rptEmp.SelectLeavePermissionDailyReport_Leaves_Angler(dtFrom, levelid, "P", Convert.ToInt64(EmpAutoID),
                Convert.ToInt64(ddl_ReportingToNew.SelectedIndex != 0 ? Convert.ToInt64(ddl_ReportingToNew.SelectedValue) : 0),
                Convert.ToInt64(ddl_LeaveSancAuthorityNew.SelectedIndex != 0 ? Convert.ToInt64(ddl_LeaveSancAuthorityNew.SelectedValue) : 0),
                Convert.ToInt16(this.Session["parentLevelId"]), this.Session["UserGroupName"].ToString());

            dstt = rptEmp.SelectLeavePermissionDailyReport_Leaves_Angler(dtFrom, levelid, "U", Convert.ToInt64(EmpAutoID),
                Convert.ToInt64(ddl_ReportingToNew.SelectedIndex != 0 ? Convert.ToInt64(ddl_ReportingToNew.SelectedValue) : 0),
                Convert.ToInt64(ddl_LeaveSancAuthorityNew.SelectedIndex != 0 ? Convert.ToInt64(ddl_LeaveSancAuthorityNew.SelectedValue) : 0),
            Convert.ToInt16(this.Session["parentLevelId"]), this.Session["UserGroupName"].ToString());

            ds = rptEmp.SelectLeavePermissionDailyReport_Permission_Angler(dtFrom, levelid, "P", Convert.ToInt64(EmpAutoID),
                Convert.ToInt64(ddl_ReportingToNew.SelectedIndex != 0 ? Convert.ToInt64(ddl_ReportingToNew.SelectedValue) : 0),
                Convert.ToInt64(ddl_LeaveSancAuthorityNew.SelectedIndex != 0 ? Convert.ToInt64(ddl_LeaveSancAuthorityNew.SelectedValue) : 0),
                Convert.ToInt16(this.Session["parentLevelId"]), this.Session["UserGroupName"].ToString());

            dss = rptEmp.SelectLeavePermissionDailyReport_Permission_Angler(dtFrom, levelid, "U", Convert.ToInt64(EmpAutoID),
                Convert.ToInt64(ddl_ReportingToNew.SelectedIndex != 0 ? Convert.ToInt64(ddl_ReportingToNew.SelectedValue) : 0),
                Convert.ToInt64(ddl_LeaveSancAuthorityNew.SelectedIndex != 0 ? Convert.ToInt64(ddl_LeaveSancAuthorityNew.SelectedValue) : 0),
                Convert.ToInt16(this.Session["parentLevelId"]), this.Session["UserGroupName"].ToString());

            // The grid page gets these two filters through the session, not the query string. A
            // value of "-Select-" is stored as "0".
            if (ddl_ReportingToNew.SelectedValue != "-Select-")
                this.Session["ddlReportingTo"] = ddl_ReportingToNew.SelectedValue;
            else
                this.Session["ddlReportingTo"] = "0";

            if (ddl_LeaveSancAuthorityNew.SelectedValue != "-Select-")
                this.Session["ddlSanctioningAuthority"] = ddl_LeaveSancAuthorityNew.SelectedValue;
            else
                this.Session["ddlSanctioningAuthority"] = "0";

            // "Table" is the default name a DataAdapter gives the first result set. A row in any
            // of the four results is enough to redirect. The date, level id and parent level id go
            // in the query string.
            if (dscount.Tables["Table"].Rows.Count != 0 || dstt.Tables["Table"].Rows.Count != 0 || ds.Tables["Table"].Rows.Count != 0 || dss.Tables["Table"].Rows.Count != 0)
            {
                Response.Redirect("TA_UI_LeavePermissionDailyReportGrid.aspx?ReportName1=MonthlyAttendance&dtFrom=" + dtFrom +
                                  "&Level=" + levelid + "&ReportName=DailyReport" + "&ParentLevelId=" + Convert.ToInt16(this.Session["parentLevelId"]));
            }
            else
            {
                // Reached only when all four queries return no rows. The user then stays on this
                // page and sees the alert.
                string sScript = "<script language='javascript'>";
                sScript += "alert('There is no record ');";
                sScript += "</script>";
                Page.RegisterStartupScript("Display Message", sScript);
            }


        }


    }
    /// <summary>
    /// Used in schedule mode to hand the chosen filters back to the window that opened this page.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            if (Page.IsValid)
            {
                string levelid = string.Empty;

                if (intIndividualUser >= 1)
                {
                    levelid = string.Empty;
                }
                else
                {
                    levelid = rptcommon.getNodes((int)(Convert.ToInt16(this.Session["parentLevelId"])), Convert.ToString(this.Session["LevelRights"]));
                }

                StringBuilder strFilters = new StringBuilder();

                // The filters are comma-separated "@name=value" pairs, the form IDTest1_Click
                // later splits. Duration_From and IntimationType are literal tokens, and
                // @EmpAutoId is always 0 here.
                strFilters.Append("@fromDat= Duration_From ,");
                strFilters.Append("@LevelID=" + levelid + ",");
                strFilters.Append("@IntimationType=IntimationType,");
                strFilters.Append("@EmpAutoId=0,");
                // Same list-to-number rule as the View queries: index 0 gives 0, otherwise the
                // selected employee_id.
                strFilters.Append("@ReportingTo= " + Convert.ToString(ddl_ReportingToNew.SelectedIndex != 0 ? Convert.ToInt64(ddl_ReportingToNew.SelectedValue) : 0) + ",");
                strFilters.Append("@SanctioningAuthority= " + Convert.ToString(ddl_LeaveSancAuthorityNew.SelectedIndex != 0 ? Convert.ToInt64(ddl_LeaveSancAuthorityNew.SelectedValue) : 0) + ",");
                strFilters.Append("@ParentId=" + Convert.ToInt16(this.Session["parentLevelId"]) + ",");
                strFilters.Append("@UserGroupName=" + this.Session["UserGroupName"].ToString());

                string s = "<script language=\"javascript\">";
                // The script fills the opener's hdnFilters and hdnCompanyId fields, then closes
                // this popup.
                s = s + "{window.opener.parent.document.getElementById('ctl00_BodyContentPH_hdnFilters').value='";

                s = s + strFilters;
                s = s + "'; window.opener.parent.document.getElementById('ctl00_BodyContentPH_hdnCompanyId').value='";

                s = s + Convert.ToInt32(this.Session["parentLevelId"]);

                s = s + "';}";
                s = s + "self.close();";
                s = s + "</script>";
                // Response.Write puts the script ahead of the page markup in the response.
                Response.Write(s);
            }
        }
        catch
        {
        }
    }
    /// <summary>
    /// This method is used to switch the page into schedule mode when report filters are present
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">EventArgs</param>
    protected void IDTest1_Click(object senser, EventArgs e)
    {

        // hdnReportFilters holds pairs in the form btnSave_Click writes. Each pair is split on '='
        // and the part after the first '=' is kept, so "@ParentId=3" yields "3".
        if (hdnReportFilters.Value != "")
        {
            String[] splitVal1 = new string[50];
            String[] splitVal2 = new string[50];
            string values = hdnReportFilters.Value;

            splitVal1 = values.Split(',');
            for (int i = 0; i < splitVal1.Length; i++)
            {
                String[] subVal = new string[5];
                subVal = splitVal1[i].Split('=');
                // A pair with no '=' throws IndexOutOfRangeException here. So does a 51st pair,
                // since splitVal2 has 50 slots.
                splitVal2[i] = subVal[1];
            }
            string strData = "";
            strData += "<script language='javascript'>";
            // Hides the same menus, logo and time-period sections as Email mode. The modify-level
            // section stays visible so the loaded filters can be changed.
            strData += "document.getElementById('ctl00_TA_uc_MainMenu1_divMenu').style.display = 'none';";
            strData += "document.getElementById('ctl00_TA_uc_MainMenu1_Div1').style.display = 'none';";
            strData += "document.getElementById('ctl00_TA_uc_MainMenu1_Div2').style.display = 'none';";
            strData += "document.getElementById('ctl00_TA_uc_MainMenu1_Div3').style.display = 'none';";
            strData += "document.getElementById('ctl00_TA_uc_Header1_RptLogoHeader').style.display = 'none';";
            strData += "document.getElementById('ctl00_BodyContentPHRpt_TimePeriod').style.display = 'none';";
            strData += "</script>";
            Page.RegisterStartupScript("Script", strData);
            btnSave.Visible = true;
            btn_View.Visible = false;
            btnBack.Visible = true;
            IDTest1.Visible = false;

        }



    }
    /// <summary>
    /// This method is used to close the generated report 
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">EventArgs</param>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        // Closes the report window on the client, with no server-side work.
        String sScript = "<script language='javascript'>";
        sScript += "window.close();";
        sScript += "</script>";
        Page.RegisterStartupScript("close report window", sScript);
    }
    #endregion

    /// <summary>
    /// Binds the reporting-person list with Name as text and employee_id as value. A null result or
    /// empty first table leaves the list as it was.
    /// </summary>
    private void fillReportingddl()
    {
        DataSet ds = new DataSet();
        ds = objEmployee.SelectReportingPerson_Angler();
        if (ds != null)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_ReportingToNew.DataSource = ds;
                ddl_ReportingToNew.DataTextField = "Name";
                ddl_ReportingToNew.DataValueField = "employee_id";
                ddl_ReportingToNew.DataBind();
            }
        }
    }

    /// <summary>
    /// Same binding as fillReportingddl, but filled from the sanctioning-person query.
    /// </summary>
    private void fillSanctioningddl()
    {
        DataSet ds = new DataSet();
        ds = objEmployee.SelectSanctioningPerson_Angler();
        if (ds != null)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_LeaveSancAuthorityNew.DataSource = ds;
                ddl_LeaveSancAuthorityNew.DataTextField = "Name";
                ddl_LeaveSancAuthorityNew.DataValueField = "employee_id";
                ddl_LeaveSancAuthorityNew.DataBind();
            }
        }
    }

    /// <summary>
    /// Two non-breaking spaces pad the localized caption. Page_Load must create rm before this
    /// runs.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);
    }
    /// <summary>
    /// This method is used to assign user rights
    /// </summary>
    private void UserRights()
    {
        // Looks up rights entry 44 for the session's user group. A null viewPrv counts the same as
        // 1 and shows View. When no row comes back, the user is sent to the landing page.
        ds_Checkuser = objCheckUser.checkRights(44, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == System.DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1)
            {
                btn_View.Visible = true;
            }
            else
            {
                btn_View.Visible = false;
            }
        }
        else
        {
            Response.Redirect("ReportsLandingPage.aspx");
        }
    }

    /// <summary>
    /// strFromdate is the from-date after DateConvertion, written by Page_Load and ValidateFromDate
    /// and read by btn_View_Click. gstrDateFormat holds the session's MDateFormat used for that
    /// conversion.
    /// </summary>
    private string strFromdate;
    private string gstrDateFormat;
}
