/*
 * Serves a report page for overtime and compensatory-off records. The user picks shift, employee,
 * category, type, designation, gender, status, sanction type and a date range, then opens a viewer
 * window, saves the filters for an emailed schedule, or downloads an .xls workbook built with
 * NPOI. Page_Load localizes the page, checks rights and fills the drop-downs. When opened with a
 * Source query value, it also restores filters from a stored schedule or from the session.
 * GetFilter copies control values into shared fields that the three button handlers read
 * afterwards, so each handler calls it first. ExportExcel writes the sheet row by row through the
 * shared rowIndex and running minute totals, and subtotal prints and clears those totals at each
 * change of employee and once after the last row.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Threading;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Text;
using System.Resources;
using System.Reflection;
using System.Globalization;
using System.Drawing;
using NPOI.SS.Util;
using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;
using System.IO;
using NPOI.XSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.POIFS.FileSystem;

public partial class Reports_TA_UI_Report_OverTime : Base.BasePage
{
    #region Declarations
    /// <summary>
    /// Data-access and helper objects. ASP.NET builds a new page instance for each request, so
    /// these and every field below start from their initializers on each postback.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    GetReports rptEmp = new GetReports();
    Rpt_Common rptcommon = new Rpt_Common();
    cls_Common objCommon = new cls_Common();
    EmployeeEventData objEmployee = new EmployeeEventData();
    /// <summary>
    /// Result of CheckIndividualUser, recomputed on every Page_Load. A value of 1 or more hides the
    /// employee filters and makes GetFilter restrict the report to the session's own employee code.
    /// </summary>
    int intIndividualUser = 0;
    /// <summary>
    /// Running total, in minutes, of RejectOTHours for the current employee in the overtime export;
    /// subtotal prints it as the deducted figure and resets it to zero.
    /// </summary>
    private double RejectOT = 0;
    /// <summary>
    /// One workbook per request; ExportExcel adds one sheet to it and streams it to the client.
    /// </summary>
    HSSFWorkbook workbook = new HSSFWorkbook();
    /// <summary>
    /// Index of the next sheet row to write. Both ExportExcel and subtotal advance it, so the order
    /// of their calls decides where each row lands.
    /// </summary>
    int rowIndex = 0;
    /// <summary>
    /// Query dates set by GetFilter from the converted text-box values; they stay empty when the
    /// matching text box is blank.
    /// </summary>
    string dtFrom = "";
    string dtTo = "";
    /// <summary>
    /// Name filter with single quotes doubled; under GetFilter(1) its commas are also turned into
    /// "~".
    /// </summary>
    string employeeName = string.Empty;
    string empName = "";
    string empId = "";
    /// <summary>
    /// Node list returned by rptcommon.getNodes for the session's parent level and level rights;
    /// empty for individual users.
    /// </summary>
    string Level = string.Empty;
    /// <summary>
    /// One of All, Approved, Forwarded, Pending or Rejected, mapped by GetFilter from ddlOTStatus.
    /// </summary>
    string strStatus = "All";
    /// <summary>
    /// "CompOff", "OverTime" or "OTCompOff" from the checked radio button, or empty when none is
    /// checked. It picks the query, the saved parameter names and the spreadsheet layout.
    /// </summary>
    string SanctionType = string.Empty;
    /// <summary>
    /// "0" unless the session's ReportsBasedOn value is present and not "False", in which case
    /// GetFilter sets it to the session EmpAutoID.
    /// </summary>
    string strEmpAutoId = "0";
    /// <summary>
    /// Prefix of the downloaded file name.
    /// </summary>
    string ReportName = "";
    /// <summary>
    /// Last column index covered by the merged title rows: 10 for CompOff (columns 0 to 10) and 13
    /// for the other layouts (columns 0 to 13).
    /// </summary>
    int columnCount = 0;
    /// <summary>
    /// Resource manager for the session's active language, rebuilt in every Page_Load before any
    /// localized text is read.
    /// </summary>
    System.Resources.ResourceManager rm;
    string strFromdate;
    string gstrDateFormat;
    string strTodate;
    CultureInfo ci;
    /// <summary>
    /// Per-employee running totals, in minutes, summed from the minute columns of each exported
    /// row; subtotal formats them as hours and minutes and sets them back to zero.
    /// </summary>
    double HrsOT;
    double OffOT;
    double HolOT;
    double ActHrsOT;
    double ActOffOT;
    double ActHolOT;
    /// <summary>
    /// Minutes of approved overtime for the current employee, taking only one of the three overtime
    /// kinds from each row.
    /// </summary>
    double ApprovedOT;
    /// <summary>
    /// Scratch value that subtotal reuses to turn each minute total into hours and minutes.
    /// </summary>
    TimeSpan result;
    /// <summary>
    /// Font and cell styles created by ExportExcel and shared with subtotal. hStyle is for header
    /// and total cells, MainHStyle for centred title rows, and IStyle for bordered data cells.
    /// </summary>
    HSSFFont hFont;
    ISheet sheet;
    HSSFCellStyle hStyle;
    HSSFCellStyle MainHStyle;
    HSSFCellStyle IStyle;
    /// <summary>
    /// Row that subtotal writes through. ExportExcel declares its own local of the same name, so
    /// this field is only set inside subtotal.
    /// </summary>
    IRow row;
    /// <summary>
    /// Sheet name, also used at the start of the title row.
    /// </summary>
    string SheeetName;
    /// <summary>
    /// Shift id from ddlShift, where 0 is the "All" item and -1 the "Week Off" item added by
    /// fillShift.
    /// </summary>
    int shft;

    #endregion

    /// <summary>
    /// Runs on every request. First-load setup is split between two IsPostBack blocks, while
    /// localization, rights, individual-user mode and date conversion run each time, so the click
    /// handlers that follow see current values.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        #region Page Load

        // First request only: checks page access, focuses the shift list, sets up menu entry 36
        // and selects the custom date filter.
        if (!Page.IsPostBack)
        {
            base.CheckPages(0);
            ddlShift.Focus();
            objCommon.menu("OverTime", "36");//OverTime Report
            rbCustom.Checked = true;
        }
        // The session holds the base name of the resource set for the active language, and strings
        // are looked up with the current thread culture.
        String str = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new System.Resources.ResourceManager(str, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        // LoadStrings reads rm and ci, so it has to follow their assignment.
        LoadStrings(ci);

        // Builds a startup script that hands localized alert texts to client-side validation
        // functions. The arguments are positional, so their order has to match those functions.
        string str1 = "";
        str1 += "<script language='javascript'>";
        str1 += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        str1 += "SetAlertMessages('" + rm.GetString("Alert_EnterDate", ci) + "','" + rm.GetString("Alert_EnterToDate", ci) + "');";
        str1 += "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','" + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','" +
            rm.GetString("Alert_Invalidyearentry", ci) + "','" + rm.GetString("Alert_Invalidmonthentry", ci) + "','" + rm.GetString("Alert_Invaliddateentry", ci) + "','" +
            rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','" + rm.GetString("Alert_Entertime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" +
            rm.GetString("Alert_Invalidvalueforminites", ci) + "','" + rm.GetString("Alert_Invalidtimeformat1", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" +
            rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" +
            rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "');";
        str1 += "</script>";

        // Registered under a fixed key, so it is emitted once per response.
        Page.RegisterStartupScript("SetAlertMessages", str1);


        // May end the request with a redirect when no rights row exists for the user group.
        UserRights();

        // Lists are filled before any saved filter is applied, because setting SelectedValue needs
        // the matching item to exist.
        if (!IsPostBack)
        {
            BindingEmployeeCategoryandType();
            fillShift();
            FillDesignation();

            // A Source query value means the page runs in the popup used to set up an emailed
            // report, and PreInit has already switched the master page; only "Email" changes the
            // layout here.
            if (Request.QueryString["Source"] != null)
            {
                if (Request.QueryString["Source"].ToString() == "Email")
                {
                    // Email mode hides the date range and the View row and shows Save instead.
                    divdateTime.Visible = false;
                    trView.Visible = false;
                    trSave.Visible = true;
                    IDTest1.Visible = false;
                    lblShift.Style.Add("margin-right", "84px");
                    // With a ScheduleId the filters come from the stored schedule: table 0 holds
                    // the filter values, and the first cell of table 1 decides which shift column
                    // is read.
                    if (Request.QueryString["ScheduleId"] != null)
                    {
                        DataSet dsScheduler = new DataSet();
                        dsScheduler = rptEmp.GetEmailSchedulerFilterDetails(Convert.ToInt32(Request.QueryString["ScheduleId"]));
                        if (dsScheduler.Tables.Count > 0)
                        {
                            if (dsScheduler.Tables[0].Rows.Count > 0)
                            {
                                Session["parentLevelId_modify"] = Convert.ToString(dsScheduler.Tables[0].Rows[0]["ParentId"]);
                                txtEmployeeId.Text = Convert.ToString(dsScheduler.Tables[0].Rows[0]["empId"]);
                                txtEmployeeName.Text = Convert.ToString(dsScheduler.Tables[0].Rows[0]["EmployeeName"]);
                                ddlDesignation.SelectedValue = Convert.ToString(dsScheduler.Tables[0].Rows[0]["DesignationID"]);
                                ddlGender.SelectedValue = Convert.ToString(dsScheduler.Tables[0].Rows[0]["Gender"]);


                                // For "OTCompOff" the shift is read from ShiftID; otherwise it is
                                // read from shift.
                                if (Convert.ToString(dsScheduler.Tables[1].Rows[0][0]) == "OTCompOff")
                                {
                                    ddlShift.SelectedValue = Convert.ToString(dsScheduler.Tables[0].Rows[0]["ShiftID"]);
                                }
                                else
                                    ddlShift.SelectedValue = Convert.ToString(dsScheduler.Tables[0].Rows[0]["shift"]);
                                ddlEmpCatagory.SelectedValue = Convert.ToString(dsScheduler.Tables[0].Rows[0]["EmployeeCategory"]);
                                ddlEmpType.SelectedValue = Convert.ToString(dsScheduler.Tables[0].Rows[0]["EmployeeType"]);
                                ddlOTStatus.SelectedValue = Convert.ToString(dsScheduler.Tables[0].Rows[0]["Status"]);
                                Session["EMailParentId"] = Convert.ToString(dsScheduler.Tables[0].Rows[0]["ParentID"]);
                                // Restores the sanction type radio buttons; an unmatched value
                                // leaves them as they were.
                                if (Convert.ToString(dsScheduler.Tables[0].Rows[0]["SanctionType"]) == "CompOff")
                                {
                                    rbtnCompoff.Checked = true;
                                    rbtnOTCompOff.Checked = false;
                                    rbtnOverTime.Checked = false;
                                }
                                else if (Convert.ToString(dsScheduler.Tables[0].Rows[0]["SanctionType"]) == "OverTime")
                                {
                                    rbtnCompoff.Checked = false;
                                    rbtnOTCompOff.Checked = false;
                                    rbtnOverTime.Checked = true;
                                }
                                else if (Convert.ToString(dsScheduler.Tables[0].Rows[0]["SanctionType"]) == "OTCompOff")
                                {
                                    rbtnCompoff.Checked = false;
                                    rbtnOTCompOff.Checked = true;
                                    rbtnOverTime.Checked = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Without a ScheduleId, filters come from the session string built by
                        // btnSave_Click: comma-separated "@name=value" pairs in a fixed order.
                        // Index 0 is empId, 1 shift, 5 EmployeeName, 7 category, 8 type, 12
                        // ParentId, 13 designation, 14 gender and 15 status.
                        if (Convert.ToString(Session["hdnReportFilters"]) != string.Empty)
                        {
                            string strFilters = Convert.ToString(Session["hdnReportFilters"]);
                            String[] strHiddenEmpCount = new string[50];
                            String[] hdnValue = new string[50];
                            //--------SET HiddenValue For Filters------//
                            int k = 0;
                            strHiddenEmpCount = strFilters.Split(',');
                            for (k = 0; k < strHiddenEmpCount.Length; k++)
                            {
                                string[] SpltString = new string[5];
                                SpltString = strHiddenEmpCount[k].Split('=');
                                // Keeps the text between the first and second '='; a pair without
                                // '=' throws IndexOutOfRangeException.
                                hdnValue[k] = SpltString[1];
                            }
                            ddlShift.SelectedValue = hdnValue[1].ToString();
                            // GetFilter(1) turned commas inside the name and id into "~" so they
                            // would not split the pair list; they are turned back into commas
                            // here.
                            txtEmployeeName.Text = hdnValue[5].ToString().Replace("~", ",");
                            txtEmployeeId.Text = hdnValue[0].ToString().Replace("~", ",");
                            ddlEmpCatagory.SelectedValue = hdnValue[7].ToString();
                            ddlEmpType.SelectedValue = hdnValue[8].ToString();
                            ddlDesignation.SelectedValue = Convert.ToString(hdnValue[13]);
                            ddlGender.SelectedValue = Convert.ToString(hdnValue[14]);
                            ddlOTStatus.SelectedValue = hdnValue[15].ToString();
                            // EMailParentId keeps the saved organization level.
                            Session["EMailParentId"] = Convert.ToString(hdnValue[12]);

                            // The sanction type comes from its own session key, which
                            // btnSave_Click sets alongside the filter string.
                            if (Convert.ToString(Session["SanctionType"]) == "CompOff")
                            {
                                rbtnCompoff.Checked = true;
                                rbtnOTCompOff.Checked = false;
                                rbtnOverTime.Checked = false;
                            }
                            else if (Convert.ToString(Session["SanctionType"]) == "OverTime")
                            {
                                rbtnCompoff.Checked = false;
                                rbtnOTCompOff.Checked = false;
                                rbtnOverTime.Checked = true;
                            }
                            else if (Convert.ToString(Session["SanctionType"]) == "OTCompOff")
                            {
                                rbtnCompoff.Checked = false;
                                rbtnOTCompOff.Checked = true;
                                rbtnOverTime.Checked = false;
                            }
                        }
                    }
                }
            }
            else
            {
                // Normal mode: date range and View are visible, and Save is hidden.
                divdateTime.Visible = true;
                trView.Visible = true;
                trSave.Visible = false;
                IDTest1.Visible = false;
            }

            // For a stored schedule, the client function GethiddenValue runs at start-up and the
            // IDTest1 button is hidden.
            if (Request.QueryString["ScheduleId"] != null)
            {
                string Hidden1 = hdnReportFilters.Value;
                string jsReport = "<script language='javascript' type='text/javascript'>";
                jsReport += "GethiddenValue();";
                jsReport += " </script>";
                this.RegisterStartupScript("setScript", jsReport);
                IDTest1.Visible = false;

            }

            // Passes the session's IDateFormat to the client through the hidden field.
            Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
            // The designation tooltips are reapplied through LB_PreRender just before the list
            // renders.
            ddlDesignation.PreRender += new EventHandler(LB_PreRender);
            // Default period runs from the start of the current month to today, shown in the
            // session's MDateFormat.
            txtFromDate.Text = Convert.ToDateTime(objCommon.CurrentMonthStartDate()).ToString((Session["MDateFormat"]).ToString());
            txtToDate.Text = Convert.ToDateTime(DateTime.Now.ToShortDateString()).ToString((Session["MDateFormat"]).ToString());
            // A null value stays null and any other value is cleared, so after the first load the
            // entry is always null and no organization level is preselected.
            if (Session["parentLevelId"] != null || Convert.ToInt16(Session["parentLevelId"]) != 0)
            {
                Session["parentLevelId"] = null;
            }
        }

        // Recomputed every request because GetFilter reads it; for individual users the employee
        // filter panel and swipe card box are hidden.
        intIndividualUser = objCheckUser.CheckIndividualUser(Convert.ToString(Session["UserGroupName"]));
        if (intIndividualUser >= 1)
        {
            PlaceHolderOverTime.Controls.Clear();
            divEmployeeDetails.Visible = false;
            lblEmpSwipe.Visible = false;
            txtSwipeCard.Visible = false;
        }
        // Converts both text-box dates every request with DateConvertion. Page_Load runs before
        // click handlers, so GetFilter picks up the values posted with the click.
        gstrDateFormat = (Session["MDateFormat"]).ToString();
        strFromdate = txtFromDate.Text;
        strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
        strTodate = txtToDate.Text;
        strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);

        int intPageRight = 0;
        // When license page 97 is absent, the status filter row is hidden.
        intPageRight = objCommon.CheckPageExistsInLicense(97);
        if (intPageRight == 0)
        {
            trStatus.Visible = false;
        }

        // Under the popup master page the page header is hidden.
        if (Page.MasterPageFile.ToString() == "TA_Popup_Report_MasterPage.master")
        {
            conHeader.Visible = false;
        }
        #endregion
    }

    /// <summary>
    /// ASP.NET lets MasterPageFile change only up to PreInit, so the switch happens here. Any
    /// Source query value selects the popup master, matching the check in Page_Load.
    /// </summary>
    protected void Page_PreInit(object sender, EventArgs e)
    {
        if (Request.QueryString["Source"] != null)
            this.Page.MasterPageFile = "TA_Popup_Report_MasterPage.master";
    }

    /// <summary>
    /// Binds designations only when the first table has rows, then gives each item a title tooltip
    /// equal to its text; a null DataSet leaves the list untouched.
    /// </summary>
    private void FillDesignation()
    {
        DataSet dsDesignation = new DataSet();
        dsDesignation = objEmployee.select_CommonDesignation();
        if (dsDesignation != null)
        {
            if (dsDesignation.Tables[0].Rows.Count > 0)
            {
                ddlDesignation.DataSource = dsDesignation;
                ddlDesignation.DataTextField = "TitleName";
                ddlDesignation.DataValueField = "TitleId";
                ddlDesignation.DataBind();
            }
            dsDesignation.Dispose();

            //----------Set ToolTips for DropDownList Designation--------
            foreach (System.Web.UI.WebControls.ListItem item in ddlDesignation.Items)
            {
                item.Attributes.Add("title", item.Text);
            }
        }
    }

    /// <summary>
    /// Uses the same pattern for the category list and then the type list: data is bound only when
    /// the first table has rows, and every item gets a tooltip.
    /// </summary>
    private void BindingEmployeeCategoryandType()
    {
        DataSet dsCat = new DataSet();
        dsCat = objEmployee.SelectCategoryDetailsEmployee("");
        if (dsCat != null)
        {
            if (dsCat.Tables[0].Rows.Count > 0)
            {
                ddlEmpCatagory.DataSource = dsCat;
                ddlEmpCatagory.DataTextField = "CategoryName";
                ddlEmpCatagory.DataValueField = "CategoryId";
                ddlEmpCatagory.DataBind();
            }
            dsCat.Dispose();

            //----------Set ToolTips for DropDownList Category--------
            foreach (System.Web.UI.WebControls.ListItem item in ddlEmpCatagory.Items)
            {
                item.Attributes.Add("title", item.Text);
            }
        }

        DataSet dsTyp = new DataSet();
        dsTyp = objEmployee.SelectTypeDetailsEmployee("");
        if (dsTyp != null)
        {
            if (dsTyp.Tables[0].Rows.Count > 0)
            {
                ddlEmpType.DataSource = dsTyp;
                ddlEmpType.DataTextField = "TypeName";
                ddlEmpType.DataValueField = "TypeId";
                ddlEmpType.DataBind();
            }
            dsTyp.Dispose();

            //----------Set ToolTips for DropDownList Type--------
            foreach (System.Web.UI.WebControls.ListItem item in ddlEmpType.Items)
            {
                item.Attributes.Add("title", item.Text);
            }
        }
    }

    /// <summary>
    /// Binds the shift list for the user group and level rights, then inserts "All" (value 0) at
    /// index 0 and "Week Off" (value -1) at index 1, so both always lead the list.
    /// </summary>
    public void fillShift()
    {
        ShiftEvenData shit = new ShiftEvenData();
        DataSet dsShift = new DataSet();
        string ssql = string.Empty;
        dsShift = shit.SelectShift(Convert.ToString(Session["UserGroupName"]), Session["LevelRights"].ToString(), 0);
        foreach (DataRow dr in dsShift.Tables[0].Rows)
        {
            // The literal "No Shift" row is relabelled with the localized caption before binding;
            // other names are shown as stored.
            switch (dr["Shift_Name"].ToString())
            {
                case "No Shift":
                    dr["Shift_Name"] = rm.GetString("Caption_NoShift", ci);
                    break;

            }
        }
        if (dsShift.Tables[0].Rows.Count > 0)
        {
            ddlShift.DataSource = dsShift;
            ddlShift.DataTextField = "Shift_Name";
            ddlShift.DataValueField = "Shift_Id";
            ddlShift.DataBind();
        }
        ListItem li = new ListItem();
        li.Value = "0";
        li.Text = rm.GetString("ExportData_All", ci);
        ddlShift.Items.Insert(0, li);
        ddlShift.Items.Insert(1, new ListItem(rm.GetString("List_Item_Week_Off", ci), "-1"));

        //----------Set ToolTips for DropDownList Shift--------
        foreach (System.Web.UI.WebControls.ListItem item in ddlShift.Items)
        {
            item.Attributes.Add("title", item.Text);
        }
    }

    /// <summary>
    /// Server check that the from date is not later than today. A from date of tomorrow gives
    /// t.Days = 1 and fails, while today gives 0 and passes.
    /// </summary>
    public void ValidateFromDate(object s, ServerValidateEventArgs e)
    {
        // A date that fails conversion or parsing raises an exception that the empty catch
        // swallows, leaving e.IsValid as it was passed in.
        try
        {

            strFromdate = txtFromDate.Text;
            gstrDateFormat = (Session["MDateFormat"]).ToString();

            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);


            // Today at midnight, so only whole days count.
            DateTime dtToday = Convert.ToDateTime(DateTime.Today.Date);
            DateTime dt1 = DateTime.Parse(strFromdate);

            TimeSpan t = dt1.Subtract(dtToday);
            int days = t.Days;

            if (days <= 0) e.IsValid = true;
            else
            {
                Message(rm.GetString("Alert_SelectvalidFromDate", ci));
                e.IsValid = false;

            }

        }
        catch { }
    }

    /// <summary>
    /// Same rule for the to date: it is valid when it is today or earlier, and conversion errors
    /// are swallowed the same way.
    /// </summary>
    public void ValidateToDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            gstrDateFormat = (Session["MDateFormat"]).ToString();
            strTodate = txtToDate.Text;

            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);

            DateTime dtToday = Convert.ToDateTime(DateTime.Today.Date);
            DateTime dt1 = DateTime.Parse(strTodate);

            TimeSpan t = dt1.Subtract(dtToday);
            int days = t.Days;

            if (days <= 0) e.IsValid = true;
            else
            {
                Message(rm.GetString("Alert_EnterValidToDate", ci));
                e.IsValid = false;
            }

        }
        catch { }
    }

    /// <summary>
    /// Valid when the to date is on or after the from date. A from date of the 10th and a to date
    /// of the 8th gives t.Days = -2 and fails; equal dates give 0 and pass.
    /// </summary>
    public void CompareDate(object s, ServerValidateEventArgs e)
    {
        // Conversion or parse errors are swallowed, leaving e.IsValid unchanged.
        try
        {
            strFromdate = txtFromDate.Text;
            strTodate = txtToDate.Text;
            gstrDateFormat = (Session["MDateFormat"]).ToString();
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);

            DateTime dt = DateTime.Parse(strTodate);

            DateTime dtNow = DateTime.Parse(strFromdate);

            TimeSpan t = dt.Subtract(dtNow);
            int days = t.Days;

            if (days >= 0) e.IsValid = true;
            else
            {
                Message(rm.GetString("Msg_SelectvaliddatecomparewithFromdate", ci));
                e.IsValid = false;
            }

        }
        catch { }
    }

    /// <summary>
    /// Sets every visible caption from the resource set. Several lists are addressed by item index,
    /// so their items must stay in this order and count.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);
        lblOverTimeReport.Text = rm.GetString("Reports_OverTime_OverTimeReport", ci);
        lblShift.Text = rm.GetString("Menu_Reports_Shift", ci);
        lblEmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lblEmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblEmpCategory.Text = rm.GetString("Master_Category", ci);
        lblEmpType.Text = rm.GetString("Master_Type", ci);
        lblTimePeriod.Text = rm.GetString("Reports_TimePeriod", ci);
        lblFrom.Text = rm.GetString("email_FromDate", ci);
        lblTo.Text = rm.GetString("email_ToDate", ci);
        lblStatus.Text = rm.GetString("email_Status", ci);
        lblEmpSwipe.Text = rm.GetString("TerminalDataType_Card_No", ci);
        // Only the text changes; the item values, which GetFilter compares, stay as they are.
        ddlOTStatus.Items[0].Text = rm.GetString("ExportData_All", ci);
        ddlOTStatus.Items[1].Text = rm.GetString("btn_Approved", ci);
        ddlOTStatus.Items[2].Text = rm.GetString("btn_Forwarded", ci);
        ddlOTStatus.Items[3].Text = rm.GetString("btn_Pending", ci);
        ddlOTStatus.Items[4].Text = rm.GetString("btn_Reject", ci);
        RequiredFieldValidator1.ErrorMessage = rm.GetString("Alert_SelectShift", ci);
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
        lblSanctionType.Text = rm.GetString("EmployeeInOutReportType", ci);
        rbtnOverTime.Text = rm.GetString("Menu_Reports_OverTime", ci);
        rbtnCompoff.Text = rm.GetString("Caption_CompOff", ci);
        rbtnOTCompOff.Text = rm.GetString("rbtn_OTCompOff", ci);
        btnSave.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btnBack.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Cancel", ci);
        lblDateFilter.Text = rm.GetString("lbl_DateFilter", ci);
        btn_Export.Text = "&nbsp;&nbsp;" + rm.GetString("btn_ExporttoExcel", ci);
        rbCustom.Text = rm.GetString("rb_Custom", ci);
        rbpreviousMonth.Text = rm.GetString("rb_PreviousMonth", ci);
        rbpreviousweek.Text = rm.GetString("rb_PreviousWeek", ci);
        rbThisMonth.Text = rm.GetString("rb_ThisMonth", ci);
        rbThisweek.Text = rm.GetString("rb_ThisWeek", ci);
        lbl_Filters.Text = rm.GetString("lblFilter", ci);
    }
    #region User Rights

    /// <summary>
    /// Reads the view privilege for menu 36 and the user's group. A null or 1 shows View, any other
    /// value hides it, and no rights row at all redirects to the reports landing page.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(36, (Convert.ToInt32(Session["userGroup_Id"])), "viewPrv");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1)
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

    #endregion

    /// <summary>
    /// Gives each designation item a tooltip equal to its text just before the list renders.
    /// </summary>
    private void LB_PreRender(object sender, EventArgs e)
    {
        //----------Set ToolTips for DropDownList Designation--------
        foreach (System.Web.UI.WebControls.ListItem item in ddlDesignation.Items)
        {
            item.Attributes.Add("title", item.Text);
        }
    }

    #region Events

    /// <summary>
    /// Builds the viewer URL from the filters and writes a script that opens it in a new window.
    /// GetFilter(0) keeps commas because the values travel as separate query parameters.
    /// </summary>
    protected void btn_View_Click(object sender, EventArgs e)
    {
        #region Btn_View Click

        try
        {
            // Does nothing when any validator on the page fails.
            if (Page.IsValid == true)
            {
                GetFilter(0);
                StringBuilder stb = new StringBuilder();
                stb.Append("<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>");
                stb.Append("<meta http-equiv='X-UA-Compatible' content='IE=edge' />");
                stb.Append("<script language='javascript'>");
                // Free-text values are URL-encoded. List values are converted to numbers first, so
                // a non-numeric value throws and the catch writes it to the response.
                stb.Append("window.open('TA_UI_Report_ReportViewer.aspx?ReportName=OverTime&dtFrom=" + HttpUtility.UrlEncode(dtFrom) + "&dtTo=" + HttpUtility.UrlEncode(dtTo) + "&SanctionType=" + SanctionType +
                    "&empid=" + HttpUtility.UrlEncode(empId) + "&shft=" + Convert.ToInt16(ddlShift.SelectedValue) + "&EmpName=" + HttpUtility.UrlEncode(employeeName) + "&Level=" + HttpUtility.UrlEncode(Level) +
                    "&EmpCategory=" + (Convert.ToInt32(ddlEmpCatagory.SelectedValue)) + "&EmpType=" + (Convert.ToInt32(ddlEmpType.SelectedValue)) +
                    "&ParentLevelId=" + Convert.ToInt16(Session["parentLevelId"]).ToString() + "&UserGroupName=" + HttpUtility.UrlEncode(Convert.ToString(Session["UserGroupName"])) +
                    "&GradeLevel=" + HttpUtility.UrlEncode(Session["GradeLevel"].ToString()) + "&Status=" + strStatus + "&SwipeCard=" + HttpUtility.UrlEncode(txtSwipeCard.Text.ToString().Trim().Replace("'", "''")) +
                    "&Designation=" + (Convert.ToInt32(ddlDesignation.SelectedValue)) + "&Gender=" + HttpUtility.UrlEncode(ddlGender.SelectedValue) +
                    "','','left=10px, top=60px, width=1000px, height=600px, scrollbars=yes, status=no, resizable=yes');");
                stb.Append("</script>");
                Response.Write(stb);
            }
        }
        catch (Exception ex)
        {
            // Writes the exception text into the response.
            Response.Write(ex);
        }
        #endregion
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        #region btnSave Click
        try
        {
            if (Page.IsValid == true)
            {
                // GetFilter(1) replaces commas inside Level, name and id with "~" so each value
                // stays inside one pair.
                GetFilter(1);
                StringBuilder stb = new StringBuilder();
                stb.Append("@empId=" + (empId) + ",");
                // OTCompOff uses the parameter names @Shiftid, @fromDate and @ToDate, and the
                // others use @shift, @fromDat and @ToDat. The pair order is the same in both
                // cases, which keeps the positional reading in Page_Load valid.
                if (SanctionType == "OTCompOff")
                {
                    stb.Append("@Shiftid=" + (ddlShift.SelectedValue) + ",");
                    // Duration_From and Duration_To are written as literal words, not dates.
                    stb.Append("@fromDate= Duration_From ,");
                    stb.Append("@ToDate= Duration_To ,");
                    stb.Append("@EmpAutoId=0,");
                }
                else
                {
                    stb.Append("@shift=" + (ddlShift.SelectedValue) + ",");
                    stb.Append("@fromDat= Duration_From ,");
                    stb.Append("@ToDat= Duration_To ,");
                    stb.Append("@EmpAutoId=0,");
                }
                stb.Append("@EmployeeName=" + (employeeName) + ",");
                stb.Append("@LevelID=0,");
                stb.Append("@EmployeeCategory=" + (ddlEmpCatagory.SelectedValue) + ",");
                stb.Append("@EmployeeType=" + (ddlEmpType.SelectedValue) + ",");
                stb.Append("@UserGroupName=" + Convert.ToString(Session["UserGroupName"]) + ",");
                stb.Append("@GradeLevel=" + Session["GradeLevel"].ToString() + ",");
                stb.Append("@EmpSwipeCard=" + (txtSwipeCard.Text.ToString().Trim().Replace("'", "''")) + ",");
                stb.Append("@ParentId=" + (Convert.ToInt32(Session["parentLevelId"]).ToString()) + ",");
                stb.Append("@DesignationID=" + (ddlDesignation.SelectedValue) + ",");
                stb.Append("@Gender=" + (ddlGender.SelectedValue) + ",");
                stb.Append("@Status=" + (strStatus) + ",");
                stb.Append("@SanctionType=" + SanctionType);

                // SanctionType is also stored under its own key because Page_Load restores the
                // radio buttons from that key.
                Session["hdnReportFilters"] = string.Empty;
                Session["hdnReportFilters"] = stb;
                Session["SanctionType"] = SanctionType;
                String str1 = "<script language=\"javascript\">";
                // The parent page's hidden fields receive the filter list, the parent level id and
                // the sanction type; the list and type are encoded for a JavaScript string
                // literal.
                str1 = str1 + "{window.top.parent.document.getElementById('ctl00_BodyContentPH_hdnFilters').value='" + HttpUtility.JavaScriptStringEncode(stb.ToString()) + "'; window.top.parent.document.getElementById('ctl00_BodyContentPH_hdnCompanyId').value='" + (Convert.ToInt32(Session["parentLevelId"]).ToString())
                    + "';window.top.parent.document.getElementById('ctl00_BodyContentPH_hdnReportType').value='" + HttpUtility.JavaScriptStringEncode(Convert.ToString(Session["SanctionType"])) + "';}";

                str1 += "parent.$('#myModalReport').modal('hide');";
                str1 += "</script>";
                Response.Write(str1);
            }
        }
        catch
        {
        }
        #endregion
    }

    /// <summary>
    /// Restores filters from the hidden field the client fills, using the same pair positions as
    /// Page_Load plus index 11 for the swipe card, then switches the page to save mode.
    /// </summary>
    protected void IDTest1_Click(Object senser, EventArgs e)
    {
        #region IDTest1 Click

        if (hdnReportFilters.Value != "")
        {
            String HiddenValue = hdnReportFilters.Value;
            String[] strHiddenEmpCount = new string[50];
            String[] hdnValue = new string[50];
            //--------SET HiddenValue For Filters------//
            int k = 0;
            strHiddenEmpCount = HiddenValue.Split(',');
            for (k = 0; k < strHiddenEmpCount.Length; k++)
            {
                string[] SpltString = new string[5];
                SpltString = strHiddenEmpCount[k].Split('=');
                hdnValue[k] = SpltString[1];
            }

            txtEmployeeId.Text = hdnValue[0].ToString();
            ddlShift.SelectedValue = hdnValue[1].ToString();
            // Doubled quotes are turned back to single quotes and any "%" becomes a space; "~" is
            // not turned back into commas here.
            txtEmployeeName.Text = Convert.ToString(hdnValue[5].ToString()).Trim().Replace("''", "'");
            txtEmployeeName.Text = Convert.ToString(txtEmployeeName.Text).Trim().Replace("%", " ");
            ddlEmpCatagory.SelectedValue = hdnValue[7].ToString();
            ddlEmpType.SelectedValue = hdnValue[8].ToString();
            txtSwipeCard.Text = hdnValue[11].ToString();
            ucOrganizationLevel.Visible = false;


            // The organization level comes from a separate hidden field.
            Session["parentLevelId_modify"] = hdnCompanyId1.Value;
            ddlDesignation.SelectedValue = hdnValue[13].ToString();
            ddlGender.SelectedValue = hdnValue[14].ToString();



            // Hides the main menu blocks on the client.
            String str1 = "";
            str1 += "<script language='javascript'>";
            str1 += "document.getElementById('ctl00_TA_uc_MainMenu1_divMenu').style.display = 'none';";
            str1 += "document.getElementById('ctl00_TA_uc_MainMenu1_Div1').style.display = 'none';";
            str1 += "document.getElementById('ctl00_TA_uc_MainMenu1_Div2').style.display = 'none';";
            str1 += "document.getElementById('ctl00_TA_uc_MainMenu1_Div3').style.display = 'none';";
            str1 += "</script>";
            this.Page.RegisterStartupScript("Script", str1);

            // Save and Back replace View, so the user can only store or cancel the edited filters.
            btnSave.Visible = true;
            btn_View.Visible = false;
            btnBack.Visible = true;
            IDTest1.Visible = false;




        }

        #endregion

    }

    /// <summary>
    /// Closes the report modal in the parent window without saving.
    /// </summary>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        String str1 = "<script language='javascript'>";
        str1 += "parent.$('#myModalReport').modal('hide');";
        str1 += "</script>";

        this.RegisterStartupScript("close report window", str1);
    }

    /// <summary>
    /// Runs the report query for the current filters and streams the result as an .xls download, or
    /// shows a no-records alert when nothing matches.
    /// </summary>
    protected void btn_Export_Click(object sender, EventArgs e)
    {
        #region Export Click

        try
        {
            DataSet dsEmp = new DataSet();

            if (Page.IsValid == true)
            {
                // GetFilter(0) leaves names and ids with their commas for the query.
                GetFilter(0);
                // OTCompOff uses a separate query that takes the session EmpAutoID directly. The
                // others go through SelectOverTime with the sanction type and strEmpAutoId.
                if (SanctionType == "OTCompOff")
                {
                    dsEmp = rptEmp.SelectOverTimeCompOff(dtFrom, dtTo, empId, shft, employeeName, Level, Convert.ToInt32(ddlEmpCatagory.SelectedValue), Convert.ToInt32(ddlEmpType.SelectedValue), Convert.ToString(Session["UserGroupName"]), (Convert.ToString(Session["GradeLevel"])), strStatus, (txtSwipeCard.Text.ToString().Trim().Replace("'", "''")), (int)Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt32(ddlDesignation.SelectedValue), ddlGender.SelectedValue, Convert.ToInt32(Session["EmpAutoID"]));
                }
                else
                {
                    dsEmp = rptEmp.SelectOverTime(dtFrom, dtTo, empId, shft, employeeName, Level,
              Convert.ToInt32(ddlEmpCatagory.SelectedValue), Convert.ToInt32(ddlEmpType.SelectedValue), Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), strStatus, txtSwipeCard.Text.ToString().Trim().Replace("'", "''"), (int)Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt32(ddlDesignation.SelectedValue), ddlGender.SelectedValue, SanctionType, Convert.ToInt32(strEmpAutoId));
                }


                // A result with no table named "Table", or with no rows, shows the alert, closes
                // the window and produces no file.
                if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
                {
                    string str1 = "<script language='javascript'>";
                    str1 = str1 + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
                    str1 += "</script>";
                    Page.RegisterStartupScript("Display Message", str1);
                    return;
                }
                //Export to Excel

                if (SanctionType == "CompOff")
                {
                    ReportName = "Compensationreport";
                    SheeetName = "Compensation report";
                    columnCount = 10;
                }
                else
                {
                    ReportName = "OverTimereport";
                    SheeetName = "Over Time report";
                    columnCount = 13;
                }
                ExportExcel(dsEmp);
            }
        }
        catch (Exception ex)
        {
            Response.Write(ex);
        }

        #endregion
    }

    #region Data Export
    /// <summary>
    /// Lays out the sheet as an optional organization header row, a title row with the period, a
    /// blank row and a column-header row. Then comes one row per record, with a subtotal after each
    /// employee. Without a header table the title is row 0, the blank row 1, the headers row 2 and
    /// data starts at row 3; with one, everything moves down a row.
    /// </summary>
    protected void ExportExcel(DataSet dsEmp)
    {
        // The header table is fetched only when a parent level is set; otherwise it stays empty
        // and the organization row is skipped.
        DataTable headertable = new DataTable();
        if (Convert.ToInt16(Session["parentLevelId"]) != 0)
        {
            headertable = rptEmp.getHeader((int)Convert.ToInt16(Session["parentLevelId"]));
        }
        string iformat = string.Empty;
        string format = Session["ITimeFormat"].ToString();
        if (format == "HH:mm")
        {
            iformat = "HH:mm";
        }
        else
        {
            iformat = "hh:mm tt";
        }

        // The font and the three styles are created once here and shared by every cell written
        // here and in subtotal.
        hFont = (HSSFFont)workbook.CreateFont();

        hStyle = (HSSFCellStyle)workbook.CreateCellStyle();
        MainHStyle = (HSSFCellStyle)workbook.CreateCellStyle();
        IStyle = (HSSFCellStyle)workbook.CreateCellStyle();

        sheet = workbook.CreateSheet(SheeetName);
        IRow row = sheet.CreateRow(rowIndex);

        hFont.Boldweight = (short)FontBoldWeight.Bold;
        hFont.Color = (short)(HSSFColor.Maroon.Index);
        hFont.FontHeightInPoints = (short)(10);

        hStyle.SetFont(hFont);
        hStyle.FillForegroundColor = IndexedColors.White.Index;
        hStyle.FillPattern = FillPattern.SolidForeground;
        hStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
        hStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
        hStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
        hStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;


        MainHStyle.SetFont(hFont);
        MainHStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;

        IStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
        IStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
        IStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
        IStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
        // The first cell of the header table's first row becomes a centred title merged across
        // columns 0 to columnCount.
        if (headertable.Rows.Count > 0)
        {
            row.CreateCell(0).SetCellValue(Convert.ToString(headertable.Rows[0][0]));
            sheet.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 0, columnCount));
            row.GetCell(0).CellStyle = MainHStyle;
            rowIndex++;
            row = sheet.CreateRow(rowIndex);
        }
        // The title shows the dates exactly as typed in the text boxes.
        row.CreateCell(0).SetCellValue(SheeetName + " From - " + Convert.ToString(txtFromDate.Text) + " - To - " + Convert.ToString(txtToDate.Text));
        row.GetCell(0).CellStyle = MainHStyle;
        sheet.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 0, columnCount));
        // Two increments leave one empty row between the title and the column headers.
        rowIndex++;
        row = sheet.CreateRow(rowIndex);
        rowIndex++;
        row = sheet.CreateRow(rowIndex);


        if (SanctionType == "CompOff")
        {

            row.CreateCell(0).SetCellValue("Sl.No");
            row.CreateCell(1).SetCellValue("Employee ID");
            row.CreateCell(2).SetCellValue("Employee Name");
            row.CreateCell(3).SetCellValue("Gender");
            row.CreateCell(4).SetCellValue("Shift");
            row.CreateCell(5).SetCellValue("Date");
            row.CreateCell(6).SetCellValue("Worked Hours");
            row.CreateCell(7).SetCellValue("Extra Worked Hrs");
            row.CreateCell(8).SetCellValue("Weekly Off Worked OT");
            row.CreateCell(9).SetCellValue("Holiday Worked Hrs");
            row.CreateCell(10).SetCellValue("Status");

            // Each header cell gets hStyle, and its column width is recomputed; data rows below
            // recompute the widths again.
            for (int i = 0; i <= 10; i++)
            {
                row.GetCell(i).CellStyle = hStyle;
                sheet.AutoSizeColumn(i);
            }
            rowIndex++;


            // empID holds the previous row's employee code, and an empty value marks the first
            // row.
            var empID = string.Empty;
            int j = 0;
            foreach (DataRow dr in dsEmp.Tables[0].Rows)
            {
                // Control break: when the employee code changes, subtotal writes the previous
                // employee's totals before this row is created. Rows must therefore arrive grouped
                // by employee, and an employee whose rows are not adjacent gets separate serials
                // and subtotals.
                if (empID != string.Empty)
                {
                    if (empID != Convert.ToString(dr["Employee_Code_Id"]))
                    {
                        subtotal();
                    }
                }
                row = sheet.CreateRow(rowIndex);
                // j counts employees, not rows. Only the first row of each employee shows a serial
                // number; later rows of the same employee show an empty cell.
                if (empID == string.Empty || empID != Convert.ToString(dr["Employee_Code_Id"]))
                {
                    j++;
                    row.CreateCell(0).SetCellValue(j);
                }
                else
                {
                    row.CreateCell(0).SetCellValue("");
                }
                row.CreateCell(1).SetCellValue(Convert.ToString(dr["Employee_Code_Id"]));
                row.CreateCell(2).SetCellValue(Convert.ToString(dr["Employee_FirstName"]));
                row.CreateCell(3).SetCellValue(Convert.ToString(dr["Gender"]));
                row.CreateCell(4).SetCellValue(Convert.ToString(dr["ShiftName"]));
                row.CreateCell(5).SetCellValue(Convert.ToString(dr["Date"]));
                // The display cells take the formatted columns, while the totals below add the
                // minute columns NormOTMins, WeekOffOTMins and HolidayOTMins.
                row.CreateCell(6).SetCellValue(Convert.ToString(dr["HrsWork"]));
                row.CreateCell(7).SetCellValue(Convert.ToString(dr["HrsOT"]));
                row.CreateCell(8).SetCellValue(Convert.ToString(dr["OffOT"]));
                row.CreateCell(9).SetCellValue(Convert.ToString(dr["HolOT"]));
                row.CreateCell(10).SetCellValue(Convert.ToString(dr["OverTimeStatus"]));
                empID = Convert.ToString(dr["Employee_Code_Id"]);
                // Only three totals are kept in this layout, matching the three total cells of the
                // CompOff subtotal.
                HrsOT += Convert.ToDouble(dr["NormOTMins"]);
                OffOT += Convert.ToDouble(dr["WeekOffOTMins"]);
                HolOT += Convert.ToDouble(dr["HolidayOTMins"]);
                for (int i = 0; i <= 10; i++)
                {
                    row.GetCell(i).CellStyle = IStyle;
                    sheet.AutoSizeColumn(i);
                }
                rowIndex++;
            }
        }
        else
        {
            // Overtime layout for OverTime and OTCompOff: each kind of overtime appears twice, as
            // the actual value and as the modified value.
            row.CreateCell(0).SetCellValue("Sl.No");
            row.CreateCell(1).SetCellValue("Employee ID");
            row.CreateCell(2).SetCellValue("Employee Name");
            row.CreateCell(3).SetCellValue("Gender");
            row.CreateCell(4).SetCellValue("Shift");
            row.CreateCell(5).SetCellValue("Date");
            row.CreateCell(6).SetCellValue("Worked Hours");
            row.CreateCell(7).SetCellValue("Actual Week day OT");
            row.CreateCell(8).SetCellValue("Modified Week Day OT");
            row.CreateCell(9).SetCellValue("Actual Week Off OT");
            row.CreateCell(10).SetCellValue("Modified Week Off Day OT");
            row.CreateCell(11).SetCellValue("Actual Holiday OT");
            row.CreateCell(12).SetCellValue("Modified Holiday OT");
            row.CreateCell(13).SetCellValue("Status");

            for (int i = 0; i <= 13; i++)
            {
                row.GetCell(i).CellStyle = hStyle;
                sheet.AutoSizeColumn(i);
            }
            rowIndex++;


            var empID = string.Empty;
            int j = 0;
            foreach (DataRow dr in dsEmp.Tables[0].Rows)
            {
                if (empID != string.Empty)
                {
                    if (empID != Convert.ToString(dr["Employee_Code_Id"]))
                    {
                        subtotal();
                    }
                }
                row = sheet.CreateRow(rowIndex);
                if (empID == string.Empty || empID != Convert.ToString(dr["Employee_Code_Id"]))
                {
                    j++;
                    row.CreateCell(0).SetCellValue(j);
                }
                else
                {
                    row.CreateCell(0).SetCellValue("");
                }
                row.CreateCell(1).SetCellValue(Convert.ToString(dr["Employee_Code_Id"]));
                row.CreateCell(2).SetCellValue(Convert.ToString(dr["Employee_FirstName"]));
                row.CreateCell(3).SetCellValue(Convert.ToString(dr["Gender"]));
                row.CreateCell(4).SetCellValue(Convert.ToString(dr["shiftName"]));
                row.CreateCell(5).SetCellValue(Convert.ToString(dr["Date"]));
                row.CreateCell(6).SetCellValue(Convert.ToString(dr["HrsWork"]));
                row.CreateCell(7).SetCellValue(Convert.ToString(dr["ActHrsOT"]));
                row.CreateCell(8).SetCellValue(Convert.ToString(dr["HrsOT"]));
                row.CreateCell(9).SetCellValue(Convert.ToString(dr["ActOffOT"]));
                row.CreateCell(10).SetCellValue(Convert.ToString(dr["OffOT"]));
                row.CreateCell(11).SetCellValue(Convert.ToString(dr["ActHolOT"]));
                row.CreateCell(12).SetCellValue(Convert.ToString(dr["HolOT"]));
                row.CreateCell(13).SetCellValue(Convert.ToString(dr["OverTimeStatus"]));
                empID = Convert.ToString(dr["Employee_Code_Id"]);
                HrsOT += Convert.ToDouble(dr["NormOTMins"]);
                OffOT += Convert.ToDouble(dr["WeekOffOTMins"]);
                HolOT += Convert.ToDouble(dr["HolidayOTMins"]);
                // Actual minute totals feed the Actual columns of the subtotal and the worked
                // total.
                ActHrsOT += Convert.ToDouble(dr["ActNormOTMins"]);
                ActOffOT += Convert.ToDouble(dr["ActWeekOffOTMins"]);
                ActHolOT += Convert.ToDouble(dr["ActHolidayOTMins"]);
                // Approved rows add one kind of overtime to ApprovedOT: normal if nonzero, else
                // week-off if nonzero, else holiday. For example, NormOTMins 0, WeekOffOTMins 90
                // and HolidayOTMins 30 adds 90.
                if (Convert.ToString(dr["OverTimeStatus"])== "Approved")
                {
                    if (Convert.ToDouble(dr["NormOTMins"]) != 0)
                        ApprovedOT += Convert.ToDouble(dr["NormOTMins"]);
                    else if (Convert.ToDouble(dr["WeekOffOTMins"]) != 0)
                        ApprovedOT += Convert.ToDouble(dr["WeekOffOTMins"]);
                    else
                        ApprovedOT += Convert.ToDouble(dr["HolidayOTMins"]);
                }
                // Rejected minutes are summed for every row, whatever its status.
                RejectOT += Convert.ToDouble(dr["RejectOTHours"]);
                for (int i = 0; i <= 13; i++)
                {
                    row.GetCell(i).CellStyle = IStyle;
                    sheet.AutoSizeColumn(i);
                }
                rowIndex++;
            }

        }
        // Closes the last employee's group. An empty result never reaches this point because
        // btn_Export_Click returns first.
        subtotal();

        // The workbook is written to memory first so the whole file can be sent in one binary
        // write.
        MemoryStream memoryStream = new MemoryStream();

        //Write all the information in xls/workbook/memoryStream
        using (memoryStream)
        {
            workbook.Write(memoryStream);
            // The file name is ReportName plus the current date in the culture's short date
            // pattern, with '/' replaced by '-' so it stays a valid file name.
            var filename = string.Format(ReportName + "-{0:d}.xls", DateTime.Now).Replace("/", "-");
            Response.ContentType = "application/vnd.ms-excel";
            Response.AddHeader("Content-Disposition", string.Format("attachment;filename={0}", filename));
            // Clear discards any buffered page output but keeps the headers set above.
            Response.Clear();

            // We need to send all the data in the memory stream to the client by writing directly to the output
            Response.BinaryWrite(memoryStream.ToArray());
            Response.Flush();
            // SuppressContent stops the page markup from being appended to the file.
            // CompleteRequest skips the rest of the pipeline without the thread abort that
            // Response.End raises.
            Response.SuppressContent = true;
            HttpContext.Current.ApplicationInstance.CompleteRequest();
        }
    }

    /// <summary>
    /// Writes the total rows for one employee at rowIndex from the running minute totals, resets
    /// those totals and moves rowIndex past what it wrote. It depends on sheet and hStyle already
    /// being set by ExportExcel.
    /// </summary>
    protected void subtotal()
    {
        // CompOff gets one "Sub Total" row in columns 6 to 10.
        if (SanctionType == "CompOff")
        {
            row = sheet.CreateRow(rowIndex);
            row.CreateCell(6).SetCellValue("Sub Total");
            row.GetCell(6).CellStyle = hStyle;
            // Minutes are shown as hours:minutes, with hours not wrapped at a day, because
            // TotalHours is cast to int and Minutes is the remainder. For example, 135 minutes
            // gives 02:15 and 1500 minutes gives 25:00.
            result = TimeSpan.FromMinutes(HrsOT);
            row.CreateCell(7).SetCellValue(string.Format("{0:00}:{1:00}",(int)result.TotalHours, result.Minutes));
            row.GetCell(7).CellStyle = hStyle;
            result = TimeSpan.FromMinutes(OffOT);
            row.CreateCell(8).SetCellValue(string.Format("{0:00}:{1:00}", (int)result.TotalHours, result.Minutes));
            row.GetCell(8).CellStyle = hStyle;
            result = TimeSpan.FromMinutes(HolOT);
            row.CreateCell(9).SetCellValue(string.Format("{0:00}:{1:00}",(int)result.TotalHours, result.Minutes));
            row.GetCell(9).CellStyle = hStyle;
            row.CreateCell(10).SetCellValue("");
            row.GetCell(10).CellStyle = hStyle;
            HrsOT = 0;
            OffOT = 0;
            HolOT = 0;
        }
        else
        {
            // Overtime layouts get a "Sub Total" row with the actual and modified totals for each
            // kind, then a second row with worked, approved and deducted totals for the same
            // employee.
            row = sheet.CreateRow(rowIndex);
            row.CreateCell(6).SetCellValue("Sub Total");
            row.GetCell(6).CellStyle = hStyle;
            result = TimeSpan.FromMinutes(ActHrsOT);
            row.CreateCell(7).SetCellValue(string.Format("{0:00}:{1:00}",(int)result.TotalHours, result.Minutes));
            row.GetCell(7).CellStyle = hStyle;
            result = TimeSpan.FromMinutes(HrsOT);
            row.CreateCell(8).SetCellValue(string.Format("{0:00}:{1:00}", (int)result.TotalHours, result.Minutes));
            row.GetCell(8).CellStyle = hStyle;
            result = TimeSpan.FromMinutes(ActOffOT);
            row.CreateCell(9).SetCellValue(string.Format("{0:00}:{1:00}", (int)result.TotalHours, result.Minutes));
            row.GetCell(9).CellStyle = hStyle;
            result = TimeSpan.FromMinutes(OffOT);
            row.CreateCell(10).SetCellValue(string.Format("{0:00}:{1:00}", (int)result.TotalHours, result.Minutes));
            row.GetCell(10).CellStyle = hStyle;
            result = TimeSpan.FromMinutes(ActHolOT);
            row.CreateCell(11).SetCellValue(string.Format("{0:00}:{1:00}", (int)result.TotalHours, result.Minutes));
            row.GetCell(11).CellStyle = hStyle;
            result = TimeSpan.FromMinutes(HolOT);
            row.CreateCell(12).SetCellValue(string.Format("{0:00}:{1:00}",(int)result.TotalHours, result.Minutes));
            row.GetCell(12).CellStyle = hStyle;
            
            row.CreateCell(13).SetCellValue("");
            row.GetCell(13).CellStyle = hStyle;
            // Moves to the next row for the three summary figures.
            rowIndex++;
            row = sheet.CreateRow(rowIndex);
            row.CreateCell(6).SetCellValue("Total OT Hours - Worked : ");
            row.GetCell(6).CellStyle = hStyle;
            sheet.AutoSizeColumn(6);
            // The worked total is the sum of the three actual totals; for example, 60 + 30 + 0
            // minutes gives 01:30.
            result = TimeSpan.FromMinutes(ActHrsOT + ActOffOT + ActHolOT);
            row.CreateCell(7).SetCellValue(string.Format("{0:00}:{1:00}", (int)result.TotalHours, result.Minutes));
            row.GetCell(7).CellStyle = hStyle;
            row.CreateCell(8).SetCellValue("Total Approved OT Hours : ");
            row.GetCell(8).CellStyle = hStyle;
            sheet.AutoSizeColumn(8);
            result = TimeSpan.FromMinutes(ApprovedOT);
            row.CreateCell(9).SetCellValue(string.Format("{0:00}:{1:00}", (int)result.TotalHours, result.Minutes));
            row.GetCell(9).CellStyle = hStyle;
            row.CreateCell(10).SetCellValue("Total OT Hrs - Deducted : ");
            row.GetCell(10).CellStyle = hStyle;
            sheet.AutoSizeColumn(10);
            result = TimeSpan.FromMinutes(RejectOT);
            row.CreateCell(11).SetCellValue(string.Format("{0:00}:{1:00}", (int)result.TotalHours, result.Minutes));
            row.GetCell(11).CellStyle = hStyle;
            row.CreateCell(12).SetCellValue("");
            row.GetCell(12).CellStyle = hStyle;
            row.CreateCell(13).SetCellValue("");
            row.GetCell(13).CellStyle = hStyle;
            // All eight totals go back to zero so the next employee starts fresh.
            HrsOT = 0;
            OffOT = 0;
            HolOT = 0;
            ActHrsOT = 0;
            ActOffOT = 0;
            ActHolOT = 0;
            ApprovedOT = 0;
            RejectOT = 0;
        }
        // Final step for both layouts: the overtime subtotal takes two rows in all and the CompOff
        // subtotal one.
        rowIndex++;
    }
    #endregion
    #region GetFilter

    /// <summary>
    /// Copies the control values into the shared filter fields. View and Export pass val 0 and Save
    /// passes 1, where commas are replaced for the saved pair list. It reads strFromdate and
    /// strTodate set in Page_Load, so Page_Load has to run first in the request.
    /// </summary>
    protected void GetFilter(int val)
    {
        // Without a ReportsBasedOn entry, strEmpAutoId keeps its initial "0".
        if (Session["ReportsBasedOn"] != null)
        {
            if (Convert.ToString(Session["ReportsBasedOn"]) == "False")
            {
                strEmpAutoId = "0";
            }
            else
            {
                strEmpAutoId = Convert.ToString(Session["EmpAutoID"]);
            }
        }
        // Shift ids, including the 0 and -1 added in fillShift, are converted to Int16.
        shft = Convert.ToInt16(ddlShift.SelectedValue);
        // A blank date box leaves the matching field at its previous value, which is empty on a
        // fresh page instance.
        if (txtFromDate.Text != "") dtFrom = strFromdate;
        if (txtToDate.Text != "") dtTo = strTodate;
        // Any list value other than the four named ones, including the first "All" item, maps to
        // "All".
        if (ddlOTStatus.SelectedValue == "Approved")
        {
            strStatus = "Approved";
        }
        else if (ddlOTStatus.SelectedValue == "Forwarded")
        {
            strStatus = "Forwarded";
        }
        else if (ddlOTStatus.SelectedValue == "Pending")
        {
            strStatus = "Pending";
        }
        else if (ddlOTStatus.SelectedValue == "Rejected")
        {
            strStatus = "Rejected";
        }
        else
        {
            strStatus = "All";
        }
        // Individual users are limited to their own employee code from the session. Level is
        // cleared and employeeName is not assigned, so it stays empty.
        if (intIndividualUser >= 1)
        {
            empName = string.Empty;
            Level = string.Empty;
            empId = Session["EmployeeCodeId"].ToString();
        }
        else
        {
            empName = txtEmployeeName.Text.ToString();
            empId = txtEmployeeId.Text.Trim().ToString();


            // Single quotes are doubled before the name is passed on.
            employeeName = txtEmployeeName.Text.Replace("'", "''");
            // Level lists the organization nodes for the selected parent level within the user's
            // level rights.
            Level = rptcommon.getNodes((int)Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
            // In save mode, commas inside these values would split the saved pair list, so they
            // become "~"; Page_Load turns them back for the name and id.
            if (val == 1)
            {
                if (Level.Contains(",") == true)
                {
                    Level = Level.Replace(",", "~");
                }
                if (employeeName.Contains(",") == true)
                {
                    employeeName = employeeName.Replace(",", "~");
                }

                if (empId.Contains(",") == true)
                {
                    empId = empId.Replace(",", "~");
                }
            }
        }
        // When no radio button is checked, SanctionType keeps its earlier value.
        if (rbtnCompoff.Checked == true)
        {
            SanctionType = "CompOff";
        }
        else if (rbtnOverTime.Checked == true)
        {
            SanctionType = "OverTime";
        }
        else if (rbtnOTCompOff.Checked == true)
        {
            SanctionType = "OTCompOff";
        }
    }

    #endregion

    #endregion


}
