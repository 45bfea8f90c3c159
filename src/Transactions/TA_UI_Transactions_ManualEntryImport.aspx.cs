/*
 * Imports manual punch entries from an uploaded CSV file into manual time entry records. The
 * upload handler saves the file under Uploads, passes it to ManualEntryImportCSV, reports the
 * outcome as a browser alert and always deletes the saved copy afterwards. ManualEntryImportCSV
 * first loads the default entrance's terminals and punch types into page-level holder controls,
 * then reads the file into a DataTable. A first pass validates every row and stops at the first
 * failing row before anything is written, and a second pass inserts the rows. The insert counters
 * and the list of skipped serial numbers are fields that the second pass fills and the upload
 * handler reads to choose its message.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.IO;
using System.Resources;
using System.Globalization;
using System.Threading;
using ASP;

public partial class Transactions_TA_UI_Transactions_ManualEntryImport : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{

    #region Variables

    /// <summary>
    /// Built in Page_Load from the session language; every alert and caption lookup in the handlers
    /// depends on it.
    /// </summary>
    System.Resources.ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// Holds the stream that ManualEntryImportCSV opens. It is a field so the upload handler's
    /// branches and its finally block can dispose it even after an early return or an exception.
    /// </summary>
    FileStream aFile;
    string strStartDate;
    string strEndDate;
    string strStartTime;
    string strEndTime;
    /// <summary>
    /// Serial number (first CSV column) of the row being checked or imported; it is appended to
    /// every per-row error message.
    /// </summary>
    string RowNumber;
    int count;
    int gintUserId;

    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();

    EntranceEventData objEntrance = new EntranceEventData();

    /// <summary>
    /// Created in code rather than declared in markup, these act as per-row holders during import.
    /// The terminal fields receive reader ids from FillTerminals, and the punch type fields receive
    /// the punch type text read from the CSV.
    /// </summary>
    HiddenField hdn_InTerminal = new HiddenField();
    HiddenField hdn_OutTerminal = new HiddenField();
    HiddenField hdn_InPunchType = new HiddenField();
    HiddenField hdn_OutPunchType = new HiddenField();

    ImportData ObjImportData = new ImportData();
    string gstrDateFormat = "dd-MMM-yyyy";
    string strScript = "";
    cls_Common objCommon = new cls_Common();
    char chrImportDelimiter = ',';


    ManualEntryEventData objManualEntry = new ManualEntryEventData();
    PunchTypesEventdata objPunchTypes = new PunchTypesEventdata();
    ShiftAllocationEvendata objShiftAllocation = new ShiftAllocationEvendata();
    EmployeeEventData objEmployee = new EmployeeEventData();
    ShiftExchangeEventData objShiftExchange = new ShiftExchangeEventData();
    ShiftEvenData objShift = new ShiftEvenData();

    DataSet ds = new DataSet();

    /// <summary>
    /// Page-local text boxes that receive each CSV row's values, so the validation and insert code
    /// can read them the same way for every row.
    /// </summary>
    TextBox txt_InDate = new TextBox();
    TextBox txt_OutDate = new TextBox();
    TextBox txt_EmployeeId = new TextBox();
    TextBox txt_ShiftIn = new TextBox();
    TextBox txt_ShiftOut = new TextBox();
    TextBox txt_Reason = new TextBox();
    /// <summary>
    /// Filled by FillInPunchTypes and FillOutPunchTypes and searched by item text to accept or
    /// reject each row's punch types. They stay empty when no terminal or punch type is found, and
    /// then any non-empty punch type is rejected.
    /// </summary>
    DropDownList ddlInPunchTypes = new DropDownList();
    DropDownList ddlOutPunchTypes = new DropDownList();

    string gstrEmployeeIds = string.Empty;
    string gstrUserGroupName = string.Empty;
    string strEmployeeIds = string.Empty;
    string onDuty = string.Empty;
    string strIn = string.Empty;
    string strOut = string.Empty;
    string TimeFormat = string.Empty;
    string gstrDOJValidation = string.Empty;
    string gstrPermissionValidation = string.Empty;
    string gstrShiftValidation = string.Empty;
    /// <summary>
    /// Reset to N for each row and set to Y once the row's in date passes the joining-date check;
    /// while it stays N, the out date is used for the shift lookup.
    /// </summary>
    string strIsINPunchPresent = "N";
    /// <summary>
    /// Comma-separated serial numbers of rows that the second pass skips as already present; for
    /// example, rows 3 and 7 give "3,7".
    /// </summary>
    string strRowValue = "";

    /// <summary>
    /// Counts the rows inserted by the second pass; the upload handler reads this count to choose
    /// its alert.
    /// </summary>
    int gintInsertCount = 0;

    /// <summary>
    /// Set to 1 by Page_Load when the license contains the manual entry page or the approval
    /// settings page. Together they decide whether approval settings are checked and what approval
    /// status an imported row gets.
    /// </summary>
    int manualEntryExists = 0;
    int approvalSettingsPageExists = 0;

    int intShiftId = 0;
    /// <summary>
    /// Counts the rows that the second pass skipped because CheckManualEntry reported them as
    /// already present.
    /// </summary>
    int gintAlreadyInsertCount = 0;

    /// <summary>
    /// Set by the current-time check and reused by the 24-hour check of the same row; both checks
    /// run only when the row has a date and a time on that side.
    /// </summary>
    DateTime dtmIn = new DateTime();
    DateTime dtmOut = new DateTime();

    /// <summary>
    /// Holds the request time as text, set in Page_Load; the second pass converts it into the entry
    /// time stored with every inserted row.
    /// </summary>
    Label lbl_EntryDate = new Label();
    #endregion

    #region PageProperties
    // Use the Profile property to access the profile for the current user.
    protected new DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)base.Profile;
        }
    }
    // Using the strongly typed ApplicationInstance property to access to a custom property 
    // inside Global.asax.
    protected global_asax ApplicationInstance
    {
        get
        {
            return (global_asax)Context.ApplicationInstance;
        }
    }

    /// <summary>
    /// Page-check and menu setup run only on the first load, while resources, rights, user id,
    /// entry time and license flags are rebuilt on every request, because the upload postback needs
    /// all of them. UserRights may redirect before the remaining lines run.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        if (!Page.IsPostBack)
        {
            CheckPages(Convert.ToInt32(Pages.ManualTransaction));
            objCommon.menu("ManualTransaction", Convert.ToInt32(Pages.ManualTransaction).ToString());
        }
        string strCulture = string.Empty;
        strCulture = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new System.Resources.ResourceManager(strCulture, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);
        UserRights();
        // The session must hold EmpAutoID; int.Parse throws when the session value is missing or
        // not numeric.
        gintUserId = int.Parse(Session["EmpAutoID"].ToString());
        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        lbl_EntryDate.Text = System.DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss tt");

        manualEntryExists = objCommon.CheckPageExistsInLicense(Convert.ToInt32(Pages.ManualEntry));
        approvalSettingsPageExists = objCommon.CheckPageExistsInLicense(Convert.ToInt32(Pages.ApprovalSettings));
    }

    #endregion

    #region ButtonEvents

    /// <summary>
    /// Streams the import template from the Uploads folder as a download, or shows an alert when
    /// the file is absent.
    /// </summary>
    protected void btnTemplate_Click(object sender, EventArgs e)
    {
        try
        {
            string strPath = Server.MapPath("Uploads/TC_ManualEntry_Import.csv");
            //check if the template file exists in the uploads folder
            if (File.Exists(strPath))
            {
                byte[] fileBytes = System.IO.File.ReadAllBytes(strPath);
                Response.Clear();
                // SuppressContent and CompleteRequest stop the page's own markup from being
                // appended to the downloaded file after the bytes are flushed.
                Response.AddHeader("Content-Type", "application/Excel");
                Response.AddHeader("Content-Disposition", "attachment;filename=TC_ManualEntry_Import.csv");
                Response.BinaryWrite(fileBytes);
                Response.Flush();
                Response.SuppressContent = true;
                HttpContext.Current.ApplicationInstance.CompleteRequest();
            }
            else
            {
                strScript = "<script language='javascript'>";
                strPath = strPath.Replace("/", "//");
                strScript += "alert('Template file is not availed in the source file');";
                strScript += "</script>";
                Page.RegisterStartupScript("Alert", strScript);
                return;
            }
        }
        catch (Exception ex)
        {
            throw (ex);
        }

    }

    /// <summary>
    /// Saves the posted file, runs the CSV import and shows one alert that depends on the result
    /// and on the insert counters. Every branch disposes aFile, and the finally block deletes the
    /// saved copy whether the import succeeded or not.
    /// </summary>
    protected void btn_Upload_Click(object sender, EventArgs e)
    {
        try
        {
            if (fp_ManualEntryImport.HasFile)
            {
                // Keeps only the part after the last backslash, so a client that posts a full
                // local path still yields a bare file name.
                string fileName = fp_ManualEntryImport.FileName.Substring(fp_ManualEntryImport.FileName.LastIndexOf("\\") + 1);
                // To check the fileextensions
                string fileExt = System.IO.Path.GetExtension(fileName);
                // The comparison is case-sensitive, so ".CSV" is rejected. An .xls file passes
                // this check, but only .csv is parsed, so it leaves result at 0 and ends in the
                // import error alert.
                if ((fileExt == ".xls") || (fileExt == ".csv"))
                {
                    string uploadFolder = Server.MapPath("Uploads");
                    string strSavePath = Path.Combine(uploadFolder, Path.GetFileName(fileName));
                    FileInfo finfo = new FileInfo(strSavePath);
                    fp_ManualEntryImport.SaveAs(strSavePath);

                    // Compares the posted byte count with the saved file's length; a mismatch ends
                    // in the import error alert without parsing.
                    if (fp_ManualEntryImport.PostedFile.ContentLength == finfo.Length)
                    {
                        int result = 0;

                        if (fileExt == ".csv")
                        {
                            result = ManualEntryImportCSV(finfo);
                        }

                        if (result == 1)
                        {
                            // With result 1, each row was either inserted or counted as already
                            // present, so at least one counter is positive. Only the first two
                            // branches redirect to the manual time entry page.
                            if (gintInsertCount > 0 && gintAlreadyInsertCount == 0)
                            {
                                strScript += "<script language='javascript'>";
                                strScript = strScript + "alert('" + rm.GetString("Alert_FileUploadedandDataareimportedSucessfully", ci) + "');";//File Uploaded and Data are imported Sucessfully !
                                strScript += "location.replace('TA_UI_Transactions_ManualTimeEntry.aspx');";
                                strScript += "</script>";
                                Page.RegisterStartupScript("Alert", strScript);
                                if (aFile != null) aFile.Dispose();
                            }
                            else if (gintInsertCount > 0 && gintAlreadyInsertCount > 0)
                            {
                                // Inserted rows and skipped rows are both reported, with the
                                // skipped serial numbers taken from strRowValue, for example
                                // "3,7".
                                string strTemp = rm.GetString("Alert_FileUploadedandDataareimportedSucessfully", ci) + "Except For Si.No - " + strRowValue + " " + rm.GetString("Msg_ManualEntryAddedAlready", ci);
                                strScript += "<script language='javascript'>";
                                strScript = strScript + "alert('" + strTemp + "');";
                                strScript += "location.replace('TA_UI_Transactions_ManualTimeEntry.aspx');";
                                strScript += "</script>";
                                Page.RegisterStartupScript("Alert", strScript);
                                if (aFile != null) aFile.Dispose();
                            }
                            else if (gintInsertCount == 0 && gintAlreadyInsertCount > 0)
                            {
                                // Branch taken when nothing was inserted and every row was already
                                // present; it shows the alert without redirecting.
                                string strTemp = " For Si.No - " + strRowValue + " " + rm.GetString("Msg_ManualEntryAddedAlready", ci);
                                strScript += "<script language='javascript'>";
                                strScript = strScript + "alert('" + rm.GetString("Alert_FileUploadedandDataareimportedSucessfully", ci) + "');";
                                strScript += "</script>";
                                Page.RegisterStartupScript("Alert", strScript);
                                if (aFile != null) aFile.Dispose();
                            }

                        }
                        else
                        {
                            // Result 0 means ManualEntryImportCSV rejected the file or a row. It
                            // has usually registered its own, more specific alert under a
                            // different key, so this generic alert is added next to it.
                            strScript += "<script language='javascript'>";
                            strScript = strScript + "alert('" + rm.GetString("Alert_ErrorinImportingEmployee", ci) + "');";
                            strScript += "</script>";
                            Page.RegisterStartupScript("Alert", strScript);
                            if (aFile != null) aFile.Dispose();
                        }
                    }
                    else
                    {
                        strScript += "<script language='javascript'>";
                        strScript = strScript + "alert('" + rm.GetString("Alert_ErrorinImportingEmployee", ci) + "');";
                        strScript += "</script>";
                        Page.RegisterStartupScript("Alert", strScript);
                        if (aFile != null) aFile.Dispose();
                    }
                }
                else
                {
                    strScript += "<script language='javascript'>";
                    strScript = strScript + "alert('" + rm.GetString("Alert_TheUploadedfileisnotExcelfile", ci) + "');";
                    strScript += "</script>";
                    Page.RegisterStartupScript("Alert", strScript);
                    if (aFile != null) aFile.Dispose();
                }
            }
            else
            {
                strScript += "<script language='javascript'>";
                strScript = strScript + "alert('" + rm.GetString("Alert_Youhavenotspecifiedafile", ci) + "');";
                strScript += "</script>";
                Page.RegisterStartupScript("Alert", strScript);

            }
        }
        catch (Exception ex)
        {
            // Line breaks are stripped so the exception message stays inside a single-line
            // JavaScript string literal.
            string strMsg = System.Convert.ToString(ex.Message);
            strScript += "<script language='javascript' type='text/javascript'>";
            strScript = strScript + "alert('" + strMsg.Replace("\r", "").Replace("\n", "") + "');";
            strScript += "</script>";
            Page.RegisterStartupScript("Alert", strScript);
            if (aFile != null) aFile.Dispose();
        }
        finally
        {
            // Rebuilds the same save path as the upload branch and deletes the file. Any failure
            // while deleting is swallowed, so it cannot replace the alert already registered.
            try
            {
                if (fp_ManualEntryImport.HasFile)
                {
                    string aFileName = fp_ManualEntryImport.FileName.Substring(fp_ManualEntryImport.FileName.LastIndexOf("\\") + 1);
                    string aPath = Path.Combine(Convert.ToString(Server.MapPath("Uploads")), Path.GetFileName(aFileName));
                    File.Delete(aPath);
                }
            }
            catch (Exception ex)
            {
            }
            if (aFile != null) aFile.Dispose();
        }
    }

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        try
        {
            Response.Redirect("TA_UI_Transactions_ManualTimeEntryList.aspx");
        }
        catch (Exception ex)
        {
            throw (ex);
        }
    }

    #endregion

    #region "Functions"
    /// <summary>
    /// Sets the import page's captions from resources. The padding entities before the button texts
    /// leave a gap after the buttons' icons.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_ImportEmployeeHeader.Text = rm.GetString("Transaction_ManualTimeEntryImport", ci);
        btn_Upload.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Upload", ci);
        lbl_ImportFilePath.Text = rm.GetString("SelectFileImport", ci);
        btnTemplate.Text = "&nbsp;&nbsp;" + rm.GetString("strDownloadTemplate", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lblImportNote.Text = rm.GetString("lblChangepassImportant", ci);
        lblcon.Text = rm.GetString("ManualImport_Cont", ci);

    }


    /// <summary>
    /// Builds CSV text from the first table: a header line, then one line per row, each line ending
    /// with Environment.NewLine. For example, columns A and B with a row 1, x give " A , B "
    /// followed by "1,x".
    /// </summary>
    public string Export(DataSet ds)
    {
        string strHeader = "";
        string strData = "";
        string orderRow = "";
        foreach (DataColumn col in ds.Tables[0].Columns)
        {
            // Each column name is wrapped as " name ,"; the trailing comma of the last one is cut
            // off after the loop.
            strHeader = strHeader + " " + col.ColumnName + " ,";
        }
        strHeader = strHeader.Substring(0, strHeader.Length - 1);
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            Object[] objArray = dr.ItemArray;
            for (int i = 0; i <= objArray.Length - 1; i++)
            {
                // A value containing a comma anywhere after its first character is padded with a
                // space on each side instead of being written as is; a comma at position 0 takes
                // the plain path.
                if (objArray[i].ToString().IndexOf(",") > 0)
                {
                    orderRow = orderRow + " " + objArray[i].ToString() + " ,";
                }
                else
                {
                    orderRow = orderRow + objArray[i].ToString() + ",";
                }
            }
            // Drops the row's trailing comma, then clears orderRow so the next row starts empty.
            strData = strData + orderRow.Substring(0, orderRow.Length - 1) + Environment.NewLine;
            orderRow = "";
        }
        return strHeader + Environment.NewLine + strData;
    }


    /// <summary>
    /// Takes only the first entrance returned for manual time entry and loads its terminals and
    /// punch types. When none exists, the terminal holders keep their values and the punch type
    /// lists stay empty.
    /// </summary>
    public void FillEntranceDropDown()
    {
        string strEntranceId = string.Empty;

        DataSet dsEntrance = new DataSet();
        dsEntrance = objEntrance.SelectEntranceDetailsForManualTimeEntry();

        if (dsEntrance.Tables[0].Rows.Count > 0)
        {
            strEntranceId = dsEntrance.Tables[0].Rows[0]["Entrance_Id"].ToString();
            FillTerminals(strEntranceId);
        }

        dsEntrance.Dispose();

    }


    /// <summary>
    /// For the given entrance, takes the first In reader and the first Out reader, stores their ids
    /// in the hidden holders and loads each reader's punch types. The same terminals are later
    /// written for every imported row.
    /// </summary>
    public void FillTerminals(string strEntranceId)
    {
        DataSet dsInTerminal = new DataSet();


        dsInTerminal = objEntrance.SelectEntranceINOUTDetailsByIDview(Convert.ToInt32(strEntranceId), "In");

        dsInTerminal.Tables[0].TableName = "InTerminals";

        string strInTerminalId = string.Empty;
        if (dsInTerminal.Tables["InTerminals"].Rows.Count > 0)
        {
            strInTerminalId = dsInTerminal.Tables["InTerminals"].Rows[0]["Reader_Id"].ToString();

            FillInPunchTypes(strInTerminalId);

        }

        // Left empty when no In reader exists; the import then stores terminal id 0.
        hdn_InTerminal.Value = strInTerminalId;
        dsInTerminal.Dispose();


        DataSet dsOutTerminal = new DataSet();

        dsOutTerminal = objEntrance.SelectEntranceINOUTDetailsByIDview(Convert.ToInt32(strEntranceId), "Out");

        dsOutTerminal.Tables[0].TableName = "OutTerminals";

        string strOutTerminalId = string.Empty;
        if (dsOutTerminal.Tables[0].Rows.Count > 0)
        {
            strOutTerminalId = dsOutTerminal.Tables["OutTerminals"].Rows[0]["Reader_Id"].ToString();

            FillOutPunchTypes(strOutTerminalId);

        }

        hdn_OutTerminal.Value = strOutTerminalId;
        dsOutTerminal.Dispose();

    }

    /// <summary>
    /// Decides the initial approval status from the employee's reporting-to and leave sanction
    /// authority ids. An id counts as 0 when the lookup has no row or the value is null or empty,
    /// and Int64.Parse throws on a non-numeric value.
    /// </summary>
    public string GetManualTimeEntryStatus(string inEmployeeCodeId)
    {
        DataSet dsAuth = new DataSet();
        DataTable dtAuth = new DataTable();

        string outStatus = String.Empty;
        Int64 reportingToEmployeeId = 0;
        Int64 sanctionAuthorityEmployeeId = 0;


        //Get Reporting/Sanction Authority for the respective employee
        dsAuth = objEmployee.GetReportingToSanctionAuthorityByCodeID(inEmployeeCodeId);

        dtAuth = dsAuth.Tables[0];

        if (dtAuth.Rows.Count > 0)
        {
            if (dtAuth.Rows[0]["Reporting_To"] != System.DBNull.Value && dtAuth.Rows[0]["Reporting_To"].ToString() != string.Empty)
            {
                reportingToEmployeeId = Int64.Parse(dtAuth.Rows[0]["Reporting_To"].ToString());
            }

            if (dtAuth.Rows[0]["Leave_Sanc_Authority"] != System.DBNull.Value && dtAuth.Rows[0]["Leave_Sanc_Authority"].ToString() != string.Empty)
            {
                sanctionAuthorityEmployeeId = Int64.Parse(dtAuth.Rows[0]["Leave_Sanc_Authority"].ToString());
            }
        }

        // Only two different non-zero authorities give "Pending"; for example 12 and 15 yield
        // Pending, while 12 and 12, 0 and 15, or 0 and 0 all yield Forwarded.
        if (reportingToEmployeeId != 0 && sanctionAuthorityEmployeeId != 0 && reportingToEmployeeId == sanctionAuthorityEmployeeId)
        {
            outStatus = "Forwarded";
        }
        else if (reportingToEmployeeId == 0 && sanctionAuthorityEmployeeId != 0)
        {
            outStatus = "Forwarded";
        }
        else if (sanctionAuthorityEmployeeId == 0 && reportingToEmployeeId != 0)
        {
            outStatus = "Forwarded";
        }
        else if (reportingToEmployeeId == 0 && sanctionAuthorityEmployeeId == 0)
        {
            outStatus = "Forwarded";
        }
        else
        {
            outStatus = "Pending";
        }

        return outStatus;
    }

    #endregion  

    #region User Rights
    /// <summary>
    /// Requires add rights on the manual transaction page for the session's user group, otherwise
    /// it redirects to the landing page.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(Convert.ToInt32(Pages.ManualTransaction), Convert.ToInt32(Session["userGroup_Id"]), "addPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("TransactionLandingPage.aspx");
        }
    }

    #endregion

    #region validations

    /// <summary>
    /// Server validator: an empty in date passes, and a filled one passes only when it is earlier
    /// than the current moment. The converted date parses to midnight, so today's date passes at
    /// any time after 00:00.
    /// </summary>
    public void CheckInDate(Object s, ServerValidateEventArgs e)
    {
        string strDate = "";
        if (txt_InDate.Text != "")
        {
            gstrDateFormat = "dd-MMM-yyyy";
            strDate = objCommon.DateConvertion(gstrDateFormat, txt_InDate.Text);
            DateTime Dt = DateTime.Now;
            DateTime OutDate = DateTime.Parse(strDate);
            int Indate = Dt.CompareTo(OutDate);

            if (Indate > 0)
            {
                e.IsValid = true;
            }
            else
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Validator_ManualTimeEntry_InDate", ci) + "');", true);
                e.IsValid = false;
                return;
            }
        }
        else
        {
            e.IsValid = true;
        }
    }

    /// <summary>
    /// Same rule as CheckInDate, applied to the out date with its own alert text.
    /// </summary>
    public void CheckOutDate(Object s, ServerValidateEventArgs e)
    {
        string strDate = "";
        if (txt_OutDate.Text != "")
        {
            gstrDateFormat = "dd-MMM-yyyy";
            strDate = objCommon.DateConvertion(gstrDateFormat, txt_OutDate.Text);

            DateTime Dt;
            Dt = DateTime.Now;

            DateTime OutDate = DateTime.Parse(strDate);

            int OutDatedateComparison = Dt.CompareTo(OutDate);
            if (OutDatedateComparison > 0)
            {
                e.IsValid = true;
            }
            else
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Validator_ManualTimeEntry_OutDate", ci) + "');", true);
                e.IsValid = false;
                return;
            }
        }
        else
        {
            e.IsValid = true;
        }
    }

    /// <summary>
    /// Server validator that fails when the out time is not strictly later than the in time. If
    /// either time is empty, IsValid keeps the value the validator supplied.
    /// </summary>
    public void CheckTime(Object s, ServerValidateEventArgs e)
    {


        if (txt_ShiftIn.Text != "" && txt_ShiftOut.Text != "")
        {
            DateTime dtmIn = DateTime.Parse(txt_ShiftIn.Text);
            DateTime dtmOut = DateTime.Parse(txt_ShiftOut.Text);
          

            int timeComparison = dtmOut.CompareTo(dtmIn);

            if (timeComparison > 0)
                e.IsValid = true;
            else
                e.IsValid = false;
        }

    }
    #endregion


    /// <summary>
    /// Returns 1 after importing and 0 on the first rejection, having registered an alert for it.
    /// Every row is validated before any insert, so a rejection in the first pass writes nothing.
    /// The second pass can still return 0 on missing approval settings, and rows inserted before
    /// that point stay inserted.
    /// </summary>
    private int ManualEntryImportCSV(FileInfo fileInfo)
    {
       
        // Must run first, because the punch type checks and the terminal ids in the second pass
        // read what it loads.
        FillEntranceDropDown();
        string strMessage = string.Empty;
        string strMsg = string.Empty; 
      
        gstrDateFormat = "dd-MMM-yyyy";
        string[] strArray;
        string strData;
        // Fields may be separated by either of these characters, so a semicolon inside a value
        // also starts a new column.
        char[] splchrArray = { Convert.ToChar(44), ';' };

        DataSet dsTemp = new DataSet();
        DataTable dtTable;

        dsTemp = new DataSet();
        DataRow objDataRow;
        dtTable = dsTemp.Tables.Add("TheData");

        aFile = new FileStream(fileInfo.FullName.ToString(), FileMode.Open);
        StreamReader aSR = new StreamReader(aFile);
        // The first line is the header. An empty file makes strData null, and the exception from
        // Split surfaces through the upload handler's catch alert.
        strData = aSR.ReadLine();
        strArray = strData.Split(splchrArray);
  

        int currentLocaleCulturesPerColumn = strArray.Length;


        string strValues = string.Empty;

        // Header text becomes the column names: quotes, asterisks and spaces are removed and
        // anything from the first "(" onward is dropped. For example, "Employee_Id (Code)*"
        // becomes Employee_Id. The later filters need columns named Si_No, Employee_Id and Reason,
        // and rows are read by position 0 to 8, so the header must give at least nine columns.
        for (int index = 0; index <= strArray.GetUpperBound(0); index++)
            dtTable.Columns.Add(strArray[index].Trim().Replace("\"", "").Replace("*", "").Replace(" ", "").Split('(')[0]);
        strData = aSR.ReadLine();
        while ((strData != null))
        {
            strArray = strData.Split(splchrArray);

            // Recomputed for every data row: dd/MM/yyyy when the session has no MDateFormat,
            // otherwise dd-MMM-yyyy. The value left after the last row is used for all later date
            // conversions.
            gstrDateFormat = ((Page.Session["MDateFormat"] == null)) ? "dd/MM/yyyy" : "dd-MMM-yyyy";


            // A row with more fields than the header is rejected; a row with fewer, but more than
            // one, is accepted, and its missing columns stay null, which reads as empty text
            // later.
            if (strArray.Length > currentLocaleCulturesPerColumn)
            {
                strMsg = rm.GetString("Alert_Commashouldnotbeusedinanyofthedata", ci);
                strMessage = "<script language='javascript' type='text/javascript'>alert('" + strMsg + "');</script>";
                Page.RegisterStartupScript("AlertErrorMsg", strMessage);
                aSR.Dispose();
                aFile.Dispose();
                return 0;
            }
            // A line that does not split into at least two fields, for example a blank line,
            // rejects the whole file.
            if (strArray.Length <= 1)
            {
                strMsg = rm.GetString("ImportFiles_Separation", ci);
                strMessage = "<script language='javascript' type='text/javascript'>alert('" + strMsg + "');</script>";
                Page.RegisterStartupScript("AlertErrorMsg", strMessage);
                aSR.Dispose();
                aFile.Dispose();
                return 0;
            }
            objDataRow = dtTable.NewRow();
            for (int index = 0; index <= strArray.GetUpperBound(0); index++)
                objDataRow[index] = strArray[index].Trim().Replace("\"", "");
            dtTable.Rows.Add(objDataRow);

            strData = aSR.ReadLine();
        }

        aSR.Dispose();
        aFile.Dispose();

        // A header with no data rows is rejected.
        if (dsTemp.Tables[0].Rows.Count == 0)
        {
            strMsg = rm.GetString("Alert_ThereisnorecordintheImportfile", ci);
            strMessage = "<script language='javascript' type='text/javascript'>alert('" + strMsg + "');</script>";
            Page.RegisterStartupScript("AlertErrorMsg", strMessage);
            aSR.Dispose();
            aFile.Dispose();
            return 0;
        }
        else
        {

            //Null Validation
            dsTemp.Tables[0].DefaultView.RowFilter = "Si_No IS NULL OR Si_No = ''";
            // Each null check overwrites strMsg, so when several columns have gaps only the last
            // failing check's message (Reason) is shown.
            if (dsTemp.Tables[0].DefaultView.Count > 0)
            {
                strMsg = "Please fill Serial Number for all Manual Time Entries !";
            }
            dsTemp.Tables[0].DefaultView.RowFilter = "Employee_Id IS NULL OR Employee_Id = ''";
            if (dsTemp.Tables[0].DefaultView.Count > 0)
            {
                strMsg = rm.GetString("Alert_PleasefillEmployeeCodeforallemployees", ci);
            }

            dsTemp.Tables[0].DefaultView.RowFilter = "Reason IS NULL OR Reason = ''";
            if (dsTemp.Tables[0].DefaultView.Count > 0)
            {
                strMsg = "Please fill Reason for all Manual Time Entries !";
            }

            if (strMsg != string.Empty)
            {
                strMessage = "<script language='javascript' type='text/javascript'>alert('" + strMsg + "');</script>";
                Page.RegisterStartupScript("AlertErrorMsg", strMessage);
                aSR.Dispose();
                aFile.Dispose();
                return 0;
            }

            foreach (DataRow dr in dsTemp.Tables[0].Rows)
            {
                //Duplicate Validation
                dsTemp.Tables[0].DefaultView.RowFilter = "Si_No = '" + dr["Si_No"].ToString().Replace("'", "''") + "'";
                // Doubling single quotes keeps the serial number a valid string literal inside the
                // filter. Any serial number appearing more than once rejects the file.
                if (dsTemp.Tables[0].DefaultView.Count > 1)
                {
                    strMessage = "<script language='javascript' type='text/javascript'>alert('Serial Number " + dr["Si_No"] + " is duplicated');</script>";
                    Page.RegisterStartupScript("AlertErrorMsg", strMessage);
                    aSR.Dispose();
                    aFile.Dispose();
                    return 0;

                }

                // Field Values Validation
                RowNumber = dr[0].ToString();
                // Fixed column order: 0 serial number, 1 employee id, 2 in date, 3 in time, 4 in
                // punch type, 5 out date, 6 out time, 7 out punch type, 8 reason. Single quotes
                // are stripped from the dates.
                txt_EmployeeId.Text = dr[1].ToString();
                txt_InDate.Text = Convert.ToString(dr[2]).Replace("'", "");
                txt_ShiftIn.Text = dr[3].ToString();
                hdn_InPunchType.Value = dr[4].ToString();
                txt_OutDate.Text = Convert.ToString(dr[5]).Replace("'", "");
                txt_ShiftOut.Text = dr[6].ToString();
                hdn_OutPunchType.Value = dr[7].ToString();
                txt_Reason.Text = dr[8].ToString();


                string strEmployeeId = string.Empty;
                strIsINPunchPresent = "N";
                // Validation for in date time
                strEmployeeId = txt_EmployeeId.Text;

                // A row needs at least one side. The checks that follow require each side's date
                // and time together, plus a punch type when both are present, and "-Select-"
                // counts as no punch type.
                if (txt_InDate.Text == "" & txt_ShiftIn.Text == "" & txt_OutDate.Text == "" & txt_ShiftOut.Text == "")
                {
                    strMsg = rm.GetString("Msg_EitherInDateTime", ci) + " for Si.No - " + RowNumber;
                    // Every per-row rejection below follows the same pattern: an alert naming the
                    // serial number, a startup call to the client function ManualTimeEntry,
                    // cleared punch type holders, and a return of 0.
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + strMsg + "');", true);
                    strMessage = "<script>ManualTimeEntry()</script>";
                    Page.RegisterStartupScript("a", strMessage);
                    hdn_InPunchType.Value = "";
                    hdn_OutPunchType.Value = "";
                    return 0;
                }

                if (txt_InDate.Text != "" & txt_ShiftIn.Text == "")
                {
                    strMsg = rm.GetString("Msg_InTimeEmpty", ci) + " for Si.No - " + RowNumber;
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + strMsg + "');", true);
                    strMessage = "<script>ManualTimeEntry()</script>";
                    Page.RegisterStartupScript("a", strMessage);
                    hdn_InPunchType.Value = "";
                    hdn_OutPunchType.Value = "";
                    return 0;
                }

                if (txt_InDate.Text == string.Empty && txt_ShiftIn.Text != string.Empty)
                {
                    strMsg = rm.GetString("Msg_InDate", ci) + " for Si.No - " + RowNumber;
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + strMsg + "');", true);
                    strMessage = "<script>ManualTimeEntry()</script>";
                    Page.RegisterStartupScript("a", strMessage);
                    hdn_InPunchType.Value = "";
                    hdn_OutPunchType.Value = "";
                    return 0;
                }

                if (txt_InDate.Text != "" && txt_ShiftIn.Text != "" && (hdn_InPunchType.Value == "-Select-" || hdn_InPunchType.Value == ""))
                {
                    strMsg = "In Punch Type cannot be Empty for Si.No - " + RowNumber;
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + strMsg + "');", true);
                    strMessage = "<script>ManualTimeEntry()</script>";
                    Page.RegisterStartupScript("a", strMessage);
                    hdn_InPunchType.Value = "";
                    hdn_OutPunchType.Value = "";
                    return 0;
                }

                if (txt_OutDate.Text != "" && txt_ShiftOut.Text == "")
                {
                    strMsg = rm.GetString("Msg_OutTimeEmpty", ci) + " for Si.No - " + RowNumber;
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + strMsg + "');", true);
                    strMessage = "<script>ManualTimeEntry()</script>";
                    Page.RegisterStartupScript("a", strMessage);
                    hdn_InPunchType.Value = "";
                    hdn_OutPunchType.Value = "";
                    return 0;
                }

                if (txt_OutDate.Text == "" && txt_ShiftOut.Text != "")
                {
                    strMsg = rm.GetString("Msg_OutDateEmpty", ci) + " for Si.No - " + RowNumber;
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + strMsg + "');", true);
                    strMessage = "<script>ManualTimeEntry()</script>";
                    Page.RegisterStartupScript("a", strMessage);
                    hdn_InPunchType.Value = "";
                    hdn_OutPunchType.Value = "";
                    return 0;
                }

                if (txt_OutDate.Text != "" && txt_ShiftOut.Text != "" && (hdn_OutPunchType.Value == "-Select-" || hdn_OutPunchType.Value == ""))
                {
                    strMsg = "Out Punch Type cannot be Empty for Si.No - " + RowNumber;
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + strMsg + "');", true);
                    strMessage = "<script>ManualTimeEntry()</script>";
                    Page.RegisterStartupScript("a", strMessage);
                    hdn_InPunchType.Value = "";
                    hdn_OutPunchType.Value = "";
                    return 0;
                }

                #region Date Validation
                String strInDate = "";
                String strOutdate = "";
                try
                {
                    // A conversion failure rejects the row; the converted strings are reused by
                    // the range, current-time, joining-date and duplicate checks.
                    strInDate = objCommon.DateConvertion(gstrDateFormat, txt_InDate.Text);
                }
                catch (Exception exp)
                {
                    strMsg = "InDate - Invalid Date Format for Si.No - " + RowNumber;
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + strMsg + "');", true);
                    strMessage = "<script>ManualTimeEntry()</script>";
                    Page.RegisterStartupScript("a", strMessage);
                    hdn_InPunchType.Value = "";
                    hdn_OutPunchType.Value = "";
                    return 0;

                }


                try
                {
                    strOutdate = objCommon.DateConvertion(gstrDateFormat, txt_OutDate.Text);
                }
                catch (Exception exp)
                {
                    strMsg = "OutDate  - Invalid Date Format for Si.No - " + RowNumber;
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + strMsg + "');", true);
                    strMessage = "<script>ManualTimeEntry()</script>";
                    Page.RegisterStartupScript("a", strMessage);
                    hdn_InPunchType.Value = "";
                    hdn_OutPunchType.Value = "";
                    return 0;

                }


                #endregion

                #region PunchType

                // Punch types are matched by display text, not by value, and that same text is
                // passed on as the punch type at insert.
                if (hdn_InPunchType.Value != null && hdn_InPunchType.Value != "")
                {
                    if (ddlInPunchTypes.Items.FindByText(hdn_InPunchType.Value.ToString()) != null)
                    {

                    }
                    else
                    {
                        strMsg = "InPunch Type is Invalid for Si.No - " + RowNumber;
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + strMsg + "');", true);
                        strMessage = "<script>ManualTimeEntry()</script>";
                        Page.RegisterStartupScript("a", strMessage);
                        hdn_InPunchType.Value = "";
                        hdn_OutPunchType.Value = "";
                        return 0;
                    }
                }

                if (hdn_OutPunchType.Value != null && hdn_OutPunchType.Value != "")
                {
                    if (ddlOutPunchTypes.Items.FindByText(hdn_OutPunchType.Value.ToString()) != null)
                    {

                    }
                    else
                    {
                        strMsg = "OutPunch Type is Invalid for Si.No - " + RowNumber;
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + strMsg + "');", true);
                        strMessage = "<script>ManualTimeEntry()</script>";
                        Page.RegisterStartupScript("a", strMessage);
                        hdn_InPunchType.Value = "";
                        hdn_OutPunchType.Value = "";
                        return 0;
                    }
                }

                #endregion

                #region Date Range Validation
                // When the year settings query returns nothing, both bounds stay
                // DateTime.MinValue, so every in or out date fails the active-year check. The same
                // query also stores YearSettings_Id in ViewState, which the insert pass reads.
                DateTime strYearSetingsFromDate = new System.DateTime();
                DateTime strYearSetingsToDate = new System.DateTime();

                DataSet dsDate = new DataSet();
                dsDate = objCommon.GetYearsetting();
                if (dsDate != null)
                {
                    if (dsDate.Tables[0].Rows.Count > 0)
                    {
                        if (dsDate.Tables[0].Rows[0]["FromDate"] != System.DBNull.Value)
                        {
                            strYearSetingsFromDate = System.DateTime.Parse(dsDate.Tables[0].Rows[0]["FromDate"].ToString());
                        }
                        if (dsDate.Tables[0].Rows[0]["ToDate"] != System.DBNull.Value)
                        {
                            strYearSetingsToDate = System.DateTime.Parse(dsDate.Tables[0].Rows[0]["ToDate"].ToString());
                        }
                        ViewState["YearSettings_Id"] = dsDate.Tables[0].Rows[0]["YearSettings_Id"].ToString();
                    }
                }

                // An empty closure date skips the payroll check; otherwise, users outside
                // SuperAdmin cannot enter dates on or before it. For example, a closure on 31-Mar
                // rejects 31-Mar and accepts 01-Apr.
                string strPayrollDate = objManualEntry.SelectMaxPayrollClosureDate();
                if (txt_InDate.Text != string.Empty)
                {
                    DateTime dtmInDate = System.DateTime.Parse(strInDate);
                    // The range is inclusive at both ends.
                    if (!(strYearSetingsFromDate <= dtmInDate && dtmInDate <= strYearSetingsToDate))
                    {
                        strMsg = rm.GetString("Msg_ActiveYear", ci) + " for Si.No - " + RowNumber;
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + strMsg + "');", true);
                        strMessage = "<script>ManualTimeEntry()</script>";
                        Page.RegisterStartupScript("a", strMessage);
                        hdn_InPunchType.Value = "";
                        hdn_OutPunchType.Value = "";
                        return 0;
                    }

                    if (gstrUserGroupName != "SuperAdmin")
                    {
                        if (strPayrollDate != "")
                        {
                            DateTime dtmIndate = System.DateTime.Parse(strPayrollDate);
                            if (dtmInDate <= dtmIndate)
                            {
                                strMsg = rm.GetString("Msg_InDateProcessed", ci) + " for Si.No - " + RowNumber; ;
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + strMsg + "');", true);
                                strMessage = "<script>ManualTimeEntry()</script>";
                                Page.RegisterStartupScript("a", strMessage);
                                hdn_InPunchType.Value = "";
                                hdn_OutPunchType.Value = "";
                                return 0;
                            }
                        }
                    }
                }
               

                if (txt_OutDate.Text != "")
                {
                    DateTime dtmOutDate = System.DateTime.Parse(strOutdate);
                    if (!(strYearSetingsFromDate <= dtmOutDate && dtmOutDate <= strYearSetingsToDate))
                    {
                        strMsg = rm.GetString("Msg_OutdateSetting", ci) + " for Si.No - " + RowNumber;
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + strMsg + "');", true);
                        strMessage = "<script>ManualTimeEntry()</script>";
                        Page.RegisterStartupScript("a", strMessage);
                        hdn_InPunchType.Value = "";
                        hdn_OutPunchType.Value = "";
                        return 0;
                    }
                    if (gstrUserGroupName != "SuperAdmin")
                    {
                        if (strPayrollDate != "")
                        {
                            DateTime dtmIndate = System.DateTime.Parse(strPayrollDate);
                            if (dtmOutDate <= dtmIndate)
                            {
                                strMsg = rm.GetString("Msg_InvalidPayroll", ci) + " for Si.No - " + RowNumber;
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + strMsg + "');", true);
                                strMessage = "<script>ManualTimeEntry()</script>";
                                Page.RegisterStartupScript("a", strMessage);
                                hdn_InPunchType.Value = "";
                                hdn_OutPunchType.Value = "";
                                return 0;
                            }
                        }
                    }
                }
                #endregion

                #region Current Date and Time Validation
                // Rebuilding now from short date and short time drops the seconds. At 14:05:40,
                // the current moment becomes 14:05, so an in time of 14:05:30 today is rejected as
                // a future time.
                DateTime dtmCurrentDateTime = System.DateTime.Parse(System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString());

                if (txt_InDate.Text != "" && txt_ShiftIn.Text != "")
                {
                    strIn = strInDate + " " + txt_ShiftIn.Text;
                    try
                    {
                        dtmIn = System.DateTime.Parse(strIn);
                    }
                    catch (Exception exp)
                    {
                        strMsg = "InTime - Invalid Time Format for Si.No - " + RowNumber;
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + strMsg + "');", true);
                        strMessage = "<script>ManualTimeEntry()</script>";
                        Page.RegisterStartupScript("a", strMessage);
                        hdn_InPunchType.Value = "";
                        hdn_OutPunchType.Value = "";
                        return 0;
                    }


                    // Current Date Validation

                    if (DateTime.Compare(dtmIn, dtmCurrentDateTime) > 0)
                    {
                        strMsg = rm.GetString("Msg_InDategreater", ci) + " for Si.No - " + RowNumber;
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + strMsg + "');", true);
                        strMessage = "<script>ManualTimeEntry()</script>";
                        Page.RegisterStartupScript("a", strMessage);
                        hdn_InPunchType.Value = "";
                        hdn_OutPunchType.Value = "";
                        return 0;
                    }

                }
                if (txt_OutDate.Text != "" && txt_ShiftOut.Text != "")
                {
                    strOut = strOutdate + " " + txt_ShiftOut.Text;
                    try
                    {
                        dtmOut = System.DateTime.Parse(strOut);
                    }
                    catch (Exception exp)
                    {
                        strMsg = "OutTime - Invalid Time Format for Si.No - " + RowNumber;
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + strMsg + "');", true);
                        strMessage = "<script>ManualTimeEntry()</script>";
                        Page.RegisterStartupScript("a", strMessage);
                        hdn_InPunchType.Value = "";
                        hdn_OutPunchType.Value = "";
                        return 0;
                    }

                    // Current Date Validation
                    if (DateTime.Compare(dtmOut, dtmCurrentDateTime) > 0)
                    {
                        strMsg = rm.GetString("Msg_OutDategreater", ci) + " for Si.No - " + RowNumber;
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + strMsg + "');", true);
                        strMessage = "<script>ManualTimeEntry()</script>";
                        Page.RegisterStartupScript("a", strMessage);
                        hdn_InPunchType.Value = "";
                        hdn_OutPunchType.Value = "";
                        return 0;
                    }
                }
                #endregion

                #region InDate-InTime/OutDate-OutTime Validation

                if (txt_InDate.Text != "" && txt_ShiftIn.Text != "" && txt_OutDate.Text != "" && txt_ShiftOut.Text != "")
                {
                    // Runs only when both sides are complete, so dtmIn and dtmOut belong to this
                    // row. For example, in at 22:00 and out at 06:00 the next day gives 8 hours
                    // and passes; exactly 24 hours passes; more than 24 hours, or out before in,
                    // is rejected.
                    TimeSpan tsDateDiff = dtmOut.Subtract(dtmIn);
                    double dbDateDiff = tsDateDiff.TotalHours;


                    if (dbDateDiff > 24)
                    {
                        strMsg = rm.GetString("Msg_DiffBetInandOutTime", ci) + " for Si.No - " + RowNumber;
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + strMsg + "');", true);
                        strMessage = "<script>ManualTimeEntry()</script>";
                        Page.RegisterStartupScript("a", strMessage);
                        hdn_InPunchType.Value = "";
                        hdn_OutPunchType.Value = "";
                        return 0;
                    }
                    if (dbDateDiff < 0)
                    {
                        strMsg = rm.GetString("Msg_InDatetimeGreater", ci) + " for Si.No - " + RowNumber;
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + strMsg + "');", true);
                        strMessage = "<script>ManualTimeEntry()</script>";
                        Page.RegisterStartupScript("a", strMessage);
                        hdn_InPunchType.Value = "";
                        hdn_OutPunchType.Value = "";
                        return 0;
                    }
                }

                #endregion

                #region DOJ Validation

                if (txt_EmployeeId.Text == "")
                {
                    strMsg = rm.GetString("Msg_FillEmployee", ci) + " for Si.No - " + RowNumber;
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + strMsg + "');", true);
                    strMessage = "<script>ManualTimeEntry()</script>";
                    Page.RegisterStartupScript("a", strMessage);
                    hdn_InPunchType.Value = "";
                    hdn_OutPunchType.Value = "";
                    return 0;
                }



                DataSet dsEmployeeId = new DataSet();
                // An employee id that the import lookup does not return is reported as not active,
                // through DisplayMessage, and the row is rejected.
                dsEmployeeId = objManualEntry.getEmployeeAutoIdForImport(txt_EmployeeId.Text);

                // Check whether the employee Id is correct or not

                if (dsEmployeeId.Tables[0].Rows.Count == 0)
                {
                    strMsg = "Unable to Upload.Employee ID - " + txt_EmployeeId.Text + " is not Active Status ";
                    DisplayMessage(strMsg);
                    return 0;
                }

              
                int intEmployeeId = Convert.ToInt32(dsEmployeeId.Tables[0].Rows[0]["Employee_Id"]);



                // With both license pages present, the employee's company must have an approval
                // settings row; the insert pass relies on this row to decide the approval status.
                if (manualEntryExists == 1 && approvalSettingsPageExists == 1)
                {
                    DataSet dsApprovalCheck = objShift.SelectApprovalSettings(base.GetCompanyId(intEmployeeId));
                    if (dsApprovalCheck != null && dsApprovalCheck.Tables.Count > 0 && dsApprovalCheck.Tables[0].Rows.Count == 0)
                    {
                        strMsg = rm.GetString("Msg_ApprovalSettings", ci) + " for Si.No - " + RowNumber;
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + strMsg + "');", true);
                        return 0;
                    }
                }

                string strEmployeeDateOfJoining = string.Empty;

                DataSet dsDt = new DataSet();

                dsDt = objEmployee.GetEmployeeDateOfJoining(txt_EmployeeId.Text, "", "", "S");

                if (dsDt.Tables[0].Rows.Count > 0)
                {
                    if (dsDt.Tables[0].Rows[0]["DateOfJoining"] != System.DBNull.Value)
                    {
                        strEmployeeDateOfJoining = dsDt.Tables[0].Rows[0]["DateOfJoining"].ToString();
                    }
                }

                // The joining-date and shift checks run only when a joining date is found; without
                // one, the row goes straight to the duplicate check.
                if (strEmployeeDateOfJoining != string.Empty)
                {
                    DateTime dtmDateOfJoining = System.DateTime.Parse(strEmployeeDateOfJoining);

                    if (strInDate != string.Empty)
                    {
                        strIsINPunchPresent = "Y";
                        DateTime strInDate1 = System.DateTime.Parse(strInDate);

                        if (strInDate1 < dtmDateOfJoining)
                        {
                            strMsg = rm.GetString("Msg_IndateGreaterThanEmpDOJ", ci) + " for Si.No - " + RowNumber;
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + strMsg + "');", true);
                            strMessage = "<script>ManualTimeEntry()</script>";
                            Page.RegisterStartupScript("a", strMessage);
                            hdn_InPunchType.Value = "";
                            hdn_OutPunchType.Value = "";
                            hdn_InTerminal.Value = "";
                            hdn_OutTerminal.Value = "";
                            return 0;
                        }

                        // The in date's calendar day must have a shift assigned to the employee; a
                        // shift id of 0 rejects the row.
                        intShiftId = objShiftExchange.SelectShiftId(strEmployeeId, strInDate1.Year.ToString(), strInDate1.Month.ToString(), strInDate1.Day.ToString());

                        if (intShiftId == 0)
                        {
                            strMsg = "For Si.No - " + RowNumber + " " + rm.GetString("Msg_ManualTimeEntry", ci);
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + strMsg + "');", true);
                            strMessage = "<script>ManualTimeEntry()</script>";
                            Page.RegisterStartupScript("a", strMessage);
                            hdn_InPunchType.Value = "";
                            hdn_OutPunchType.Value = "";
                            return 0;
                        }

                    }

                    if (strOutdate != string.Empty)
                    {
                        DateTime dtmOutDate = System.DateTime.Parse(strOutdate);

                        if (dtmOutDate < dtmDateOfJoining)
                        {
                            strMsg = rm.GetString("Msg_OutdategreaterthanEmpDOJ", ci) + " for Si.No - " + RowNumber;
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + strMsg + "');", true);
                            strMessage = "<script>ManualTimeEntry()</script>";
                            Page.RegisterStartupScript("a", strMessage);
                            hdn_InPunchType.Value = "";
                            hdn_OutPunchType.Value = "";
                            hdn_InTerminal.Value = "";
                            hdn_OutTerminal.Value = "";
                            return 0;
                        }

                        // The out date is checked for a shift only when the row has no in date, so
                        // a row with both sides is checked against the in date's shift alone.
                        if (strIsINPunchPresent == "N")
                        {
                            intShiftId = objShiftExchange.SelectShiftId(strEmployeeId, dtmOutDate.Year.ToString(), dtmOutDate.Month.ToString(), dtmOutDate.Day.ToString());

                            if (intShiftId == 0)
                            {
                                strMsg = "For Si.No - " + RowNumber + " " + rm.GetString("Msg_ManualTimeEntry", ci);
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + strMsg + "');", true);
                                strMessage = "<script>ManualTimeEntry()</script>";
                                Page.RegisterStartupScript("a", strMessage);
                                hdn_InPunchType.Value = "";
                                hdn_OutPunchType.Value = "";
                                return 0;
                            }


                        }
                    }
                }
                #endregion                  

                #region Already Present Validation
                // A row that CheckManualEntry reports as already present rejects the whole file in
                // this pass; in the insert pass the same result only skips the row.
                count = objManualEntry.CheckManualEntry(strEmployeeId, strInDate, txt_ShiftIn.Text, strOutdate, txt_ShiftOut.Text);
                if (count == 1)
                {
                    strMsg = "For Si.No - " + RowNumber + " " + rm.GetString("Msg_ManualEntryAddedAlready", ci);
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + strMsg + "');", true);
                    strMessage = "<script>ManualTimeEntry()</script>";
                    Page.RegisterStartupScript("a", strMessage);
                    hdn_InPunchType.Value = "";
                    hdn_OutPunchType.Value = "";
                    return 0;
                }
                #endregion
            }
            // Second pass: every row has passed validation, so each row is re-read, its dates are
            // converted again with the same format, and it is either inserted or recorded as
            // already present.
            foreach (DataRow dr in dsTemp.Tables[0].Rows)
            {
                #region Import
                int inTerminalId = 0;
                int outTerminalId = 0;
                int intLeaveRequestAdded = 0;
                string strInDate = string.Empty;
                string strOutdate = string.Empty;
                string strEmployeeId = "";

                RowNumber = dr[0].ToString();
                txt_EmployeeId.Text = dr[1].ToString();
                txt_InDate.Text = Convert.ToString(dr[2]).Replace("'", "");
                txt_ShiftIn.Text = dr[3].ToString();
                hdn_InPunchType.Value = dr[4].ToString();
                txt_OutDate.Text = Convert.ToString(dr[5]).Replace("'", "");
                txt_ShiftOut.Text = dr[6].ToString();
                hdn_OutPunchType.Value = dr[7].ToString();
                txt_Reason.Text = dr[8].ToString();

                strEmployeeId = txt_EmployeeId.Text;
                strInDate = objCommon.DateConvertion(gstrDateFormat, txt_InDate.Text);
                strOutdate = objCommon.DateConvertion(gstrDateFormat, txt_OutDate.Text);

                DataSet dsEmployeeId = new DataSet();
                dsEmployeeId = objManualEntry.getEmployeeAutoIdForImport(txt_EmployeeId.Text);

                // Safe to index the first row here only because the first pass rejected employee
                // ids the lookup does not return.
                int intEmployeeId = Convert.ToInt32(dsEmployeeId.Tables[0].Rows[0]["Employee_Id"]);

                // Checked again because CheckManualEntry runs once more just before each insert,
                // when earlier rows of this pass may already be stored.
                count = objManualEntry.CheckManualEntry(strEmployeeId, strInDate, txt_ShiftIn.Text, strOutdate, txt_ShiftOut.Text);
                if (count == 0)
                {
                    string strInPunchTypeID = hdn_InPunchType.Value;
                    string strOutPunchTypeID = hdn_OutPunchType.Value;

                    // Reader Ids From Punch Entry List
                    if (hdn_InTerminal.Value != "")
                    {
                        // The terminal ids come from FillEntranceDropDown and are the same for
                        // every row; an empty holder stores 0.
                        inTerminalId = Convert.ToInt32(hdn_InTerminal.Value);
                        
                    }
                    else
                    {
                        inTerminalId = 0;
                    }

                    if (hdn_OutTerminal.Value != "")
                    {

                        outTerminalId = Convert.ToInt32(hdn_OutTerminal.Value);
                    }
                    else
                    {
                        outTerminalId = 0;
                    }

                    

                    // The entry time is the request time set in Page_Load, converted through the
                    // same date format as the row dates.
                    string strEntryTime = objCommon.DateConvertion(gstrDateFormat, lbl_EntryDate.Text);

                    string strApprovalStatus = GetManualTimeEntryStatus(strEmployeeId);


                    //Convert Time

                    if (txt_ShiftIn.Text != string.Empty)
                    {
                        // Times are normalised to a 12-hour form with seconds, so 14:30 becomes
                        // 02:30:00 PM, using the current culture's AM/PM designators.
                        txt_ShiftIn.Text = Convert.ToDateTime(txt_ShiftIn.Text).ToString("hh:mm:ss tt");
                    }
                    if (txt_ShiftOut.Text != string.Empty)
                    {
                        txt_ShiftOut.Text = Convert.ToDateTime(txt_ShiftOut.Text).ToString("hh:mm:ss tt");
                    }

                    //Checking Licenses
                    if (manualEntryExists == 1)
                    {
                        if (approvalSettingsPageExists == 1)
                        {
                            int intCompanyId = base.GetCompanyId(intEmployeeId);
                            DataSet dsApprovalSettings = new DataSet();
                            ShiftEvenData objShift = new ShiftEvenData();

                            dsApprovalSettings = objShift.SelectApprovalSettings(intCompanyId);
                            if (dsApprovalSettings != null)
                            {
                                if (dsApprovalSettings.Tables.Count > 0)
                                {
                                    if (dsApprovalSettings.Tables[0].Rows.Count > 0)
                                    {
                                        if (Convert.ToBoolean(dsApprovalSettings.Tables[0].Rows[0]["ManualEntry"]) == false)
                                        {
                                            strApprovalStatus = "Approved";
                                        }
                                    }
                                    else
                                    {
                                        // A missing settings row stops the import here; rows
                                        // inserted earlier in this pass remain, and the counters
                                        // keep their values.
                                        strMsg = rm.GetString("Msg_ApprovalSettings", ci) + " for Si.No - " + RowNumber;
                                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + strMsg + "');", true);
                                        return 0;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        strApprovalStatus = "Approved";
                    }

                    // The reason is trimmed and its single quotes doubled. YearSettings_Id must
                    // already be in ViewState from the first pass, and the insert timestamp is
                    // written as MM/dd/yyyy HH:mm:ss.
                    objManualEntry.InsertManualEntryImport(strEmployeeId, System.DateTime.Parse(strEntryTime),
                        strInDate, txt_ShiftIn.Text, strInPunchTypeID,
                        strOutdate, txt_ShiftOut.Text, strOutPunchTypeID,
                         inTerminalId, outTerminalId, txt_Reason.Text.Trim().Replace("'", "''"),
                         intLeaveRequestAdded, strApprovalStatus, System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss"), gintUserId, 
                         ViewState["YearSettings_Id"].ToString(), 0,1);

                    gintInsertCount++;
                }
                else
                {
                    // Builds the comma-separated list of skipped serial numbers that the upload
                    // handler shows in its alert.
                    if (strRowValue == "")
                    {
                        strRowValue = RowNumber;
                    }
                    else
                    {
                        strRowValue = strRowValue + ',' + RowNumber;
                    }

                    gintAlreadyInsertCount++;
                }          


                #endregion
            }
            // Reached only after every row was inserted or skipped; the counters tell the caller
            // which happened.
            return 1;
        }

       
    }


    /// <summary>
    /// Wraps the message in a script block and registers it as is, so the message must not contain
    /// a single quote or a line break, or it would break the JavaScript string.
    /// </summary>
    private void DisplayMessage(string Message)
    {
        string strMessage2 = "<script language='javascript' type='text/javascript'>";
        strMessage2 = strMessage2 + "alert('" + Message + "');";
        strMessage2 = strMessage2 + " </script>";
        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strMessage2, false);

    }


    public void FillInPunchTypes(string strEntranceId)
    {

        DataSet dsPunchType = new DataSet();

        dsPunchType = objPunchTypes.Select_PunchTypeDetailsByTerminalId(Convert.ToInt32(strEntranceId), "I");

        if (dsPunchType.Tables.Count > 0)
        {
            if (dsPunchType.Tables[0].Rows.Count > 0)
            {
                ddlInPunchTypes.DataSource = dsPunchType;
                ddlInPunchTypes.DataTextField = "PunchType";
                ddlInPunchTypes.DataValueField = "PunchType_Value";
                ddlInPunchTypes.DataBind();
            }

            dsPunchType.Dispose();
        }

    }


    /// <summary>
    /// Mirrors FillInPunchTypes for direction O, filling the list used to check out punch types.
    /// </summary>
    public void FillOutPunchTypes(string strEntranceId)
    {
        DataSet dsOutPunchType = new DataSet();

        dsOutPunchType = objPunchTypes.Select_PunchTypeDetailsByTerminalId(Convert.ToInt32(strEntranceId), "O");

        if (dsOutPunchType.Tables.Count > 0)
        {
            if (dsOutPunchType.Tables[0].Rows.Count > 0)
            {
                ddlOutPunchTypes.DataSource = dsOutPunchType;
                ddlOutPunchTypes.DataTextField = "PunchType";
                ddlOutPunchTypes.DataValueField = "PunchType_Value";
                ddlOutPunchTypes.DataBind();
            }
        }

        ddlOutPunchTypes.Dispose();
    }
}
