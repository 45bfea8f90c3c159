/*
 * Runs a payroll report page: on first load it fills the filter lists and the default date range,
 * and when opened with Source=Email it restores the saved filters from a schedule record or from
 * Session["hdnReportFilters"]. lnkbtnGrid_Click queries payroll rows for the filters and keeps
 * them in ViewState["gridData"]. Paging, the other-allowance edits and Save all work from that
 * copy. btnSave_Click writes each row as an insert or an update for the month of the From date.
 * btn_View_Click opens the report viewer in a new window with the filters in its query string.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Globalization;
using System.Threading;
using System.Resources;
using System.Reflection;
using System.IO;
using NPOI.HSSF.Util;
using NPOI.HSSF.UserModel;
using NPOI.SS.Util;
using System.Xml.Xsl;
using System.Xml.XPath;

public partial class Reports_TA_UI_Report_PayrollGridReport : Base.BasePage
{
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    GetReports rptEmp = new GetReports();
    Rpt_Common rptcommon = new Rpt_Common();
    cls_Common objCommon = new cls_Common();
    EmployeeEventData objEmployee = new EmployeeEventData();
    PayrollConfigurationEventData objPayrollData = new PayrollConfigurationEventData();
    DataSet dsEmp = new DataSet();

    string empName = "";
    string empId = "";
    string Level = "";
    string strScript = "";
    string strReportType = string.Empty;
    string ParenetLevelid = string.Empty;
    string strSwipeCard = "";
    string SelectedMonth = "";
    string SelectedYear = "";

    /// <summary>
    /// Built on every request in Page_Load from the culture name in
    /// Session["Session_ActiveLanguage"]. Every localized label and alert in this class reads its
    /// text from it, so it must be set before LoadStrings or any handler runs.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    string strFromdate = "";
    string gstrDateFormat = "";
    string strTodate = "";
    /// <summary>
    /// Set on every request in Page_Load. A value of 1 or more makes the filters ignored and limits
    /// every query to Session["EmployeeCodeId"].
    /// </summary>
    int intIndividualUser;
    DateTime dtFromDate1;
    DateTime dtToDate1;
    int rowIndex1;
    /// <summary>
    /// Inclusive day count worked out by GetAndSetFieldValues. It is a page field, so each request
    /// starts it at 0. If either date is blank it stays 0 and then becomes 1.
    /// </summary>
    int day;
    TimeSpan diff;
    int employeeCategory;
    int employeeType;
    string strdtFromDate;
    string strdtToDate;

    protected override void Page_Load(object sender, EventArgs e)
    {
        // The base page load runs first, so whatever it sets up is ready before the rights check
        // and the session reads below.
        base.Page_Load(sender, e);

        if (!Page.IsPostBack)
        {
            CheckPages(0);
            objCommon.menu("Payroll Report", "320");
        }

        DataSet gridData = new DataSet();
        // Reads the cached grid rows, if any. The handlers that need them read ViewState again
        // themselves.
        gridData = (DataSet)ViewState["gridData"];

        string strCultureName = System.Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strCultureName, Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = System.Convert.ToString(Session["SiteMapProvider"]);
        // Has to follow the creation of rm and ci, because every label text comes from that
        // resource manager and culture.
        LoadStrings(ci);
        string strScript = "";
        strScript += "<script language='javascript'>";

        // Sends the localized alert texts to the client-side validation functions, so date and
        // time checks in the browser show messages in the user's language.
        strScript = strScript + "SetAlertMessages('" + rm.GetString("Alert_EnterDate", ci) + "','" + rm.GetString("Alert_EnterToDate", ci) + "');";
        strScript = strScript + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        strScript = strScript + "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','" + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','" + rm.GetString("Alert_Invalidyearentry", ci) + "','" + rm.GetString("Alert_Invalidmonthentry", ci) + "','" + rm.GetString("Alert_Invaliddateentry", ci) + "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','" + rm.GetString("Alert_Entertime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "','" + rm.GetString("Alert_Invalidtimeformat1", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "');";

        strScript += "</script>";
        Page.RegisterStartupScript("SetAlertMessages", strScript);

        // Runs on every request. If no rights row exists for this user group, it redirects away
        // before any filters are bound.
        UserRights();

        if (!IsPostBack)
        {
            // Copies the session's IDateFormat into Hidden1 for the page's client-side date
            // handling. Session["IDateFormat"] must be set, or ToString throws.
            Hidden1.Value = Session["IDateFormat"].ToString();

            // Category and type are bound before any saved filter is applied below. SelectedValue
            // can only pick an item that already exists in each list.
            BindingEmployeeCategoryandType();
            FillDesignation();
            if (Request.QueryString["Source"] != null)
            {
                if (Request.QueryString["Source"].ToString() == "Email")
                {
                    #region Schedule - Payslip
                    // In the scheduled-email mode the date range and the View row are hidden and
                    // only the Save row is shown.
                    divdateTime.Visible = false;
                    trView.Visible = false;
                    trSave.Visible = true;

                    if (Request.QueryString["ScheduleId"] != null)
                    {
                        DataSet dsScheduleFilters = new DataSet();
                        // A schedule record supplies the filters directly. Only its first row is
                        // read. If the record has no rows, the controls keep their defaults.
                        dsScheduleFilters = rptEmp.GetEmailSchedulerFilterDetails(Convert.ToInt32(Request.QueryString["ScheduleId"]));

                        if (dsScheduleFilters.Tables.Count > 0 && dsScheduleFilters.Tables[0].Rows.Count > 0)
                        {
                            txtEmployeeName.Text = Convert.ToString(dsScheduleFilters.Tables[0].Rows[0]["EmployeeName"]);
                            ddlEmpCatagory.SelectedValue = Convert.ToString(dsScheduleFilters.Tables[0].Rows[0]["EmployeeCategory"]);
                            ddlDesignation.SelectedValue = Convert.ToString(dsScheduleFilters.Tables[0].Rows[0]["DesignationID"]);
                            txtEmployeeId.Text = Convert.ToString(dsScheduleFilters.Tables[0].Rows[0]["EmployeeID"]);
                            ddlGender.SelectedValue = Convert.ToString(dsScheduleFilters.Tables[0].Rows[0]["Gender"]);
                            ddlEmpType.SelectedValue = Convert.ToString(dsScheduleFilters.Tables[0].Rows[0]["EmployeeType"]);
                            // The schedule's ParentID is kept in the session under EMailParentId
                            // for later use by the email flow.
                            Session["EMailParentId"] = Convert.ToString(dsScheduleFilters.Tables[0].Rows[0]["ParentID"]);
                        }
                    }
                    else if (Convert.ToString(Session["hdnReportFilters"]) != string.Empty)
                    {
                        #region fill filters for payslip
                        string[] Filters = new string[50];
                        string[] Value = new string[50];
                        string[] cmd = new string[5];

                        // The filter string is a comma-separated list of key=value pairs, and each
                        // value is taken from the text after the first '='. Every pair must
                        // contain '=', and the arrays hold up to 50 pairs.
                        Filters = Convert.ToString(Session["hdnReportFilters"]).Split(',');
                        for (int i = 0; i < Filters.Length; i++)
                        {
                            cmd = Filters[i].Split('=');
                            Value[i] = cmd[1];
                        }
                        // Values are read by position, not by key: 2 is the employee id, 4 the
                        // name, 6 the category, 7 the type, 10 the parent id, 11 the designation
                        // and 12 the gender. The '~' in the ids and names is turned back into ','
                        // because a bare comma would have split the pair list.
                        txtEmployeeId.Text = Value[2].ToString().Replace("~", ",");
                        txtEmployeeName.Text = Value[4].ToString().Replace("~", ",");

                        ddlEmpCatagory.SelectedValue = Value[6].ToString();
                        ddlEmpType.SelectedValue = Value[7].ToString();
                      
                        ddlDesignation.SelectedValue = Convert.ToString(Value[11]);
                        ddlGender.SelectedValue = Convert.ToString(Value[12]);

                        Session["EMailParentId"] = Convert.ToString(Value[10]);
                        #endregion

                    }
                    #endregion
                }
            }
            else
            {
                // A normal visit shows the date range and the View button and hides Save, until
                // lnkbtnGrid_Click shows it after a search.
                divdateTime.Visible = true;
                trView.Visible = true;
                trSave.Visible = false;
            }

            if (Request.QueryString["ScheduleId"] != null)
            {
                // Whenever a ScheduleId is present, a startup script calls the client function
                // GethiddenValue once the page loads.
                string hdnData = hdnReportFilters.Value;
                string strOpalScript = "<script language='javascript' type='text/javascript'>";
                strOpalScript += "GethiddenValue();";
                strOpalScript += " </script>";
                Page.RegisterStartupScript("setScript", strOpalScript);
            }

            // ListItem attributes are not kept in view state, so the title tooltips on the
            // designation list are added again just before rendering.
            ddlDesignation.PreRender += new EventHandler(LB_PreRender);
            // The default range runs from the first day of the current month to today, both shown
            // in the session's MDateFormat.
            txtFromDate.Text = System.Convert.ToDateTime(objCommon.CurrentMonthStartDate()).ToString(Session["MDateFormat"].ToString());
            txtToDate.Text = System.Convert.ToDateTime(System.DateTime.Now.ToShortDateString()).ToString(Session["MDateFormat"].ToString());
        }

        // The individual-user check comes after the first-load block, so it also applies on
        // postbacks. For such users the employee filter area is hidden and the placeholder is
        // emptied.
        intIndividualUser = objCheckUser.CheckIndividualUser(Convert.ToString(Session["UserGroupName"]));
        if (intIndividualUser >= 1)
        {
            PlaceHolderMonthlyAttendance.Controls.Clear();
            divEmployeeDetails.Visible = false;
        }

        gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
        strFromdate = txtFromDate.Text;
        // The converted dates are kept in fields because btn_View_Click uses strFromdate and
        // strTodate instead of converting the text boxes again. This relies on Page_Load running
        // before the click handler.
        strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
        strTodate = txtToDate.Text;
        strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);

        // Compares the master page with the name set in Page_PreInit, so the content header is
        // hidden whenever the page was opened with a Source parameter.
        if (Page.MasterPageFile.ToString() == "TA_Popup_Report_MasterPage.master")
        {
            conHeader.Visible = false;
        }
    }

    /// <summary>
    /// The master page has to be switched here, because ASP.NET only allows MasterPageFile to
    /// change during PreInit. Any Source value selects the popup master.
    /// </summary>
    protected void Page_PreInit(object sender, EventArgs e)
    {
        if (Request.QueryString["Source"] != null)
        {
            Page.MasterPageFile = "TA_Popup_Report_MasterPage.master";
        }
    }

    /// <summary>
    /// Fills the designation list from the common designation table, using TitleName as the text
    /// and TitleId as the value. Each item gets a title tooltip with its own text.
    /// </summary>
    private void FillDesignation()
    {

        DataSet dsTitle = new DataSet();
        dsTitle = objEmployee.select_CommonDesignation();
        if (dsTitle != null)
        {
            // When the set is non-null but has no rows, binding is skipped and the list keeps only
            // its markup items. Item 0 is later relabelled "All" in LoadStrings.
            if (dsTitle.Tables[0].Rows.Count > 0)
            {
                ddlDesignation.DataSource = dsTitle;
                ddlDesignation.DataTextField = "TitleName";
                ddlDesignation.DataValueField = "TitleId";
                ddlDesignation.DataBind();
            }
            dsTitle.Dispose();
            foreach (ListItem lstitem in ddlDesignation.Items)
            {
                lstitem.Attributes.Add("title", lstitem.Text);
            }
        }

    }

    /// <summary>
    /// Binds the category list and then the type list the same way, each with its id as the value
    /// and a tooltip on every item. Item 0 of each list is relabelled "Select" in LoadStrings and
    /// stands for no filter.
    /// </summary>
    private void BindingEmployeeCategoryandType()
    {

        DataSet ds_Employee = new DataSet();
        ds_Employee = objEmployee.SelectCategoryDetailsEmployee("");
        if (ds_Employee != null)
        {
            if (ds_Employee.Tables[0].Rows.Count > 0)
            {
                ddlEmpCatagory.DataSource = ds_Employee;
                ddlEmpCatagory.DataTextField = "CategoryName";
                ddlEmpCatagory.DataValueField = "CategoryId";
                ddlEmpCatagory.DataBind();
            }
            ds_Employee.Dispose();
            foreach (ListItem lstitem in ddlEmpCatagory.Items)
            {
                lstitem.Attributes.Add("title", lstitem.Text);
            }
        }

        DataSet ds_EmpType = new DataSet();
        ds_EmpType = objEmployee.SelectTypeDetailsEmployee("");
        if (ds_EmpType != null)
        {
            if (ds_EmpType.Tables[0].Rows.Count > 0)
            {
                ddlEmpType.DataSource = ds_EmpType;
                ddlEmpType.DataTextField = "TypeName";
                ddlEmpType.DataValueField = "TypeId";
                ddlEmpType.DataBind();

            }
            ds_EmpType.Dispose();
            foreach (ListItem lstitem in ddlEmpType.Items)
            {
                lstitem.Attributes.Add("title", lstitem.Text);
            }
        }
    }

    /// <summary>
    /// Server-side check that the From date is not later than today. Today gives 0 days and passes.
    /// Tomorrow gives 1 day, shows the localized alert and fails the validator.
    /// </summary>
    public void ValidateFromDate(object s, ServerValidateEventArgs e)
    {
        try
        {

            strFromdate = txtFromDate.Text;
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            DateTime dt = System.DateTime.Today;
            DateTime currdate = Convert.ToDateTime(dt.Date);
            DateTime GivenDate = DateTime.Parse(strFromdate);
            TimeSpan diff = GivenDate.Subtract(currdate);
            int days = diff.Days;
            if (days <= 0)
            {
                e.IsValid = true;
            }
            else
            {
                Message(rm.GetString("Alert_EnterValidFromDate", ci));
                e.IsValid = false;
            }
        }
        catch { }
    }

    /// <summary>
    /// Applies the same rule to the To date: the converted date is compared with today's midnight,
    /// and only a positive day difference fails.
    /// </summary>
    public void ValidateToDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            strTodate = txtToDate.Text;
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            DateTime dt = System.DateTime.Today;
            DateTime currdate = Convert.ToDateTime(dt.Date);
            DateTime GivenDate = DateTime.Parse(strTodate);
            TimeSpan diff = GivenDate.Subtract(currdate);
            int days = diff.Days;
            if (days <= 0)
            {
                e.IsValid = true;
            }
            else
            {
                Message(rm.GetString("Alert_EnterValidToDate", ci));
                e.IsValid = false;
            }
        }
        catch { }
    }

    /// <summary>
    /// Requires To to be on or after From. The same day gives 0 days and passes. From the 10th to
    /// the 9th gives -1 and shows the comparison alert.
    /// </summary>
    public void CompareDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            strFromdate = txtFromDate.Text;
            strTodate = txtToDate.Text;
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            DateTime GivenToDate = DateTime.Parse(strTodate);
            DateTime GivenFromDate = DateTime.Parse(strFromdate);

            TimeSpan diff = GivenToDate.Subtract(GivenFromDate);
            int days = diff.Days;

            if (days >= 0)
            {
                e.IsValid = true;
            }
            else
            {
                Message(rm.GetString("Msg_SelectvaliddatecomparewithFromdate", ci));
                e.IsValid = false;
            }
        }
        catch { }
    }

    /// <summary>
    /// Sets every caption from the resource manager. It writes items 0 to 2 of ddlGender and item 0
    /// of the other lists, so those markup items must exist before it runs on each request.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lblFilter.Text = rm.GetString("lblFilter", ci);
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);
        lblPayrollGridReport.Text = rm.GetString("Report_GeneratePayrollAttendanceHeader", ci);
        lblEmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lblEmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblEmpCategory.Text = rm.GetString("Master_Category", ci);
        lblEmpType.Text = rm.GetString("Master_Type", ci);
        lblTimePeriod.Text = rm.GetString("Reports_TimePeriod", ci);
        lblFrom.Text = rm.GetString("email_FromDate", ci);
        lblTo.Text = rm.GetString("email_ToDate", ci);
        reqFromDate.ErrorMessage = rm.GetString("Alert_PleaseselectFromDate", ci);
        reqToDate.ErrorMessage = rm.GetString("Alert_PleaseselectToDate", ci);
        ddlEmpCatagory.Items[0].Text = rm.GetString("Select", ci);
        ddlEmpType.Items[0].Text = rm.GetString("Select", ci);

        lblDesignation.Text = rm.GetString("EmployeeMaster_Designation", ci);
        lblGender.Text = rm.GetString("EmployeeMaster_Gender", ci);
        ddlGender.Items[0].Text = rm.GetString("Caption_Both", ci);
        ddlGender.Items[1].Text = rm.GetString("rbtn_EmployeeMaster_Male", ci);
        ddlGender.Items[2].Text = rm.GetString("rbtn_EmployeeMaster_Female", ci);
        ddlDesignation.Items[0].Text = rm.GetString("ExportData_All", ci);
        btnSave.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btnBack.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Cancel", ci);

        lblDateFilter.Text = rm.GetString("lbl_DateFilter", ci);
        rbCustom.Text = rm.GetString("rb_Custom", ci);
        rbpreviousMonth.Text = rm.GetString("rb_PreviousMonth", ci);
        rbThisMonth.Text = rm.GetString("rb_ThisMonth", ci);
    }

    /// <summary>
    /// Looks up the view right for the user's group with the fixed rights id passed here. A null or
    /// 1 in viewPrv shows the View button, and any other value hides it. A missing row sends the
    /// user to the reports landing page.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(322, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == System.DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1)
                btn_View.Visible = true;
            else
                btn_View.Visible = false;
     
        }
        else
        {
            Response.Redirect("ReportsLandingPage.aspx");
        }
    }

    private void LB_PreRender(object sender, System.EventArgs e)
    {
        foreach (ListItem lstitem in ddlDesignation.Items)
        {
            lstitem.Attributes.Add("title", lstitem.Text);
        }
    }

    /// <summary>
    /// Writes an .xls workbook with one data row per punch row in dsEmp.Tables[0]. Rows of one
    /// employee are grouped under a single serial number, and a Sub-Total of minutes worked is
    /// added after each employee. The rows must come sorted by Employee_Id, because a new group
    /// starts whenever the id differs from the previous row.
    /// </summary>
    protected void ExportExcel(DataSet dsEmp, DataTable dtLevelName)
    {
        #region excelsheet
        HSSFWorkbook workbook = new HSSFWorkbook();
        NPOI.SS.UserModel.ISheet sheet1 = workbook.CreateSheet("Payslip Report");
        int excelrowCount = 0;
        NPOI.SS.UserModel.IRow excelrow = sheet1.CreateRow(excelrowCount);
        #region cell styles
        NPOI.SS.UserModel.ICellStyle styleContent = null;
        NPOI.SS.UserModel.ICellStyle styleData = null;
        NPOI.SS.UserModel.ICellStyle styleHeader = null;

        NPOI.SS.UserModel.IFont font1 = (HSSFFont)workbook.CreateFont();
        font1.Boldweight = (short)NPOI.SS.UserModel.FontBoldWeight.Bold;
        font1.Color = (short)25;
        font1.FontHeightInPoints = ((short)(10));

        // Heading Style
        styleContent = (HSSFCellStyle)workbook.CreateCellStyle();
        styleContent.FillForegroundColor = NPOI.SS.UserModel.IndexedColors.White.Index;
        styleContent.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;
        styleContent.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
        styleContent.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
        styleContent.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
        styleContent.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;

        styleContent.SetFont(font1);

        //Big Heading Style
        styleHeader = (HSSFCellStyle)workbook.CreateCellStyle();
        styleHeader.SetFont(font1);
        styleHeader.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;

        //Table data Style
        styleData = (HSSFCellStyle)workbook.CreateCellStyle();
        styleData.SetFont(font1);

        //Table data Style
        NPOI.SS.UserModel.ICellStyle styleData1 = (HSSFCellStyle)workbook.CreateCellStyle();
        styleData1.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
        styleData1.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
        styleData1.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
        styleData1.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;

        #endregion
        #region TimeFormat
        string strTimeFormat = string.Empty;
        // A session time format of exactly "HH:mm" gives 24-hour times. Any other value, including
        // an empty one, gives 12-hour times with an AM/PM marker.
        string gstrTimeFormat = Convert.ToString(Session["ITimeFormat"]);
        if (gstrTimeFormat == "HH:mm")
        {
            strTimeFormat = "HH:mm";
        }
        else
        {
            strTimeFormat = "hh:mm tt";
        }
        #endregion

        // The level name row is optional. When there is one, the title row moves down by one, and
        // both rows are merged across columns 0 to 13 to span the 14 headings.
        if (dtLevelName.Rows.Count > 0)
        {

            #region below in one row LevelName
            excelrow.CreateCell(0).SetCellValue( Convert.ToString(dtLevelName.Rows[0][0]));
            sheet1.AddMergedRegion(new CellRangeAddress(excelrowCount, excelrowCount, 0, 13));
            excelrow.GetCell(0).CellStyle = styleHeader;
            excelrowCount += 1;
            excelrow = sheet1.CreateRow(excelrowCount);
            #endregion

        }

        #region below in one row heading
        excelrow.CreateCell(0).SetCellValue( "PaySlip Report From - " + Convert.ToString(txtFromDate.Text) + " To - " + Convert.ToString(txtToDate.Text));
        excelrow.GetCell(0).CellStyle = styleHeader;
        sheet1.AddMergedRegion(new CellRangeAddress(excelrowCount, excelrowCount, 0, 13));
        excelrowCount += 1;
        excelrow = sheet1.CreateRow(excelrowCount);
        #endregion

        // Leaves one empty row between the title and the column headings.
        excelrowCount++;
        excelrow = sheet1.CreateRow(excelrowCount);
        double Excess = 0;

        #region Heading
        excelrow.CreateCell(0).SetCellValue("Sl.No");
        excelrow.CreateCell(1).SetCellValue("Employee Id");
        excelrow.CreateCell(2).SetCellValue("Employee Name");
        excelrow.CreateCell(3).SetCellValue("Designation");
        excelrow.CreateCell(4).SetCellValue("Date");

        excelrow.CreateCell(5).SetCellValue("Punch Type");
        excelrow.CreateCell(6).SetCellValue("In Date");
        excelrow.CreateCell(7).SetCellValue("In Time");
        excelrow.CreateCell(8).SetCellValue("Punch Type");
        excelrow.CreateCell(9).SetCellValue("Out Date");
        excelrow.CreateCell(10).SetCellValue("Out Time");
        excelrow.CreateCell(11).SetCellValue("Total # of hours Worked(hh:mm)");
        excelrow.CreateCell(12).SetCellValue("Excess / Discrepancy hours(hh:mm)");

        excelrow.CreateCell(13).SetCellValue("Remarks");

        for (int i = 0; i <= 13; i++)
        {
            excelrow.GetCell(i).CellStyle = styleContent;
        }
        excelrowCount += 1;
        #endregion
        string strEmpid = string.Empty;
        int iEmpCount = 1;
        long iTotalMins = 0;
        double dExcess = 0;

        foreach (DataRow dr in dsEmp.Tables[0].Rows)
        {
            excelrow = sheet1.CreateRow(excelrowCount);
            #region empid same
            // A change of Employee_Id starts a new group. From the second group on, the previous
            // employee's Sub-Total row is written first, then the data row is placed below it and
            // gets the next serial number.
            if (strEmpid == string.Empty || strEmpid != Convert.ToString(dr["Employee_Id"]))
            {
                #region Total for each Emp
                if (iEmpCount > 1)
                {
                    excelrow = sheet1.CreateRow(excelrowCount);
                    excelrow.CreateCell(10).SetCellValue( "Sub-Total:");
                    excelrow.GetCell(10).CellStyle = styleContent;

                    // TotalHours is used instead of Hours, so totals above a day stay in hours.
                    // For example, 1530 minutes gives (int)25.5 = 25 and Minutes = 30, shown as
                    // "25:30".
                    TimeSpan TS = TimeSpan.FromMinutes(Excess);
                    excelrow.CreateCell(11).SetCellValue( string.Format("{0:00}:{1:00}", (int)TS.TotalHours, (int)TS.Minutes));
                    excelrow.GetCell(11).CellStyle = styleContent;
                    Excess = 0;
                    excelrowCount += 1;
                }
                #endregion

                excelrow = sheet1.CreateRow(excelrowCount);
                excelrow.CreateCell(0).SetCellValue( Convert.ToString(iEmpCount));
                iEmpCount += 1;
            }
            else
            {
                excelrow.CreateCell(0).SetCellValue( string.Empty);
            }
            #endregion
            excelrow.CreateCell(1).SetCellValue( Convert.ToString(dr["Employee_Id"]));
            excelrow.CreateCell(2).SetCellValue( Convert.ToString(dr["empName"]));
            excelrow.CreateCell(3).SetCellValue( Convert.ToString(dr["Designation"]));
            excelrow.CreateCell(4).SetCellValue( Convert.ToString(dr["Date"]));

            excelrow.CreateCell(5).SetCellValue( Convert.ToString(dr["Inpunch"]));
            excelrow.CreateCell(6).SetCellValue( Convert.ToString(dr["Indate"]));

            // An empty In time is written as is, and any other value is parsed and reformatted.
            // Out time below follows the same rule.
            if (Convert.ToString(dr["Intime"]) == string.Empty)
            {
                excelrow.CreateCell(7).SetCellValue( Convert.ToString(dr["Intime"]));
            }
            else
            {
                excelrow.CreateCell(7).SetCellValue( Convert.ToDateTime(Convert.ToString(dr["Intime"])).ToString(strTimeFormat));
            }

            excelrow.CreateCell(8).SetCellValue( Convert.ToString(dr["Outpunch"]));
            excelrow.CreateCell(9).SetCellValue(  Convert.ToString(dr["Outdate"]));

            if (Convert.ToString(dr["Outtime"]) == string.Empty)
            {
                excelrow.CreateCell(10).SetCellValue( Convert.ToString(dr["Outtime"]));
            }
            else
            {
                excelrow.CreateCell(10).SetCellValue( Convert.ToDateTime(Convert.ToString(dr["Outtime"])).ToString(strTimeFormat));
            }

            iTotalMins = Convert.ToInt64(dr["TotalMinsWorked"]);
            dExcess += Convert.ToDouble(dr["TotalMinsWorked"]);

            // Splits whole minutes into hours and minutes and pads single digits with a zero. For
            // example, 125 gives "02:05" and 600 gives "10:00". Hours of three or more digits are
            // written unpadded.
            string strTotalMin = (1 == Convert.ToString(iTotalMins / 60).Length ? "0" + Convert.ToString(iTotalMins / 60) : Convert.ToString(iTotalMins / 60)) + ":" + (1 == Convert.ToString(iTotalMins % 60).Length ? "0" + Convert.ToString(iTotalMins % 60) : Convert.ToString(iTotalMins % 60));
            iTotalMins = 0;

            excelrow.CreateCell(11).SetCellValue( Convert.ToString(strTotalMin));
            // A "-" in Excess is written as "00:00", and any other value is copied unchanged.
            if (Convert.ToString(dr["Excess"]) == "-")
            {
                excelrow.CreateCell(12).SetCellValue(Convert.ToString("00:00"));
            }
            else
            {
                excelrow.CreateCell(12).SetCellValue(Convert.ToString(dr["Excess"]));
            }
            excelrow.CreateCell(13).SetCellValue(Convert.ToString(dr["Remarks"]));

            // dExcess only holds the current row's minutes, because it is reset right after.
            // Excess is the real running total for the current employee.
            Excess += Convert.ToDouble(dExcess);

            dExcess = 0;

            strEmpid = Convert.ToString(dr["Employee_Id"]);

            for (int i = 0; i <= 13; i++)
            {
                excelrow.GetCell(i).CellStyle = styleData1;
                sheet1.AutoSizeColumn(i);
            }

            excelrowCount += 1;
            
        }
        // The last employee's Sub-Total is written after the loop. This happens even when there
        // are no data rows, in which case it shows "00:00".
        excelrow = sheet1.CreateRow(excelrowCount);
        excelrow.CreateCell(10).SetCellValue( "Sub-Total:" );
        excelrow.GetCell(10).CellStyle = styleContent;
        
        TimeSpan TS1 = TimeSpan.FromMinutes(Excess);
        excelrow.CreateCell(11).SetCellValue( string.Format("{0:00}:{1:00}", (int)TS1.TotalHours, (int)TS1.Minutes));
        excelrow.GetCell(11).CellStyle = styleContent;
        Excess = 0;
        excelrowCount += 1;
        using (MemoryStream exportData = new MemoryStream())
        {
            workbook.Write(exportData);

            // The short-date text can contain '/', which is not allowed in a file name, so it is
            // replaced with '-'.
            string saveAsFileName = string.Format("GeneralMonthlyAttendanceReport-{0:d}.xls", DateTime.Now).Replace("/", "-");
            Response.ContentType = "application/vnd.ms-excel";
            Response.AddHeader("Content-Disposition", string.Format("attachment;filename={0}", saveAsFileName));
            Response.Clear();
            Response.BinaryWrite(exportData.ToArray());
            // Ends the request after the binary is written, so the page markup is not added to the
            // spreadsheet download.
            System.Web.HttpContext.Current.ApplicationInstance.CompleteRequest();
        }

        #endregion
    }

    /// <summary>
    /// Runs only when all validators pass. It writes a script that opens the report viewer with the
    /// Payslip report and every filter in the query string.
    /// </summary>
    protected void btn_View_Click(object sender, EventArgs e)
    {
        #region Button View Click for payslip report
        string EmpId = string.Empty;
        string EmpName = string.Empty;
        string Level1 = string.Empty;
        string SwipeCard = string.Empty;
        if (Page.IsValid)
        {
            string strFromDate = "";
            string strToDate = "";

            if (txtFromDate.Text != "")
            {
                strFromDate = strFromdate;
            }
            if (txtToDate.Text != "")
            {
                strToDate = strTodate;
            }
            // Individual users always get their own employee code as both the id and the swipe
            // card, with no name or level filter. Other users send the typed filters and the level
            // nodes allowed by their session rights.
            if (intIndividualUser >= 1)
            {
                EmpName = string.Empty;
                Level1 = string.Empty;
                EmpId = Convert.ToString(Session["EmployeeCodeId"]);
                SwipeCard = Convert.ToString(Session["EmployeeCodeId"]);
            }
            else
            {
                SwipeCard = Convert.ToString(txtEmployeeId.Text.Trim());
                // Apostrophes in the name are doubled before the value is URL-encoded into the
                // viewer link.
                EmpName = txtEmployeeName.Text.Replace("'", "''");
                EmpId = txtEmployeeId.Text.Trim();
                Level1 = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
            }

            string strScript = "";
            strScript += "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>";
            strScript += "<meta http-equiv='X-UA-Compatible' content='IE=edge' />";
            strScript += "<script language='javascript'>";
            strScript += "window.open('TA_UI_Report_ReportViewer.aspx?ReportName=" + "Payslip" + "&dtFrom=" + QueryValue(strFromDate) + "&dtTo=" + QueryValue(strToDate) + "&empid=" +
                        QueryValue(SwipeCard) + "&EmpName=" + QueryValue(EmpName) + "&Level=" + QueryValue(Level1) + "&EmpCategory=" + Convert.ToInt32(ddlEmpCatagory.SelectedValue) + "&EmpType=" + Convert.ToInt32(ddlEmpType.SelectedValue) +
                        "&ParentLevelId=" + Convert.ToInt16(Session["parentLevelId"]) + "&UserGroupName=" + QueryValue(Session["UserGroupName"].ToString()) + "&GradeLevel=" + QueryValue(Convert.ToString(Session["GradeLevel"]))
                        + "&SwipeCard=" + QueryValue(SwipeCard) + "&Designation=" + Convert.ToInt32(ddlDesignation.SelectedValue) + "&Gender=" + QueryValue(ddlGender.SelectedValue) +
                        "','','left=140px, top=60px, width=1000px, height=600px, scrollbars=yes, status=no, resizable=yes');";
            strScript += "</script>";
            // Response.Write puts the markup and script ahead of the page output, so the popup
            // opens as soon as the response loads.
            Response.Write(strScript);
        }

        #endregion
    }

    /// <summary>
    /// URL-encodes the value and then escapes it for a JavaScript string, so it fits inside the
    /// single-quoted window.open URL. A null value becomes an empty string.
    /// </summary>
    private static string QueryValue(string value)
    {
        return HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(value ?? string.Empty));
    }

    /// <summary>
    /// Saves the cached grid rows one by one. For each row it first asks, with tag "S", whether a
    /// record exists for the employee, month and year. It sends tag "U" when one exists and tag "I"
    /// when none does.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        #region Manually save payroll in payslip report
        try
        {
            if (ViewState["gridData"] != null)
            {
                DataSet ds = (DataSet)ViewState["gridData"];
                // The payslip month and year come from the From date only. The month is stored by
                // name in the current culture, so the whole range is saved under the From date's
                // month.
                DateTime currentDateTime = DateTime.Parse(objCommon.DateConvertion(Convert.ToString(Session["MDateFormat"]), txtFromDate.Text));
                Hashtable param = new Hashtable();
                DataSet result = new DataSet();
                if (ds.Tables[0].Rows.Count > 0)
                {
                    string msg = string.Empty;
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        #region first time saving data
                        param.Add("@tag", "S");
                        param.Add("@EmployeeCodeID", Convert.ToString(dr["Employee_Code_Id"]));
                        param.Add("@PayslipMonth", Convert.ToString(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(currentDateTime.Month)));
                        param.Add("@year", Convert.ToString(currentDateTime.Year));
                        result = objPayrollData.InsertPayslipReportData(param);
                        if (result.Tables[0].Rows.Count > 0)
                        {
                            // The Hashtable is cleared before each new set of parameters, because
                            // adding a key that is already there throws. The "S" lookup's keys
                            // must be gone before "@tag" is added again.
                            result.Clear();
                            param.Clear();
                            param.Add("@tag", 'U');
                            param.Add("@EmployeeName", Convert.ToString(dr["EmployeeName"]));
                            param.Add("@EmployeeCodeID", Convert.ToString(dr["Employee_Code_Id"]));
                            param.Add("@Designation", Convert.ToString(dr["Designation"]));
                            param.Add("@Gender", Convert.ToString(dr["Gender"]));
                            param.Add("@PayslipMonth", Convert.ToString(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(currentDateTime.Month)));
                            param.Add("@year", Convert.ToString(currentDateTime.Year));
                            param.Add("@Calender_Days", Convert.ToInt32(dr["Calender_Days"]));
                            param.Add("@PD", Convert.ToInt32(dr["Present_Days"]));
                            param.Add("@AD", Convert.ToInt32(dr["Absent_Days"]));
                            param.Add("@LD", Convert.ToInt32(dr["Leave_Days"]));
                            param.Add("@WOD", Convert.ToInt32(dr["Weekly_OFF_Days"]));
                            param.Add("@HD", Convert.ToInt32(dr["Holiday_Days"]));
                            param.Add("@LOPD", Convert.ToInt32(dr["LossofPay_Days"]));
                            param.Add("@TotalOT", Convert.ToString(dr["TotalOTHrs"]));
                            param.Add("@CTC", Convert.ToInt64(dr["CostToCompany"]));
                            param.Add("@BasicSalary", Convert.ToInt64(dr["BasicSalary"]));
                            param.Add("@DA", Convert.ToInt64(dr["Dearness_Allowance"]));
                            param.Add("@HRA", Convert.ToInt64(dr["HouseRent_Allowance"]));
                            param.Add("@EarnedAmount", Convert.ToInt64(dr["EarnedAmount"]));
                            // Conveyance, PF and ESI are sent as 0 when their columns are empty.
                            // The other money columns are converted directly and need a value.
                            param.Add("@CA", Convert.ToInt64(Convert.ToString(dr["Conveyance_Allowance"]) == string.Empty ? "0" : Convert.ToString(dr["Conveyance_Allowance"])));
                            param.Add("@MA", Convert.ToInt64(dr["Medical_Allowance"]));
                            param.Add("@CEA", Convert.ToInt64(dr["Children_Education_Allowance"]));
                            param.Add("@OA", Convert.ToInt64(dr["OA"]));
                            param.Add("@Tds_PolicyId", Convert.ToInt32(dr["Tds_PolicyId"]));
                            param.Add("@PF", Convert.ToInt64(Convert.ToString(dr["ProvidentFund"]) == string.Empty ? "0" : Convert.ToString(dr["ProvidentFund"])));
                            param.Add("@ESI", Convert.ToInt64(Convert.ToString(dr["ESI"]) == string.Empty ? "0" : Convert.ToString(dr["ESI"])));
                            // An empty LoanCount sends zero for both the loan count and the due
                            // amount, so LoanDueAmount is read only when a count exists.
                            if (Convert.ToString(dr["LoanCount"]) == "")
                            {
                                param.Add("@LoanCount", Convert.ToInt64(0));
                                param.Add("@LoanDueAmount", Convert.ToInt64(0));
                            }
                            else
                            {
                                param.Add("@LoanCount", Convert.ToInt64(dr["LoanCount"]));
                                param.Add("@LoanDueAmount", Convert.ToInt64(dr["LoanDueAmount"]));
                            }
                            param.Add("@TDSAmount", Convert.ToInt64(dr["TDSAmount"]));
                            param.Add("@Professional_Tax", Convert.ToInt64(dr["Professional_Tax"]));
                            param.Add("@TotalDeduction", Convert.ToInt64(dr["TotalDeduction"]));
                            param.Add("@TotalAddition", Convert.ToInt64(dr["TotalAdditions"]));
                            param.Add("@NetSalary", Convert.ToInt64(dr["NetSalary"]));
                            result.Clear();

                            result = objPayrollData.InsertPayslipReportData(param);
                            ViewState["gridData"] = ds;
                            param.Clear();
                            msg = "U";
                        #endregion

                        }
                        else
                        {
                            #region clear and save parameters for insert
                            param.Clear();
                            param.Add("@tag", 'I');
                            param.Add("@EmployeeName", Convert.ToString(dr["EmployeeName"]));
                            param.Add("@EmployeeCodeID", Convert.ToString(dr["Employee_Code_Id"]));
                            param.Add("@Designation", Convert.ToString(dr["Designation"]));
                            param.Add("@Gender", Convert.ToString(dr["Gender"]));
                            param.Add("@PayslipMonth", Convert.ToString(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(currentDateTime.Month)));
                            param.Add("@year", Convert.ToString(currentDateTime.Year));
                            param.Add("@Calender_Days", Convert.ToInt32(dr["Calender_Days"]));
                            param.Add("@PD", Convert.ToInt32(dr["Present_Days"]));
                            param.Add("@AD", Convert.ToInt32(dr["Absent_Days"]));
                            param.Add("@LD", Convert.ToInt32(dr["Leave_Days"]));
                            param.Add("@WOD", Convert.ToInt32(dr["Weekly_OFF_Days"]));
                            param.Add("@HD", Convert.ToInt32(dr["Holiday_Days"]));
                            param.Add("@LOPD", Convert.ToInt32(dr["LossofPay_Days"]));
                            param.Add("@TotalOT", Convert.ToString(dr["TotalOTHrs"]));
                            param.Add("@CTC", Convert.ToInt64(dr["CostToCompany"]));
                            param.Add("@BasicSalary", Convert.ToInt64(dr["BasicSalary"]));
                            param.Add("@DA", Convert.ToInt64(dr["Dearness_Allowance"]));
                            param.Add("@HRA", Convert.ToInt64(dr["HouseRent_Allowance"]));
                            param.Add("@EarnedAmount", Convert.ToInt64(dr["EarnedAmount"]));
                            param.Add("@CA", Convert.ToInt64(Convert.ToString(dr["Conveyance_Allowance"]) == string.Empty ? "0" : Convert.ToString(dr["Conveyance_Allowance"])));
                            param.Add("@MA", Convert.ToInt64(dr["Medical_Allowance"]));
                            param.Add("@CEA", Convert.ToInt64(dr["Children_Education_Allowance"]));
                            param.Add("@OA", Convert.ToInt64(dr["OA"]));
                            param.Add("@Tds_PolicyId", Convert.ToInt32(dr["Tds_PolicyId"]));
                            param.Add("@PF", Convert.ToInt64(Convert.ToString(dr["ProvidentFund"]) == string.Empty ? "0" : Convert.ToString(dr["ProvidentFund"])));
                            param.Add("@ESI", Convert.ToInt64(Convert.ToString(dr["ESI"]) == string.Empty ? "0" : Convert.ToString(dr["ESI"])));
                            if (Convert.ToString(dr["LoanCount"]) == "")
                            {
                                param.Add("@LoanCount", Convert.ToInt64(0));
                                param.Add("@LoanDueAmount", Convert.ToInt64(0));
                            }
                            else
                            {
                                param.Add("@LoanCount", Convert.ToInt64(dr["LoanCount"]));
                                param.Add("@LoanDueAmount", Convert.ToInt64(dr["LoanDueAmount"]));
                            }
                            param.Add("@TDSAmount", Convert.ToInt64(dr["TDSAmount"]));
                            param.Add("@Professional_Tax", Convert.ToInt64(dr["Professional_Tax"]));
                            param.Add("@TotalDeduction", Convert.ToInt64(dr["TotalDeduction"]));
                            param.Add("@TotalAddition", Convert.ToInt64(dr["TotalAdditions"]));
                            param.Add("@NetSalary", Convert.ToInt64(dr["NetSalary"]));
                            result.Clear();


                            result = objPayrollData.InsertPayslipReportData(param);
                            ViewState["gridData"] = ds;
                            param.Clear();
                            msg = "I";
                            #endregion
                        }
                    }
                    // msg holds only the branch taken by the last row, so a mix of inserts and
                    // updates reports the last one. An empty result table shows the already-saved
                    // alert instead.
                    if (msg == "I")
                    {
                        this.MessagewithClose(rm.GetString("Alert_Payslipsavedsuccessfully", ci));
                    }
                    else
                    {
                        this.MessagewithClose(rm.GetString("Alert_PayslipUpdatesuccessfully", ci));
                    }

                }
                else
                {
                    this.MessagewithClose(rm.GetString("Alert_PayslipAlreadysaved", ci));
                }

                // The grid is rebound from ViewState after saving, so it shows the same rows,
                // including any edited allowance and loan values.
                gvData.DataSource = (DataSet)ViewState["gridData"];
                gvData.DataBind();
            }
        }
        catch (Exception ex)
        { throw ex; }
        #endregion
    }

    /// <summary>
    /// Clears the grid, reads the filters, and stops if the range is over 31 days, after
    /// GetAndSetFieldValues has already shown the message. Otherwise it caches the rows in
    /// ViewState for paging, edits and Save, and shows the Save row.
    /// </summary>
    protected void lnkbtnGrid_Click(object sender, EventArgs e)
    {
        clearControls();
        GetAndSetFieldValues();
        if (day > 31)
        {
            return;
        }
        dsEmp = GetDataset();

        this.ViewState["gridData"] = dsEmp;
        gvData.Visible = true;
        gvData.DataSource = this.ViewState["gridData"];
        gvData.DataBind();
        trSave.Visible = true;
    }    

    /// <summary>
    /// Builds the filter parameters from the fields set by GetAndSetFieldValues, which must run
    /// first. An empty parent level becomes "0" so the Int16 conversion gets a number.
    /// </summary>
    private DataSet GetDataset()
    {
        DataSet ds = new DataSet();
        if (ParenetLevelid == "") ParenetLevelid = "0";
        System.Collections.Hashtable param = new System.Collections.Hashtable();
        param.Add("@EmployeeId", this.empId);
        param.Add("@EmployeeName", this.empName);
        param.Add("@LevelID", this.Level);
        param.Add("@employeeCategory", Convert.ToString(employeeCategory));
        param.Add("@employeeType", Convert.ToString(employeeType));
        param.Add("@UserGroupName", Convert.ToString(Session["UserGroupName"]));
        param.Add("@GradeLevel ", Convert.ToString(Session["GradeLevel"]));
        param.Add("@EmpSwipeCard", strSwipeCard);
        param.Add("@ParentId", Convert.ToInt16(ParenetLevelid));
        param.Add("@Fromdate1", strdtFromDate);
        param.Add("@Todate1", strdtToDate);
        param.Add("@DesignationID", Convert.ToInt32(ddlDesignation.SelectedValue));
        param.Add("@Gender ", Convert.ToString(ddlGender.SelectedValue));
        param.Add("@EmpAutoID", Convert.ToInt32(Session["EmpAutoID"]));
        ds = objPayrollData.SelectEmployeePayrollReport(param);
        return ds;

    }
    /// <summary>
    /// Sets the fields that GetDataset reads. The date span is inclusive: 1st to 31st gives 30 + 1
    /// = 31 and is allowed, while 1st to the next month's 1st gives 32 and is rejected.
    /// </summary>
    private void GetAndSetFieldValues()
    {
        strSwipeCard = Convert.ToString(txtEmployeeId.Text).Trim().Replace("'", "''");
        gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
        strdtFromDate = txtFromDate.Text;
        strdtToDate = txtToDate.Text;
        strdtFromDate = objCommon.DateConvertion(gstrDateFormat, strdtFromDate);
        strdtToDate = objCommon.DateConvertion(gstrDateFormat, strdtToDate);

        if (strdtFromDate != string.Empty && strdtToDate != string.Empty)
        {
            dtFromDate1 = Convert.ToDateTime(strdtFromDate).Date;
            dtToDate1 = DateTime.Parse(strdtToDate);
            diff = dtToDate1.Subtract(dtFromDate1);
            day = diff.Days;
        }
        day = day + 1;
        if (day > 31)
        {
            Message("Selected Date range should not exceed 31 Days");
            // After this early return the employee and category fields keep their defaults. The
            // caller also checks day and skips the query.
            return;
        }

        if (intIndividualUser >= 1)
        {
            empName = string.Empty;
            empId = Convert.ToString(Session["EmployeeCodeId"]);
        }
        else
        {
            empName = Convert.ToString(txtEmployeeName.Text);
            empId = Convert.ToString(txtEmployeeId.Text).Trim();
            Level = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
        }
        // A selected value of 0 is the "Select" item and means no category filter. The type list
        // below works the same way.
        if (Convert.ToInt32(ddlEmpCatagory.SelectedValue) != 0)
        {
            employeeCategory = Convert.ToInt32(ddlEmpCatagory.SelectedValue);
        }
        else
        {
            employeeCategory = 0;
        }

        if (Convert.ToInt32(ddlEmpType.SelectedValue) != 0)
        {
            employeeType = Convert.ToInt32(ddlEmpType.SelectedValue);
        }
        else
        {
            employeeType = 0;
        }
        ParenetLevelid = Convert.ToString(Session["parentLevelId"]);
    }

    /// <summary>
    /// Closes the report window by hiding the parent page's Bootstrap modal named myModalReport.
    /// </summary>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        string script1 = "<script language='javascript'>";
        script1 += "parent.$('#myModalReport').modal('hide');";
        script1 += "</script>";
        Page.RegisterStartupScript("close report window", script1);
    }

    protected void btn_Export_Click(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Empties and hides the grid before a new search, so an old result does not stay on screen if
    /// the new search stops early.
    /// </summary>
    private void clearControls()
    {
        ViewState["Payslip"] = null;
        gvData.DataSource = null;
        gvData.DataBind();
        gvData.Visible = false;
    }
    /// <summary>
    /// Paging rebinds from the cached rows instead of querying again, so edits stored in ViewState
    /// remain visible on every page.
    /// </summary>
    protected void gvData_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        gvData.PageIndex = e.NewPageIndex;
        BindData();
    }
    protected void gvData_RowCommand(object sender, GridViewCommandEventArgs e)
    {

    }
    /// <summary>
    /// Recalculates the row's totals when the other-allowance box changes. The old OA and loan
    /// values come from the cached row, and the current totals come from the row's labels. The new
    /// amounts and totals are then written back to the cache.
    /// </summary>
    protected void txtOtherAllowance_TextChanged(object sender, EventArgs e)
    {
        TextBox OA = sender as TextBox;
        OA.EnableViewState = true;
        long TotalAdditions = 0;
        long TotalDeduction = 0;
        long OALog = 0, LoanLog = 0;
        string Columnname = OA.ID;
        GridViewRow row = (GridViewRow)OA.Parent.Parent;
        // Maps the row on the current page to its row in the cached table. For example, page index
        // 2, page size 10 and row 3 give 2 * 10 + 3 = 23.
        int dataIndex = gvData.PageIndex * gvData.PageSize + row.RowIndex;
        long TotalAddition1 = Convert.ToInt64((row.FindControl("lbl_TotalAddition") as System.Web.UI.WebControls.Label).Text);
        long OA1 = Convert.ToInt64((row.FindControl("txtOtherAllowance") as System.Web.UI.WebControls.TextBox).Text == "" ? "0" : (row.FindControl("txtOtherAllowance") as System.Web.UI.WebControls.TextBox).Text);
        if (!IsPostBack)
        {
            OALog = 0;
            LoanLog = 0;
        }
        else
        {
            DataSet ds = (DataSet)ViewState["gridData"];
            OALog = Convert.ToInt64(ds.Tables[0].Rows[dataIndex]["OA"]);
            LoanLog = Convert.ToInt64(ds.Tables[0].Rows[dataIndex]["LoanDueAmount"]);
        }
        // Traced with a total of 10000 and a cached OA of 500: typing 800 gives 10000 - 500 + 800
        // = 10300, typing 300 gives 10000 - 300 = 9700, and clearing the box gives 10000 - 500 =
        // 9500.
        if (OA1 < OALog)
        {
            if (OA1 != 0)
            {
                TotalAdditions = TotalAddition1 - OA1;
            }
            else
            {
                TotalAdditions = TotalAddition1 - OALog;
            }
        }
        else
        {
            TotalAdditions = TotalAddition1 - OALog + OA1;
        }
        long TotalDeduction1 = Convert.ToInt64((row.FindControl("lbl_Totaldeduction") as System.Web.UI.WebControls.Label).Text);
        long LoanDue1 = Convert.ToInt64((row.FindControl("txtLoanDueAmount") as System.Web.UI.WebControls.TextBox).Text == "" ? "0" : (row.FindControl("txtLoanDueAmount") as System.Web.UI.WebControls.TextBox).Text);
        // The loan due amount changes the total deduction with the same three cases, using the
        // cached LoanDueAmount as the old value.
        if (LoanDue1 < LoanLog)
        {
            if (LoanDue1 != 0)
            {
                TotalDeduction = TotalDeduction1 - LoanDue1;
            }
            else
            {
                TotalDeduction = TotalDeduction1 - LoanLog;
            }
        }
        else
        {
            TotalDeduction = TotalDeduction1 - LoanLog + LoanDue1;
        }
        long NetSalary = TotalAdditions - TotalDeduction;
        // The fixed cell indexes 19, 26 and 27 have to match the grid's column order for total
        // additions, total deduction and net salary.
        row.Cells[19].Text = Convert.ToString(TotalAdditions);
        row.Cells[26].Text = Convert.ToString(TotalDeduction);
        row.Cells[27].Text = Convert.ToString(NetSalary);

        DataSet dtls = (DataSet)ViewState["gridData"];
        dtls.Tables[0].Rows[dataIndex]["OA"] = OA1;
        dtls.Tables[0].Rows[dataIndex]["LoanDueAmount"] = LoanDue1;
        dtls.Tables[0].Rows[dataIndex]["TotalAdditions"] = TotalAdditions;
        dtls.Tables[0].Rows[dataIndex]["TotalDeduction"] = TotalDeduction;
        dtls.Tables[0].Rows[dataIndex]["NetSalary"] = NetSalary;

        // The updated cache is stored again so that a later Save or page change uses the edited
        // amounts. It is then rebound, and the rebind replaces the cell texts just set.
        ViewState["gridData"] = dtls;
        BindData();
    }

    /// <summary>
    /// Rebinds the grid from the cached rows. When there is no cache, nothing is bound and the grid
    /// keeps its current state.
    /// </summary>
    private void BindData()
    {
        if (ViewState["gridData"] != null)
        {
            gvData.DataSource = ViewState["gridData"];
            gvData.DataBind();
        }
    }

}
