/*
 * Serves a report page for deviated work hours over a range of up to five weeks. On every request
 * Page_Load localizes the labels, checks view rights and converts the Monday and Saturday range
 * dates into strFromdate and strTodate. The server validators read those converted dates, and so
 * do both button handlers, which run after Page_Load. Both handlers gather the same filters, from
 * the session for individual users and from the text boxes for everyone else. View opens the
 * viewer page in a popup window with the filters in its query string. Export fetches the data
 * itself and streams it back as an .xls workbook.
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
using System.IO;
using System.Text;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.HSSF.Util;

public partial class Reports_TA_UI_Report_DeviatedWorkHours : Base.BasePage
{
    /// <summary>
    /// Returns the rights rows used in UserRights and the individual-user flag read in Page_Load.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    HeaderInformation hdrTable = new HeaderInformation();
    GetReports rptEmp = new GetReports();
    Rpt_Common rptcommon = new Rpt_Common();
    EmployeeEventData objEmployee = new EmployeeEventData();
    cls_Common objCommon = new cls_Common();
    /// <summary>
    /// These three are set inside the click handlers. A new page object is built for each request,
    /// so the values last only for that request.
    /// </summary>
    string dtFrom = "", dtTo = "", EmployeeId = "";
    /// <summary>
    /// Set on every Page_Load from the user group name. A value of 1 or more makes both handlers
    /// take the employee id from the session and ignore the employee filter boxes.
    /// </summary>
    int intIndividualUser = 0;
    /// <summary>
    /// gStrLevel receives the level string computed in the handlers. ParenetLevelid is never
    /// assigned here.
    /// </summary>
    string gStrLevel = string.Empty, ParenetLevelid = string.Empty;
    /// <summary>
    /// Recreated on each request from the session language in Page_Load, before LoadStrings and the
    /// export alert use it.
    /// </summary>
    private System.Resources.ResourceManager rm;
    private CultureInfo ci;
    private string gstrDateFormat;
    /// <summary>
    /// Holds txtFromDate converted from the session's display format by DateConvertion in
    /// Page_Load. DateTime.Parse in the validators and the report calls all read this converted
    /// value, not the raw text.
    /// </summary>
    private string strFromdate;
    private string strTodate;

    /// <summary>
    /// Runs before validation and the button events, so strFromdate, strTodate and
    /// intIndividualUser are ready when those handlers read them.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        if (!Page.IsPostBack)
        {
            // Copies the session's client date format into a hidden field, on the first load only.
            Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
            base.CheckPages(0);
            // Passes the same page id, 161, that UserRights checks.
            objCommon.menu("Attendance Reports", "161");
        }
        string strLan = Convert.ToString(Session["Session_ActiveLanguage"]);
        // Uses the session language string as the resource base name, looked up in the
        // App_GlobalResources assembly. The label text and the export's no-record alert both
        // depend on it.
        rm = new System.Resources.ResourceManager(strLan, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);
        // If the rights query returns no row, this call redirects away and the rest of Page_Load
        // does not run.
        UserRights();

        if (!IsPostBack)
        {
            BindingEmployeeCategoryandType();
            // Works out how far to step back to reach Monday of the current week. For example, on
            // a Thursday the offset is -3, so the From date is that week's Monday and the To date
            // (offset + 5) is the following Saturday. This matches what ValidateFromDate and
            // ValidateToDate demand.
            string day = DateTime.Now.Date.DayOfWeek.ToString().ToLower();
            var offset = day.Contains("monday") ? 0 : day.Contains("tuesday") ? -1
                : day.Contains("wednesday") ? -2 : day.Contains("thursday") ? -3
                : day.Contains("friday") ? -4 : -5;
            // Formats the date with the session's display format, so the conversion lines at the
            // end of Page_Load can read it back with the same format.
            txtFromDate.Text = DateTime.Now.Date.AddDays(offset).ToString(Convert.ToString(Session["MDateFormat"]));
            txtToDate.Text = DateTime.Now.Date.AddDays(offset + 5).ToString(Convert.ToString(Session["MDateFormat"]));

            fillShift();
        }

        // Runs on every request, not only the first, because both click handlers read the flag
        // during postbacks.
        intIndividualUser = objCheckUser.CheckIndividualUser(Convert.ToString(Session["UserGroupName"]));
        if (intIndividualUser >= 1)
        {
            // Individual users can only report on themselves, so the employee filter area and
            // swipe card input are hidden.
            PlaceHolderLateEntry.Controls.Clear();
            divEmployeeDetails.Visible = false;
            lblEmpSwipe.Visible = false;
            txtSwipeCard.Visible = false;
        }
        gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
        strFromdate = txtFromDate.Text;
        // Converts the entered text from the session date format. This runs after the first-load
        // defaults are written, so a fresh page already has converted dates.
        strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
        strTodate = txtToDate.Text;
        strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
    }

    /// <summary>
    /// Builds the viewer URL from the filters and writes a script that opens it in a popup window.
    /// The report data itself is not loaded on this page.
    /// </summary>
    protected void btn_View_Click(object sender, EventArgs e)
    {
        int intEmpCategoryId = 0;
        int intEmptypeId = 0;
        string Level = string.Empty;
        string strEmployeeName = string.Empty;
        string strEmplId = string.Empty, strSwipeCard = string.Empty;
        try
        {
            // Page.IsValid reflects ValidateFromDate, ValidateToDate and CompareDate. If any of
            // them failed, nothing is written.
            if (this.Page.IsValid)
            {
                // A selected value of 0 leaves the filter at 0. Any non-numeric value throws, and
                // the catch block writes the exception out.
                if (Convert.ToInt32(ddlEmpCatagory.SelectedValue) != 0)
                    intEmpCategoryId = Convert.ToInt32(ddlEmpCatagory.SelectedValue);
                if (Convert.ToInt32(ddlEmpType.SelectedValue) != 0)
                    intEmptypeId = Convert.ToInt32(ddlEmpType.SelectedValue);
                // If a date box is empty, dtFrom or dtTo stays an empty string and is sent that
                // way.
                if (txtFromDate.Text != "")
                    dtFrom = strFromdate;
                if (txtToDate.Text != "")
                    dtTo = strTodate;
                DataSet dsValue = new DataSet();
                if (intIndividualUser >= 1)
                {
                    strEmplId = Convert.ToString(Session["EmployeeCodeId"]);
                    EmployeeId = Convert.ToString(Session["EmployeeCodeId"]);
                }
                else
                {
                    strEmplId = Convert.ToString(txtEmployeeId.Text.Trim());
                    EmployeeId = Convert.ToString(txtEmployeeId.Text.Trim());
                    // Doubles each apostrophe and turns every space into '%'. For example, "Ann
                    // Lee" becomes "Ann%Lee" before it goes into the query string.
                    strEmployeeName = txtEmployeeName.Text.Replace("'", "''").Replace(' ', '%');
                    strSwipeCard = Convert.ToString(txtSwipeCard.Text.Trim()).Replace("'", "''");

                    // The level filter comes from the session's parent level id (read as a 16-bit
                    // value) and the level rights. Individual users keep an empty Level.
                    Level = rptcommon.getNodes((int)Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
                    gStrLevel = Level;
                }
                // Stored even when empty, so an individual user's request overwrites any earlier
                // level left in the session.
                Session["LateInsLevel"] = Level;
                string RptsBsdOn;
                RptsBsdOn = string.Empty;
                if (Session["ReportsBasedOn"] != null)
                {
                    if (Convert.ToString(Session["ReportsBasedOn"]) == "False")
                    {
                        RptsBsdOn = "0";
                    }
                    else
                    {
                        RptsBsdOn = Convert.ToString(Session["EmpAutoID"]);
                    }
                }
                // The radio button picks the variant: 1 when rbtnDeviation is checked, otherwise
                // 0. The same mapping is used in the export.
                int ReportType = rbtnDeviation.Checked ? 1 : 0;
                string ReportName = "DeviationWorkHours";
                string strEmpCategoryId = Convert.ToString(intEmpCategoryId);
                string strEmptypeId = Convert.ToString(intEmptypeId);

                string strScript = "";
                strScript += "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>";
                strScript += "<meta http-equiv='X-UA-Compatible' content='IE=document.documentMode;' />";
                strScript += "<script language='javascript'>";
                // Each value is URL-encoded on its own so that '&', '%' and spaces in names or
                // swipe cards cannot split the query string. ParentLevelId is appended as a plain
                // integer.
                string strUrl = "TA_UI_Report_ReportViewer.aspx?ReportName=" + HttpUtility.UrlEncode(ReportName) + "" +
                                        "&dtFrom=" + HttpUtility.UrlEncode(dtFrom) + "&dtTo=" + HttpUtility.UrlEncode(dtTo) + "&empid=" + HttpUtility.UrlEncode(strEmplId) + "" +
                                        "&EmpName=" + HttpUtility.UrlEncode(strEmployeeName) + "&Level=" + HttpUtility.UrlEncode(Level) + "" +
                                        "&EmpCategory=" + HttpUtility.UrlEncode(strEmpCategoryId) + "&EmpType="
                                            + HttpUtility.UrlEncode(strEmptypeId) + "" +
                                        "&ParentLevelId=" + (int)Convert.ToInt16(Session["parentLevelId"]) +
                                        "&SwipeCard=" + HttpUtility.UrlEncode(strSwipeCard) + "" +
                                        "&ReportType=" + Convert.ToString(ReportType) + "";
                // JavaScript-encodes the whole URL because it is placed inside a single-quoted
                // script string.
                strScript = strScript + "window.open('" + HttpUtility.JavaScriptStringEncode(strUrl) +
                                        "','','left=10px, top=60px, width=1000px, height=600px, scrollbars=yes, status=no, resizable=yes');";
                strScript += "</script>";
                // Written straight into the response stream, so the script lands ahead of the
                // normal page markup.
                Response.Write(strScript);
            }
        }
        catch (Exception ex)
        {
            Response.Write(ex.ToString());
        }
    }

    /// <summary>
    /// Runs the same filter gathering as btn_View_Click, then queries the data here and sends back
    /// an .xls file instead of opening the viewer.
    /// </summary>
    protected void btn_Export_Click(object sender, EventArgs e)
    {
        int intEmpCategoryId = 0;
        int intEmptypeId = 0;
        string Level = string.Empty;
        string strEmployeeName = string.Empty;
        string strEmplId = string.Empty, strSwipeCard = string.Empty;

        try
        {
            DataSet dsValue = new DataSet();
            if (this.Page.IsValid)
            {
                if (Convert.ToInt32(ddlEmpCatagory.SelectedValue) != 0)
                    intEmpCategoryId = Convert.ToInt32(ddlEmpCatagory.SelectedValue);
                if (Convert.ToInt32(ddlEmpType.SelectedValue) != 0)
                    intEmptypeId = Convert.ToInt32(ddlEmpType.SelectedValue);
                if (txtFromDate.Text != "")
                    dtFrom = strFromdate;
                if (txtToDate.Text != "")
                    dtTo = strTodate;
                DataSet ds = new DataSet();
                if (intIndividualUser >= 1)
                {
                    strEmplId = Convert.ToString(Session["EmployeeCodeId"]);
                    EmployeeId = Convert.ToString(Session["EmployeeCodeId"]);
                }
                else
                {
                    strEmplId = Convert.ToString(txtEmployeeId.Text.Trim());
                    EmployeeId = Convert.ToString(txtEmployeeId.Text.Trim());
                    strEmployeeName = txtEmployeeName.Text.Replace("'", "''").Replace(' ', '%');
                    strSwipeCard = Convert.ToString(txtSwipeCard.Text.Trim()).Replace("'", "''");
                    Level = rptcommon.getNodes((int)Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
                    gStrLevel = Level;
                }
                Session["LateInsLevel"] = Level;
                // Uses "0" when the ReportsBasedOn session value is the string "False", and
                // otherwise the session's EmpAutoID. The result is converted to an int for the
                // query.
                var RptsBsdOn = string.Empty;
                if (Session["ReportsBasedOn"] != null)
                {
                    RptsBsdOn = (Convert.ToString(Session["ReportsBasedOn"]) == "False") ?
                        "0" : Convert.ToString(Session["EmpAutoID"]);
                }

                int ReportType = rbtnDeviation.Checked ? 1 : 0;
                string strEmpCategoryId = Convert.ToString(intEmpCategoryId);
                string strEmptypeId = Convert.ToString(intEmptypeId);

                // The level, dates, name and swipe card are passed exactly as they are built for
                // the viewer URL, without URL encoding.
                ds = rptEmp.SelectMonthlyDeviationHrs(strEmplId, Level, dtFrom, dtTo, strEmployeeName, intEmpCategoryId, intEmptypeId, Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), strSwipeCard, Convert.ToInt32(RptsBsdOn), ReportType, (int)Convert.ToInt16(Session["parentLevelId"]));
                // Checks the table by its default name "Table". The loop below reads the same
                // first table by index 0.
                if (ds.Tables["Table"] == null || ds.Tables["Table"].Rows.Count == 0)
                {
                    var strScript = "<script language='javascript'>";
                    // With no rows, the script shows the localized no-record alert and closes the
                    // window, then returns before any workbook is built.
                    strScript += "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
                    strScript += "</script>";
                    Page.RegisterStartupScript("Display Message", strScript);
                    return;
                }
                else
                {
                    ///////////////////* Export to excel using npoi *///////////

                    HSSFWorkbook workbook = new HSSFWorkbook();
                    // The sheet holds one header row and then one row per employee. Columns 0–3
                    // identify the employee. Columns 4–28 hold five blocks of five values (target,
                    // actual, second actual, leave, deviation), one block per week.
                    ISheet sheet = workbook.CreateSheet("Cumulative_WorkHrs_Deviation");
                    sheet.IsPrintGridlines = true;
                    sheet.VerticallyCenter = true;
                    int rowNumber = 0;
                    IRow headerRow = sheet.CreateRow(rowNumber);
                    // One bold maroon font and one thin-bordered style are shared by all header
                    // cells. NPOI workbooks allow only a limited number of styles, so they are not
                    // created per cell.
                    HSSFFont fontss = (HSSFFont)workbook.CreateFont();
                    fontss.Boldweight = (short)FontBoldWeight.Bold;
                    fontss.Color = HSSFColor.Maroon.Index;
                    HSSFCellStyle cellStylenew = (HSSFCellStyle)workbook.CreateCellStyle();
                    cellStylenew.BorderTop = NPOI.SS.UserModel.BorderStyle.Thin;
                    cellStylenew.BorderBottom = NPOI.SS.UserModel.BorderStyle.Thin;
                    cellStylenew.BorderLeft = NPOI.SS.UserModel.BorderStyle.Thin;
                    cellStylenew.BorderRight = NPOI.SS.UserModel.BorderStyle.Thin;
                    cellStylenew.SetFont(fontss);

                    headerRow.CreateCell(0).SetCellValue("Sl.No");
                    headerRow.CreateCell(1).SetCellValue("Emp.No");
                    headerRow.CreateCell(2).SetCellValue("Employee Name");
                    headerRow.CreateCell(3).SetCellValue("Employee Category");
                    headerRow.CreateCell(4).SetCellValue("Target Hours");
                    headerRow.CreateCell(5).SetCellValue("TimeCheck Actual Hours");
                    headerRow.CreateCell(6).SetCellValue("ARMIS Actual Hours");
                    headerRow.CreateCell(7).SetCellValue("Leave Hours");
                    headerRow.CreateCell(8).SetCellValue("Deviation Hours");
                    headerRow.CreateCell(9).SetCellValue("Target Hours");
                    headerRow.CreateCell(10).SetCellValue("TimeCheck Actual Hours");
                    headerRow.CreateCell(11).SetCellValue("ARMIS Actual Hours");
                    headerRow.CreateCell(12).SetCellValue("Leave Hours");
                    headerRow.CreateCell(13).SetCellValue("Deviation Hours");
                    headerRow.CreateCell(14).SetCellValue("Target Hours");
                    headerRow.CreateCell(15).SetCellValue("TimeCheck Actual Hours");
                    headerRow.CreateCell(16).SetCellValue("ARMIS Actual Hours");
                    headerRow.CreateCell(17).SetCellValue("Leave Hours");
                    headerRow.CreateCell(18).SetCellValue("Deviation Hours");
                    headerRow.CreateCell(19).SetCellValue("Target Hours");
                    headerRow.CreateCell(20).SetCellValue("TimeCheck Actual Hours");
                    headerRow.CreateCell(21).SetCellValue("ARMIS Actual Hours");
                    headerRow.CreateCell(22).SetCellValue("Leave Hours");
                    headerRow.CreateCell(23).SetCellValue("Deviation Hours");
                    headerRow.CreateCell(24).SetCellValue("Target Hours");
                    headerRow.CreateCell(25).SetCellValue("TimeCheck Actual Hours");
                    headerRow.CreateCell(26).SetCellValue("ARMIS Actual Hours");
                    headerRow.CreateCell(27).SetCellValue("Leave Hours");
                    headerRow.CreateCell(28).SetCellValue("Deviation Hours");
                    // Goes up to 28 inclusive so all 29 header cells get the style. If a column is
                    // added, both this bound and the header list must change.
                    for (int i = 0; i <= 28; i++)
                    {
                        headerRow.GetCell(i).CellStyle = cellStylenew;
                    }
                    rowNumber++;
                    int count = 1;
                    // Rows are written from row 1 onward, after the header at row 0. The count
                    // column numbers them from 1.
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        IRow newRow = sheet.CreateRow(rowNumber);
                        // NPOI row height is in twentieths of a point, so 300 gives a 15-point
                        // row.
                        newRow.Height = 300;

                        var columsName = ds.Tables[0].Columns;
                        // The serial number is written as a number. Every other cell is written as
                        // text, including the hour values.
                        newRow.CreateCell(0).SetCellValue((double)Convert.ToInt32(count));
                        newRow.CreateCell(1).SetCellValue(Convert.ToString(dr["Employee_Code_ID"]));
                        newRow.CreateCell(2).SetCellValue(Convert.ToString(dr["EmployeeName"]));
                        newRow.CreateCell(3).SetCellValue(Convert.ToString(dr["CategoryName"]));

                        // Week 1 columns are read without a check, so the result table must always
                        // contain them. If one is missing, the indexer throws and the exception is
                        // written to the response.
                        newRow.CreateCell(4).SetCellValue(Convert.ToString(dr["TargetWorkHours_Week1"]));
                        newRow.CreateCell(5).SetCellValue(Convert.ToString(dr["ActualWorkHours_Week1"]));
                        newRow.CreateCell(6).SetCellValue(Convert.ToString(dr["ArmisWorkHours_Week1"]));
                        newRow.CreateCell(7).SetCellValue(Convert.ToString(dr["Leave_Permision_Week1"]));
                        newRow.CreateCell(8).SetCellValue(Convert.ToString(dr["DeviationHours_Week1"]));

                        // Weeks 2–5 appear only when the range spans that many weeks. Each missing
                        // column becomes an empty cell, so every row keeps all 29 columns. For
                        // example, Week3 deviation always goes to column 4 + 2×5 + 4 = 18.
                        if (columsName.Contains("TargetWorkHours_Week2"))
                        {
                            newRow.CreateCell(9).SetCellValue(Convert.ToString(dr["TargetWorkHours_Week2"]));
                        }
                        else
                        {
                            newRow.CreateCell(9).SetCellValue(Convert.ToString(""));
                        }
                        if (columsName.Contains(Convert.ToString("ActualWorkHours_Week2")))
                        {
                            newRow.CreateCell(10).SetCellValue(Convert.ToString(dr["ActualWorkHours_Week2"]));
                        }
                        else
                        {
                            newRow.CreateCell(10).SetCellValue(Convert.ToString(""));
                        }
                        if (columsName.Contains(Convert.ToString("ArmisWorkHours_Week2")))
                        {
                            newRow.CreateCell(11).SetCellValue(Convert.ToString(dr["ArmisWorkHours_Week2"]));
                        }
                        else
                        {
                            newRow.CreateCell(11).SetCellValue(Convert.ToString(""));
                        }
                        if (columsName.Contains(Convert.ToString("Leave_Permision_Week2")))
                        {
                            newRow.CreateCell(12).SetCellValue(Convert.ToString(dr["Leave_Permision_Week2"]));
                        }
                        else
                        {
                            newRow.CreateCell(12).SetCellValue(Convert.ToString(""));
                        }
                        if (columsName.Contains(Convert.ToString("DeviationHours_Week2")))
                        {
                            newRow.CreateCell(13).SetCellValue(Convert.ToString(dr["DeviationHours_Week2"]));
                        }
                        else
                        {
                            newRow.CreateCell(13).SetCellValue(Convert.ToString(""));
                        }
                        if (columsName.Contains(Convert.ToString("TargetWorkHours_Week3")))
                        {
                            newRow.CreateCell(14).SetCellValue(Convert.ToString(dr["TargetWorkHours_Week3"]));
                        }
                        else
                        {
                            newRow.CreateCell(14).SetCellValue(Convert.ToString(""));
                        }
                        if (columsName.Contains(Convert.ToString("ActualWorkHours_Week3")))
                        {
                            newRow.CreateCell(15).SetCellValue(Convert.ToString(dr["ActualWorkHours_Week3"]));
                        }
                        else
                        {
                            newRow.CreateCell(15).SetCellValue(Convert.ToString(""));
                        }
                        if (columsName.Contains(Convert.ToString("ArmisWorkHours_Week3")))
                        {
                            newRow.CreateCell(16).SetCellValue(Convert.ToString(dr["ArmisWorkHours_Week3"]));
                        }
                        else
                        {
                            newRow.CreateCell(16).SetCellValue(Convert.ToString(""));
                        }
                        if (columsName.Contains(Convert.ToString("Leave_Permision_Week3")))
                        {
                            newRow.CreateCell(17).SetCellValue(Convert.ToString(dr["Leave_Permision_Week3"]));
                        }
                        else
                        {
                            newRow.CreateCell(17).SetCellValue(Convert.ToString(""));
                        }
                        if (columsName.Contains(Convert.ToString("DeviationHours_Week3")))
                        {
                            newRow.CreateCell(18).SetCellValue(Convert.ToString(dr["DeviationHours_Week3"]));
                        }
                        else
                        {
                            newRow.CreateCell(18).SetCellValue(Convert.ToString(""));
                        }
                        if (columsName.Contains(Convert.ToString("TargetWorkHours_Week4")))
                        {
                            newRow.CreateCell(19).SetCellValue(Convert.ToString(dr["TargetWorkHours_Week4"]));
                        }
                        else
                        {
                            newRow.CreateCell(19).SetCellValue(Convert.ToString(""));
                        }
                        if (columsName.Contains(Convert.ToString("ActualWorkHours_Week4")))
                        {
                            newRow.CreateCell(20).SetCellValue(Convert.ToString(dr["ActualWorkHours_Week4"]));
                        }
                        else
                        {
                            newRow.CreateCell(20).SetCellValue(Convert.ToString(""));
                        }
                        if (columsName.Contains(Convert.ToString("ArmisWorkHours_Week4")))
                        {
                            newRow.CreateCell(21).SetCellValue(Convert.ToString(dr["ArmisWorkHours_Week4"]));
                        }
                        else
                        {
                            newRow.CreateCell(21).SetCellValue(Convert.ToString(""));
                        }
                        if (columsName.Contains(Convert.ToString("Leave_Permision_Week4")))
                        {
                            newRow.CreateCell(22).SetCellValue(Convert.ToString(dr["Leave_Permision_Week4"]));
                        }
                        else
                        {
                            newRow.CreateCell(22).SetCellValue(Convert.ToString(""));
                        }
                        if (columsName.Contains(Convert.ToString("DeviationHours_Week4")))
                        {
                            newRow.CreateCell(23).SetCellValue(Convert.ToString(dr["DeviationHours_Week4"]));
                        }
                        else
                        {
                            newRow.CreateCell(23).SetCellValue(Convert.ToString(""));
                        }
                        // The fifth block is the last one, which matches the five-week limit in
                        // CompareDate.
                        if (columsName.Contains(Convert.ToString("TargetWorkHours_Week5")))
                        {
                            newRow.CreateCell(24).SetCellValue(Convert.ToString(dr["TargetWorkHours_Week5"]));
                        }
                        else
                        {
                            newRow.CreateCell(24).SetCellValue(Convert.ToString(""));
                        }
                        if (columsName.Contains(Convert.ToString("ActualWorkHours_Week5")))
                        {
                            newRow.CreateCell(25).SetCellValue(Convert.ToString(dr["ActualWorkHours_Week5"]));
                        }
                        else
                        {
                            newRow.CreateCell(25).SetCellValue(Convert.ToString(""));
                        }
                        if (columsName.Contains(Convert.ToString("ArmisWorkHours_Week5")))
                        {
                            newRow.CreateCell(26).SetCellValue(Convert.ToString(dr["ArmisWorkHours_Week5"]));
                        }
                        else
                        {
                            newRow.CreateCell(26).SetCellValue(Convert.ToString(""));
                        }
                        if (columsName.Contains(Convert.ToString("Leave_Permision_Week5")))
                        {
                            newRow.CreateCell(27).SetCellValue(Convert.ToString(dr["Leave_Permision_Week5"]));
                        }
                        else
                        {
                            newRow.CreateCell(27).SetCellValue(Convert.ToString(""));
                        }
                        if (columsName.Contains(Convert.ToString("DeviationHours_Week5")))
                        {
                            newRow.CreateCell(28).SetCellValue(Convert.ToString(dr["DeviationHours_Week5"]));
                        }
                        else
                        {
                            newRow.CreateCell(28).SetCellValue(Convert.ToString(""));
                        }
                        rowNumber++;
                        count++;
                    }
                    using (var exportData = new MemoryStream())
                    {
                        // The workbook is serialized into memory first, so any failure here
                        // happens before any file headers reach the client.
                        workbook.Write(exportData);
                        // The {0:d} short date uses the current culture's pattern. Slashes in it
                        // are replaced with dashes so the date can be part of the download file
                        // name.
                        string saveAsFileName = string.Format("ARMIS_Cumulative_WorkHrs_Deviation_Report-{0:d}.xls", DateTime.Now).Replace("/", "-");
                        Response.ContentType = "application/vnd.ms-excel";
                        Response.AddHeader("Content-Disposition", string.Format("attachment;filename={0}", saveAsFileName));
                        // Response.Clear drops any buffered body content but keeps the content
                        // type and disposition header set just above.
                        Response.Clear();
                        Response.BinaryWrite(exportData.ToArray());
                        Response.Flush();
                        // SuppressContent and CompleteRequest stop the page markup from being
                        // rendered after the workbook bytes, which would corrupt the downloaded
                        // file.
                        Response.SuppressContent = true;
                        HttpContext.Current.ApplicationInstance.CompleteRequest();
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Response.Write(ex.ToString());
        }
    }

    /// <summary>
    /// Starts as invalid, so any parse failure or other exception in the try block leaves the
    /// validator failing.
    /// </summary>
    public void ValidateFromDate(object s, ServerValidateEventArgs e)
    {
        e.IsValid = false;
        try
        {
            DateTime serverDate = Convert.ToDateTime(DateTime.Today.Date);
            // Parses the string converted in Page_Load using the current culture.
            DateTime enteredDate = DateTime.Parse(strFromdate);

            TimeSpan value = enteredDate.Subtract(serverDate);
            var serverDiff = value.Days;
            // Requires a date no later than today (a day difference of 0 or less) that falls on a
            // Monday. The weekday is the text before the first comma of the long date string. This
            // relies on the current culture's long date pattern starting with the weekday name and
            // a comma.
            e.IsValid = serverDiff <= 0 && enteredDate.ToLongDateString().Split(',')[0].Equals("Monday");
            if (!e.IsValid)
                base.Message(serverDiff > 0 ? "Enter Valid From Date" : "Select Monday in From Date");
        }
        catch { base.Message("Enter Valid From Date"); }
    }

    /// <summary>
    /// Fails by default like ValidateFromDate. Only the weekday is checked here.
    /// </summary>
    public void ValidateToDate(object s, ServerValidateEventArgs e)
    {
        e.IsValid = false;
        try
        {
            DateTime serverDate = Convert.ToDateTime(DateTime.Today.Date);
            DateTime enteredDate = DateTime.Parse(strTodate);
            TimeSpan value = enteredDate.Subtract(serverDate);
            var serverDiff = value.Days;
            // Any Saturday passes, including future ones. serverDiff only chooses the message: a
            // future non-Saturday gets "Enter Valid To Date", and a past one gets "Select Saturday
            // in To Date".
            e.IsValid = enteredDate.ToLongDateString().Split(',')[0].Equals("Saturday");
            if (!e.IsValid)
                base.Message(serverDiff > 0 ? "Enter Valid To Date" : "Select Saturday in To Date");
        }
        catch { base.Message("Enter Valid To Date"); }
    }

    /// <summary>
    /// Limits the range to at most five weeks, matching the five weekly blocks in the export.
    /// </summary>
    public void CompareDate(object s, ServerValidateEventArgs e)
    {
        e.IsValid = false;
        try
        {
            DateTime todate = DateTime.Parse(strTodate);
            DateTime fromdate = DateTime.Parse(strFromdate);
            TimeSpan value = todate.Subtract(fromdate);
            // Adding 2 turns a Monday-to-Saturday span into whole weeks. For one week, the
            // difference is 5 days, 5 + 2 = 7, and 7 / 7 = 1. For Monday to the Saturday four
            // weeks later, 33 + 2 = 35 gives 5 and passes. One more week gives 40 + 2 = 42, which
            // is 6 and fails.
            var days = value.Days + 2;
            // Uses integer division, so partial weeks are rounded down before the comparison.
            e.IsValid = (days / 7) <= 5;
            if (!e.IsValid)
                base.Message("Select any saturday with in the month duration");
        }
        catch { base.Message("Enter Valid Date"); }
    }

    /// <summary>
    /// Binds the category and type lists on the first load only, and skips either list whose first
    /// table has no rows. Both handlers later read SelectedValue as an integer, so the bound value
    /// fields must be numeric.
    /// </summary>
    private void BindingEmployeeCategoryandType()
    {
        DataSet dValue = new DataSet();
        dValue = objEmployee.SelectCategoryDetailsEmployee("");
        if (dValue != null)
        {
            if (dValue.Tables[0].Rows.Count > 0)
            {
                ddlEmpCatagory.DataSource = dValue;
                ddlEmpCatagory.DataTextField = "CategoryName";
                ddlEmpCatagory.DataValueField = "CategoryId";
                ddlEmpCatagory.DataBind();
            }
            // Disposed after DataBind, which has already copied the rows into list items.
            dValue.Dispose();
        }
        DataSet dtyValue = new DataSet();
        dtyValue = objEmployee.SelectTypeDetailsEmployee("");
        if (dtyValue != null)
        {
            if (dtyValue.Tables[0].Rows.Count > 0)
            {
                ddlEmpType.DataSource = dtyValue;
                ddlEmpType.DataTextField = "TypeName";
                ddlEmpType.DataValueField = "TypeId";
                ddlEmpType.DataBind();
            }
            dtyValue.Dispose();
        }
    }

    /// <summary>
    /// Binds the shift list and then inserts "All" with value 0 at index 0, so it is always first,
    /// even when no shifts are returned.
    /// </summary>
    public void fillShift()
    {
        ShiftEvenData objShift = new ShiftEvenData();
        DataSet dsValue = new DataSet();
        string shiftIDs = string.Empty;
        // Filters the shifts by the session's user group name and level rights.
        dsValue = objShift.SelectShift(Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["LevelRights"]), 0);
        if (dsValue.Tables[0].Rows.Count > 0)
        {
            ddlShift.DataSource = dsValue;
            ddlShift.DataTextField = "Shift_Name";
            ddlShift.DataValueField = "Shift_Id";
            ddlShift.DataBind();
        }
        ListItem allEntry = new ListItem();
        allEntry.Value = "0";
        allEntry.Text = "All";
        ddlShift.Items.Insert(0, allEntry);
    }

    /// <summary>
    /// Runs on every request, because label text set in code is reapplied each time in the current
    /// language. The page title is a fixed English string and does not come from the resource
    /// manager.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        // Puts two non-breaking spaces in front of the localized caption on the View link button.
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);
        lblWeeklyWorkHours.Text = "Streamline & Cumulative Work Hours Deviation Report";
        lblShift.Text = rm.GetString("Menu_Reports_Shift", ci);
        lblEmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lblEmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblEmpCategory.Text = rm.GetString("Master_Category", ci);
        lblEmpType.Text = rm.GetString("Master_Type", ci);
        lblTimePeriod.Text = rm.GetString("Reports_TimePeriod", ci);
        lblFrom.Text = rm.GetString("email_FromDate", ci);
        lblTo.Text = rm.GetString("email_ToDate", ci);
        lblEmpSwipe.Text = rm.GetString("TerminalDataType_Card_No", ci);
    }

    /// <summary>
    /// Looks up view rights for page 161 and the user's group. A null or 1 in viewPrv shows the
    /// View button, and any other value hides it.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(161, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");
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
            // With no rights row at all, the user is sent to the reports landing page.
            // Response.Redirect with one argument ends the current request.
            Response.Redirect("ReportsLandingPage.aspx");
        }
    }
}
