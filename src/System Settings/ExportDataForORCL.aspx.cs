/*
 * Exports one company's closed-period payroll, overtime, attendance or leave data as an HTML table
 * readable by spreadsheets, as CSV, or as XML. The file goes either straight to the browser or,
 * after being written to the Download folder, to the FTP server named in the stored configuration.
 * Page_Load localizes captions, checks the add privilege, and, once a company is chosen, rebuilds
 * the available and selected field lists on every request through FillFieldListBox and BindFields.
 * btn_Export_Click reads the chosen duration's month and year, fetches the rows for the selected
 * option, and reformats date and time cells with ChangeDateTimeFormats. It then renames columns to
 * their user-defined names and writes the chosen format. dsPayrollProcess, dsCustomFormat and
 * dsCustomFields are shared fields that must be loaded before ChangeDateTimeFormats runs.
 */
using System;
using System.Data;
using System.Collections;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Net;
using System.Threading;
using BusinessAccessLayer;
using Cryptographys;
using System.Resources;
using System.Reflection;
using System.Text;

public partial class System_Settings_ExportDataForORCL : Base.BasePage
{
    /// <summary>
    /// Holds the month-closure data helper. It supplies the duration list, the closure row and the
    /// payroll, overtime, attendance and leave fetches.
    /// </summary>
    MonthClosureEventData objMonthClosureEventData = new MonthClosureEventData();

    /// <summary>
    /// objExportData supplies the custom field names, custom formats and FTP configuration used by
    /// the export.
    /// </summary>
    ExportData objExportData = new ExportData();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    /// <summary>
    /// strMonthName and strMonthValue, together with intYear, are filled from the month-closure row
    /// in btn_Export_Click. They feed both the data queries and every output file name.
    /// </summary>
    string strMonthName = string.Empty;
    string strMonthValue = string.Empty;

    /// <summary>
    /// These are per-request working sets. dsCustomFormat holds the date, time, date-time and XML
    /// tag settings. dsPayrollProcess holds the rows being exported. dsCustomFields maps each
    /// FieldName to its FieldType and UserDefinedFieldName.
    /// </summary>
    DataSet dsCustomFormat = new DataSet();
    DataSet dsPayrollProcess = new DataSet();
    DataSet dsCustomFields = new DataSet();

    /// <summary>
    /// rm and ci are set at the start of Page_Load and read by LoadStrings and the export messages.
    /// intYear stays 0 unless the closure row has a year.
    /// </summary>
    private ResourceManager rm;
    private int intYear;
    private CultureInfo ci;

    /// <summary>
    /// Runs on every request. It sets up localization and the client alert texts, enforces the add
    /// privilege, binds the companies on the first request only, and then rebuilds the field lists
    /// whenever a company is chosen.
    /// </summary>
    protected override void Page_Load(object sender, System.EventArgs e)
    {
        base.Page_Load(sender, e);


        String LanguageName = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session language string is the base name of a resource set inside
        // App_GlobalResources.
        rm = new ResourceManager(LanguageName, Assembly.Load("App_GlobalResources"));

        ci = Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);

        String StrBuilder = "";
        StrBuilder = StrBuilder + "<script language='javascript'>";
        // Passes four localized texts to the client function SetAlertMessages in this order: the
        // move-option message, the company message, the duration message and the export
        // confirmation.
        StrBuilder = StrBuilder + "SetAlertMessages('" + rm.GetString("Alert_SelectanyoneOptiontomove") + "','" + rm.GetString("Alert_Select_Company") + "','" + rm.GetString("Alert_SelectDuration") + "','" + rm.GetString("Alert_SureToExportData") + "');";
        StrBuilder = StrBuilder + "</script>";
        Page.RegisterStartupScript("SetAlertMessages", StrBuilder);

        // Runs before anything is bound, so a user without the add privilege is redirected before
        // any company or field data is loaded.
        UserRights();
        if (!(IsPostBack))
        {
            // Companies are bound only on the first request. Later requests keep the list and its
            // selection through view state.
            CompanyBinding();
            ddlCompany.Focus();

        }
        // LoadStrings replaces only the text of the placeholder item, so its value is still
        // "-Select-" and this test compares against the value. With a real company chosen, both
        // field lists are rebuilt on every request, including the postback that fires a change or
        // export event.
        if (ddlCompany.SelectedValue != "-Select-")
        {
            FillFieldListBox();
            BindFields();

        }
        // Copies the current option and data type into hidden fields on every request, so client
        // script sees the selections the server used.
        hdnSelectedOption.Value = rbOption.SelectedValue;
        hdnSelectedDataType.Value = rblMonthDateWise.SelectedValue;

