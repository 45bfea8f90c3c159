/*
 * Code-behind for the leave analysis report page. On every request it loads localised captions,
 * checks view rights, works out whether the user is an individual user, and converts the from and
 * to dates from the session display format into strFromdate and strTodate. The validators and
 * btn_View_Click read those fields later in the same request. On first load it fills the category,
 * type, month and year lists and sets both dates to today. It also rebuilds Session["Remarks"]
 * from the notes in grdRemarks for the month held in Session["Date"]. The View button builds a
 * header row, collects the filters and writes a script that opens the report viewer with them in
 * the query string, while notes are saved and deleted through rptEmp, after which the page reloads
 * itself.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Globalization;
using System.Resources;
using System.Data.SqlClient;
using System.Reflection;
using System.Threading;

public partial class Reports_TA_UI_Report_LeaveAnalysis : Base.BasePage
 {
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    HeaderInformation hdrTable = new HeaderInformation();
    GetReports rptEmp = new GetReports();
    Rpt_Common rptcommon = new Rpt_Common();
    LeaveSettingsEventData_Angler objLeaveEventData = new LeaveSettingsEventData_Angler();
    cls_Common objCommon = new cls_Common();
    EmployeeEventData objEmployee = new EmployeeEventData();
    /// <summary>
    /// Holds the result of checkRights; row 0's viewPrv column decides whether btn_View is shown.
    /// </summary>
    DataSet ds_Checkuser = new DataSet();
    DataSet ds_LeaveType = new DataSet();
    /// <summary>
    /// Set on every request from CheckIndividualUser; a value of 1 or more hides the employee
    /// picker and makes the report use the session's own employee code.
    /// </summary>
    int intIndividualUser = 0;

    /// <summary>
    /// Built per request in Page_Load from the session language, so it must be set before
    /// LoadStrings runs, since LoadStrings reads every caption through it.
    /// </summary>
    ResourceManager rm;
	CultureInfo ci;

    /// <summary>
    /// Converted date strings. Page_Load fills them on every request, the validators overwrite
    /// them, and btn_View_Click parses them for the header and query string.
    /// </summary>
    string strFromdate;
    string gstrDateFormat;
    string strTodate;

    /// <summary>
    /// Runs before any control event handler, which is why the date fields are converted here
    /// rather than in the button handler.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        // The active language names the resource set looked up in App_GlobalResources; a missing
        // session value makes ToString throw.
        string languageForDataBinding = Session["Session_ActiveLanguage"].ToString();
		rm = new ResourceManager(languageForDataBinding, Assembly.Load("App_GlobalResources"));
		ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        LoadStrings(ci);
        // UserRights may redirect to the landing page, so anything after it is skipped when the
        // user has no rights row.
        UserRights();

        if (!IsPostBack)
        {
            // 82 is the same page identifier that UserRights passes to checkRights.
            objCommon.menu("LeaveReports", "82");

            Session["Remarks"] = "";

            BindingEmployeeCategoryandType();
            Hidden1.Value = Session["IDateFormat"].ToString();

            // Going through ToShortDateString and back drops the time, so the box shows today in
            // the session's MDateFormat.
            this.txtFromDate.Text = Convert.ToDateTime(System.DateTime.Now.ToShortDateString()).ToString(Session["MDateFormat"].ToString());
            this.txtToDate.Text = Convert.ToDateTime(System.DateTime.Now.ToShortDateString()).ToString(Session["MDateFormat"].ToString());
            AddMonthNames();
            AddEndYearsList();
            // Builds a month/1/year string for the first day of the chosen month; with month value
            // 3 the text starts "3/1/" followed by the selected year.
            String strDate = ddlMonth.SelectedItem.Value + "/1/" + ddlYear.SelectedItem.Value;
            Session["Date"] = strDate;

            // After binding, Session["Remarks"] becomes all non-empty lblNotes texts joined with
            // no separator, empty when the grid has no rows.
            grdRemarks.DataBind();
            Session["Remarks"] = "";
            foreach (GridViewRow gr in grdRemarks.Rows)
            {
                Label lblNotes = (Label)gr.FindControl("lblNotes");
                if (lblNotes.Text != "")
                {
                    Session["Remarks"] = Session["Remarks"] + lblNotes.Text;
                }

            }

            // All three intimation types start ticked, so a first View includes every kind of
            // leave.
            chkPlannedLeave.Checked = true;
            chkUnPlannedLeaveWI.Checked = true;
            chkUnPlannedLeaveWOI.Checked = true;
        }

        // Checked on postbacks too, so the employee section stays hidden for individual users on
        // every request, not just the first.
        intIndividualUser = objCheckUser.CheckIndividualUser(Session["UserGroupName"].ToString());
        if (intIndividualUser >= 1)
        {
            PlaceHolderLeaveApplication.Controls.Clear();
            divEmployeeDetails.Visible = false;
        }

        // Re-read each request so the conversions below follow the user's current display format.
        gstrDateFormat = Session["MDateFormat"].ToString();

        strFromdate = txtFromDate.Text;
        strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);

        strTodate = txtToDate.Text;
        strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
    }
    /// <summary>
    /// A null DataSet or an empty first table leaves the matching dropdown unbound; a DataSet with
    /// no tables would throw on Tables[0].
    /// </summary>
    void BindingEmployeeCategoryandType()
    {


        DataSet ds = new DataSet();
        ds = objEmployee.SelectCategoryDetailsEmployee(string.Empty);
        if (ds != null)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                
                    this.ddlEmpCatagory.DataSource = ds;
                    ddlEmpCatagory.DataTextField = "CategoryName";
                    ddlEmpCatagory.DataValueField = "CategoryId";
                    ddlEmpCatagory.DataBind();
                
            }
            ds.Dispose();
        }


        DataSet dsType = new DataSet();
        dsType = objEmployee.SelectTypeDetailsEmployee(string.Empty);
        if (dsType != null)
        {
            if (dsType.Tables[0].Rows.Count > 0)
            {
                
                    this.ddlEmpType.DataSource = dsType;
                    ddlEmpType.DataTextField = "TypeName";
                    ddlEmpType.DataValueField = "TypeId";
                    ddlEmpType.DataBind();
                
            }
            dsType.Dispose();
        }
    }



    /// <summary>
    /// Valid only when the from date is not later than today: tomorrow gives span.Days 1 and fails,
    /// today gives 0 and passes. Any exception, such as unparsable text, is swallowed and e.IsValid
    /// keeps whatever value it already had.
    /// </summary>
    public void ValidateFromDate(Object s, ServerValidateEventArgs e)
	{
		try
		{
			strFromdate = txtFromDate.Text;

            gstrDateFormat = Session["MDateFormat"].ToString();
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);

			DateTime todayDate = Convert.ToDateTime(System.DateTime.Today.Date);
			DateTime fromdate = DateTime.Parse(strFromdate);
			TimeSpan span = fromdate.Subtract(todayDate);
			int dateDiff = span.Days; 
			if (dateDiff > 0)
				e.IsValid =false; 
			else
				e.IsValid =true;
		}
		catch
		{
		}
	}

	/// <summary>
	/// Same rule as ValidateFromDate applied to the to date, with the converted result stored back
	/// into strTodate.
	/// </summary>
	public void ValidateToDate(Object s, ServerValidateEventArgs e)
	{
		try
		{
			gstrDateFormat = Session["MDateFormat"].ToString();
			strTodate = txtToDate.Text;
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);

			DateTime todayDate = Convert.ToDateTime(System.DateTime.Today.Date);
			DateTime todate = DateTime.Parse(strTodate);
			TimeSpan span = todate.Subtract(todayDate);
			int dateDiff = span.Days; 
			if (dateDiff > 0)
				e.IsValid =false; 
			else
				e.IsValid =true;
		}
		catch
		{
		}
	}

	/// <summary>
	/// Fails only when the to date comes before the from date: from the 10th and to the 9th gives
	/// span.Days of -1. Equal dates give 0 and pass.
	/// </summary>
	public void CompareDate(Object s, ServerValidateEventArgs e)
	{
		try
		{
            strFromdate = txtFromDate.Text;
            strTodate = txtToDate.Text;

			gstrDateFormat = Session["MDateFormat"].ToString();
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);

			DateTime todate  = DateTime.Parse(strTodate);
			DateTime fromdate = DateTime.Parse(strFromdate);
			TimeSpan span = todate.Subtract(fromdate); 
			int dateDiff = span.Days; 
			if(dateDiff < 0) 
				e.IsValid =false; 
			else
				e.IsValid =true;
		}
		catch
		{
		}
	}


    protected void btn_View_Click(object sender, EventArgs e)
    {
        // The entry date box is cleared on every View click, before validation.
        txtEntryDate.Text = string.Empty;
        try
        {
            // Stops when any validator on the page has failed, so no report window opens.
            if (!Page.IsValid) return;

            string strValue = string.Empty;
            string strWindowName = string.Empty;
            // A parentLevelId of 0 means no company is selected; the handler alerts and returns
            // before building anything.
            if (Convert.ToInt32(Session["parentLevelId"]) == 0)
            {
                strValue = "";
                strValue = strValue + "<script language='javascript'>";
                strWindowName = "LeaveSanction";
                strValue = strValue + "alert('" + "Select a company" + "');";
                strValue = strValue + "</script>";
                Page.RegisterStartupScript("AlertManualApproval", strValue);
                return;
            }




            DataTable dtHeader = new DataTable();
            dtHeader = hdrTable.CreateHeader();
            dtHeader.TableName = "Header";
            // Address1 carries the remarks text, and the dates are shown as dd-MMM-yyyy in the
            // header.
            DataRow dr = dtHeader.NewRow();
            dr["Link"] = 1;
            dr["Hdr1"] = string.Empty;
            dr["Hdr2"] = string.Empty;
            dr["Address1"] = txtRemarks.Text.Trim();
            dr["Address2"] = string.Empty;
            dr["ReportName"] = "Leave Analysis Report"; 
            Session["Remarks"] = txtRemarks.Text.Trim(); 
            if (txtFromDate.Text != string.Empty)
            {
                DateTime _Fromdate = DateTime.Parse(strFromdate);
                dr["FromDate"] = _Fromdate.ToString("dd-MMM-yyyy");
            }
            else dr["FromDate"] = string.Empty;

            if (txtToDate.Text != string.Empty)
            {
                DateTime _ToDate = DateTime.Parse(strTodate);
                dr["ToDate"] = _ToDate.ToString("dd-MMM-yyyy");
            }
            else dr["ToDate"] = string.Empty;

            dtHeader.Rows.Add(dr);

            string strFromDate = string.Empty;
            string strToDate = string.Empty;


            // An empty text box sends an empty date parameter instead of a converted value.
            if (txtFromDate.Text != string.Empty) strFromDate = strFromdate;
            if (txtToDate.Text != string.Empty) strToDate = strTodate;

            string lstrEmployeeName = string.Empty;
            string EmpCode = string.Empty;
            string lstrEmployeeName1 = string.Empty;
            string strLevel = string.Empty;
            // Individual users always report on their own EmployeeCodeId with no level filter,
            // ignoring the name and ID boxes.
            if (intIndividualUser >= 1)
            {
                lstrEmployeeName = string.Empty;
                strLevel = string.Empty;
                EmpCode = this.Session["EmployeeCodeId"].ToString();
            }
            else
            {
                lstrEmployeeName = txtEmployeeName.Text.ToString();
                EmpCode = txtEmployeeId.Text.ToString().Trim();
                // Single quotes are doubled only in the name passed to the viewer;
                // lstrEmployeeName keeps the raw text.
                lstrEmployeeName1 = txtEmployeeName.Text.Replace("'", "''");

                // Converts parentLevelId with Convert.ToInt16, so a value outside the short range
                // throws and falls to the catch block.
                strLevel = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
            }

            string strLeavePlanned = string.Empty;
            string strLeaveWI = string.Empty;
            string strLeaveWOI = string.Empty;
            

            // Each ticked box contributes its code ("Planned", "WI", "WOI"), and an unticked box
            // sends an empty string.
            if (chkPlannedLeave.Checked == true)
            {
                strLeavePlanned = "Planned";
            }
            if (chkUnPlannedLeaveWI.Checked == true)
            {
                strLeaveWI = "WI";
            }

            if (chkUnPlannedLeaveWOI.Checked == true)
            {
                strLeaveWOI = "WOI";
            }

            string strLoginId = string.Empty;             

            if (Session["ReportsBasedOn"] != null)
            {
                if (Session["ReportsBasedOn"].ToString() == "False")
                {
                    strLoginId = "0";
                }
                else
                {
                    strLoginId = Session["EmpAutoID"].ToString();
                }
            }

            
            // Session["Path"] points the viewer page at LeaveAnalysis.rpt beside this page.
            this.Session["Path"] = Server.MapPath("LeaveAnalysis.rpt");
            this.Session["Date"] = strFromDate;
            grdRemarks.DataBind();
            // This overwrites the remarks text stored a few lines earlier with the concatenated
            // grid notes.
            Session["Remarks"] = "";
            String lstrRemarks2 = "";
            foreach (GridViewRow gr in grdRemarks.Rows)
            {
                Label lblNotes = (Label)gr.FindControl("lblNotes");
                if (lblNotes.Text != "")
                {
                    Session["Remarks"] = Session["Remarks"] + lblNotes.Text; 
                }
                
            }

            strValue = "";
            strWindowName = "LeaveAnalysis";
            strValue = strValue + "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>";
            strValue = strValue + "<meta http-equiv='X-UA-Compatible' content='IE=document.documentMode;' />";
            strValue = strValue + "<script language='javascript'>";
            // Dates, employee code and name are JavaScript-encoded; level, parent level, user
            // group, grade and the leave codes are inserted as they are.
            strValue = strValue + "window.open('TA_UI_Report_ReportViewer.aspx?ReportName=" + strWindowName + "&dtFrom=" + HttpUtility.JavaScriptStringEncode(strFromDate) + "&dtTo=" + HttpUtility.JavaScriptStringEncode(strToDate) + "&empid=" + HttpUtility.JavaScriptStringEncode(EmpCode) + "&EmpName=" + HttpUtility.JavaScriptStringEncode(lstrEmployeeName1) + "&Level=" + strLevel + "&ParentLevelId=" + Convert.ToInt16(Session["parentLevelId"]) + "&UserGroupName=" + Session["UserGroupName"].ToString() + "&GradeLevel=" + Session["GradeLevel"].ToString() + "&strLeavePlanned=" + strLeavePlanned + "&strLeaveWI=" + strLeaveWI + "&strLeaveWOI=" + strLeaveWOI + "','',";
            strValue = strValue + "'left=10px, top=60px, width=1000px, height=600px,scrollbars=yes, status=no, resizable=yes');";


            strValue = strValue + "</script>";

            // Response.Write emits the script ahead of the rendered page, so the window opens as
            // the response loads.
            Response.Write(strValue);

            this.Session["Date"] = null;
            string strDate = ddlMonth.SelectedItem.Value + "/1/" + ddlYear.SelectedItem.Value;
            Session["Date"] = strDate;
        }
        catch (Exception Ex)
        {
            // Details go only to the trace; the user sees a fixed, HTML-encoded message.
            System.Diagnostics.Trace.TraceError(Ex.ToString());
            Response.Write(HttpUtility.HtmlEncode("An error occurred while generating the report."));
        }

    }
    /// <summary>
    /// Where a control is assigned twice, the second resource key is the one that shows.
    /// </summary>
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {

        // The two leading non-breaking spaces pad the button caption.
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);
        lblEmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lblEmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblEmpCategory.Text = rm.GetString("Master_Category", ci);
        lblEmpType.Text = rm.GetString("Master_Type", ci);
        lblTimePeriod.Text = rm.GetString("Reports_TimePeriod", ci);
        lblFrom.Text = rm.GetString("email_FromDate", ci);
        lblTo.Text = rm.GetString("email_ToDate", ci);
        lblLeaveAnalysisReport.Text = rm.GetString("Report_LeaveAnalysis", ci);
        lblIntimationType.Text = rm.GetString("Leave_IntimationType", ci);
        lblIntimationType.Text = rm.GetString("Report_Intimation_Type", ci);
        chkPlannedLeave.Text = rm.GetString("Report_PlannedLeave", ci);
        chkUnPlannedLeaveWI.Text = rm.GetString("Leave_Planned", ci);
        chkUnPlannedLeaveWI.Text = rm.GetString("Report_UnplannedWI", ci);
        chkUnPlannedLeaveWOI.Text = rm.GetString("Leave_Unplanned", ci);
        chkUnPlannedLeaveWOI.Text = rm.GetString("Report_UnplannedWOI", ci);
    }
    /// <summary>
    /// Shows btn_View when viewPrv is null or 1 and hides it for any other value. No rights row at
    /// all redirects to ReportsLandingPage.aspx, which ends the current response.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(82, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");

        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            if ((ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == DBNull.Value) || (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1))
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
    /// Shows a confirmation after the grid's data source finishes an update.
    /// </summary>
    protected void ObjectDataSource1_Updated(object sender, ObjectDataSourceStatusEventArgs e)
    {
        this.Page.RegisterStartupScript("Alert", "<script>alert('Notes Saved Successfully');</script>");
    }
    /// <summary>
    /// Converts the entry date from MDateFormat, doubles single quotes in the remarks and stores
    /// the note under the session's EmpAutoID. The script then reloads the page by URL, so the next
    /// request is a fresh first load.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        string strDateFormat = string.Empty;
        strDateFormat = Session["MDateFormat"].ToString();
        string lstrDate = txtEntryDate.Text;
        lstrDate = objCommon.DateConvertion(strDateFormat, lstrDate);
        string Remarks = txtRemarks.Text.Trim().Replace("'", "''");
        rptEmp.InsertLeaveAnalysisNotes_Angler(Remarks, lstrDate, Convert.ToString(Session["EmpAutoID"]));
        this.Page.RegisterStartupScript("Alert", "<script>alert('Notes Saved Successfully');location.href='TA_UI_Report_LeaveAnalysis.aspx';</script>");
    }
    /// <summary>
    /// Only the "Del" command acts; CommandArgument must parse as an integer and is passed with
    /// mode "D". The reload afterwards rebinds the grid.
    /// </summary>
    protected void grdRemarks_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Del")
        {
            int lintIndex = Convert.ToInt32(e.CommandArgument);
            rptEmp.UpdateLeaveAnalysisNotes_Angler("D", lintIndex, "", Convert.ToString(Session["EmpAutoID"]), "");
            this.Page.RegisterStartupScript("Alert", "<script>alert('Notes Deleted Successfully');location.href='TA_UI_Report_LeaveAnalysis.aspx';</script>");
        }
    }
    /// <summary>
    /// Reformats each row's date label into MDateFormat; text that Convert.ToDateTime cannot parse
    /// in the current culture throws here.
    /// </summary>
    protected void grdRemarks_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label lblDate = (Label)(e.Row.Cells[0].FindControl("lblDate"));
            lblDate.Text = Convert.ToDateTime(lblDate.Text).ToString(Session["MDateFormat"].ToString());
        }
    }
    /// <summary>
    /// Adding 0 to 11 months to a January base gives each month name in the current culture, with
    /// values 1 to 12, and the current month is preselected.
    /// </summary>
    private void AddMonthNames()
    {

        int intMonth;
        DateTime BaseDate = Convert.ToDateTime("1/1/2000");
        for (intMonth = 0; intMonth <= 11; intMonth++)
        {
            DateTime tmpDate = BaseDate.AddMonths(intMonth);
            ListItem li = new System.Web.UI.WebControls.ListItem();
            li.Text = tmpDate.ToString("MMMM");
            li.Value = Convert.ToString(intMonth + 1);
            ddlMonth.Items.Add(li);

        }
        ddlMonth.Items.FindByValue(System.DateTime.Now.Month.ToString()).Selected = true;
    }
    /// <summary>
    /// Lists 21 years, ten either side of the current year, and preselects the current one by its
    /// text.
    /// </summary>
    private void AddEndYearsList()
    {
        int startingYear = System.DateTime.Now.Year - 10;
        int endingYear = System.DateTime.Now.Year + 10;

        for (int yr = startingYear; yr <= endingYear; yr++)
            ddlYear.Items.Add(yr.ToString());
        ddlYear.Items.FindByText(System.DateTime.Now.Year.ToString()).Selected = true;
    }
    /// <summary>
    /// Keeps Session["Date"] on the first of the chosen month and rebuilds Session["Remarks"] the
    /// same way Page_Load does; ddlYear_SelectedIndexChanged repeats this, so the two must change
    /// together.
    /// </summary>
    protected void ddlMonth_SelectedIndexChanged(object sender, EventArgs e)
    {
        Session["Date"] = null;

        String strDate = ddlMonth.SelectedValue + "/1/" + ddlYear.SelectedValue;

        Session["Date"] = strDate;

        grdRemarks.DataBind();
        Session["Remarks"] = "";
        foreach (GridViewRow gr in grdRemarks.Rows)
        {
            Label lblNotes = (Label)gr.FindControl("lblNotes");
            if (lblNotes.Text != "")
            {
                Session["Remarks"] = Session["Remarks"] + lblNotes.Text;
            }

        }
    }
    /// <summary>
    /// Same steps as ddlMonth_SelectedIndexChanged, triggered by a year change.
    /// </summary>
    protected void ddlYear_SelectedIndexChanged(object sender, EventArgs e)
    {
        Session["Date"] = null;

        String strDate = ddlMonth.SelectedValue + "/1/" + ddlYear.SelectedValue;

        Session["Date"] = strDate;

        grdRemarks.DataBind();
        Session["Remarks"] = "";
        foreach (GridViewRow gr in grdRemarks.Rows)
        {
            Label lblNotes = (Label)gr.FindControl("lblNotes");
            if (lblNotes.Text != "")
            {
                Session["Remarks"] = Session["Remarks"] + lblNotes.Text;
            }

        }
    }
 }
