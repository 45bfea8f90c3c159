/*
 * Builds a payroll export page. The user picks a company, a payroll duration, a data option (all
 * payroll fields, overtime or attendance) and a summarized or daily data type, then chooses fields
 * and downloads the data as an HTML-based XLS, CSV or XML file. Page_Load localizes the page,
 * checks rights, and rebinds the field lists on every request once a company is chosen. On export,
 * btn_Export_Click reads the period from the month-closure record and fills dsPayrollProcess.
 * ApplyCustomSettings then reformats date and time values and renames columns using dsCustomFormat
 * and dsCustomFields, and one ExportTo method writes the response and ends it. These data sets are
 * page fields, so they hold data only within the export request that filled them.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BusinessAccessLayer;

public class Organization_Settings_Organization_ExportData : Base.BasePage
{
    protected Label lblHeader_ExportData;
    protected SiteMapPath site;
    protected Label lblDataView;
    protected HtmlGenericControl iframePopup;
    protected Label lbl_IndicatesMandatoryFields;
    protected Label lblCompany;
    protected DropDownList ddlCompany;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected Label lblDuration;
    protected DropDownList ddlDuration;
    protected RequiredFieldValidator RequiredFieldValidator8;
    protected Label lblOption;
    protected RadioButtonList rbOption;
    protected HiddenField hdnSelectedOption;
    protected Label lblDataType;
    protected RadioButtonList rblMonthDateWise;
    protected HiddenField HiddenField1;
    protected HiddenField hdnSelectedDataType;
    protected Label lblConfiguration;
    protected LinkButton lnkCustomFields;
    protected Label lblExport;
    protected RadioButton rbExportToXLS;
    protected RadioButton rbExportToCSV;
    protected RadioButton rbExportToXML;
    protected HtmlInputHidden hdn_SelectedFieldNames;
    protected Label lbl_FieldList;
    protected ListBox lst_PayrollFieldList;
    protected ImageButton btn_RemoveAll;
    protected ImageButton btn_Remove;
    protected ImageButton btn_Add;
    protected ImageButton btn_AddAll;
    protected Label lbl_SelectedFieldList;
    protected ListBox lst_PayrollSelectedFieldList;
    protected LinkButton btn_Export;
    protected ValidationSummary ValidationSummary1;
    protected Label lbl_Error;

    /// <summary>
    /// Built on every request from the session language in Page_Load; LoadStrings and every
    /// GetString call depend on it being set first.
    /// </summary>
    private ResourceManager rm;
    /// <summary>
    /// Year of the chosen duration, set in btn_Export_Click and used in the payroll queries and
    /// file names; it stays 0 when the closure record has no year.
    /// </summary>
    private int intYear;
    private CultureInfo ci;

    private MonthClosureEventData objMonthClosureEventData = new MonthClosureEventData();
    private ExportData objExportData = new ExportData();
    private Cls_CheckUser objCheckUser = new Cls_CheckUser();
    private DataSet ds_Checkuser = new DataSet();
    /// <summary>
    /// Month name from the closure record; it is passed to the payroll queries and appended to the
    /// download file name.
    /// </summary>
    private string strMonthName = string.Empty;
    /// <summary>
    /// Month number of the duration start date as text; for example, a start date in the third
    /// month gives "3".
    /// </summary>
    private string strMonthValue = string.Empty;
    /// <summary>
    /// Format settings for the chosen option and data type; only its first row is read, for the
    /// date, time and date-time format strings and the XML tag names.
    /// </summary>
    private DataSet dsCustomFormat = new DataSet();
    /// <summary>
    /// Rows being exported; ApplyCustomSettings changes its values and column names in place before
    /// any ExportTo method writes it.
    /// </summary>
    private DataSet dsPayrollProcess = new DataSet();
    /// <summary>
    /// Field configuration rows giving FieldName, UserDefinedFieldName and FieldType; it drives
    /// both the date reformatting and the column renaming.
    /// </summary>
    private DataSet dsCustomFields = new DataSet();
    private string strMonthDate = string.Empty;
    private cls_Common objClassCommon = new cls_Common();

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        string strLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session value is the resource base name, so "Resources.Resource_AR" loads a
        // different resource set from the global resources assembly.
        rm = new ResourceManager(strLanguage, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        // For that resource set the four move-button images are assigned in mirrored order, so
        // each button shows the image its counterpart gets in the other layout.
        if (strLanguage == "Resources.Resource_AR")
        {
            btn_RemoveAll.ImageUrl = "../dist/img/button4.jpg";
            btn_Remove.ImageUrl = "../dist/img/button3.jpg";
            btn_Add.ImageUrl = "../dist/img/button2.jpg";
            btn_AddAll.ImageUrl = "../dist/img/button1.jpg";
        }
        else
        {
            btn_RemoveAll.ImageUrl = "../dist/img/button1.jpg";
            btn_Remove.ImageUrl = "../dist/img/button2.jpg";
            btn_Add.ImageUrl = "../dist/img/button3.jpg";
            btn_AddAll.ImageUrl = "../dist/img/button4.jpg";
        }

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);

        // Passes four localized alert texts to the client-side SetAlertMessages function, so
        // client checks show messages in the active language; each text is inserted into a
        // single-quoted script literal.
        string strScript = "";
        strScript += "<script language='javascript'>";
        strScript = strScript + "SetAlertMessages('" + rm.GetString("Alert_SelectanyoneOptiontomove")
            + "','" + rm.GetString("Alert_Select_Company")
            + "','" + rm.GetString("Alert_SelectDuration")
            + "','" + rm.GetString("Alert_SureToExportData") + "');";
        strScript += "</script>";
        Page.RegisterStartupScript("SetAlertMessages", strScript);

        // Runs on every request, postbacks included, so a group without the add privilege is
        // redirected before any data is bound.
        UserRights();

        // The company list is bound only on the first load; view state keeps it and the user's
        // selection across postbacks.
        if (!IsPostBack)
        {
            objClassCommon.menu("ExportTran", "66");
            CompanyBinding();
            ddlCompany.Focus();
        }

        // Once a company is chosen, both field lists are rebuilt on every request from the current
        // option and data type; BindFields always clears the selected list before refilling it.
        if (ddlCompany.SelectedValue != "-Select-")
        {
            FillFieldListBox();
            BindFields();
        }

        // Hidden fields mirror the current radio selections so client script can read them.
        hdnSelectedOption.Value = rbOption.SelectedValue;
        hdnSelectedDataType.Value = rblMonthDateWise.SelectedValue;
        // Tooltips are applied again at PreRender because event handlers running after Page_Load
        // can rebind the available-field list.
        lst_PayrollFieldList.PreRender += new EventHandler(LB_PreRender);

        // For an Express session the OT and Attendance choices are removed, leaving only All;
        // LoadStrings uses the same session value so it does not relabel items 1 and 2 in that
        // case.
        if (Convert.ToString(Session["Demo"]) != string.Empty)
        {
            if (Convert.ToString(Session["Demo"]) == "Express")
            {
                rbOption.Items.Remove(rbOption.Items.FindByValue("OT"));
                rbOption.Items.Remove(rbOption.Items.FindByValue("Attendance"));
            }
        }
    }

    private void LB_PreRender(object sender, EventArgs e)
    {
        SetItemTitles(lst_PayrollFieldList);
    }

    /// <summary>
    /// Copies each item's text into its title attribute, so long names can be read in full on
    /// hover.
    /// </summary>
    private void SetItemTitles(ListControl control)
    {
        foreach (ListItem item in control.Items)
        {
            item.Attributes.Add("title", item.Text);
        }
    }

    /// <summary>
    /// Companies are filtered by the session user group and level rights; when no rows come back,
    /// the list keeps only its declared items.
    /// </summary>
    private void CompanyBinding()
    {
        ShiftEvenData objShiftEvenData = new ShiftEvenData();
        string strUserGroupName = string.Empty;
        DataSet dsCompany = new DataSet();
        strUserGroupName = Convert.ToString(Session["UserGroupName"]);
        dsCompany = objShiftEvenData.SelectCompany(strUserGroupName, Convert.ToString(Session["LevelRights"]), 0);
        if (dsCompany != null && dsCompany.Tables[0].Rows.Count > 0)
        {
            ddlCompany.DataSource = dsCompany;
            ddlCompany.DataTextField = "CompanyName";
            ddlCompany.DataValueField = "CompanyId";
            ddlCompany.DataBind();
        }
        SetItemTitles(ddlCompany);
    }

    /// <summary>
    /// Binds the durations for a company, then inserts "-Select-" at index 0 afterwards, because
    /// DataBind replaces all items and LoadStrings and the validator expect a placeholder first.
    /// </summary>
    private void filldurationDetails(int companyId)
    {
        DataSet dsDuration = new DataSet();
        dsDuration = objMonthClosureEventData.SelectPayrollDurtaion(companyId);
        ddlDuration.DataSource = dsDuration;
        ddlDuration.DataValueField = "MonthClosure_Id";
        ddlDuration.DataTextField = "Duration";
        ddlDuration.DataBind();
        ddlDuration.Items.Insert(0, "-Select-");
        SetItemTitles(ddlDuration);
    }

    /// <summary>
    /// Deletes every file directly inside the folder; subfolders are left alone and a missing
    /// folder is ignored.
    /// </summary>
    protected void DeleteExistingFiles(string strFilePath)
    {
        if (Directory.Exists(strFilePath))
        {
            foreach (string strFile in Directory.GetFiles(strFilePath))
            {
                File.Delete(strFile);
            }
        }
    }

    /// <summary>
    /// Builds CSV text from the first table. Header names are padded with a space on each side and
    /// separated by commas. A value containing a comma is quoted, with its own quotes doubled; for
    /// example, a row of 101, Doe, J and 5 becomes 101,"Doe, J",5.
    /// </summary>
    public StringBuilder Export(DataSet ds)
    {
        StringBuilder sbHeader = new StringBuilder();
        StringBuilder sbRows = new StringBuilder();
        StringBuilder sbLine = new StringBuilder();
        int columnCount = ds.Tables[0].Columns.Count;
        int columnIndex = 0;

        foreach (DataColumn column in ds.Tables[0].Columns)
        {
            columnIndex++;
            sbHeader.Append(" ");
            sbHeader.Append(column.ColumnName);
            sbHeader.Append(" ");
            if (columnIndex != columnCount)
            {
                sbHeader.Append(",");
            }
        }

        foreach (DataRow row in ds.Tables[0].Rows)
        {
            object[] values = row.ItemArray;
            for (int i = 0; i <= values.Length - 1; i++)
            {
                if (values[i].ToString().IndexOf(",") >= 0)
                {
                    sbLine.Append("\"");
                    sbLine.Append(values[i].ToString().Replace("\"", "\"\""));
                    sbLine.Append("\"");
                    sbLine.Append(",");
                }
                else
                {
                    sbLine.Append(values[i].ToString());
                    sbLine.Append(",");
                }
            }
            // Drops the comma added after the last value, then empties sbLine so it can be reused
            // for the next row.
            sbRows.Append(sbLine.ToString().Substring(0, sbLine.Length - 1) + Environment.NewLine);
            sbLine.Remove(0, sbLine.Length);
        }

        sbHeader.Append(Environment.NewLine);
        return sbHeader.Append(sbRows.ToString());
    }

    /// <summary>
    /// Applies the date, time and date-time formats in that order and stops at the first failure.
    /// It returns "Date", "Time" or "DateTime" for the failing kind, or "Success" when all three
    /// pass.
    /// </summary>
    private string ChangeDateTimeFormats()
    {
        string strResult = "Success";
        if (!ConvertFieldValues("FieldType='Date'", "DateFormat"))
        {
            strResult = "Date";
            return strResult;
        }
        if (!ConvertFieldValues("FieldType='Time'", "TimeFormat"))
        {
            strResult = "Time";
            return strResult;
        }
        if (!ConvertFieldValues("FieldType='Date&Time'", "DateTimeFormat"))
        {
            strResult = "DateTime";
            return strResult;
        }
        return strResult;
    }

    /// <summary>
    /// For each configured field of the filtered type, reparses that column in every payroll row
    /// and rewrites it with the format string from the first format row; for example, a format of
    /// "HH:mm" keeps only hours and minutes. Empty values are skipped. A parse failure or a missing
    /// column returns false, and rows already converted stay converted.
    /// </summary>
    private bool ConvertFieldValues(string strRowFilter, string strFormatColumn)
    {
        // The RowFilter is kept on the shared default view, so each call replaces the filter of
        // the previous one.
        dsCustomFields.Tables[0].DefaultView.RowFilter = strRowFilter;
        if (dsCustomFields.Tables[0].DefaultView.Table.Rows.Count > 0
            && dsCustomFormat.Tables.Count > 0
            && dsCustomFormat.Tables[0].Rows.Count > 0)
        {
            if (dsCustomFormat.Tables[0].Rows[0][strFormatColumn].ToString() != string.Empty || dsCustomFormat.Tables[0].Rows[0][strFormatColumn] == null)
            {
                string strFormat = dsCustomFormat.Tables[0].Rows[0][strFormatColumn].ToString();
                // ToTable copies only the rows that pass the current filter, so the loop sees just
                // the fields of this type.
                foreach (DataRow fieldRow in dsCustomFields.Tables[0].DefaultView.ToTable().Rows)
                {
                    foreach (DataRow payrollRow in dsPayrollProcess.Tables[0].Rows)
                    {
                        try
                        {
                            string strFieldName = fieldRow["FieldName"].ToString();
                            string strValue = payrollRow[strFieldName].ToString();
                            if (strValue != string.Empty)
                            {
                                payrollRow[strFieldName] = DateTime.Parse(strValue).ToString(strFormat);
                            }
                        }
                        catch (Exception)
                        {
                            return false;
                        }
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Prefers the saved field configuration for the All option, showing column_name as text with
    /// FieldName as value. When no configuration exists, it falls back to every payroll field name
    /// for the data type, using the raw name as both text and value. If the fallback also returns
    /// no rows, the list keeps its previous items.
    /// </summary>
    private void FillFieldListBox()
    {
        DataSet dsFields = new DataSet();
        dsFields = objExportData.GetCustomFieldNamesForExportData("All", rblMonthDateWise.SelectedValue, (int)Convert.ToInt16(ddlCompany.SelectedValue));
        if (dsFields != null)
        {
            if (dsFields.Tables[0].Rows.Count == 0)
            {
                dsFields = objMonthClosureEventData.GetPayrollFieldNames(rblMonthDateWise.SelectedValue, (int)Convert.ToInt16(ddlCompany.SelectedValue));
                if (dsFields.Tables[0].Rows.Count > 0)
                {
                    lst_PayrollFieldList.DataSource = dsFields;
                    lst_PayrollFieldList.DataTextField = "FieldName";
                    lst_PayrollFieldList.DataValueField = "FieldName";
                    lst_PayrollFieldList.DataBind();
                }
            }
            else
            {
                lst_PayrollFieldList.DataSource = dsFields;
                lst_PayrollFieldList.DataTextField = "column_name";
                lst_PayrollFieldList.DataValueField = "FieldName";
                lst_PayrollFieldList.DataBind();
            }
            SetItemTitles(lst_PayrollFieldList);
        }
    }

    /// <summary>
    /// Builds CSV text in which every row gets an extra last column holding strReason; values are
    /// written without quoting. For example, values 101 and 5 with reason x give 101,5,x. With
    /// headings enabled, the header line ends with a remarks column.
    /// </summary>
    public string Export(DataSet ds, bool exportcolumnheadings, string month, int year, string strReason)
    {
        string strHeader = "";
        string strBody = "";
        string strLine = "";

        if (exportcolumnheadings)
        {
            foreach (DataColumn column in ds.Tables[0].Columns)
            {
                strHeader = strHeader + column.ColumnName + ",";
            }
            strHeader += "remarks,";
            // Removes the comma left after "remarks".
            strHeader = strHeader.Substring(0, strHeader.Length - 1);
        }

        foreach (DataRow row in ds.Tables[0].Rows)
        {
            object[] values = row.ItemArray;
            for (int i = 0; i <= values.Length - 1; i++)
            {
                strLine = strLine + values[i].ToString() + ",";
            }
            strLine = strLine + strReason + ",";
            strBody = strBody + strLine.Substring(0, strLine.Length - 1) + Environment.NewLine;
            strLine = "";
        }

        if (exportcolumnheadings)
        {
            return strHeader + Environment.NewLine + strBody;
        }
        else
        {
            return strBody;
        }
    }

    /// <summary>
    /// Sets every caption from the resource manager for the given culture. It assumes both
    /// drop-downs hold a placeholder at index 0 and that rblMonthDateWise has at least two items.
    /// rbOption items 1 and 2 are relabeled only when the Demo session value is non-empty and not
    /// Express.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lblHeader_ExportData.Text = rm.GetString("SystemSettings_Exportdata", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lbl_FieldList.Text = rm.GetString("ExportData_FieldList", ci);
        lbl_SelectedFieldList.Text = rm.GetString("ExportData_SelectedFieldList", ci);
        btn_Export.Text = rm.GetString("btn_Export", ci);
        lblCompany.Text = rm.GetString("EntranceMaster_Company", ci);
        lblDuration.Text = rm.GetString("Report_Duration", ci);
        rbOption.Items[0].Text = rm.GetString("ExportData_All", ci);
        if (Convert.ToString(Session["Demo"]) != string.Empty)
        {
            if (Convert.ToString(Session["Demo"]) != "Express")
            {
                rbOption.Items[1].Text = rm.GetString("ExportData_OTData", ci);
                rbOption.Items[2].Text = rm.GetString("Dashboard_AttData", ci);
            }
        }
        RequiredFieldValidator8.ErrorMessage = rm.GetString("Alert_SelectDuration", ci);
        RequiredFieldValidator2.ErrorMessage = rm.GetString("Alert_Select_Company", ci);
        ddlCompany.Items[0].Text = rm.GetString("Select", ci);
        ddlDuration.Items[0].Text = rm.GetString("Select", ci);
        rbExportToXLS.Text = rm.GetString("Caption_ExportToXLS", ci);
        rbExportToCSV.Text = rm.GetString("Caption_ExportToCSV", ci);
        rbExportToXML.Text = rm.GetString("Caption_ExportToXML", ci);
        lblConfiguration.Text = rm.GetString("Caption_Configuration", ci);
        lnkCustomFields.Text = rm.GetString("Caption_CustomFields", ci);
        rblMonthDateWise.Items[0].Text = rm.GetString("Caption_SummarizedData", ci);
        rblMonthDateWise.Items[1].Text = rm.GetString("Caption_DailyData", ci);
        lblDataType.Text = rm.GetString("Caption_DataType", ci);
        lblOption.Text = rm.GetString("Option", ci);
    }

    /// <summary>
    /// Index 0 (All) enables the daily data type and the move buttons and fills the available list,
    /// so the user chooses fields. Indexes 1 and 2 lock field choice and fill the selected list
    /// from the saved OT or Attendance configuration. Without a saved configuration, they use a
    /// fixed list of default column names.
    /// </summary>
    protected void BindFields()
    {
        lst_PayrollSelectedFieldList.Items.Clear();
        DataSet dsFields;

        if (rbOption.SelectedIndex == 0)
        {
            rblMonthDateWise.Items[1].Enabled = true;
            FillFieldListBox();
            btn_Add.Enabled = true;
            btn_AddAll.Enabled = true;
            btn_Remove.Enabled = true;
            btn_RemoveAll.Enabled = true;
        }
        else if (rbOption.SelectedIndex == 1)
        {
            DisableFieldSelection();
            dsFields = objExportData.GetCustomFieldNamesForExportData("OT", rblMonthDateWise.SelectedValue, (int)Convert.ToInt16(ddlCompany.SelectedValue));
            if (dsFields != null && dsFields.Tables[0].Rows.Count > 0)
            {
                BindSelectedFields(dsFields);
            }
            else
            {
                lst_PayrollSelectedFieldList.Items.Clear();
                lst_PayrollSelectedFieldList.Items.Add("employee_code");
                lst_PayrollSelectedFieldList.Items.Add("pay_year");
                lst_PayrollSelectedFieldList.Items.Add("pay_month");
                lst_PayrollSelectedFieldList.Items.Add("NormOTMins");
                lst_PayrollSelectedFieldList.Items.Add("WeekOffOTMins");
                lst_PayrollSelectedFieldList.Items.Add("HolidayOTMins");
            }
            SetItemTitles(lst_PayrollSelectedFieldList);
        }
        else if (rbOption.SelectedIndex == 2)
        {
            DisableFieldSelection();
            dsFields = objExportData.GetCustomFieldNamesForExportData("Attendance", rblMonthDateWise.SelectedValue, (int)Convert.ToInt16(ddlCompany.SelectedValue));
            if (dsFields != null && dsFields.Tables[0].Rows.Count > 0)
            {
                BindSelectedFields(dsFields);
            }
            else
            {
                lst_PayrollSelectedFieldList.Items.Clear();
                lst_PayrollSelectedFieldList.Items.Add("employee_code");
                lst_PayrollSelectedFieldList.Items.Add("pay_month");
                lst_PayrollSelectedFieldList.Items.Add("pay_year");
                lst_PayrollSelectedFieldList.Items.Add("PresentDays");
                lst_PayrollSelectedFieldList.Items.Add("AbsentDays");
                lst_PayrollSelectedFieldList.Items.Add("LeaveDays");
            }
        }
    }

    /// <summary>
    /// Clears the available list, forces the summarized data type at index 0, disables the daily
    /// choice and disables all move buttons. As a result, OT and attendance are exported only as
    /// summarized data.
    /// </summary>
    private void DisableFieldSelection()
    {
        lst_PayrollFieldList.Items.Clear();
        rblMonthDateWise.Items[1].Enabled = false;
        rblMonthDateWise.SelectedIndex = 0;
        btn_Add.Enabled = false;
        btn_AddAll.Enabled = false;
        btn_Remove.Enabled = false;
        btn_RemoveAll.Enabled = false;
    }

    /// <summary>
    /// Shows the configured column_name while keeping FieldName as the item value.
    /// </summary>
    private void BindSelectedFields(DataSet dsFields)
    {
        lst_PayrollSelectedFieldList.DataSource = dsFields;
        lst_PayrollSelectedFieldList.DataTextField = "column_name";
        lst_PayrollSelectedFieldList.DataValueField = "FieldName";
        lst_PayrollSelectedFieldList.DataBind();
    }

    /// <summary>
    /// Wraps the table in HTML carrying Office namespaces and an Excel workbook block, so Excel
    /// opens it as a sheet named after the table. The first row holds the column names and each
    /// cell value is inserted as is; string.Concat turns DBNull into an empty cell.
    /// </summary>
    public string DataTable2ExcelString(DataTable dt)
    {
        StringBuilder sbHead = new StringBuilder();
        sbHead.Append("<html xmlns:o=\"urn:schemas-microsoft-com:office:office\" xmlns:x=\"urn:schemas-microsoft-com:office:excel\" ");
        sbHead.Append("xmlns=\"http://www.w3.org/TR/REC-html40\"><head><meta http-equiv=Content-Type content=\"text/html; charset=windows-1252\">");
        sbHead.Append("<meta name=ProgId content=Excel.Sheet><meta name=Generator content=\"Microsoft Excel 9\"><!--[if gte mso 9]>");
        sbHead.Append("<xml><x:ExcelWorkbook><x:ExcelWorksheets><x:ExcelWorksheet><x:Name>" + dt.TableName + "</x:Name><x:WorksheetOptions>");
        sbHead.Append("<x:Selected/><x:ProtectContents>False</x:ProtectContents><x:ProtectObjects>False</x:ProtectObjects>");
        sbHead.Append("<x:ProtectScenarios>False</x:ProtectScenarios></x:WorksheetOptions></x:ExcelWorksheet></x:ExcelWorksheets>");
        sbHead.Append("<x:ProtectStructure>False</x:ProtectStructure><x:ProtectWindows>False</x:ProtectWindows></x:ExcelWorkbook></xml>");
        sbHead.Append("<![endif]--></head><body><table>");
        string strFoot = "</table></body></html>";

        StringBuilder sbBody = new StringBuilder();
        sbBody.Append("<tr>");
        for (int col = 0; col < dt.Columns.Count; col++)
        {
            sbBody.Append("<td>" + dt.Columns[col].ColumnName + "</td>");
        }
        sbBody.Append("</tr>");
        for (int row = 0; row < dt.Rows.Count; row++)
        {
            sbBody.Append("<tr>");
            for (int col = 0; col < dt.Columns.Count; col++)
            {
                sbBody.Append(string.Concat("<td>", dt.Rows[row][col], "</td>"));
            }
            sbBody.Append("</tr>");
        }

        string strResult = sbHead.ToString() + sbBody.ToString() + strFoot;
        return strResult;
    }

    /// <summary>
    /// Screen 66 with the add privilege must return a row. Otherwise Response.Redirect sends the
    /// user to the landing page and ends the request, so the rest of Page_Load does not run.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(66, Convert.ToInt32(Session["userGroup_Id"]), "addPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("SystemLandingPage.aspx");
        }
    }

    protected void btn_Export_Click(object sender, EventArgs e)
    {
        DataTable dtMonthClose = new DataTable();
        // The duration value is parsed straight to an integer and used to load its closure record.
        int durationId = Convert.ToInt32(ddlDuration.SelectedValue);
        DataSet dsMonthClose = objMonthClosureEventData.SelectMonthCloseDetailsByIDview(durationId);
        dtMonthClose = dsMonthClose.Tables[0];

        // Month name, year and start month come from the first closure row; any null column leaves
        // its field at its previous value.
        if (dtMonthClose.Rows.Count > 0)
        {
            if (dtMonthClose.Rows[0]["MonthClosure_Month"] != DBNull.Value)
            {
                strMonthName = dtMonthClose.Rows[0]["MonthClosure_Month"].ToString();
            }
            if (dtMonthClose.Rows[0]["MonthClosure_Year"] != DBNull.Value)
            {
                intYear = Convert.ToInt32(dtMonthClose.Rows[0]["MonthClosure_Year"].ToString());
            }
            if (dtMonthClose.Rows[0]["MonthClosure_StartDate"] != DBNull.Value)
            {
                DateTime startDate = DateTime.Parse(dtMonthClose.Rows[0]["MonthClosure_StartDate"].ToString());
                // The start date is printed with the session date format and parsed again, and
                // only its month number is kept for the queries.
                startDate = Convert.ToDateTime(startDate.ToString(Session["MDateFormat"].ToString()));
                strMonthValue = startDate.Month.ToString();
            }
        }

        // Stays false unless a query returns rows; it decides whether the no-records alert is
        // shown.
        bool recordsFound = false;
        string strExcelHeader = "";
        // Opening HTML for the XLS download; it ends with an open row tag, so ExportToXls can
        // write the header cells straight after it.
        strExcelHeader = "<HTML xmlns:x='urn:schemas-microsoft-com:office:excel'>";
        strExcelHeader += "<HEAD><style>  <!--table";
        strExcelHeader += "  @page {mso-header-data:'&CMultiplication Table\\000ADate\\: &D\\000APage &P';mso-page-orientation:landscape;}";
        strExcelHeader += "br{mso-data-placement:same-cell;}";
        strExcelHeader += "--></style>";
        strExcelHeader += "<!--[if gte mso 9]><xml><x:ExcelWorkbook><x:ExcelWorksheets><x:ExcelWorksheet>";
        strExcelHeader += "<x:Name>Sheet1</x:Name><x:WorksheetOptions><x:Print><x:ValidPrinterInfo/>";
        strExcelHeader += "</x:Print></x:WorksheetOptions></x:ExcelWorksheet></x:ExcelWorksheets></x:ExcelWorkbook>";
        strExcelHeader += "</xml><![endif]--></HEAD><body><table><tr>";

        int companyId = (int)Convert.ToInt16(ddlCompany.SelectedValue);
        string strUserGroupName = Convert.ToString(Session["UserGroupName"]);

        // For the All option, the fields chosen on the client arrive in hdn_SelectedFieldNames; if
        // it is empty, a message is shown and nothing is exported.
        if (rbOption.SelectedIndex == 0)
        {
            if (hdn_SelectedFieldNames.Value == "")
            {
                base.Message(rm.GetString("Alert_SelectFieldsfromthefieldlist", ci));
                return;
            }
            Rpt_Common objRptCommon = new Rpt_Common();
            string strNodes = "";
            // The node list comes from the company and level rights and is passed with the user
            // group to the payroll query.
            strNodes = objRptCommon.getNodes(companyId, Convert.ToString(Session["LevelRights"]));
            dsPayrollProcess = objMonthClosureEventData.Payroll(hdn_SelectedFieldNames.Value, strMonthName, intYear, companyId, strNodes, strMonthValue, durationId, strUserGroupName, companyId, rblMonthDateWise.SelectedValue);
            if (dsPayrollProcess.Tables.Count > 0 && dsPayrollProcess.Tables[0].Rows.Count > 0)
            {
                recordsFound = true;
                // Custom settings must run before writing, so the file carries the reformatted
                // dates and renamed headers; each ExportTo method ends the response.
                ApplyCustomSettings("All");
                if (rbExportToXLS.Checked)
                {
                    ExportToXls(strExcelHeader);
                }
                else if (rbExportToCSV.Checked)
                {
                    ExportToCsv();
                }
                else if (rbExportToXML.Checked)
                {
                    ExportToXml();
                }
            }
        }
        else if (rbOption.SelectedIndex == 1)
        {
            Rpt_Common objRptCommon = new Rpt_Common();
            string strNodes = "";
            strNodes = objRptCommon.getNodes(companyId, Convert.ToString(Session["LevelRights"]));
            dsPayrollProcess = objMonthClosureEventData.PayrollByOverTime(hdn_SelectedFieldNames.Value, strMonthName, intYear, companyId, strNodes, strMonthValue, durationId, strUserGroupName, companyId);
            if (dsPayrollProcess.Tables.Count > 0 && dsPayrollProcess.Tables[0].Rows.Count > 0)
            {
                recordsFound = true;
                ApplyCustomSettings("OT");
                if (rbExportToXLS.Checked)
                {
                    ExportToXls(strExcelHeader);
                }
                else if (rbExportToCSV.Checked)
                {
                    ExportToCsv();
                }
                else if (rbExportToXML.Checked)
                {
                    ExportToXml();
                }
            }
        }
        else if (rbOption.SelectedIndex == 2)
        {
            Rpt_Common objRptCommon = new Rpt_Common();
            string strNodes = "";
            strNodes = objRptCommon.getNodes(companyId, Convert.ToString(Session["LevelRights"]));
            dsPayrollProcess = objMonthClosureEventData.PayrollByAttandance(hdn_SelectedFieldNames.Value, strMonthName, intYear, companyId, strNodes, strMonthValue, durationId, strUserGroupName, companyId);
            if (dsPayrollProcess.Tables.Count > 0 && dsPayrollProcess.Tables[0].Rows.Count > 0)
            {
                // The same sequence as the other options, except CSV is tested before XLS.
                ApplyCustomSettings("Attendance");
                if (rbExportToCSV.Checked)
                {
                    ExportToCsv();
                }
                else if (rbExportToXLS.Checked)
                {
                    ExportToXls(strExcelHeader);
                }
                else if (rbExportToXML.Checked)
                {
                    ExportToXml();
                }
                recordsFound = true;
            }
        }

        // Reached without a download only when no rows were found, because every export path ends
        // the response before this point.
        if (!recordsFound)
        {
            string strAlert = "alert('" + rm.GetString("Alert_NoProcessrecordfoundforthisduration", ci) + "')";
            Page.ClientScript.RegisterStartupScript(base.GetType(), "Alert", strAlert, true);
        }
    }

    /// <summary>
    /// Loads the formats and field configuration for the option and data type, converts date and
    /// time values, then renames payroll columns. A column is renamed only when its user-defined
    /// name is non-empty; for example, pay_month configured as Month becomes the header Month.
    /// Conversion runs first because ConvertFieldValues looks columns up by their original
    /// FieldName.
    /// </summary>
    private void ApplyCustomSettings(string strOption)
    {
        int companyId = (int)Convert.ToInt16(ddlCompany.SelectedValue);
        dsCustomFormat = objExportData.GetCustomFormatsForExportData(strOption, rblMonthDateWise.SelectedValue, companyId);
        dsCustomFields = objExportData.GetCustomFieldNamesForExportData(strOption, rblMonthDateWise.SelectedValue, companyId);
        ChangeDateTimeFormats();

        if (dsCustomFields.Tables.Count > 0 && dsCustomFields.Tables[0].Rows.Count > 0)
        {
            Hashtable htFieldNames = new Hashtable();
            foreach (DataRow row in dsCustomFields.Tables[0].Rows)
            {
                // Hashtable.Add throws if the configuration holds the same FieldName twice.
                htFieldNames.Add(row["FieldName"], row["UserDefinedFieldName"]);
            }
            foreach (DataColumn column in dsPayrollProcess.Tables[0].Columns)
            {
                if (htFieldNames.Contains(column.ColumnName))
                {
                    if (htFieldNames[column.ColumnName].ToString() != string.Empty)
                    {
                        column.ColumnName = htFieldNames[column.ColumnName].ToString();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds the name from the company's display text with spaces turned into underscores. For
    /// example, a company shown as North Unit with month March gives North_Unit_Payroll_March_
    /// followed by the year and the extension.
    /// </summary>
    private string GetFileName(string strExtension)
    {
        return Convert.ToString(ddlCompany.SelectedItem.Text).Replace(' ', '_').ToString() + "_Payroll_" + strMonthName + "_" + intYear.ToString() + strExtension;
    }

    /// <summary>
    /// Sends the rows as an HTML table with an Excel content type, writing header cells into the
    /// open row. After each data row it writes "&lt;/tr&gt;&lt;tr&gt;", so the output ends with one
    /// empty row before the closing tags. Values are written without HTML encoding, and
    /// Response.End stops any further page processing.
    /// </summary>
    private void ExportToXls(string strExcelHeader)
    {
        dsPayrollProcess.Tables[0].TableName = "Sheet 1";
        DataTable dtExport = dsPayrollProcess.Tables[0];
        dtExport.TableName = "Sheet 1";
        string strAttachment = "attachment; filename=" + GetFileName(".xls");
        Response.ClearContent();
        Response.AddHeader("content-disposition", strAttachment);
        Response.ContentType = "application/vnd.ms-excel";
        Response.Write(strExcelHeader);
        foreach (DataColumn column in dtExport.Columns)
        {
            Response.Write("<td>" + column.ColumnName + "</td>");
        }
        Response.Write("</tr><tr>");
        foreach (DataRow row in dtExport.Rows)
        {
            for (int i = 0; i < dtExport.Columns.Count; i++)
            {
                Response.Write("<td>" + row[i].ToString() + "</td>");
            }
            Response.Write("</tr><tr>");
        }
        Response.Write("</tr></BODY></HTML>");
        Response.End();
    }

    /// <summary>
    /// Encoding.UTF8.GetBytes writes no byte-order mark, so the bytes are exactly the CSV text
    /// produced by Export.
    /// </summary>
    private void ExportToCsv()
    {
        StringBuilder sbCsv = Export(dsPayrollProcess);
        byte[] csvBytes = Encoding.UTF8.GetBytes(sbCsv.ToString());
        string strAttachment = "attachment; filename=" + GetFileName(".csv");
        Response.Clear();
        Response.AddHeader("Content-Type", "application/Excel");
        Response.AddHeader("Content-Disposition", strAttachment);
        Response.BinaryWrite(csvBytes);
        Response.End();
    }

    private void ExportToXml()
    {
        // A non-empty root tag or first-child tag from the format row renames the DataSet or
        // table, and WriteXml uses those names as element names.
        if (dsCustomFormat.Tables.Count > 0 && dsCustomFormat.Tables[0].Rows.Count > 0)
        {
            if (dsCustomFormat.Tables[0].Rows[0]["XML_RootTag"].ToString() != string.Empty)
            {
                dsPayrollProcess.DataSetName = dsCustomFormat.Tables[0].Rows[0]["XML_RootTag"].ToString();
            }
            if (dsCustomFormat.Tables[0].Rows[0]["XML_FirstChildTag"].ToString() != string.Empty)
            {
                dsPayrollProcess.Tables[0].TableName = dsCustomFormat.Tables[0].Rows[0]["XML_FirstChildTag"].ToString();
            }
        }
        // The download folder is emptied before the new file is written, so only the latest export
        // stays on disk; the file is then streamed back as an attachment.
        DeleteExistingFiles(Server.MapPath("~\\System Settings\\Download"));
        dsPayrollProcess.WriteXml(Server.MapPath("~/System Settings/Download/" + GetFileName(".xml")));
        Response.ContentType = "text/xml";
        string strFilePath = Server.MapPath("~/System Settings/Download/" + GetFileName(".xml"));
        Response.AddHeader("content-disposition", "attachment; filename=" + GetFileName(".xml"));
        Response.WriteFile(strFilePath);
        Response.Flush();
        Response.End();
    }

    protected void rbOption_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Stores the new option and rebinds both lists, which enables or locks field selection for
        // that option.
        hdnSelectedOption.Value = rbOption.SelectedValue;
        BindFields();
    }

    protected void rblMonthDateWise_SelectedIndexChanged(object sender, EventArgs e)
    {
        hdnSelectedDataType.Value = rblMonthDateWise.SelectedValue;
        // Chosen fields are cleared because the available fields are fetched separately for each
        // data type.
        hdn_SelectedFieldNames.Value = string.Empty;
    }

    protected void ddlCompany_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Chosen fields are cleared because each company has its own field configuration.
        hdn_SelectedFieldNames.Value = string.Empty;
        if (ddlCompany.SelectedValue != "-Select-")
        {
            int companyId = Convert.ToInt32(ddlCompany.SelectedValue);
            filldurationDetails(companyId);
        }
        else
        {
            // Binding an empty source leaves no items; the placeholder is added back and both
            // field lists are emptied, so nothing from the previous company remains.
            ddlDuration.DataSource = "";
            ddlDuration.DataBind();
            ddlDuration.Items.Insert(0, "-Select-");
            lst_PayrollFieldList.Items.Clear();
            lst_PayrollSelectedFieldList.Items.Clear();
        }
    }
}