        // The available-field tooltips are added again just before rendering, because ListItem
        // attributes are not kept in view state.
        lst_PayrollFieldList.PreRender += new EventHandler(LB_PreRender);
    }

    /// <summary>
    /// Binds the companies the user's group may see, using CompanyName as text and CompanyId as
    /// value. The item tooltips are set only when the lookup returns a DataSet.
    /// </summary>
    private void CompanyBinding()
    {
        ShiftEvenData objShiftEvenData = new ShiftEvenData();
        string strAdministrator = string.Empty;
        DataSet ds = new DataSet();

        strAdministrator = Convert.ToString(Session["UserGroupName"]);

        // Passes the group name, the session's level rights and a trailing 0 to SelectCompany.
        // Session["LevelRights"] must exist, or ToString throws.
        ds = objShiftEvenData.SelectCompany(strAdministrator, Session["LevelRights"].ToString(), 0);
        if (ds != null)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddlCompany.DataSource = ds;
                ddlCompany.DataTextField = "CompanyName";
                ddlCompany.DataValueField = "CompanyId";
                ddlCompany.DataBind();
            }
            foreach (ListItem li in ddlCompany.Items)
            {
                li.Attributes.Add("title", li.Text);
            }
        }
    }

    /// <summary>
    /// Loads the payroll durations for a company, with MonthClosure_Id as the value and Duration as
    /// the text. It then puts "-Select-" first, with "-Select-" as both its text and its value.
    /// </summary>
    private void filldurationDetails(int companyId)
    {
        DataSet dtsDurtaion = new DataSet();
        dtsDurtaion = objMonthClosureEventData.SelectPayrollDurtaion(companyId);
        ddlDuration.DataSource = dtsDurtaion;
        ddlDuration.DataValueField = "MonthClosure_Id";
        ddlDuration.DataTextField = "Duration";
        ddlDuration.DataBind();
        ddlDuration.Items.Insert(0, "-Select-");

        foreach (ListItem li in ddlDuration.Items)
        {
            li.Attributes.Add("title", li.Text);
        }
    }
    /// <summary>
    /// Uploads a local file to an FTP path with the given user name and password. It streams the
    /// file in fixed-size chunks and lets any failure propagate to the caller.
    /// </summary>
    public void UploadFile(string _FileName, string _UploadPath, string _FTPUser, string _FTPPass)
    {
        FileInfo _FileInfo = new FileInfo(_FileName);


        string _NewFileName = _FileName.Substring(Convert.ToInt16(_FileName.LastIndexOf("\\")) + 1, _FileName.Length - _FileName.LastIndexOf("\\") - 1);
        // The remote URI is the configured address, then "/", then the local file's name. An
        // address that already ends in "/" therefore produces a double slash.
        FtpWebRequest _FtpWebRequest = (FtpWebRequest)System.Net.WebRequest.Create(new Uri(_UploadPath + "/" + System.IO.Path.GetFileName(_FileName)));
        _FtpWebRequest.Credentials = new NetworkCredential(_FTPUser, _FTPPass);
        // KeepAlive false closes the control connection once the upload finishes. Timeout is 20000
        // milliseconds.
        _FtpWebRequest.KeepAlive = false;
        _FtpWebRequest.Timeout = 20000;
        _FtpWebRequest.Method = WebRequestMethods.Ftp.UploadFile;
        // UseBinary false sends the file in ASCII mode, in which line endings may be translated.
        // ContentLength is set to the local file's size.
        _FtpWebRequest.UseBinary = false;
        _FtpWebRequest.ContentLength = _FileInfo.Length;
        int _BufferLength = 2048;
        byte[] _FileContent = new byte[_BufferLength];
        FileStream _FileStream = null;
        Stream _FTPStream = null;
        try
        {
            _FileStream = _FileInfo.OpenRead();
            _FTPStream = _FtpWebRequest.GetRequestStream();
            // Copies 2048 bytes at a time until Read returns 0. For example, a 5000-byte file goes
            // out as 2048, 2048 and 904 bytes.
            int _FileLength = _FileStream.Read(_FileContent, 0, _BufferLength);
            while (_FileLength != 0)
            {
                _FTPStream.Write(_FileContent, 0, _FileLength);
                _FileLength = _FileStream.Read(_FileContent, 0, _BufferLength);

            }
            _FTPStream.Close();
            _FTPStream.Dispose();
            _FileStream.Close();
            _FileStream.Dispose();

        }
        catch (Exception ex)
        {
            // Every upload failure is thrown back to btn_Export_Click, whose catch shows
            // ex.Message in an alert.
            throw ex;
        }
        finally
        {
            _FileStream.Close();
            _FileStream.Dispose();
        }
    }
    /// <summary>
    /// Deletes every file directly inside the folder, leaves subfolders alone, and does nothing if
    /// the folder is missing. The export paths call it just before writing, so the Download folder
    /// then holds only the file being produced.
    /// </summary>
    protected void DeleteExistingFiles(string strFilePath)
    {
        if (Directory.Exists(strFilePath))
        {
            string[] deleteAllPhoto = Directory.GetFiles(strFilePath);
            foreach (string PhotoX in deleteAllPhoto)
            {
                File.Delete(PhotoX);
            }
        }
    }
    /// <summary>
    /// Builds CSV text from the first table. The header line has each column name padded with a
    /// space on both sides and separated by commas, followed by one line per row.
    /// </summary>
    public StringBuilder Export(DataSet ds)
    {
        StringBuilder sb = new StringBuilder();
        StringBuilder sb1 = new StringBuilder();
        StringBuilder sb2 = new StringBuilder();

        int columnscount = ds.Tables[0].Columns.Count;
        int j = 0;

        foreach (DataColumn dr in ds.Tables[0].Columns)
        {
            j = j + 1;
            sb.Append(" ");
            sb.Append(dr.ColumnName);
            sb.Append(" ");
            // The comma is skipped only after the last column. For example, columns Id and Name
            // give the header " Id , Name ".
            if (j != columnscount)//If next column index is not last then add,
            {
                sb.Append(",");
            }
        }
        //rows

        foreach (DataRow dr1 in ds.Tables[0].Rows)
        {
            object[] objarr = dr1.ItemArray;

            for (int i = 0; i <= objarr.Length - 1; i++)
            {
                //add separator
                if (objarr[i].ToString().IndexOf(",") >= 0)
                {
                    // A value containing a comma is wrapped in double quotes, with any quotes
                    // inside it doubled. For example, a value Lee, "A" is written as "Lee, ""A""".
                    // Values without a comma are written unchanged.
                    sb2.Append("\"");
                    sb2.Append(objarr[i].ToString().Replace("\"", "\"\""));
                    sb2.Append("\"");
                    sb2.Append(",");
                }
                else
                {
                    sb2.Append(objarr[i].ToString());
                    sb2.Append(",");
                }

            }

            //append new line
            sb1.Append(sb2.ToString().Substring(0, (sb2.Length - 1)) + Environment.NewLine);
            // Each row is built in sb2, its trailing comma is cut by Substring, the row is
            // appended to sb1 with a newline, and sb2 is emptied for the next row.
            sb2.Remove(0, sb2.Length);



        }
        // The result is the header, a newline and then the rows. With no rows, only the header and
        // a newline are returned.
        sb.Append(Environment.NewLine);
        return sb.Append(sb1.ToString());

    }


    /// <summary>
    /// Rewrites date, time and date-time cells of dsPayrollProcess in place, in three passes, using
    /// the formats in dsCustomFormat. Each pass looks up columns by the FieldName values in
    /// dsCustomFields, so the two sets must be loaded first. The result is "Success", or "Date",
    /// "Time" or "DateTime" for the pass that first failed.
    /// </summary>
    private string ChangeDateTimeFormats()
    {


        string strstatus = "Success";

        // RowFilter narrows DefaultView to the Date fields. ToTable below copies only the matching
        // rows, so the loops visit only those field names.
        dsCustomFields.Tables[0].DefaultView.RowFilter = "FieldType='Date'";

        if (dsCustomFields.Tables[0].DefaultView.Table.Rows.Count > 0)
        {
            if (dsCustomFormat.Tables.Count > 0)
            {
                if (dsCustomFormat.Tables[0].Rows.Count > 0)
                {
                    if (dsCustomFormat.Tables[0].Rows[0]["DateFormat"].ToString() != string.Empty || dsCustomFormat.Tables[0].Rows[0]["DateFormat"] != null)
                    {
                        string strDateFormat = dsCustomFormat.Tables[0].Rows[0]["DateFormat"].ToString();
                        // For every Date field and every exported row, a non-empty cell is parsed
                        // with DateTime.Parse in the current culture and replaced by its text in
                        // the stored DateFormat. Empty cells are left as they are.
                        foreach (DataRow CFRow in dsCustomFields.Tables[0].DefaultView.ToTable().Rows)
                        {
                            foreach (DataRow dr in dsPayrollProcess.Tables[0].Rows)
                            {
                                try
                                {
                                    string strProcessColumnName = CFRow["FieldName"].ToString();

                                    string strColumnValue = dr[strProcessColumnName].ToString();

                                    if (strColumnValue != string.Empty)
                                    {
                                        string strDateTimeFromat = DateTime.Parse(strColumnValue).ToString(strDateFormat);
                                        dr[strProcessColumnName] = strDateTimeFromat;
                                    }

                                }
                                catch (Exception exdate)
                                {
                                    // The first unparsable cell, or a FieldName that is not a
                                    // column of the export (ArgumentException), ends the whole
                                    // method with "Date". Cells converted before the failure stay
                                    // converted, and the Time and Date&Time passes do not run.
                                    strstatus = "Date";
                                    return strstatus;
                                }
                            }

                        }

                    }

                }

            }
        }
        // Replacing the filter switches the view to Time fields only. The same loop then applies
        // TimeFormat.
        dsCustomFields.Tables[0].DefaultView.RowFilter = "FieldType='Time'";

        if (dsCustomFields.Tables[0].DefaultView.Table.Rows.Count > 0)
        {
            if (dsCustomFormat.Tables.Count > 0)
            {
                if (dsCustomFormat.Tables[0].Rows.Count > 0)
                {
                    if (dsCustomFormat.Tables[0].Rows[0]["TimeFormat"].ToString() != string.Empty || dsCustomFormat.Tables[0].Rows[0]["TimeFormat"] != null)
                    {
                        string strTimeFormat = dsCustomFormat.Tables[0].Rows[0]["TimeFormat"].ToString();
                        foreach (DataRow CFRow in dsCustomFields.Tables[0].DefaultView.ToTable().Rows)
                        {
                            foreach (DataRow dr in dsPayrollProcess.Tables[0].Rows)
                            {
                                try
                                {
                                    string strProcessColumnName = CFRow["FieldName"].ToString();

                                    string strColumnValue = dr[strProcessColumnName].ToString();

                                    if (strColumnValue != string.Empty)
                                    {
                                        // For example, a cell "02:30 PM" with a TimeFormat of
                                        // "HH:mm" becomes "14:30". The cell now holds text in the
                                        // new pattern instead of the original value.
                                        string strDateTimeFromat = DateTime.Parse(strColumnValue).ToString(strTimeFormat);
                                        dr[strProcessColumnName] = strDateTimeFromat;
                                    }

                                }
                                catch (Exception extime)
                                {
                                    // A Time failure returns "Time". The Date pass has already
                                    // changed its cells by this point.
                                    strstatus = "Time";
                                    return strstatus;
                                }
                            }

                        }

                    }

                }

            }
        }

        // Date+Time
        dsCustomFields.Tables[0].DefaultView.RowFilter = "FieldType='Date&Time'";
        // The third pass applies DateTimeFormat to Date&Time fields. A failure here returns
        // "DateTime".
        if (dsCustomFields.Tables[0].DefaultView.Table.Rows.Count > 0)
        {
            if (dsCustomFormat.Tables.Count > 0)
            {
                if (dsCustomFormat.Tables[0].Rows.Count > 0)
                {
                    if (dsCustomFormat.Tables[0].Rows[0]["DateTimeFormat"].ToString() != string.Empty || dsCustomFormat.Tables[0].Rows[0]["DateTimeFormat"] != null)
                    {
                        string strDateTimeFormat = dsCustomFormat.Tables[0].Rows[0]["DateTimeFormat"].ToString();
                        foreach (DataRow CFRow in dsCustomFields.Tables[0].DefaultView.ToTable().Rows)
                        {
                            foreach (DataRow dr in dsPayrollProcess.Tables[0].Rows)
                            {
                                try
                                {
                                    string strProcessColumnName = CFRow["FieldName"].ToString();

                                    string strColumnValue = dr[strProcessColumnName].ToString();

                                    if (strColumnValue != string.Empty)
                                    {
                                        string strDateTimeFromat = DateTime.Parse(strColumnValue).ToString(strDateTimeFormat);
                                        dr[strProcessColumnName] = strDateTimeFromat;
                                    }

                                }
                                catch (Exception exdatetime)
                                {
                                    strstatus = "DateTime";
                                    return strstatus;
                                }
                            }

                        }

                    }

                }

            }
        }
        // Returns "Success" only when none of the three passes hit an exception.
        return strstatus;

    }

    /// <summary>
    /// Fills the available-field list for the chosen company and data type. Custom "All" fields
    /// come first; when none exist, it falls back to the payroll field names.
    /// </summary>
    private void FillFieldListBox()
    {
        DataSet dsPayrollFields = new DataSet();
        // Convert.ToInt16 limits company ids to 32767. A larger id throws OverflowException here,
        // on every request that has a company selected.
        dsPayrollFields = objExportData.GetCustomFieldNamesForExportData("All", rblMonthDateWise.SelectedValue, Convert.ToInt16(ddlCompany.SelectedValue));

        if (dsPayrollFields != null)
        {
            if (dsPayrollFields.Tables[0].Rows.Count == 0)
            {
                // With no custom fields, the payroll field names are used for both text and value.
                // If this lookup is also empty, the list keeps whatever it held.
                dsPayrollFields = objMonthClosureEventData.GetPayrollFieldNames(rblMonthDateWise.SelectedValue, Convert.ToInt16(ddlCompany.SelectedValue));



                if (dsPayrollFields.Tables[0].Rows.Count > 0)
                {
                    lst_PayrollFieldList.DataSource = dsPayrollFields;
                    lst_PayrollFieldList.DataTextField = "FieldName";
                    lst_PayrollFieldList.DataValueField = "FieldName";
                    lst_PayrollFieldList.DataBind();



                }
            }
            else
            {
                // With custom fields, column_name is shown and FieldName is the value, so the
                // underlying names are what the client sends back.
                lst_PayrollFieldList.DataSource = dsPayrollFields;
                lst_PayrollFieldList.DataTextField = "column_name";
                lst_PayrollFieldList.DataValueField = "FieldName";
                lst_PayrollFieldList.DataBind();
            }
            foreach (ListItem li in lst_PayrollFieldList.Items)
            {
                li.Attributes.Add("title", li.Text);
            }
        }
    }


    /// <summary>
    /// Builds comma-joined text from the first table, with an optional header line. strReason is
    /// added as an extra last field on every row. Values are joined as they are, without quoting,
    /// so a value containing a comma adds an extra field.
    /// </summary>
    public string Export(DataSet ds, bool exportcolumnheadings, string month, int year, string strReason)
    {
        string strDataColumns = "";
        string strData = "";
        string strdata1 = "";

        if (exportcolumnheadings == true)
        {
            foreach (DataColumn dr in ds.Tables[0].Columns)
            {
                strDataColumns = strDataColumns + dr.ColumnName + ",";
            }
            // Removes the trailing comma of the header. A table with no columns would make this
            // Substring throw.
            strDataColumns = strDataColumns.Substring(0, (strDataColumns.Length - 1));
        }

        foreach (DataRow dr1 in ds.Tables[0].Rows)
        {
            object[] objarr = dr1.ItemArray;

            for (int i = 0; i <= objarr.Length - 1; i++)
            {
                //add separator
                if (objarr[i].ToString().IndexOf(",") > 0)
                {
                    strdata1 = strdata1 + objarr[i].ToString() + ",";
                }
                else
                {
                    strdata1 = strdata1 + objarr[i].ToString() + ",";
                }

            }
            // The reason is added before the trailing comma is cut. For example, a row with values
            // A and B and reason R gives A,B,R.
            strdata1 = strdata1 + strReason + ",";//add new delete comment fild 
            strData = strData + strdata1.Substring(0, (strdata1.Length - 1)) + Environment.NewLine;
            strdata1 = "";
        }



        // With headings, the header line and a newline come before the data. Otherwise only the
        // data lines are returned.
        if (exportcolumnheadings == true)
        {
            return strDataColumns + Environment.NewLine + strData;
        }
        else
        {
            return strData;
        }



    }
    /// <summary>
    /// Replaces the text of fixed item positions: rbOption items 0 to 2, both rblMonthDateWise
    /// items, and the first item of the company and duration lists. Those items must exist in the
    /// markup, or ArgumentOutOfRangeException stops the page.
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
        rbOption.Items[1].Text = rm.GetString("ExportData_OTData", ci);
        rbOption.Items[2].Text = rm.GetString("Dashboard_AttData", ci);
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
    /// Sets the field lists, the data-type choices and the move buttons from the selected rbOption.
    /// Option 0 lets the user pick fields. Options 1 to 3 fill the selected list with a fixed set,
    /// either the company's custom fields or built-in default columns.
    /// </summary>
    protected void BindFields()
    {
        // Besides the Page_Load check, this path registers a "Select Company" alert and returns
        // before either list is touched.
        if (ddlCompany.SelectedValue == "-Select-")
        {
            string strScript = "<script language='javascript'>";
            strScript = strScript + "alert('Select Company');";
            strScript = strScript + " </script>";
            Page.RegisterStartupScript("Select Company", strScript);
            return;

        }
        // The selected list is emptied on every call. For option 0 it stays empty, and the user's
        // picks travel in hdn_SelectedFieldNames, which btn_Export_Click reads.
        lst_PayrollSelectedFieldList.Items.Clear();

        // Option 0 (All) allows the daily data type, fills the available list the same way
        // FillFieldListBox does, and enables the four move buttons.
        if (rbOption.SelectedIndex == 0)
        {

            rblMonthDateWise.Items[1].Enabled = true;

            DataSet dsPayrollFields = new DataSet();






            dsPayrollFields = objExportData.GetCustomFieldNamesForExportData("All", rblMonthDateWise.SelectedValue, Convert.ToInt16(ddlCompany.SelectedValue));

            if (dsPayrollFields != null)
            {
                if (dsPayrollFields.Tables[0].Rows.Count == 0)
                {
                    dsPayrollFields = objMonthClosureEventData.GetPayrollFieldNames(rblMonthDateWise.SelectedValue, Convert.ToInt16(ddlCompany.SelectedValue));

                    if (dsPayrollFields.Tables[0].Rows.Count > 0)
                    {

                        lst_PayrollFieldList.DataSource = dsPayrollFields;
                        lst_PayrollFieldList.DataTextField = "FieldName";
                        lst_PayrollFieldList.DataValueField = "FieldName";
                        lst_PayrollFieldList.DataBind();

                    }
                }
                else
                {
                    lst_PayrollFieldList.DataSource = dsPayrollFields;
                    lst_PayrollFieldList.DataTextField = "column_name";
                    lst_PayrollFieldList.DataValueField = "FieldName";
                    lst_PayrollFieldList.DataBind();
                }

                foreach (ListItem li in lst_PayrollFieldList.Items)
                {
                    li.Attributes.Add("title", li.Text);
                }
            }



            btn_Add.Enabled = true;
            btn_AddAll.Enabled = true;
            btn_Remove.Enabled = true;
            btn_RemoveAll.Enabled = true;

        }

        else if (rbOption.SelectedIndex == 1)
        {
            // Option 1 uses a fixed field set. It clears the available list, turns off daily data
            // and the move buttons, and fills the selected list from the overtime custom fields.
            lst_PayrollFieldList.Items.Clear();

            rblMonthDateWise.Items[1].Enabled = false;
            // Forcing index 0 before the query means the lookup below always uses the summarized
            // data-type value.
            rblMonthDateWise.SelectedIndex = 0;

            btn_Add.Enabled = false;
            btn_AddAll.Enabled = false;
            btn_Remove.Enabled = false;
            btn_RemoveAll.Enabled = false;

            DataSet dsPayrollFields = new DataSet();
            dsPayrollFields = objExportData.GetCustomFieldNamesForExportData("OT", rblMonthDateWise.SelectedValue, Convert.ToInt16(ddlCompany.SelectedValue));

            if (dsPayrollFields != null)
            {
                if (dsPayrollFields.Tables[0].Rows.Count > 0)
                {
                    lst_PayrollSelectedFieldList.DataSource = dsPayrollFields;
                    lst_PayrollSelectedFieldList.DataTextField = "column_name";
                    lst_PayrollSelectedFieldList.DataValueField = "FieldName";
                    lst_PayrollSelectedFieldList.DataBind();
                }
                else
                {
                    // An empty custom result and a null result both fall back to the same five
                    // default overtime columns.
                    lst_PayrollSelectedFieldList.Items.Clear();
                    lst_PayrollSelectedFieldList.Items.Add("employee_code");
                    lst_PayrollSelectedFieldList.Items.Add("pay_month");
                    lst_PayrollSelectedFieldList.Items.Add("pay_year");
                    lst_PayrollSelectedFieldList.Items.Add("ot_type");
                    lst_PayrollSelectedFieldList.Items.Add("ot_hours");
                }
            }
            else
            {
                lst_PayrollSelectedFieldList.Items.Clear();
                lst_PayrollSelectedFieldList.Items.Add("employee_code");
                lst_PayrollSelectedFieldList.Items.Add("pay_month");
                lst_PayrollSelectedFieldList.Items.Add("pay_year");
                lst_PayrollSelectedFieldList.Items.Add("ot_type");
                lst_PayrollSelectedFieldList.Items.Add("ot_hours");
            }

            // Tooltips are added to whichever set filled the selected list.
            foreach (ListItem li in lst_PayrollSelectedFieldList.Items)
            {
                li.Attributes.Add("title", li.Text);
            }
        }

        else if (rbOption.SelectedIndex == 2)
        {
            // Option 2 is handled like option 1, but with attendance custom fields and the default
            // attendance columns attn_code and no_of_days in place of the overtime ones.
            lst_PayrollFieldList.Items.Clear();

            rblMonthDateWise.Items[1].Enabled = false;
            rblMonthDateWise.SelectedIndex = 0;

            btn_Add.Enabled = false;
            btn_AddAll.Enabled = false;
            btn_Remove.Enabled = false;
            btn_RemoveAll.Enabled = false;
            DataSet dsPayrollFields = new DataSet();
            dsPayrollFields = objExportData.GetCustomFieldNamesForExportData("Attendance", rblMonthDateWise.SelectedValue, Convert.ToInt16(ddlCompany.SelectedValue));

            if (dsPayrollFields != null)
            {
                if (dsPayrollFields.Tables[0].Rows.Count > 0)
                {
                    lst_PayrollSelectedFieldList.DataSource = dsPayrollFields;
                    lst_PayrollSelectedFieldList.DataTextField = "column_name";
                    lst_PayrollSelectedFieldList.DataValueField = "FieldName";
                    lst_PayrollSelectedFieldList.DataBind();
                }
                else
                {
                    lst_PayrollSelectedFieldList.Items.Clear();
                    lst_PayrollSelectedFieldList.Items.Add("employee_code");
                    lst_PayrollSelectedFieldList.Items.Add("pay_month");
                    lst_PayrollSelectedFieldList.Items.Add("pay_year");
                    lst_PayrollSelectedFieldList.Items.Add("attn_code");
                    lst_PayrollSelectedFieldList.Items.Add("no_of_days");
                }

            }
            else
            {
                lst_PayrollSelectedFieldList.Items.Clear();
                lst_PayrollSelectedFieldList.Items.Add("employee_code");
                lst_PayrollSelectedFieldList.Items.Add("pay_month");
                lst_PayrollSelectedFieldList.Items.Add("pay_year");
                lst_PayrollSelectedFieldList.Items.Add("attn_code");
                lst_PayrollSelectedFieldList.Items.Add("no_of_days");
            }

            foreach (ListItem li in lst_PayrollSelectedFieldList.Items)
            {
                li.Attributes.Add("title", li.Text);
            }

        }
        else if (rbOption.SelectedIndex == 3)
        {
            // Option 3 (Leave) keeps the daily data type available and does not force a selection.
            // It turns off the move buttons and fills the selected list from the leave custom
            // fields for the current data type.
            lst_PayrollFieldList.Items.Clear();

            rblMonthDateWise.Items[1].Enabled = true;

            btn_Add.Enabled = false;
            btn_AddAll.Enabled = false;
            btn_Remove.Enabled = false;
            btn_RemoveAll.Enabled = false;
            DataSet dsPayrollFields = new DataSet();
            dsPayrollFields = objExportData.GetCustomFieldNamesForExportData("Leave", rblMonthDateWise.SelectedValue, Convert.ToInt16(ddlCompany.SelectedValue));

            if (dsPayrollFields != null)
            {
                if (dsPayrollFields.Tables[0].Rows.Count > 0)
                {
                    lst_PayrollSelectedFieldList.DataSource = dsPayrollFields;
                    lst_PayrollSelectedFieldList.DataTextField = "column_name";
                    lst_PayrollSelectedFieldList.DataValueField = "FieldName";
                    lst_PayrollSelectedFieldList.DataBind();
                }
                else
                {
                    // Without custom leave fields, the defaults depend on the data type.
                    // Summarized (index 0) gives two columns. Daily gives six, adding the leave
                    // dates, the leave type and the transaction type.
                    if (rblMonthDateWise.SelectedIndex == 0)
                    {
                        lst_PayrollSelectedFieldList.Items.Clear();
                        lst_PayrollSelectedFieldList.Items.Add("Employee_Code_Id");
                        lst_PayrollSelectedFieldList.Items.Add("NoOfDays");
                    }
                    else
                    {
                        lst_PayrollSelectedFieldList.Items.Clear();
                        lst_PayrollSelectedFieldList.Items.Add("Employee_Code_Id");
                        lst_PayrollSelectedFieldList.Items.Add("Leave_FromDate");
                        lst_PayrollSelectedFieldList.Items.Add("Leave_Todate");
                        lst_PayrollSelectedFieldList.Items.Add("LeaveType");
                        lst_PayrollSelectedFieldList.Items.Add("NoOfDays");
                        lst_PayrollSelectedFieldList.Items.Add("TransactionType");
                    }
                }

                // Tooltips are added only on this path. The null-result fallback below leaves its
                // items without a title.
                foreach (ListItem li in lst_PayrollSelectedFieldList.Items)
                {
                    li.Attributes.Add("title", li.Text);
                }
            }
            else
            {
                if (rblMonthDateWise.SelectedIndex == 0)
                {
                    lst_PayrollSelectedFieldList.Items.Clear();
                    lst_PayrollSelectedFieldList.Items.Add("Employee_Code_Id");
                    lst_PayrollSelectedFieldList.Items.Add("NoOfDays");
                }
                else
                {
                    lst_PayrollSelectedFieldList.Items.Clear();
                    lst_PayrollSelectedFieldList.Items.Add("Employee_Code_Id");
                    lst_PayrollSelectedFieldList.Items.Add("Leave_FromDate");
                    lst_PayrollSelectedFieldList.Items.Add("Leave_Todate");
                    lst_PayrollSelectedFieldList.Items.Add("LeaveType");
                    lst_PayrollSelectedFieldList.Items.Add("NoOfDays");
                    lst_PayrollSelectedFieldList.Items.Add("TransactionType");
                }
            }
        }
    }
    /// <summary>
    /// Returns a complete spreadsheet-readable HTML document for a table. The worksheet is named
    /// after dt.TableName and protection settings are turned off. The header row holds the column
    /// names, followed by one row per record.
    /// </summary>
    public string DataTable2ExcelString(DataTable dt)
    {
        StringBuilder strHTMLEmail = new StringBuilder();
        strHTMLEmail.Append("<html xmlns:o=\"urn:schemas-microsoft-com:office:office\" xmlns:x=\"urn:schemas-microsoft-com:office:excel\" ");
        strHTMLEmail.Append("xmlns=\"http://www.w3.org/TR/REC-html40\"><head><meta http-equiv=Content-Type content=\"text/html; charset=windows-1252\">");
        strHTMLEmail.Append("<meta name=ProgId content=Excel.Sheet><meta name=Generator content=\"Microsoft Excel 9\"><!--[if gte mso 9]>");
        strHTMLEmail.Append("<xml><x:ExcelWorkbook><x:ExcelWorksheets><x:ExcelWorksheet><x:Name>" + dt.TableName + "</x:Name><x:WorksheetOptions>");
        strHTMLEmail.Append("<x:Selected/><x:ProtectContents>False</x:ProtectContents><x:ProtectObjects>False</x:ProtectObjects>");
        strHTMLEmail.Append("<x:ProtectScenarios>False</x:ProtectScenarios></x:WorksheetOptions></x:ExcelWorksheet></x:ExcelWorksheets>");
        strHTMLEmail.Append("<x:ProtectStructure>False</x:ProtectStructure><x:ProtectWindows>False</x:ProtectWindows></x:ExcelWorkbook></xml>");
        strHTMLEmail.Append("<![endif]--></head><body><table>");
        const string strEND = "</table></body></html>";
        StringBuilder strHeaders = new StringBuilder();
        strHeaders.Append("<tr>");

        for (int i = 0; i < dt.Columns.Count; i++)
        {
            strHeaders.Append("<td>" + dt.Columns[i].ColumnName + "</td>");
        }
        strHeaders.Append("</tr>");

        for (int j = 0; j < dt.Rows.Count; j++)
        {
            strHeaders.Append("<tr>");
            for (int k = 0; k < dt.Columns.Count; k++)
            {
                // Each cell is concatenated in its string form, so a DBNull value becomes an empty
                // cell.
                strHeaders.Append("<td>" + dt.Rows[j][k] + "</td>");
            }
            strHeaders.Append("</tr>");
        }
        string str = strHTMLEmail.ToString() + strHeaders.ToString() + strEND;
        return str;

    }
    /// <summary>
    /// Looks up the add privilege for page 66 and the user's group. Only the presence of a row is
    /// tested: no row redirects to SystemLandingPage.aspx, and any row lets the page continue.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(66, Convert.ToInt32(Session["userGroup_Id"]), "addPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("SystemLandingPage.aspx");
        }
    }

    /// <summary>
    /// Re-adds the tooltip to each available field just before rendering, since item attributes are
    /// lost between requests.
    /// </summary>
    private void LB_PreRender(object sender, EventArgs e)
    {
        foreach (ListItem li in lst_PayrollFieldList.Items)
        {
            li.Attributes.Add("title", li.Text);
        }

    }


    /// <summary>
    /// Changing the company clears the hidden list of chosen fields, because field names are
    /// company-specific. It then reloads the durations for the new company.
    /// </summary>
    protected void ddlCompany_SelectedIndexChanged(object sender, EventArgs e)
    {
        hdn_SelectedFieldNames.Value = string.Empty;
        if (ddlCompany.SelectedValue != "-Select-")
        {
            int companyId = Convert.ToInt32(ddlCompany.SelectedValue);
            filldurationDetails(companyId);
        }
        else
        {
            // Binding an empty string leaves the duration list with no items before "-Select-" is
            // put back. Both field lists are also cleared.
            ddlDuration.DataSource = "";
            ddlDuration.DataBind();
            ddlDuration.Items.Insert(0, "-Select-");

            lst_PayrollFieldList.Items.Clear();
            lst_PayrollSelectedFieldList.Items.Clear();
        }

    }
    /// <summary>
    /// Records the new option and rebuilds the lists for it. Page_Load has already done the same
    /// with the posted selection.
    /// </summary>
    protected void rbOption_SelectedIndexChanged(object sender, EventArgs e)
    {
        hdnSelectedOption.Value = rbOption.SelectedValue;
        BindFields();

        string strScripts = "<script language='javascript'>";
        strScripts = strScripts + "FillHiddenField();";
        strScripts = strScripts + " </script>";
        // Calls the client FillHiddenField after load so that the hidden field is refilled from
        // the lists just rebuilt.
        Page.RegisterStartupScript("FillHiddenField", strScripts);
    }
    /// <summary>
    /// Records the new data type and clears the chosen fields, since summarized and daily exports
    /// offer different columns.
    /// </summary>
    protected void rblMonthDateWise_SelectedIndexChanged(object sender, EventArgs e)
    {
        hdnSelectedDataType.Value = rblMonthDateWise.SelectedValue;

        hdn_SelectedFieldNames.Value = string.Empty;

        // Only leave data switched back to summarized is rebound here. Posted values are loaded
        // before Page_Load, so Page_Load's BindFields has already used the new data type for every
        // other case.
        if (rbOption.SelectedIndex == 3 && rblMonthDateWise.SelectedIndex == 0)
        {
            DataSet dsPayrollFields = new DataSet();
            dsPayrollFields = objExportData.GetCustomFieldNamesForExportData("Leave", rblMonthDateWise.SelectedValue, Convert.ToInt16(ddlCompany.SelectedValue));

            if (dsPayrollFields != null)
            {
                if (dsPayrollFields.Tables[0].Rows.Count > 0)
                {
                    lst_PayrollSelectedFieldList.DataSource = dsPayrollFields;
                    lst_PayrollSelectedFieldList.DataTextField = "column_name";
                    lst_PayrollSelectedFieldList.DataValueField = "FieldName";
                    lst_PayrollSelectedFieldList.DataBind();
                }
                else
                {
                    lst_PayrollSelectedFieldList.Items.Clear();
                    lst_PayrollSelectedFieldList.Items.Add("Employee_Code_Id");
                    lst_PayrollSelectedFieldList.Items.Add("NoOfDays");
                }

            }
            else
            {
                lst_PayrollSelectedFieldList.Items.Clear();
                lst_PayrollSelectedFieldList.Items.Add("Employee_Code_Id");
                lst_PayrollSelectedFieldList.Items.Add("NoOfDays");
            }

            foreach (ListItem li in lst_PayrollSelectedFieldList.Items)
            {
                li.Attributes.Add("title", li.Text);
            }
        }
        string StrBuilder = "<script language='javascript'>";
        StrBuilder = StrBuilder + "FillHiddenField();";
        StrBuilder = StrBuilder + " </script>";
        Page.RegisterStartupScript("FillHiddenField", StrBuilder);
    }



    #region Export
    /// <summary>
    /// Builds and delivers one export. It reads the closure row for the selected duration, fetches
    /// the rows for the selected option, formats and renames the columns, and then writes XLS, CSV
    /// or XML either to the browser or to FTP. Direct downloads end the response, and FTP paths
    /// return with an alert.
    /// </summary>
    protected void btn_Export_Click(object sender, EventArgs e)
    {
        System.Data.DataTable dtMonthClosure = new System.Data.DataTable();

        // The duration value is the MonthClosure_Id. The "-Select-" item would make
        // Convert.ToInt32 throw FormatException.
        int iMonthClosureId = Convert.ToInt32(ddlDuration.SelectedValue);
        DataSet dsMonth = objMonthClosureEventData.SelectMonthCloseDetailsByIDview(iMonthClosureId);
        // The closure query must return at least one table, or indexing Tables[0] throws.
        dtMonthClosure = dsMonth.Tables[0];


        string strDate = string.Empty;
        // The stamp is "_" followed by the day, month abbreviation and year with the dashes
        // removed, then "_" and the 12-hour time. For example, the time part for 2:05 PM becomes
        // "02_05PM". It keeps repeated exports from sharing a name.
        strDate = "_" + DateTime.Now.ToString("dd-MMM-yyyy").Replace("-", "").ToString() + "_" + DateTime.Now.ToString("hh:mm tt").Replace(":", "_").ToString().Replace(" ", "").ToString();




        // Each closure value is taken only when its column is not DBNull. Otherwise strMonthName
        // and strMonthValue stay empty and intYear stays 0.
        if (dtMonthClosure.Rows.Count > 0)
        {

            if (dtMonthClosure.Rows[0]["MonthClosure_Month"] != DBNull.Value)
            {
                strMonthName = dtMonthClosure.Rows[0]["MonthClosure_Month"].ToString();
            }
            if (dtMonthClosure.Rows[0]["MonthClosure_Year"] != DBNull.Value)
            {
                intYear = Convert.ToInt32(dtMonthClosure.Rows[0]["MonthClosure_Year"].ToString());
            }
            if (dtMonthClosure.Rows[0]["MonthClosure_StartDate"] != DBNull.Value)
            {
                // strMonthValue is the month number of the period start date. For example, a start
                // date in March gives "3".
                strMonthValue = Convert.ToDateTime(dtMonthClosure.Rows[0]["MonthClosure_StartDate"].ToString()).Month.ToString();
            }
        }

        bool blstatus = false;
        string styles;
        // This header opens the spreadsheet HTML with a Sheet1 worksheet, landscape printing and
        // line breaks kept inside cells. It ends with an open first row for the column names. All
        // XLS paths reuse it.
        styles = "<HTML xmlns:x='urn:schemas-microsoft-com:office:excel'>";
        styles = styles + "<HEAD><style>  <!--table";
        styles = styles + "  @page {mso-header-data:'&CMultiplication Table\\000ADate\\: &D\\000APage &P';mso-page-orientation:landscape;}";
        styles = styles + "br{mso-data-placement:same-cell;}";
        styles = styles + "--></style>";
        styles = styles + "<!--[if gte mso 9]><xml><x:ExcelWorkbook><x:ExcelWorksheets><x:ExcelWorksheet>";
        styles = styles + "<x:Name>Sheet1</x:Name><x:WorksheetOptions><x:Print><x:ValidPrinterInfo/>";
        styles = styles + "</x:Print></x:WorksheetOptions></x:ExcelWorksheet></x:ExcelWorksheets></x:ExcelWorkbook>";
        styles = styles + "</xml><![endif]--></HEAD><body><table><tr>";
        // The option index selects both the fetch method and the file tag: 0 Payroll, 1 OT, 2
        // Attendance, 3 Leave.
        if (rbOption.SelectedIndex == 0)
        {
            // Option 0 exports only the fields the user picked. An empty hidden list shows the
            // localized alert and stops before any query.
            if (hdn_SelectedFieldNames.Value == "")
            {
                Message(rm.GetString("Alert_SelectFieldsfromthefieldlist", ci));
                return;
            }


            Rpt_Common objcommon = new Rpt_Common();
            string strReportInGroup = "";
            // The level string comes from getNodes with the company id and the session's level
            // rights, and it limits the rows to the permitted levels.
            strReportInGroup = objcommon.getNodes(Convert.ToInt16(ddlCompany.SelectedValue), Convert.ToString(Session["LevelRights"]));
            // Passes the picked field names, the closure month, year and month number, the company
            // id (twice), the level string, the closure id, the user group and the data type.
            dsPayrollProcess = objMonthClosureEventData.Payroll(hdn_SelectedFieldNames.Value, strMonthName, intYear, Convert.ToInt16(ddlCompany.SelectedValue), strReportInGroup, strMonthValue, iMonthClosureId, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(ddlCompany.SelectedValue), rblMonthDateWise.SelectedValue);

            if (dsPayrollProcess.Tables.Count > 0)
            {
                if (dsPayrollProcess.Tables[0].Rows.Count > 0)
                {
                    blstatus = true;


                    // The formats and custom fields are loaded for the same option and data type
                    // as the rows, and they replace whatever the shared fields held before.
                    dsCustomFormat = objExportData.GetCustomFormatsForExportData("All", rblMonthDateWise.SelectedValue, Convert.ToInt16(ddlCompany.SelectedValue));
                    dsCustomFields = objExportData.GetCustomFieldNamesForExportData("All", rblMonthDateWise.SelectedValue, Convert.ToInt16(ddlCompany.SelectedValue));


                    // Runs before the renaming below, because it finds columns by their FieldName.
                    // After renaming, those names would no longer match.
                    ChangeDateTimeFormats();



                    if (dsCustomFields.Tables.Count > 0)
                    {
                        if (dsCustomFields.Tables[0].Rows.Count > 0)
                        {
                            // Maps FieldName to UserDefinedFieldName. A FieldName that appears
                            // twice makes Hashtable.Add throw ArgumentException.
                            Hashtable ht = new Hashtable();

                            foreach (DataRow CFRow in dsCustomFields.Tables[0].Rows)
                            {
                                ht.Add(CFRow["FieldName"], CFRow["UserDefinedFieldName"]);
                            }

                            // Renames only the columns that have a non-empty user-defined name.
                            // Renaming a column to the name of another existing column throws
                            // DuplicateNameException.
                            foreach (DataColumn col in dsPayrollProcess.Tables[0].Columns)
                            {
                                if (ht.Contains(col.ColumnName))
                                {
                                    if (ht[col.ColumnName].ToString() != string.Empty)
                                    {
                                        col.ColumnName = ht[col.ColumnName].ToString();
                                    }
                                }
                            }
                        }
                    }
                    // XLS with FTP set to No streams the table straight to the browser as an
                    // attachment.
                    if (rbExportToXLS.Checked == true)
                    {
                        if (rbFTPNo.Checked == true)
                        {
                            dsPayrollProcess.Tables[0].TableName = "Sheet 1";
                            System.Data.DataTable dtReportDetails = dsPayrollProcess.Tables[0];
                            dtReportDetails.TableName = "Sheet 1";

                            // The file name is built from the company text, "_Payroll_", the month
                            // name, the year and the time stamp. Every path of this option reuses
                            // the same parts.
                            string attachment = "attachment; filename=" + ddlCompany.SelectedItem.Text + "_Payroll_" + strMonthName + "_" + intYear + strDate + ".xls";
                            Response.ClearContent();
                            Response.AddHeader("content-disposition", attachment);
                            Response.ContentType = "application/vnd.ms-excel";
                            string tab1 = "";
                            Response.Write(styles);
                            foreach (DataColumn dc in dtReportDetails.Columns)
                            {
                                Response.Write("<td>" + dc.ColumnName + "</td>");
                            }

                            // Each data row is followed by "</tr><tr>", so the table always ends
                            // with one empty row before the closing tags.
                            Response.Write("</tr><tr>");
                            foreach (DataRow dr1 in dtReportDetails.Rows)
                            {
                                tab1 = "";
                                for (int i = 0; i < dtReportDetails.Columns.Count; i++)
                                {
                                    Response.Write("<td>" + dr1[i].ToString() + "</td>");
                                }


                                Response.Write("</tr><tr>");
                            }
                            Response.Write("</tr></BODY></HTML>");
                            // Response.End sends the output and aborts the rest of the request
                            // with ThreadAbortException. Nothing after this line runs.
                            Response.End();
                        }
                        else
                        {
                            // For the FTP path, the Download folder is emptied and the same HTML
                            // is built in memory and written to a file there.
                            DeleteExistingFiles(Server.MapPath("~\\System Settings\\Download"));

                            // With append set to false, any file of the same name is overwritten.
                            StreamWriter srExcel = new StreamWriter(Server.MapPath("~/System Settings/Download/" + ddlCompany.SelectedItem.Text + "_Payroll_" + strMonthName + "_" + intYear + strDate + ".xls"), false);

                            StringBuilder sbexcel = new StringBuilder();
                            sbexcel.Append(styles);
                            foreach (DataColumn dc in dsPayrollProcess.Tables[0].Columns)
                            {
                                sbexcel.Append("<td>" + dc.ColumnName + "</td>");
                            }

                            sbexcel.Append("</tr><tr>");
                            foreach (DataRow dr1 in dsPayrollProcess.Tables[0].Rows)
                            {
                                for (int i = 0; i < dsPayrollProcess.Tables[0].Columns.Count; i++)
                                {
                                    sbexcel.Append("<td>" + dr1[i].ToString() + "</td>");
                                }

                                sbexcel.Append("</tr><tr>");
                            }
                            sbexcel.Append("</tr></BODY></HTML>");

                            srExcel.Write(sbexcel.ToString());

                            srExcel.Close();

                            DataSet dsFTP = new DataSet();
                            // Only the first configuration row is used, for the address, user name
                            // and stored password.
                            dsFTP = objExportData.SelectFTPConfiguration();

                            if (dsFTP.Tables[0].Rows.Count > 0)
                            {
                                try
                                {
                                    // The stored password is passed through Cryptography.Decrypt
                                    // before it is given to UploadFile as the FTP credential.
                                    UploadFile(Server.MapPath("~/System Settings/Download/" + ddlCompany.SelectedItem.Text + "_Payroll_" + strMonthName + "_" + intYear + strDate + ".xls").ToString(),
                                                dsFTP.Tables[0].Rows[0]["Address"].ToString(),
                                                dsFTP.Tables[0].Rows[0]["UserName"].ToString(),
                                                Cryptography.Decrypt(dsFTP.Tables[0].Rows[0]["Password"].ToString(), "Password"));
                                }
                                catch (Exception ex)
                                {
                                    // Upload failures show ex.Message in an alert and return, so
                                    // the success alert below is not registered.
                                    string StrBuilder1 = "<script language='javascript'>";
                                    StrBuilder1 = StrBuilder1 + "alert(' " + ex.Message.ToString() + "');";
                                    StrBuilder1 = StrBuilder1 + " </script>";
                                    Page.RegisterStartupScript("FTP configuration", StrBuilder1);
                                    return;
                                }

                                // After a successful upload, the page renders normally with an
                                // alert naming the uploaded file. The local copy stays in the
                                // Download folder.
                                string StrBuilder = "<script language='javascript'>";
                                StrBuilder = StrBuilder + "alert('" + ddlCompany.SelectedItem.Text + "_Payroll_" + strMonthName + "_" + intYear + strDate + ".xls : Uploaded sucessfully ');";
                                StrBuilder = StrBuilder + " </script>";
                                Page.RegisterStartupScript("Uploaded sucessfully", StrBuilder);
                                return;
                            }
                            else
                            {
                                // Without an FTP configuration row, the file is still left in the
                                // Download folder and the user is asked to fill in the
                                // configuration.
                                string StrBuilder1 = "<script language='javascript'>";
                                StrBuilder1 = StrBuilder1 + "alert('Please fill the FTP configuration');";
                                StrBuilder1 = StrBuilder1 + " </script>";
                                Page.RegisterStartupScript("FTP configuration", StrBuilder1);
                                return;
                            }
                        }
                    }

                    else if (rbExportToCSV.Checked == true)
                    {
                        // The CSV text is built once by Export and then used for either the direct
                        // download or the FTP file.
                        StringBuilder SBColumns = Export(dsPayrollProcess);
                        if (rbFTPNo.Checked == true)
                        {
                            // UTF8.GetBytes encodes the text without a byte order mark, and the
                            // bytes are sent as they are with BinaryWrite.
                            byte[] toByte = System.Text.Encoding.UTF8.GetBytes(SBColumns.ToString());

                            string attachment = "attachment; filename=" + ddlCompany.SelectedItem.Text + "_Payroll_" + strMonthName + "_" + intYear + strDate + ".csv";
                            Response.Clear();
                            Response.AddHeader("Content-Type", "application/Excel");
                            Response.AddHeader("Content-Disposition", attachment);
                            Response.BinaryWrite(toByte);

                            Response.End();
                        }
                        else
                        {
                            DeleteExistingFiles(Server.MapPath("~\\System Settings\\Download"));
                            StreamWriter srExcel = new StreamWriter(Server.MapPath("~/System Settings/Download/" + ddlCompany.SelectedItem.Text + "_Payroll_" + strMonthName + "_" + intYear + strDate + ".csv"), false);

                            // The FTP copy is written by a StreamWriter to the Download folder,
                            // then uploaded from there.
                            srExcel.Write(SBColumns.ToString());

                            srExcel.Close();

                            DataSet dsFTP = new DataSet();
                            dsFTP = objExportData.SelectFTPConfiguration();

                            if (dsFTP.Tables[0].Rows.Count > 0)
                            {
                                try
                                {
                                    UploadFile(Server.MapPath("~/System Settings/Download/" + ddlCompany.SelectedItem.Text + "_Payroll_" + strMonthName + "_" + intYear + strDate + ".csv").ToString(),
                                                dsFTP.Tables[0].Rows[0]["Address"].ToString(),
                                                dsFTP.Tables[0].Rows[0]["UserName"].ToString(),
                                                Cryptography.Decrypt(dsFTP.Tables[0].Rows[0]["Password"].ToString(), "Password"));
                                }
                                catch (Exception ex)
                                {
                                    string StrBuilder1 = "<script language='javascript'>";
                                    StrBuilder1 = StrBuilder1 + "alert(' " + ex.Message.ToString() + " ');";
                                    StrBuilder1 = StrBuilder1 + " </script>";
                                    Page.RegisterStartupScript("FTP configuration", StrBuilder1);
                                    return;
                                }
                                string StrBuilder = "<script language='javascript'>";
                                StrBuilder = StrBuilder + "alert(' " + ddlCompany.SelectedItem.Text + "_Payroll_" + strMonthName + "_" + intYear + strDate + ".csv : Uploaded sucessfully');";
                                StrBuilder = StrBuilder + " </script>";
                                Page.RegisterStartupScript("Uploaded sucessfully", StrBuilder);
                                return;

                            }
                            else
                            {
                                string StrBuilder1 = "<script language='javascript'>";
                                StrBuilder1 = StrBuilder1 + "alert('Please fill the FTP configuration');";
                                StrBuilder1 = StrBuilder1 + " </script>";
                                Page.RegisterStartupScript("FTP configuration", StrBuilder1);
                                return;
                            }
                        }
                    }

                    else if (rbExportToXML.Checked == true)
                    {
                        if (rbFTPNo.Checked == true)
                        {

                            // The custom XML tags are applied only when the format row gives them.
                            // DataSetName names the document element and TableName names each row
                            // element that WriteXml produces.
                            if (dsCustomFormat.Tables.Count > 0)
                            {
                                if (dsCustomFormat.Tables[0].Rows.Count > 0)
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
                            }

                            DeleteExistingFiles(Server.MapPath("~\\System Settings\\Download"));
                            // The table is written to disk first, and the download then sends that
                            // file with WriteFile.
                            dsPayrollProcess.Tables[0].WriteXml(Server.MapPath("~/System Settings/Download/" + ddlCompany.SelectedItem.Text + "_Payroll_" + strMonthName + "_" + intYear + strDate + ".xml"));

                            Response.ContentType = "text/xml";

                            string XmlFilePath = Server.MapPath("~/System Settings/Download/" + ddlCompany.SelectedItem.Text + "_Payroll_" + strMonthName + "_" + intYear + strDate + ".xml");

                            Response.AddHeader("content-disposition", "attachment; filename=" + ddlCompany.SelectedItem.Text + "_Payroll_" + strMonthName + "_" + intYear + strDate + ".xml");
                            Response.WriteFile(XmlFilePath);
                            Response.Flush();
                            // Flush sends the file and End stops the request, so the page itself
                            // is never rendered.
                            Response.End();
                        }
                        else
                        {
                            // The FTP path applies the same tag settings before writing the file
                            // it uploads.
                            if (dsCustomFormat.Tables.Count > 0)
                            {
                                if (dsCustomFormat.Tables[0].Rows.Count > 0)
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
                            }

                            DeleteExistingFiles(Server.MapPath("~\\System Settings\\Download"));
                            dsPayrollProcess.Tables[0].WriteXml(Server.MapPath("~/System Settings/Download/" + ddlCompany.SelectedItem.Text + "_Payroll_" + strMonthName + "_" + intYear + strDate + ".xml"));

                            DataSet dsFTP = new DataSet();
                            dsFTP = objExportData.SelectFTPConfiguration();

                            if (dsFTP.Tables[0].Rows.Count > 0)
                            {
                                try
                                {
                                    UploadFile(Server.MapPath("~/System Settings/Download/" + ddlCompany.SelectedItem.Text + "_Payroll_" + strMonthName + "_" + intYear + strDate + ".xml").ToString(),
                                               dsFTP.Tables[0].Rows[0]["Address"].ToString(),
                                               dsFTP.Tables[0].Rows[0]["UserName"].ToString(),
                                               Cryptography.Decrypt(dsFTP.Tables[0].Rows[0]["Password"].ToString(), "Password"));
                                }
                                catch (Exception ex)
                                {
                                    string StrBuilder1 = "<script language='javascript'>";
                                    StrBuilder1 = StrBuilder1 + "alert(' " + ex.Message.ToString() + " ');";
                                    StrBuilder1 = StrBuilder1 + " </script>";
                                    Page.RegisterStartupScript("FTP configuration", StrBuilder1);
                                    return;
                                }
                                string StrBuilder = "<script language='javascript'>";
                                StrBuilder = StrBuilder + "alert(' " + ddlCompany.SelectedItem.Text + "_Payroll_" + strMonthName + "_" + intYear + strDate + ".xml  : Uploaded sucessfully');";
                                StrBuilder = StrBuilder + " </script>";
                                Page.RegisterStartupScript("Uploaded sucessfully", StrBuilder);
                                return;
                            }
                            else
                            {
                                string StrBuilder1 = "<script language='javascript'>";
                                StrBuilder1 = StrBuilder1 + "alert('Please fill the FTP configuration');";
                                StrBuilder1 = StrBuilder1 + " </script>";
                                Page.RegisterStartupScript("FTP configuration", StrBuilder1);
                                return;
                            }

                        }
                    }
                }
            }
        }

        else if (rbOption.SelectedIndex == 1)
        {
            // Option 1 works like option 0 but calls PayrollByOverTime. That call takes no
            // data-type argument, and the files are tagged "_OT_".
            Rpt_Common objcommon = new Rpt_Common();
            string strReportInGroup = "";
            strReportInGroup = objcommon.getNodes(Convert.ToInt16(ddlCompany.SelectedValue), Convert.ToString(Session["LevelRights"]));
            // The overtime fetch also receives hdn_SelectedFieldNames, which the client fills from
            // the fixed overtime list built in BindFields.
            dsPayrollProcess = objMonthClosureEventData.PayrollByOverTime(hdn_SelectedFieldNames.Value, strMonthName, intYear, Convert.ToInt16(ddlCompany.SelectedValue), strReportInGroup, strMonthValue, iMonthClosureId, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(ddlCompany.SelectedValue));
            if (dsPayrollProcess.Tables.Count > 0)
            {
                if (dsPayrollProcess.Tables[0].Rows.Count > 0)
                {
                    // blstatus becomes true as soon as rows exist. The no-record alert at the end
                    // then appears only when the fetch returned no table or no rows.
                    blstatus = true;

                    // Formats and custom fields are looked up under "OT" with the current data
                    // type. BindFields has already forced that data type to summarized.
                    dsCustomFormat = objExportData.GetCustomFormatsForExportData("OT", rblMonthDateWise.SelectedValue, Convert.ToInt16(ddlCompany.SelectedValue));
                    dsCustomFields = objExportData.GetCustomFieldNamesForExportData("OT", rblMonthDateWise.SelectedValue, Convert.ToInt16(ddlCompany.SelectedValue));


                    // The overtime cells are reformatted before renaming, for the same
                    // name-matching reason as in option 0.
                    ChangeDateTimeFormats();

                    if (dsCustomFields.Tables.Count > 0)
                    {
                        if (dsCustomFields.Tables[0].Rows.Count > 0)
                        {
                            Hashtable ht = new Hashtable();

                            foreach (DataRow CFRow in dsCustomFields.Tables[0].Rows)
                            {
                                ht.Add(CFRow["FieldName"], CFRow["UserDefinedFieldName"]);
                            }

                            foreach (DataColumn col in dsPayrollProcess.Tables[0].Columns)
                            {
                                if (ht.Contains(col.ColumnName))
                                {
                                    if (ht[col.ColumnName].ToString() != string.Empty)
                                    {
                                        col.ColumnName = ht[col.ColumnName].ToString();
                                    }
                                }
                            }
                        }
                    }
                    if (rbExportToXLS.Checked == true)
                    {
                        if (rbFTPNo.Checked == true)
                        {
                            dsPayrollProcess.Tables[0].TableName = "Sheet 1";
                            System.Data.DataTable dtReportDetails = dsPayrollProcess.Tables[0];
                            dtReportDetails.TableName = "Sheet 1";

                            // The file name uses the "_OT_" tag. The download steps match option 0
                            // exactly.
                            string attachment = "attachment; filename=" + ddlCompany.SelectedItem.Text + "_OT_" + strMonthName + "_" + intYear + strDate + ".xls";
                            Response.ClearContent();
                            Response.AddHeader("content-disposition", attachment);
                            Response.ContentType = "application/vnd.ms-excel";
                            string tab1 = "";
                            Response.Write(styles);
                            foreach (DataColumn dc in dtReportDetails.Columns)
                            {
                                Response.Write("<td>" + dc.ColumnName + "</td>");
                            }

                            Response.Write("</tr><tr>");
                            foreach (DataRow dr1 in dtReportDetails.Rows)
                            {
                                tab1 = "";
                                for (int i = 0; i < dtReportDetails.Columns.Count; i++)
                                {
                                    Response.Write("<td>" + dr1[i].ToString() + "</td>");
                                }


                                Response.Write("</tr><tr>");
                            }
                            Response.Write("</tr></BODY></HTML>");
                            Response.End();
                        }
                        else
                        {
                            DeleteExistingFiles(Server.MapPath("~\\System Settings\\Download"));

                            // The FTP copy is written under the "_OT_" name, and the same name is
                            // used for the upload and the success message.
                            StreamWriter srExcel = new StreamWriter(Server.MapPath("~/System Settings/Download/" + ddlCompany.SelectedItem.Text + "_OT_" + strMonthName + "_" + intYear + strDate + ".xls"), false);

                            StringBuilder sbexcel = new StringBuilder();
                            sbexcel.Append(styles);
                            foreach (DataColumn dc in dsPayrollProcess.Tables[0].Columns)
                            {
                                sbexcel.Append("<td>" + dc.ColumnName + "</td>");
                            }

                            sbexcel.Append("</tr><tr>");
                            foreach (DataRow dr1 in dsPayrollProcess.Tables[0].Rows)
                            {
                                for (int i = 0; i < dsPayrollProcess.Tables[0].Columns.Count; i++)
                                {
                                    sbexcel.Append("<td>" + dr1[i].ToString() + "</td>");
                                }

                                sbexcel.Append("</tr><tr>");
                            }
                            sbexcel.Append("</tr></BODY></HTML>");

                            srExcel.Write(sbexcel.ToString());

                            srExcel.Close();

                            DataSet dsFTP = new DataSet();
                            dsFTP = objExportData.SelectFTPConfiguration();

                            if (dsFTP.Tables[0].Rows.Count > 0)
                            {
                                try
                                {
                                    UploadFile(Server.MapPath("~/System Settings/Download/" + ddlCompany.SelectedItem.Text + "_OT_" + strMonthName + "_" + intYear + strDate + ".xls").ToString(),
                                                dsFTP.Tables[0].Rows[0]["Address"].ToString(),
                                                dsFTP.Tables[0].Rows[0]["UserName"].ToString(),
                                                Cryptography.Decrypt(dsFTP.Tables[0].Rows[0]["Password"].ToString(), "Password"));
                                }
                                catch (Exception ex)
                                {
                                    string StrBuilder1 = "<script language='javascript'>";
                                    StrBuilder1 = StrBuilder1 + "alert(' " + ex.Message.ToString() + " ');";
                                    StrBuilder1 = StrBuilder1 + " </script>";
                                    Page.RegisterStartupScript("FTP configuration", StrBuilder1);
                                    return;
                                }

                                string StrBuilder = "<script language='javascript'>";
                                StrBuilder = StrBuilder + "alert(' " + ddlCompany.SelectedItem.Text + "_OT_" + strMonthName + "_" + intYear + strDate + ".xls  : Uploaded sucessfully');";
                                StrBuilder = StrBuilder + " </script>";
                                Page.RegisterStartupScript("Uploaded sucessfully", StrBuilder);
                                return;
                            }
                            else
                            {
                                string StrBuilder1 = "<script language='javascript'>";
                                StrBuilder1 = StrBuilder1 + "alert('Please fill the FTP configuration');";
                                StrBuilder1 = StrBuilder1 + " </script>";
                                Page.RegisterStartupScript("FTP configuration", StrBuilder1);
                                return;
                            }
                        }
                    }

                    else if (rbExportToCSV.Checked == true)
                    {
                        // The overtime CSV uses the same quoting rules as every other CSV path,
                        // through Export(DataSet).
                        StringBuilder SBColumns = Export(dsPayrollProcess);
                        if (rbFTPNo.Checked == true)
                        {
                            byte[] toByte = System.Text.Encoding.UTF8.GetBytes(SBColumns.ToString());

                            string attachment = "attachment; filename=" + ddlCompany.SelectedItem.Text + "_OT_" + strMonthName + "_" + intYear + strDate + ".csv";
                            Response.Clear();
                            Response.AddHeader("Content-Type", "application/Excel");
                            Response.AddHeader("Content-Disposition", attachment);
                            Response.BinaryWrite(toByte);
                            Response.End();
                        }
                        else
                        {
                            DeleteExistingFiles(Server.MapPath("~\\System Settings\\Download"));
                            StreamWriter srExcel = new StreamWriter(Server.MapPath("~/System Settings/Download/" + ddlCompany.SelectedItem.Text + "_OT_" + strMonthName + "_" + intYear + strDate + ".csv"), false);

                            srExcel.Write(SBColumns.ToString());

                            srExcel.Close();

                            DataSet dsFTP = new DataSet();
                            dsFTP = objExportData.SelectFTPConfiguration();

                            if (dsFTP.Tables[0].Rows.Count > 0)
                            {
                                try
                                {
                                    UploadFile(Server.MapPath("~/System Settings/Download/" + ddlCompany.SelectedItem.Text + "_OT_" + strMonthName + "_" + intYear + strDate + ".csv").ToString(),
                                                dsFTP.Tables[0].Rows[0]["Address"].ToString(),
                                                dsFTP.Tables[0].Rows[0]["UserName"].ToString(),
                                                Cryptography.Decrypt(dsFTP.Tables[0].Rows[0]["Password"].ToString(), "Password"));
                                }
                                catch (Exception ex)
                                {
                                    string StrBuilder1 = "<script language='javascript'>";
                                    StrBuilder1 = StrBuilder1 + "alert(' " + ex.Message.ToString() + " ');";
                                    StrBuilder1 = StrBuilder1 + " </script>";
                                    Page.RegisterStartupScript("FTP configuration", StrBuilder1);
                                    return;
                                }
                                string StrBuilder = "<script language='javascript'>";
                                StrBuilder = StrBuilder + "alert(' " + ddlCompany.SelectedItem.Text + "_OT_" + strMonthName + "_" + intYear + strDate + ".csv  : Uploaded sucessfully');";
                                StrBuilder = StrBuilder + " </script>";
                                Page.RegisterStartupScript("Uploaded sucessfully", StrBuilder);
                                return;

                            }
                            else
                            {
                                string StrBuilder1 = "<script language='javascript'>";
                                StrBuilder1 = StrBuilder1 + "alert('Please fill the FTP configuration');";
                                StrBuilder1 = StrBuilder1 + " </script>";
                                Page.RegisterStartupScript("FTP configuration", StrBuilder1);
                                return;
                            }

                        }
                    }

                    else if (rbExportToXML.Checked == true)
                    {
                        // Here the XML tags are applied before choosing between download and FTP.
                        // Both paths therefore write the same element names.
                        if (dsCustomFormat.Tables.Count > 0)
                        {
                            if (dsCustomFormat.Tables[0].Rows.Count > 0)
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
                        }

                        if (rbFTPNo.Checked == true)
                        {
                            DeleteExistingFiles(Server.MapPath("~\\System Settings\\Download"));
                            // The direct download writes, streams and ends the response, just as
                            // in option 0.
                            dsPayrollProcess.Tables[0].WriteXml(Server.MapPath("~/System Settings/Download/" + ddlCompany.SelectedItem.Text + "_OT_" + strMonthName + "_" + intYear + strDate + ".xml"));
                            Response.ContentType = "text/xml";

                            string XmlFilePath = Server.MapPath("~/System Settings/Download/" + ddlCompany.SelectedItem.Text + "_OT_" + strMonthName + "_" + intYear + strDate + ".xml");

                            Response.AddHeader("content-disposition", "attachment; filename=" + ddlCompany.SelectedItem.Text + "_OT_" + strMonthName + "_" + intYear + strDate + ".xml");
                            Response.WriteFile(XmlFilePath);
                            Response.Flush();
                            Response.End();
                        }
                        else
                        {
                            DeleteExistingFiles(Server.MapPath("~\\System Settings\\Download"));

                            dsPayrollProcess.Tables[0].WriteXml(Server.MapPath("~/System Settings/Download/" + ddlCompany.SelectedItem.Text + "_OT_" + strMonthName + "_" + intYear + strDate + ".xml"));



                            DataSet dsFTP = new DataSet();
                            dsFTP = objExportData.SelectFTPConfiguration();

                            if (dsFTP.Tables[0].Rows.Count > 0)
                            {
                                try
                                {
                                    UploadFile(Server.MapPath("~/System Settings/Download/" + ddlCompany.SelectedItem.Text + "_OT_" + strMonthName + "_" + intYear + strDate + ".xml").ToString(),
                                                dsFTP.Tables[0].Rows[0]["Address"].ToString(),
                                                dsFTP.Tables[0].Rows[0]["UserName"].ToString(),
                                                Cryptography.Decrypt(dsFTP.Tables[0].Rows[0]["Password"].ToString(), "Password"));
                                }
                                catch (Exception ex)
                                {
                                    string StrBuilder1 = "<script language='javascript'>";
                                    StrBuilder1 = StrBuilder1 + "alert('" + ex.Message.ToString() + " ');";
                                    StrBuilder1 = StrBuilder1 + " </script>";
                                    Page.RegisterStartupScript("FTP configuration", StrBuilder1);
                                    return;
                                }

                                string StrBuilder = "<script language='javascript'>";
                                StrBuilder = StrBuilder + "alert('" + ddlCompany.SelectedItem.Text + "_OT_" + strMonthName + "_" + intYear + strDate + ".xml  : Uploaded sucessfully');";
                                StrBuilder = StrBuilder + " </script>";
                                Page.RegisterStartupScript("Uploaded sucessfully", StrBuilder);
                                return;
                            }
                            else
                            {
                                string StrBuilder1 = "<script language='javascript'>";
                                StrBuilder1 = StrBuilder1 + "alert('Please fill the FTP configuration');";
                                StrBuilder1 = StrBuilder1 + " </script>";
                                Page.RegisterStartupScript("FTP configuration", StrBuilder1);
                                return;
                            }

                        }
                    }
                }
            }

        }
        else if (rbOption.SelectedIndex == 2)
        {
            // Option 2 calls PayrollByAttandance with the same arguments as the overtime fetch,
            // and tags its files "_Attendance_".
            Rpt_Common objcommon = new Rpt_Common();
            string strReportInGroup = "";
            strReportInGroup = objcommon.getNodes(Convert.ToInt16(ddlCompany.SelectedValue), Convert.ToString(Session["LevelRights"]));
            dsPayrollProcess = objMonthClosureEventData.PayrollByAttandance(hdn_SelectedFieldNames.Value, strMonthName, intYear,
                                Convert.ToInt16(ddlCompany.SelectedValue), strReportInGroup,
                                strMonthValue, iMonthClosureId, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(ddlCompany.SelectedValue));

            if (dsPayrollProcess.Tables.Count > 0)
            {
                if (dsPayrollProcess.Tables[0].Rows.Count > 0)
                {
                    // The "Attendance" formats and custom fields drive both the date reformatting
                    // and the renaming below.
                    dsCustomFormat = objExportData.GetCustomFormatsForExportData("Attendance", rblMonthDateWise.SelectedValue, Convert.ToInt16(ddlCompany.SelectedValue));
                    dsCustomFields = objExportData.GetCustomFieldNamesForExportData("Attendance", rblMonthDateWise.SelectedValue, Convert.ToInt16(ddlCompany.SelectedValue));


                    ChangeDateTimeFormats();

                    if (dsCustomFields.Tables.Count > 0)
                    {
                        if (dsCustomFields.Tables[0].Rows.Count > 0)
                        {
                            Hashtable ht = new Hashtable();

                            foreach (DataRow CFRow in dsCustomFields.Tables[0].Rows)
                            {
                                ht.Add(CFRow["FieldName"], CFRow["UserDefinedFieldName"]);
                            }

                            foreach (DataColumn col in dsPayrollProcess.Tables[0].Columns)
                            {
                                if (ht.Contains(col.ColumnName))
                                {
                                    if (ht[col.ColumnName].ToString() != string.Empty)
                                    {
                                        col.ColumnName = ht[col.ColumnName].ToString();
                                    }
                                }
                            }
                        }
                    }
                    // This option checks CSV before XLS. If more than one format radio were
                    // checked, CSV would win here, while options 0 and 1 would choose XLS.
                    if (rbExportToCSV.Checked == true)
                    {
                        StringBuilder SBColumns = Export(dsPayrollProcess);
                        if (rbFTPNo.Checked == true)
                        {
                            byte[] toByte = System.Text.Encoding.UTF8.GetBytes(SBColumns.ToString());

                            // The attendance CSV name uses "_Attendance_", and the response is
                            // sent with the application/Excel content type.
                            string attachment = "attachment; filename=" + ddlCompany.SelectedItem.Text + "_Attendance_" + strMonthName + "_" + intYear + strDate + ".csv";
                            Response.Clear();
                            Response.AddHeader("Content-Type", "application/Excel");
                            Response.AddHeader("Content-Disposition", attachment);
                            Response.BinaryWrite(toByte);
                            Response.End();
                        }
                        else
                        {
                            DeleteExistingFiles(Server.MapPath("~\\System Settings\\Download"));
                            StreamWriter srExcel = new StreamWriter(Server.MapPath("~/System Settings/Download/" + ddlCompany.SelectedItem.Text + "_Attendance_" + strMonthName + "_" + intYear + strDate + ".csv"), false);

                            srExcel.Write(SBColumns.ToString());

                            srExcel.Close();

                            DataSet dsFTP = new DataSet();
                            dsFTP = objExportData.SelectFTPConfiguration();

                            if (dsFTP.Tables[0].Rows.Count > 0)
                            {
                                try
                                {
                                    UploadFile(Server.MapPath("~/System Settings/Download/" + ddlCompany.SelectedItem.Text + "_Attendance_" + strMonthName + "_" + intYear + strDate + ".csv").ToString(),
                                                dsFTP.Tables[0].Rows[0]["Address"].ToString(),
                                                dsFTP.Tables[0].Rows[0]["UserName"].ToString(),
                                                Cryptography.Decrypt(dsFTP.Tables[0].Rows[0]["Password"].ToString(), "Password"));
                                }
                                catch (Exception ex)
                                {
                                    string StrBuilder1 = "<script language='javascript'>";
                                    StrBuilder1 = StrBuilder1 + "alert(' " + ex.Message.ToString() + " ');";
                                    StrBuilder1 = StrBuilder1 + " </script>";
                                    Page.RegisterStartupScript("FTP configuration", StrBuilder1);
                                    return;
                                }
                                string StrBuilder = "<script language='javascript'>";
                                StrBuilder = StrBuilder + "alert(' " + ddlCompany.SelectedItem.Text + "_Attendance_" + strMonthName + "_" + intYear + strDate + ".csv : Uploaded sucessfully');";
                                StrBuilder = StrBuilder + " </script>";
                                Page.RegisterStartupScript("Uploaded sucessfully", StrBuilder);
                                return;

                            }
                            else
                            {
                                string StrBuilder1 = "<script language='javascript'>";
                                StrBuilder1 = StrBuilder1 + "alert('Please fill the FTP configuration');";
                                StrBuilder1 = StrBuilder1 + " </script>";
                                Page.RegisterStartupScript("FTP configuration", StrBuilder1);
                                return;
                            }

                        }
                    }
                    else if (rbExportToXLS.Checked == true)
                    {
                        if (rbFTPNo.Checked == true)
                        {
                            dsPayrollProcess.Tables[0].TableName = "Sheet 1";
                            System.Data.DataTable dtReportDetails = dsPayrollProcess.Tables[0];
                            dtReportDetails.TableName = "Sheet 1";

                            // The attendance XLS download uses the shared styles header and ends
                            // the response the same way as the other XLS paths.
                            string attachment = "attachment; filename=" + ddlCompany.SelectedItem.Text + "_Attendance_" + strMonthName + "_" + intYear + strDate + ".xls";
                            Response.ClearContent();
                            Response.AddHeader("content-disposition", attachment);
                            Response.ContentType = "application/vnd.ms-excel";
                            string tab1 = "";
                            Response.Write(styles);
                            foreach (DataColumn dc in dtReportDetails.Columns)
                            {
                                Response.Write("<td>" + dc.ColumnName + "</td>");
                            }

                            Response.Write("</tr><tr>");
                            foreach (DataRow dr1 in dtReportDetails.Rows)
                            {
                                tab1 = "";
                                for (int i = 0; i < dtReportDetails.Columns.Count; i++)
                                {
                                    Response.Write("<td>" + dr1[i].ToString() + "</td>");
                                }


                                Response.Write("</tr><tr>");
                            }
                            Response.Write("</tr></BODY></HTML>");
                            Response.End();
                        }
                        else
                        {
                            DeleteExistingFiles(Server.MapPath("~\\System Settings\\Download"));

                            StreamWriter srExcel = new StreamWriter(Server.MapPath("~/System Settings/Download/" + ddlCompany.SelectedItem.Text + "_Attendance_" + strMonthName + "_" + intYear + strDate + ".xls"), false);

                            StringBuilder sbexcel = new StringBuilder();
                            sbexcel.Append(styles);
                            foreach (DataColumn dc in dsPayrollProcess.Tables[0].Columns)
                            {
                                sbexcel.Append("<td>" + dc.ColumnName + "</td>");
                            }

                            sbexcel.Append("</tr><tr>");
                            foreach (DataRow dr1 in dsPayrollProcess.Tables[0].Rows)
                            {
                                for (int i = 0; i < dsPayrollProcess.Tables[0].Columns.Count; i++)
                                {
                                    sbexcel.Append("<td>" + dr1[i].ToString() + "</td>");
                                }

                                sbexcel.Append("</tr><tr>");
                            }
                            sbexcel.Append("</tr></BODY></HTML>");

                            srExcel.Write(sbexcel.ToString());

                            srExcel.Close();

                            DataSet dsFTP = new DataSet();
                            dsFTP = objExportData.SelectFTPConfiguration();

                            if (dsFTP.Tables[0].Rows.Count > 0)
                            {
                                try
                                {
                                    UploadFile(Server.MapPath("~/System Settings/Download/" + ddlCompany.SelectedItem.Text + "_Attendance_" + strMonthName + "_" + intYear + strDate + ".xls").ToString(),
                                                dsFTP.Tables[0].Rows[0]["Address"].ToString(),
                                                dsFTP.Tables[0].Rows[0]["UserName"].ToString(),
                                                Cryptography.Decrypt(dsFTP.Tables[0].Rows[0]["Password"].ToString(), "Password"));
                                }
                                catch (Exception ex)
                                {
                                    string StrBuilder1 = "<script language='javascript'>";
                                    StrBuilder1 = StrBuilder1 + "alert(' " + ex.Message.ToString() + " ');";
                                    StrBuilder1 = StrBuilder1 + " </script>";
                                    Page.RegisterStartupScript("FTP configuration", StrBuilder1);
                                    return;
                                }

                                string StrBuilder = "<script language='javascript'>";
                                StrBuilder = StrBuilder + "alert(' " + ddlCompany.SelectedItem.Text + "_Attendance_" + strMonthName + "_" + intYear + strDate + ".xls  : Uploaded sucessfully');";
                                StrBuilder = StrBuilder + " </script>";
                                Page.RegisterStartupScript("Uploaded sucessfully", StrBuilder);
                                return;
                            }
                            else
                            {
                                string StrBuilder1 = "<script language='javascript'>";
                                StrBuilder1 = StrBuilder1 + "alert('Please fill the FTP configuration');";
                                StrBuilder1 = StrBuilder1 + " </script>";
                                Page.RegisterStartupScript("FTP configuration", StrBuilder1);
                                return;
                            }
                        }
                    }

                    else if (rbExportToXML.Checked == true)
                    {
                        // The attendance XML tags come from the "Attendance" format row when its
                        // values are non-empty.
                        if (dsCustomFormat.Tables.Count > 0)
                        {
                            if (dsCustomFormat.Tables[0].Rows.Count > 0)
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
                        }


                        if (rbFTPNo.Checked == true)
                        {
                            DeleteExistingFiles(Server.MapPath("~\\System Settings\\Download"));
                            dsPayrollProcess.Tables[0].WriteXml(Server.MapPath("~/System Settings/Download/" + ddlCompany.SelectedItem.Text + "_Attendance_" + strMonthName + "_" + intYear + strDate + ".xml"));
                            Response.ContentType = "text/xml";

                            string XmlFilePath = Server.MapPath("~/System Settings/Download/" + ddlCompany.SelectedItem.Text + "_Attendance_" + strMonthName + "_" + intYear + strDate + ".xml");

                            Response.AddHeader("content-disposition", "attachment; filename=" + ddlCompany.SelectedItem.Text + "_Attendance_" + strMonthName + "_" + intYear + strDate + ".xml");
                            Response.WriteFile(XmlFilePath);
                            Response.Flush();
                            Response.End();
                        }
                        else
                        {
                            DeleteExistingFiles(Server.MapPath("~\\System Settings\\Download"));

                            dsPayrollProcess.Tables[0].WriteXml(Server.MapPath("~/System Settings/Download/" + ddlCompany.SelectedItem.Text + "_Attendance_" + strMonthName + "_" + intYear + strDate + ".xml"));



                            DataSet dsFTP = new DataSet();
                            dsFTP = objExportData.SelectFTPConfiguration();

                            if (dsFTP.Tables[0].Rows.Count > 0)
                            {
                                try
                                {
                                    UploadFile(Server.MapPath("~/System Settings/Download/" + ddlCompany.SelectedItem.Text + "_Attendance_" + strMonthName + "_" + intYear + strDate + ".xml").ToString(),
                                                dsFTP.Tables[0].Rows[0]["Address"].ToString(),
                                                dsFTP.Tables[0].Rows[0]["UserName"].ToString(),
                                                Cryptography.Decrypt(dsFTP.Tables[0].Rows[0]["Password"].ToString(), "Password"));
                                }
                                catch (Exception ex)
                                {
                                    string StrBuilder1 = "<script language='javascript'>";
                                    StrBuilder1 = StrBuilder1 + "alert(' " + ex.Message.ToString() + " ');";
                                    StrBuilder1 = StrBuilder1 + " </script>";
                                    Page.RegisterStartupScript("FTP configuration", StrBuilder1);
                                    return;
                                }

                                string StrBuilder = "<script language='javascript'>";
                                StrBuilder = StrBuilder + "alert(' " + ddlCompany.SelectedItem.Text + "_Attendance_" + strMonthName + "_" + intYear + strDate + ".xml : Uploaded sucessfully');";
                                StrBuilder = StrBuilder + " </script>";
                                Page.RegisterStartupScript("Uploaded sucessfully", StrBuilder);
                                return;
                            }
                            else
                            {
                                string StrBuilder1 = "<script language='javascript'>";
                                StrBuilder1 = StrBuilder1 + "alert('Please fill the FTP configuration');";
                                StrBuilder1 = StrBuilder1 + " </script>";
                                Page.RegisterStartupScript("FTP configuration", StrBuilder1);
                                return;
                            }

                        }
                    }
                    // Every format branch above either ends the response or returns. This line is
                    // reached only when none of the three format radios is checked.
                    blstatus = true;
                }
            }
        }

        else if (rbOption.SelectedIndex == 3)
        {
            // Option 3 calls PayrollByLeave, which takes the closure id, user group, company, an S
            // or D data-type code and an FTP flag instead of month and year.
            Rpt_Common objcommon = new Rpt_Common();
            string strReportInGroup = "";
            strReportInGroup = objcommon.getNodes(Convert.ToInt16(ddlCompany.SelectedValue), Convert.ToString(Session["LevelRights"]));
            string strRadioValue = string.Empty;
            // Maps summarized (index 0) to "S" and every other choice to "D".
            if (rblMonthDateWise.SelectedIndex == 0)
            {
                strRadioValue = "S";
            }
            else { strRadioValue = "D"; }

            string strRadioFTPYes = string.Empty;
            // Sends "1" when FTP is chosen and "0" otherwise, so the leave query knows whether
            // this export is bound for upload.
            if (rbFTPYes.Checked == true)
            {
                strRadioFTPYes = "1";
            }
            else { strRadioFTPYes = "0"; }


            // The leave query is expected to return a second table. Tables[1] is read both for the
            // empty-result message and for the upload flag update.
            dsPayrollProcess = objMonthClosureEventData.PayrollByLeave(hdn_SelectedFieldNames.Value, iMonthClosureId, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(ddlCompany.SelectedValue), strRadioValue, strRadioFTPYes);

            if (dsPayrollProcess.Tables.Count > 0)
            {
                if (dsPayrollProcess.Tables[0].Rows.Count > 0)
                {
                    // Leave formats and custom fields are read for the current data type, which
                    // for leave may be daily.
                    dsCustomFormat = objExportData.GetCustomFormatsForExportData("Leave", rblMonthDateWise.SelectedValue, Convert.ToInt16(ddlCompany.SelectedValue));
                    dsCustomFields = objExportData.GetCustomFieldNamesForExportData("Leave", rblMonthDateWise.SelectedValue, Convert.ToInt16(ddlCompany.SelectedValue));


                    ChangeDateTimeFormats();

                    if (dsCustomFields.Tables.Count > 0)
                    {
                        if (dsCustomFields.Tables[0].Rows.Count > 0)
                        {
                            Hashtable ht = new Hashtable();

                            foreach (DataRow CFRow in dsCustomFields.Tables[0].Rows)
                            {
                                ht.Add(CFRow["FieldName"], CFRow["UserDefinedFieldName"]);
                            }

                            foreach (DataColumn col in dsPayrollProcess.Tables[0].Columns)
                            {
                                if (ht.Contains(col.ColumnName))
                                {
                                    if (ht[col.ColumnName].ToString() != string.Empty)
                                    {
                                        col.ColumnName = ht[col.ColumnName].ToString();
                                    }
                                }
                            }
                        }
                    }
                    // Leave, like attendance, checks CSV first, then XLS, then XML.
                    if (rbExportToCSV.Checked == true)
                    {
                        StringBuilder SBColumns = Export(dsPayrollProcess);
                        if (rbFTPNo.Checked == true)
                        {
                            byte[] toByte = System.Text.Encoding.UTF8.GetBytes(SBColumns.ToString());

                            string attachment = "attachment; filename=" + ddlCompany.SelectedItem.Text + "_Leave_" + strMonthName + "_" + intYear + strDate + ".csv";
                            Response.Clear();
                            Response.AddHeader("Content-Type", "application/Excel");
                            Response.AddHeader("Content-Disposition", attachment);
                            Response.BinaryWrite(toByte);
                            Response.End();
                        }
                        else
                        {
                            DeleteExistingFiles(Server.MapPath("~\\System Settings\\Download"));
                            StreamWriter srExcel = new StreamWriter(Server.MapPath("~/System Settings/Download/" + ddlCompany.SelectedItem.Text + "_Leave_" + strMonthName + "_" + intYear + strDate + ".csv"), false);

                            srExcel.Write(SBColumns.ToString());

                            srExcel.Close();

                            DataSet dsFTP = new DataSet();
                            dsFTP = objExportData.SelectFTPConfiguration();

                            if (dsFTP.Tables[0].Rows.Count > 0)
                            {
                                try
                                {
                                    UploadFile(Server.MapPath("~/System Settings/Download/" + ddlCompany.SelectedItem.Text + "_Leave_" + strMonthName + "_" + intYear + strDate + ".csv").ToString(),
                                                dsFTP.Tables[0].Rows[0]["Address"].ToString(),
                                                dsFTP.Tables[0].Rows[0]["UserName"].ToString(),
                                                Cryptography.Decrypt(dsFTP.Tables[0].Rows[0]["Password"].ToString(), "Password"));
                                    // Only for daily leave data, and only after UploadFile
                                    // returned without throwing, the rows of Tables[1] are
                                    // serialized to an XML string and passed to
                                    // UpdateFlagFTPUpload. A failure there shows the error alert
                                    // instead of the success alert.
                                    if (strRadioValue == "D")
                                    {
                                        System.IO.StringWriter sw = new System.IO.StringWriter();
                                        dsPayrollProcess.Tables[1].WriteXml(sw);
                                        objMonthClosureEventData.UpdateFlagFTPUpload(sw.ToString());

                                    }
                                }
                                catch (Exception ex)
                                {
                                    string StrBuilder1 = "<script language='javascript'>";
                                    StrBuilder1 = StrBuilder1 + "alert(' " + ex.Message.ToString() + " ');";
                                    StrBuilder1 = StrBuilder1 + " </script>";
                                    Page.RegisterStartupScript("FTP configuration", StrBuilder1);
                                    return;
                                }
                                string StrBuilder = "<script language='javascript'>";
                                StrBuilder = StrBuilder + "alert(' " + ddlCompany.SelectedItem.Text + "_Leave_" + strMonthName + "_" + intYear + strDate + ".csv  : Uploaded sucessfully');";
                                StrBuilder = StrBuilder + " </script>";
                                Page.RegisterStartupScript("Uploaded sucessfully", StrBuilder);
                                return;

                            }
                            else
                            {
                                string StrBuilder1 = "<script language='javascript'>";
                                StrBuilder1 = StrBuilder1 + "alert('Please fill the FTP configuration');";
                                StrBuilder1 = StrBuilder1 + " </script>";
                                Page.RegisterStartupScript("FTP configuration", StrBuilder1);
                                return;
                            }

                        }
                    }
                    else if (rbExportToXLS.Checked == true)
                    {
                        if (rbFTPNo.Checked == true)
                        {
                            dsPayrollProcess.Tables[0].TableName = "Sheet 1";
                            System.Data.DataTable dtReportDetails = dsPayrollProcess.Tables[0];
                            dtReportDetails.TableName = "Sheet 1";

                            // The leave XLS download is named with "_Leave_" and streamed like the
                            // other XLS downloads.
                            string attachment = "attachment; filename=" + ddlCompany.SelectedItem.Text + "_Leave_" + strMonthName + "_" + intYear + strDate + ".xls";
                            Response.ClearContent();
                            Response.AddHeader("content-disposition", attachment);
                            Response.ContentType = "application/vnd.ms-excel";
                            string tab1 = "";
                            Response.Write(styles);
                            foreach (DataColumn dc in dtReportDetails.Columns)
                            {
                                Response.Write("<td>" + dc.ColumnName + "</td>");
                            }

                            Response.Write("</tr><tr>");
                            foreach (DataRow dr1 in dtReportDetails.Rows)
                            {
                                tab1 = "";
                                for (int i = 0; i < dtReportDetails.Columns.Count; i++)
                                {
                                    Response.Write("<td>" + dr1[i].ToString() + "</td>");
                                }


                                Response.Write("</tr><tr>");
                            }
                            Response.Write("</tr></BODY></HTML>");
                            Response.End();
                        }
                        else
                        {
                            DeleteExistingFiles(Server.MapPath("~\\System Settings\\Download"));

                            StreamWriter srExcel = new StreamWriter(Server.MapPath("~/System Settings/Download/" + ddlCompany.SelectedItem.Text + "_Leave_" + strMonthName + "_" + intYear + strDate + ".xls"), false);

                            StringBuilder sbexcel = new StringBuilder();
                            sbexcel.Append(styles);
                            foreach (DataColumn dc in dsPayrollProcess.Tables[0].Columns)
                            {
                                sbexcel.Append("<td>" + dc.ColumnName + "</td>");
                            }

                            sbexcel.Append("</tr><tr>");
                            foreach (DataRow dr1 in dsPayrollProcess.Tables[0].Rows)
                            {
                                for (int i = 0; i < dsPayrollProcess.Tables[0].Columns.Count; i++)
                                {
                                    sbexcel.Append("<td>" + dr1[i].ToString() + "</td>");
                                }

                                sbexcel.Append("</tr><tr>");
                            }
                            sbexcel.Append("</tr></BODY></HTML>");

                            srExcel.Write(sbexcel.ToString());

                            srExcel.Close();

                            DataSet dsFTP = new DataSet();
                            dsFTP = objExportData.SelectFTPConfiguration();

                            if (dsFTP.Tables[0].Rows.Count > 0)
                            {
                                try
                                {
                                    UploadFile(Server.MapPath("~/System Settings/Download/" + ddlCompany.SelectedItem.Text + "_Leave_" + strMonthName + "_" + intYear + strDate + ".xls").ToString(),
                                                dsFTP.Tables[0].Rows[0]["Address"].ToString(),
                                                dsFTP.Tables[0].Rows[0]["UserName"].ToString(),
                                                Cryptography.Decrypt(dsFTP.Tables[0].Rows[0]["Password"].ToString(), "Password"));

                                    // The XLS upload uses the same daily-only flag update as the
                                    // CSV upload, inside the same try.
                                    if (strRadioValue == "D")
                                    {
                                        System.IO.StringWriter sw = new System.IO.StringWriter();
                                        dsPayrollProcess.Tables[1].WriteXml(sw);
                                        objMonthClosureEventData.UpdateFlagFTPUpload(sw.ToString());

                                    }
                                }
                                catch (Exception ex)
                                {
                                    string StrBuilder1 = "<script language='javascript'>";
                                    StrBuilder1 = StrBuilder1 + "alert('" + ex.Message.ToString() + "');";
                                    StrBuilder1 = StrBuilder1 + " </script>";
                                    Page.RegisterStartupScript("FTP configuration", StrBuilder1);
                                    return;
                                }

                                string StrBuilder = "<script language='javascript'>";
                                StrBuilder = StrBuilder + "alert(' " + ddlCompany.SelectedItem.Text + "_Leave_" + strMonthName + "_" + intYear + strDate + ".xls : Uploaded sucessfully');";
                                StrBuilder = StrBuilder + " </script>";
                                Page.RegisterStartupScript("Uploaded sucessfully", StrBuilder);
                                return;
                            }
                            else
                            {
                                string StrBuilder1 = "<script language='javascript'>";
                                StrBuilder1 = StrBuilder1 + "alert('Please fill the FTP configuration');";
                                StrBuilder1 = StrBuilder1 + " </script>";
                                Page.RegisterStartupScript("FTP configuration", StrBuilder1);
                                return;
                            }
                        }

                    }

                    else if (rbExportToXML.Checked == true)
                    {
                        // The leave XML tags are applied before the download or FTP choice, so
                        // both paths share them.
                        if (dsCustomFormat.Tables.Count > 0)
                        {
                            if (dsCustomFormat.Tables[0].Rows.Count > 0)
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
                        }


                        if (rbFTPNo.Checked == true)
                        {
                            DeleteExistingFiles(Server.MapPath("~\\System Settings\\Download"));
                            dsPayrollProcess.Tables[0].WriteXml(Server.MapPath("~/System Settings/Download/" + ddlCompany.SelectedItem.Text + "_Leave_" + strMonthName + "_" + intYear + strDate + ".xml"));
                            Response.ContentType = "text/xml";

                            string XmlFilePath = Server.MapPath("~/System Settings/Download/" + ddlCompany.SelectedItem.Text + "_Leave_" + strMonthName + "_" + intYear + strDate + ".xml");

                            Response.AddHeader("content-disposition", "attachment; filename=" + ddlCompany.SelectedItem.Text + "_Leave_" + strMonthName + "_" + intYear + strDate + ".xml");
                            Response.WriteFile(XmlFilePath);
                            Response.Flush();
                            Response.End();
                        }
                        else
                        {
                            DeleteExistingFiles(Server.MapPath("~\\System Settings\\Download"));
                            dsPayrollProcess.Tables[0].WriteXml(Server.MapPath("~/System Settings/Download/" + ddlCompany.SelectedItem.Text + "_Leave_" + strMonthName + "_" + intYear + strDate + ".xml"));
                            DataSet dsFTP = new DataSet();
                            dsFTP = objExportData.SelectFTPConfiguration();

                            if (dsFTP.Tables[0].Rows.Count > 0)
                            {
                                try
                                {
                                    UploadFile(Server.MapPath("~/System Settings/Download/" + ddlCompany.SelectedItem.Text + "_Leave_" + strMonthName + "_" + intYear + strDate + ".xml").ToString(),
                                                dsFTP.Tables[0].Rows[0]["Address"].ToString(),
                                                dsFTP.Tables[0].Rows[0]["UserName"].ToString(),
                                                Cryptography.Decrypt(dsFTP.Tables[0].Rows[0]["Password"].ToString(), "Password"));

                                    if (strRadioValue == "D")
                                    {
                                        System.IO.StringWriter sw = new System.IO.StringWriter();
                                        dsPayrollProcess.Tables[1].WriteXml(sw);
                                        objMonthClosureEventData.UpdateFlagFTPUpload(sw.ToString());

                                    }



                                    // Here the success alert is registered inside the try. A
                                    // failed flag update replaces it with the error alert, and the
                                    // method returns either way.
                                    string StrBuilder = "<script language='javascript'>";
                                    StrBuilder = StrBuilder + "alert(' " + ddlCompany.SelectedItem.Text + "_Leave_" + strMonthName + "_" + intYear + strDate + ".xml : Uploaded sucessfully');";
                                    StrBuilder = StrBuilder + " </script>";
                                    Page.RegisterStartupScript("Uploaded sucessfully", StrBuilder);
                                }
                                catch (Exception ex)
                                {
                                    string StrBuilder1 = "<script language='javascript'>";
                                    StrBuilder1 = StrBuilder1 + "alert(' " + ex.Message.ToString() + " ');";
                                    StrBuilder1 = StrBuilder1 + " </script>";
                                    Page.RegisterStartupScript("FTP configuration", StrBuilder1);
                                }
                                return;
                            }
                            else
                            {
                                string StrBuilder1 = "<script language='javascript'>";
                                StrBuilder1 = StrBuilder1 + "alert('Please fill the FTP configuration');";
                                StrBuilder1 = StrBuilder1 + " </script>";
                                Page.RegisterStartupScript("FTP configuration", StrBuilder1);
                                return;
                            }

                        }
                    }
                    // Reached only when no format radio is checked. It keeps the final no-record
                    // alert from appearing.
                    blstatus = true;
                }
                else
                {
                    // With no leave rows, Tables[1] decides the message. Rows there give the "No
                    // New / Updated" text, and an empty second table gives the plain no-data text.
                    // The method returns before the generic alert.
                    string strFlag = string.Empty;
                    if (dsPayrollProcess.Tables[1].Rows.Count > 0)
                    {
                        strFlag = "alert('No New / Updated leave data found for this duration')";
                    }
                    else
                    {
                        strFlag = "alert('No leave data found for this duration')";
                    }

                    ClientScript.RegisterStartupScript(GetType(), "Alert", strFlag, true);
                    return;
                }

            }


        }
        // Shows the localized no-record alert when no option produced rows. This includes an
        // option index outside 0 to 3, and option 2 or 3 returning no tables.
        if (blstatus == false)
        {
            String strmessgae = "alert('" + rm.GetString("Alert_NoProcessrecordfoundforthisduration", ci) + "')";

            ClientScript.RegisterStartupScript(GetType(), "Alert", strmessgae, true);
        }
    }
    #endregion Export
}
