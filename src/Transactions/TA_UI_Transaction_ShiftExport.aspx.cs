/*
 * Builds a month-by-day shift grid for employees and exports it as an Excel or CSV file through a
 * DevExpress grid exporter. On the first request the page fills the shift list, and on every
 * request it localizes its labels and registers localized client alert text. The export button
 * checks the date range and then calls ExporttoCSV. That method fetches regular and temporary
 * shift allocations and turns each into a table with one row per employee per month, with day
 * columns holding shift short names. It then lays the temporary values over matching rows before
 * sorting, binding and writing the file. The resource manager and culture set in Page_Load are
 * read by the later steps.
 */
#region System Defined NameSpace

using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.SessionState;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Reflection;

using System.Web.Security;
using System.Data;
using System.Web.Profile;
using System.Configuration.Provider;
using DevExpress.Web;
using BusinessAccessLayer;

#endregion

public partial class Transactions_TA_UI_Transaction_ShiftExport : Base.BasePage, IRequiresSessionState
{

    #region "Global Declarations"
    /// <summary>
    /// Created in Page_Load from the session language on every request. Methods that read localized
    /// text depend on it, and ASP.NET runs Page_Load before button click handlers, so they see it
    /// set.
    /// </summary>
    ResourceManager rm = null;
    /// <summary>
    /// The current thread culture, passed to each resource lookup.
    /// </summary>
    CultureInfo ci = null;
    ShiftEvenData getShift = new ShiftEvenData();
    private GetReports rptEmp = new GetReports();
    cls_Common objCommon = new cls_Common();
    Rpt_Common rptcommon = new Rpt_Common();
    /// <summary>
    /// Set only by ExporttoCSV to the converted start date; btnExport_Click declares a local of the
    /// same name that hides it.
    /// </summary>
    string strFromdate;
    /// <summary>
    /// Session date format (MDateFormat) handed to DateConvertion; both btnExport_Click and
    /// ExporttoCSV fill it before use.
    /// </summary>
    string gstrDateFormat;
    /// <summary>
    /// Converted end date, set only by ExporttoCSV.
    /// </summary>
    string strTodate;
    #endregion

    #region "Page Events"

    protected override void Page_Load(Object sender, EventArgs e)
    {
        try
        {
            base.Page_Load(sender, e); 

            string Lang = Convert.ToString(Session["Session_ActiveLanguage"]);
            // The resource base name comes from the session language. A name with no matching
            // resources makes the later GetString calls throw, and the catch below shows that
            // message.
            rm = new ResourceManager(Lang, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;
            site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

            // Runs outside the first-load check, so labels are localized on postbacks too.
            LoadStrings(ci);

            Hidden1.Value = Convert.ToString(Session["IDateFormat"]); ;

            // The client functions MaxLengthh and SetAlertCheckDate take these texts by position,
            // so the order of the arguments must stay matched to their parameters.
            string Script1 = "";
            Script1 += "<script language='javascript'>";
            Script1 += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
            Script1 += "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','" +
                        rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','" +
                        rm.GetString("Alert_Invalidyearentry", ci) + "','" +
                        rm.GetString("Alert_Invalidmonthentry", ci) + "','" +
                        rm.GetString("Alert_Invaliddateentry", ci) + "','" +
                        rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','" +
                        rm.GetString("Alert_Entertime", ci) + "','" +
                        rm.GetString("Alert_Invalidvalueforhours", ci) + "','" +
                        rm.GetString("Alert_Invalidvalueforminites", ci) + "','" +
                        rm.GetString("Alert_Invalidtimeformat1", ci) + "','" +
                        rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" +
                        rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "','" +
                        rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "','" +
                        rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" +
                        rm.GetString("Alert_Invalidvalueforhours", ci) + "','" +
                        rm.GetString("Alert_Invalidvalueforminites", ci) + "');";
            Script1 += "</script>";
            // The key stops the script from being registered twice in one request; it is
            // registered on postbacks as well.
            Page.RegisterStartupScript("SetAlertMessages", Script1);

            // Only on the first request: the check for page 202, the shift list fill and the menu
            // setup. On postbacks the drop-down keeps its items from view state.
            if (Page.IsPostBack == false)
            {
                CheckPages(202);
                fillShift();

                objCommon.menu("ShiftTransaction", "202");
            }

        }
        catch (Exception ex)
        {
            Message(ex.Message);
        }
    }

    public void LoadImageInExport()
    {
    }

    /// <summary>
    /// Needs rm to exist already, which is why it is called only after Page_Load creates it.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_Header.Text = rm.GetString("Transaction_Shift_Export", ci);   
        // The two non-breaking spaces pad the caption text inside each button.
        btnExport.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Export", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);


        //Time Period
        lblTimePeriod.Text = rm.GetString("btn_Back", ci);
        lblStartDate.Text = rm.GetString("ShiftExchange_DateRange", ci);
        lblEndDate.Text = rm.GetString("email_ToDate", ci);

        //Employee
        lbl_EmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lbl_EmployeeId.Text = rm.GetString("email_EmployeeId", ci);



        //Options
        lblShift.Text = rm.GetString("ExportFile_Type", ci);
        lblFilter.Text = rm.GetString("lblFilter", ci);

        lblMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);

    }

    /// <summary>
    /// Fills the shift drop-down from SelectShift for the user's group and level rights.
    /// LevelRights is read with ToString, so a missing session value throws NullReferenceException,
    /// while Convert.ToString turns a missing group name into an empty string.
    /// </summary>
    public void fillShift()
    {
        DataSet dsShift = new DataSet();

        string rtvstring = string.Empty;
        dsShift = getShift.SelectShift(Convert.ToString(Session["UserGroupName"]), Session["LevelRights"].ToString(), 0);

        // Only the exact name No Shift is replaced with its localized caption; other names pass
        // through unchanged.
        foreach (DataRow dr in dsShift.Tables[0].Rows)
        {
            switch (dr["Shift_Name"].ToString())
            {
                case "No Shift":
                    dr["Shift_Name"] = rm.GetString("Caption_NoShift", ci);
                    break;
            }
        }
        // An empty result skips binding, but the All entry below is still added, so the list
        // always has at least one item.
        if (dsShift.Tables[0].Rows.Count > 0)
        {
            ddlShift.DataSource = dsShift;
            ddlShift.DataTextField = "Shift_Name";
            ddlShift.DataValueField = "Shift_Id";
            ddlShift.DataBind();

        }
        // All uses value 0 and goes in at index 0, so it comes before the bound shifts.
        ListItem item = new ListItem();
        item.Value = "0";
        item.Text = rm.GetString("ExportData_All", ci);
        ddlShift.Items.Insert(0, item);

        // Each option gets a title attribute equal to its text, which browsers show as a tooltip.
        foreach (ListItem litm in ddlShift.Items)
        {
            litm.Attributes.Add("title", litm.Text);
        }
    }

    #endregion

    #region "Export Code"
    /// <summary>
    /// Reads temporary shift allocations for the criteria and reshapes them into the export layout:
    /// Employee Name, Employee Id, Year, Month, day columns named 1, 2 and so on, then Gender,
    /// Company_Name and MonthNo. Returns null when no rows come back. On an exception it writes the
    /// message to the response and returns the table built so far.
    /// </summary>
    private DataTable TempShiftAllocation(string dtFrom, string dtTo, string employeeName, string levelId, string EmployeeId, int employeeCategory, int employeeType, string userGroupName, string gradeLevel, string strSwipeCard, int ParentId, int DesignationId, string Gender)
    {
        DataTable dtReportData = new DataTable();
        try
        {
            // Fetch the TempShiftAllocation against the given criteria
            DataSet dsTempShiftAllocation = new DataSet();
            // The caller's EmpAutoID and UserGroupName are read from session here.
            dsTempShiftAllocation = rptEmp.ExportTempShiftAllocation(Convert.ToInt32(Session["EmpAutoID"]),dtFrom, dtTo, employeeName, levelId, EmployeeId, employeeCategory, employeeType, Convert.ToString(Session["UserGroupName"]), gradeLevel, strSwipeCard, ParentId, DesignationId,Gender);
            if (dsTempShiftAllocation.Tables["Table"] == null || dsTempShiftAllocation.Tables["Table"].Rows.Count == 0)
            {
                dtReportData = null;
            }
            else
            {
                // Both dates limit which day columns get filled. In the start month the days
                // before the start day stay empty, and in the end month the days after the end day
                // stay empty.
                int strTargetDay = DateTime.Parse(dtFrom).Day;
                int strTargetMonth = DateTime.Parse(dtFrom).Month;
                int strTargetYear = DateTime.Parse(dtFrom).Year;
                int strToDay = DateTime.Parse(dtTo).Day;
                int strToMonth = DateTime.Parse(dtTo).Month;
                int strToYear = DateTime.Parse(dtTo).Year;
                int nRecord = 0;
                DataTable dtShiftName = new DataTable();
                // Maps shift ids to short names and is scanned for every day cell.
                dtShiftName = rptEmp.GetShiftShortName();
                #region Set Column Name

                // The loop stops at Count - 3, so the last two source columns are not copied. With
                // 40 source columns, for example, i runs from 0 to 37: 0-3 are the fixed columns,
                // 4-34 become day columns 1 to 31 (name i - 3), 35 is Gender, 36 Company_Name and
                // 37 MonthNo.
                for (int i = 0; i <= dsTempShiftAllocation.Tables[0].Columns.Count - 3; i++)
                {
                    // MonthNo is typed int so the sort in ExporttoCSV orders months 1 to 12 by
                    // number rather than by abbreviated name. Employee Id is typed string, and the
                    // other columns default to string.
                    if (i == 0)
                        dtReportData.Columns.Add("Employee Name");
                    else if (i == 1)
                        dtReportData.Columns.Add("Employee Id",typeof(string));
                    else if (i == 2)
                        dtReportData.Columns.Add("Year");
                    else if (i == 3)
                        dtReportData.Columns.Add("Month");
                    else if (i == dsTempShiftAllocation.Tables[0].Columns.Count - 5)
                        dtReportData.Columns.Add("Gender");
                    else if (i == dsTempShiftAllocation.Tables[0].Columns.Count - 4)
                        dtReportData.Columns.Add("Company_Name");
                    else if (i == dsTempShiftAllocation.Tables[0].Columns.Count - 3)
                        dtReportData.Columns.Add("MonthNo", typeof(int));
                    else
                        dtReportData.Columns.Add((i - 3).ToString());
                }
                #endregion
                #region Add Row Data
                // One output row per source row; nRecord - 1 is the index of the row just added.
                foreach (DataRow drTempShiftData in dsTempShiftAllocation.Tables[0].Rows)
                {
                    nRecord = nRecord + 1;
                    dtReportData.Rows.Add();
                    // Defaults to 1 and is replaced when column 3 is read, so MonthNo holds the
                    // row's month number.
                    int strMonth = 1;
                    for (int i = 0; i <= dsTempShiftAllocation.Tables[0].Columns.Count - 3; i++)
                    {
                        // For the start date's month and year, i jumps from 4 to startDay + 3.
                        // With a start day of 10, i becomes 13 (column 10), so days 1 to 9 stay
                        // empty.
                        if (i == 4 && Convert.ToInt32(drTempShiftData["Month"]) == strTargetMonth)
                        {
                            if (Convert.ToInt32(drTempShiftData["Year"]) == strTargetYear)
                                i = strTargetDay + 3;
                        }
                        // Each day cell is matched against every Shift_Id and replaced with that
                        // shift's short name, and -1 becomes the localized Off text. Any other
                        // value, such as 0 or an unknown id, leaves the cell empty.
                        if (i > 3 && i < dsTempShiftAllocation.Tables[0].Columns.Count - 5)
                        {
                            foreach (DataRow drShift in dtShiftName.Rows)
                            {
                                if (drTempShiftData[i].ToString() == drShift["Shift_Id"].ToString())
                                {
                                    dtReportData.Rows[nRecord - 1][i] = drShift["Shift_ShortName"];
                                }
                                else if (drTempShiftData[i].ToString() == "-1")
                                {
                                    dtReportData.Rows[nRecord - 1][i] = rm.GetString("lbl_Off", ci);
                                }
                            }
                        }
                        else
                        {
                            if (i == 3)
                            {
                                // The en-US format turns the month number into a short name such
                                // as Jan, apart from the thread culture ci; a number outside 1 to
                                // 13 throws ArgumentOutOfRangeException.
                                DateTimeFormatInfo mfi = new CultureInfo("en-US", true).DateTimeFormat;
                                string strMonthName = mfi.GetAbbreviatedMonthName(Convert.ToInt32(drTempShiftData[i].ToString()));
                                dtReportData.Rows[nRecord - 1][i] = strMonthName;
                                strMonth = Convert.ToInt32(drTempShiftData[i].ToString());
                            }
                            else
                            {
                                // Gender and Company_Name are copied by name, MonthNo gets the
                                // month number read at column 3, and columns 0 to 2 are copied by
                                // position.
                                if (i == dsTempShiftAllocation.Tables[0].Columns.Count - 5)
                                {
                                    dtReportData.Rows[nRecord - 1][i] = drTempShiftData["Gender"];
                                }
                                else if (i == dsTempShiftAllocation.Tables[0].Columns.Count - 4)
                                {
                                    dtReportData.Rows[nRecord - 1][i] = drTempShiftData["Company_Name"];
                                }
                                else if (i == dsTempShiftAllocation.Tables[0].Columns.Count - 3)
                                {
                                    dtReportData.Rows[nRecord - 1][i] = strMonth;
                                }
                                else
                                {
                                    dtReportData.Rows[nRecord - 1][i] = drTempShiftData[i];
                                }
                            }
                        }
                        // After the end day's column is written for the end date's month and year,
                        // i is set to Count - 6 so the loop's increment lands on Gender. With an
                        // end day of 20 the jump follows i = 23 (column 20), and the later day
                        // columns stay empty.
                        if (strToDay + 3 == i && Convert.ToInt32(drTempShiftData["Month"]) == strToMonth && Convert.ToInt32(drTempShiftData["Year"]) == strToYear)
                        {
                            i = dsTempShiftAllocation.Tables[0].Columns.Count - 6;
                        }
                    }
                }
                #endregion
            }
        }
        catch (Exception ex)
        {
            // The error text goes straight into the response, and the partly built table is still
            // returned.
            Response.Write(ex.Message);
        }
        return dtReportData;
    }

    /// <summary>
    /// Builds the export table and writes it as xls or csv. Regular allocations come from
    /// ExportShiftAllocation and are reshaped inline with the same layout rules as
    /// TempShiftAllocation, then temporary allocations override matching cells. There is no try
    /// block here, so exceptions reach the catch in btnExport_Click.
    /// </summary>
    public void ExporttoCSV()
    {
        gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
        string strFromDate = "";
        // An empty box leaves the date as an empty string; btnExport_Click has already parsed both
        // converted dates before calling here.
        if (txtStartDate.Text != "")
        {
            strFromdate = txtStartDate.Text;
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            strFromDate = strFromdate;
        }

        string strToDate = "";
        if (txtEndDate.Text != "")
        {
            strTodate = txtEndDate.Text;
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            strToDate = strTodate;
        }

        string strEmployeeName = txt_EmpName.Text.Trim();

        // Level node list for the session's parent level and rights, passed to both fetches so
        // they cover the same levels.
        string strlevel = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString (Session["LevelRights"]));
        string strEmployeeId = txtEmployeeId.Text.Trim();
        DataSet ds = new DataSet();
        DataTable tblShiftAllocation = new DataTable();

        // Both fetches use fixed filters (category 0, type 0, grade 0, no swipe card, designation
        // 0, gender Both) together with the same dates, name, levels and id.
        ds = rptEmp.ExportShiftAllocation(Convert.ToInt32(Session["EmpAutoID"]), strFromDate, strToDate, strEmployeeName, strlevel, strEmployeeId, 0, 0, Convert.ToString(Session ["UserGroupName"]), "0", "", Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt32(0),"Both");
        tblShiftAllocation = TempShiftAllocation(strFromDate, strToDate, strEmployeeName, strlevel, strEmployeeId, 0, 0, Convert.ToString(Session ["UserGroupName"]), "0", "", Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt32(0),"Both");
        DataTable tblmanual = new DataTable();

        // Only temporary data exists, so the temporary table is used as it stands and the merge
        // and column build below are skipped. The table is then bound and exported below.
        if ((ds.Tables["Table"] == null || ds.Tables["Table"].Rows.Count == 0) && !(tblShiftAllocation == null || tblShiftAllocation.Rows.Count == 0))
        {
            tblmanual = tblShiftAllocation;
        }
        else if ((ds.Tables["Table"] == null || ds.Tables["Table"].Rows.Count == 0) && (tblShiftAllocation == null || tblShiftAllocation.Rows.Count == 0))
        {
            // Neither source has rows, so an alert is registered and tblmanual keeps no columns,
            // which skips the export block below.
            string Script = "<script language='javascript'>";
            Script += "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";
            Script += "</script>";
            Page.RegisterStartupScript("Display Message", Script);
        }
        else
        {

            // Runs whenever regular data exists, with or without temporary data. Everything from
            // here to the end of the row loop repeats TempShiftAllocation's layout, so a change to
            // one must be made to the other or the columns will not line up for the merge.
            int strTargetDay = DateTime.Parse(strFromDate).Day;
            int strTargetMonth = DateTime.Parse(strFromDate).Month;
            int strTargetYear = DateTime.Parse(strFromDate).Year;
            int strToMonth = DateTime.Parse(strToDate).Month;
            int strToDay = DateTime.Parse(strToDate).Day;
            int strToYear = DateTime.Parse(strToDate).Year;

            int nRecord = 0;
            DataTable dtShiftName = new DataTable();
            dtShiftName = rptEmp.GetShiftShortName();
            #region Set Column Name

            for (int i = 0; i <= ds.Tables[0].Columns.Count - 3; i++)
            {
                if (i == 0)
                    tblmanual.Columns.Add("Employee Name");
                else if (i == 1)
                    tblmanual.Columns.Add("Employee Id",typeof(string));
                else if (i == 2)
                    tblmanual.Columns.Add("Year");
                else if (i == 3)
                    tblmanual.Columns.Add("Month");
                else if (i == ds.Tables[0].Columns.Count - 5)
                    tblmanual.Columns.Add("Gender");
                else if (i == ds.Tables[0].Columns.Count - 4)
                    tblmanual.Columns.Add("Company_Name");
                else if (i == ds.Tables[0].Columns.Count - 3)
                    tblmanual.Columns.Add("MonthNo", typeof(int));
                else
                    tblmanual.Columns.Add((i - 3).ToString());
            }
            #endregion
            #region Add Row Data
            foreach (DataRow drTempShiftData in ds.Tables[0].Rows)
            {
                nRecord = nRecord + 1;
                tblmanual.Rows.Add();
                int strMonth = 1;
                for (int i = 0; i <= ds.Tables[0].Columns.Count - 3; i++)
                {
                    // Same start-date jump as in TempShiftAllocation: days before the start day
                    // stay empty.
                    if (i == 4 && Convert.ToInt32(drTempShiftData["Month"]) == strTargetMonth)
                    {
                        if (Convert.ToInt32(drTempShiftData["Year"]) == strTargetYear)
                            i = strTargetDay + 3;
                    }
                        if (i > 3 && i < ds.Tables[0].Columns.Count - 5)
                        {
                            foreach (DataRow drShift in dtShiftName.Rows)
                            {
                                if (drTempShiftData[i].ToString() == drShift["Shift_Id"].ToString())
                                {
                                    tblmanual.Rows[nRecord - 1][i] = drShift["Shift_ShortName"];
                                }
                                else if (drTempShiftData[i].ToString() == "-1")
                                {
                                    tblmanual.Rows[nRecord - 1][i] = rm.GetString("lbl_Off", ci);
                                }
                            }
                        }
                        else
                        {
                            if (i == 3)
                            {
                                DateTimeFormatInfo mfi = new CultureInfo("en-US", true).DateTimeFormat;
                                string strMonthName = mfi.GetAbbreviatedMonthName(Convert.ToInt32(drTempShiftData[i].ToString()));
                                tblmanual.Rows[nRecord - 1][i] = strMonthName;
                                strMonth = Convert.ToInt32(drTempShiftData[i].ToString());
                            }
                            else
                            {
                                if (i == ds.Tables[0].Columns.Count - 5)
                                {
                                    tblmanual.Rows[nRecord - 1][i] = drTempShiftData["Gender"];
                                }
                                else if (i == ds.Tables[0].Columns.Count - 4)
                                {
                                    tblmanual.Rows[nRecord - 1][i] = drTempShiftData["Company_Name"];
                                }
                                else if (i == ds.Tables[0].Columns.Count - 3)
                                {
                                    tblmanual.Rows[nRecord - 1][i] = strMonth;
                                }
                                else
                                {
                                    tblmanual.Rows[nRecord - 1][i] = drTempShiftData[i];
                                }
                            }
                        }
                        // Same end-date jump: days after the end day stay empty.
                        if (strToDay + 3 == i && Convert.ToInt32(drTempShiftData["Month"]) == strToMonth && Convert.ToInt32(drTempShiftData["Year"]) == strToYear)
                        {
                            i = ds.Tables[0].Columns.Count - 6;
                        }
                    }
                    #endregion
                }
        }

        // True when either table was built; only the no-record branch leaves tblmanual without
        // columns.
        if (tblmanual.Columns.Count > 0)
        {
            bool EmpExists = false;

            // Merging runs only when temporary data exists and was not already taken as tblmanual
            // itself.
            if (tblShiftAllocation != null && tblmanual != tblShiftAllocation)
            {
                foreach (DataRow rowshiftallocation in tblShiftAllocation.Rows)
                {
                    EmpExists = false;
                    foreach (DataRow rowdata in tblmanual.Rows)
                    {
                        // A match needs the same Employee Id, Year and abbreviated Month text.
                        // Every matching row is updated, because the inner loop does not stop at
                        // the first.
                        if (rowshiftallocation["Employee Id"].ToString() == rowdata["Employee Id"].ToString() &&
                            rowshiftallocation["Year"].ToString() == rowdata["Year"].ToString() &&
                            rowshiftallocation["Month"].ToString() == rowdata["Month"].ToString()
                            )

                        {
                            EmpExists = true;

                            // Columns after Month are copied from the temporary row unless the
                            // value is 0 or empty. Temporary shifts therefore override regular
                            // ones, while unset days, including those outside the date range, keep
                            // the regular value.
                            for (int i = 0; i <= tblShiftAllocation.Columns.Count - 1; i++)
                            {
                                if (i > 3)
                                {
                                    if (rowshiftallocation[i].ToString() == "0" || rowshiftallocation[i].ToString() == "")
                                    { }
                                    else
                                    {
                                        rowdata[i] = rowshiftallocation[i];
                                    }

                                }
                            }
                        }
                    }
                    // A temporary row with no regular counterpart is added as a new row; ImportRow
                    // matches values to columns by name.
                    if (EmpExists == false)
                    {
                        DataRow dr = rowshiftallocation;
                        tblmanual.ImportRow(dr);
                    }
                }

            }

            DataView dv = tblmanual.DefaultView;
            // Orders by employee name, then Year, then the int MonthNo, so months run January to
            // December within a year. ToTable builds a new sorted table for binding.
            dv.Sort = "[Employee Name],Year,MonthNo ASC";
            tblmanual = dv.ToTable();

            gvShiftExport.DataSource = tblmanual;
            gvShiftExport.DataBind();

            Export_SetCookie export = new Export_SetCookie();
            export.SetCookie(Convert.ToString(Session["EmpAutoID"]), "ShiftExport");

            // Checked after binding, so an empty grid gives a message instead of a file.
            if (gvShiftExport.VisibleRowCount > 0)
            {
                // Landscape pages, 30-unit side margins, all rows rather than only selected ones,
                // and columns capped at a width of 200.
                expShiftExport.Landscape = true;
                expShiftExport.LeftMargin = 30;
                expShiftExport.RightMargin = 30;
                expShiftExport.ExportedRowType = DevExpress.Web.GridViewExportedRowType.All;
                expShiftExport.MaxColumnWidth = 200;
                // Only xls and csv produce a file named ShiftExport; any other selected value
                // writes nothing.
                switch (ddlExport.SelectedValue.ToString())
                {
                    case "xls":
                        expShiftExport.WriteXlsToResponse("ShiftExport");
                        break;
                    case "csv":
                        expShiftExport.WriteCsvToResponse("ShiftExport");
                        break;

                }
            }
            else
            {
                Message("No data to be exported.");
            }
        }
    }

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        try
        {
            Response.Redirect("TA_UI_Transaction_ShiftAllocation.aspx");
        }
        catch (Exception ex)
        {
            Message(ex.Message);
        }
    }
    /// <summary>
    /// Checks the range and starts the export. DateConvertion reformats each box from the session
    /// format, and a result DateTime.Parse cannot read throws into the catch, which shows the
    /// message.
    /// </summary>
    protected void btnExport_Click(object sender, EventArgs e)
    {
        try
        {
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);

            // These locals hide the class fields of the same name.
            string strFromdate = objCommon.DateConvertion(gstrDateFormat, txtStartDate.Text.Trim());
            string strTodate = objCommon.DateConvertion(gstrDateFormat, txtEndDate.Text.Trim());

            DateTime dtFromdate = DateTime.Parse(strFromdate);
            DateTime dtTodate = DateTime.Parse(strTodate);

            // CompareTo is negative only when the end date falls before the start date, for
            // example a start on the 10th and an end on the 5th; equal dates pass.
            int IresultDate = dtTodate.CompareTo(dtFromdate);

            if (IresultDate < 0)
            {
                string Script = "<script language='javascript'>";
                Script += "alert('" + rm.GetString("Msg_FromDateShouldGreaterthanToDate", ci) + "');";
                Script += "</script>";
                Page.RegisterStartupScript("Display Message", Script);

                return;
            }
            ExporttoCSV();
        }
        catch (Exception ex)
        {
            Message(ex.Message);
        }

    }
    #endregion
}
