/*
 * Collects and saves a terminal data type: where punch records are read from and how their fields
 * are laid out, for a delimited file, a fixed-length file, an SQL Server table ("RDBMS") or an MDB
 * file. Page_Load localizes the form, hands the client script its alert texts, checks add rights,
 * binds brands on the first request, and on postbacks re-enables date/time inputs to match the
 * radio buttons. btnSave_Click reads only the panel picked in ddlFileType, checks folders or the
 * database, rejects duplicates through CheckTerminalDatatype and inserts with
 * Update_TerminalDatatype. txtNumberOfFields_TextChanged fills the delimited panel's field lists.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Reflection;
using System.Data.SqlClient;
using System.Text;

using System.Web;
using System.Web.SessionState;
using System.IO.Ports;

public partial class Masters_TA_UI_Master_TerminalDatatypeAdd : Base.BasePage, IRequiresSessionState
{
    /// <summary>
    /// Used only by UserRights, which stores its result in ds_Checkuser.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();

    TerminalDatatypeEventData objTerminalDatatype = new TerminalDatatypeEventData();
    cls_Common objCommon = new cls_Common();

    /// <summary>
    /// Set at the top of Page_Load from the session language, before LoadStrings and every alert
    /// reads it.
    /// </summary>
    ResourceManager rm;
    /// <summary>
    /// The thread's formatting culture, passed to most GetString calls. Calls that omit it, such as
    /// those for the SetAlertMessages texts, use the thread's UI culture instead, so the two can
    /// differ if those cultures differ.
    /// </summary>
    CultureInfo ci;
    /// <summary>
    /// The session's EmpAutoID, or 0 when it is absent. It is passed to Update_TerminalDatatype
    /// with the insert.
    /// </summary>
    int gintUserId;



    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        string strCulture = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new System.Resources.ResourceManager(strCulture, Assembly.Load("App_GlobalResources"));

        ci = Thread.CurrentThread.CurrentCulture;

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        // Runs on every request, postbacks included, so captions always follow the session
        // language.
        LoadStrings(ci);
        gintUserId = Convert.ToInt32(Session["EmpAutoID"]);

        // Builds one script that calls MaxLengthh and then SetAlertMessages with 51 localized
        // texts. The texts are passed by position, so inserting, removing or reordering one shifts
        // every later argument the client receives.
        string strMessages = "";
        strMessages += "<script language='javascript'>";
        strMessages = strMessages + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        strMessages = strMessages + "SetAlertMessages('" + rm.GetString("Alert_SelectBrandType") + "','" + rm.GetString("Alert_FillRawDataFormat") + "','" + rm.GetString("Alert_SelectFileType") + "','" + rm.GetString("Alert_FillDelimiterSourcePath") + "','" + rm.GetString("Alert_FillDelimiterBackupPath") + "','" + rm.GetString("Alert_CheckBackupTypeRadioButton") + "',";
        strMessages = strMessages + "'" + rm.GetString("Alert_FillNumberOfFieldsPath") + "','" + rm.GetString("Alert_FillDelimiter") + "','" + rm.GetString("ALert_SelectReaderNumber") + "','" + rm.GetString("ALert_SelectCardNumber") + "','" + rm.GetString("Alert_CheckRadioButton") + "','" + rm.GetString("ALert_SelectDate") + "',";
        strMessages = strMessages + "'" + rm.GetString("Alert_EnterDateFormat") + "','" + rm.GetString("Alert_SelectTime") + "','" + rm.GetString("Alert_EnterTimeFormat") + "','" + rm.GetString("Alert_SelectDateTime") + "','" + rm.GetString("Alert_EnterDateTimeFormat") + "','" + rm.GetString("ReqField_PunchType") + "',";
        strMessages = strMessages + "'" + rm.GetString("Alert_SelectTransactionIdentifier") + "','" + rm.GetString("Alert_EnterTransactionIndentifierValue") + "','" + rm.GetString("ALert_SelectdifferentFieldNamesintheDropdownLists") + "','" + rm.GetString("Alert_FillSourcePath") + "','" + rm.GetString("Alert_FillBackupPath") + "','" + rm.GetString("Alert_FillReaderNumberFrom") + "',"; //6
        strMessages = strMessages + "'" + rm.GetString("Alert_FillReaderNumberTo") + "','" + rm.GetString("Alert_FillCardNumberFrom") + "','" + rm.GetString("Alert_FillCardNumberTo") + "','" + rm.GetString("Alert_FillDateFrom") + "','" + rm.GetString("Alert_FillDateTo") + "','" + rm.GetString("Alert_FillTimeFrom") + "',"; //6
        strMessages = strMessages + "'" + rm.GetString("Alert_FillTimeTo") + "','" + rm.GetString("Alert_FillDateTimeFrom") + "','" + rm.GetString("Alert_FillDateTimeTo") + "','" + rm.GetString("Alert_FillPunchTypeFrom") + "','" + rm.GetString("Alert_FillPunchTypeTo") + "','" + rm.GetString("Alert_EnterTransactionIdentifierFrom") + "',"; //6
        strMessages = strMessages + "'" + rm.GetString("Alert_EnterTransactionIdentifierTo") + "','" + rm.GetString("Alert_FillConnectionString") + "','" + rm.GetString("Aleart_FillDBDatabaseName") + "','" + rm.GetString("Aleart_FillDBServerName") + "','" + rm.GetString("Aleart_FillMDBDataSource") + "','" + rm.GetString("Alert_FillTableName") + "','" + rm.GetString("Alert_FillReaderNumberFieldName") + "','" + rm.GetString("Alert_FillCardNumberFieldName") + "','" + rm.GetString("Alert_FillDateTimeFieldName") + "',"; //9
        strMessages = strMessages + "'" + rm.GetString("Alert_FillDateFieldName") + "','" + rm.GetString("Alert_FillTimeFieldName") + "','" + rm.GetString("Alert_FillPunchTypeFieldName") + "','" + rm.GetString("Alert_EnterTransactionIdentifier") + "','" + rm.GetString("Alert_EnterFlagFieldName") + "','" + rm.GetString("Alert_ConfirmSave") + "');"; //6
        strMessages = strMessages + "</script>";
        // Registered under the key "SetAlertMessages". A second registration with the same key in
        // one request is ignored, and startup scripts are emitted at the end of the form, after
        // its controls.
        Page.RegisterStartupScript("SetAlertMessages", strMessages);

        // Runs after localization and script registration. When the right is missing, the redirect
        // ends the request and that earlier work is discarded.
        UserRights();

        // First request only: the stored file type is cleared, the file type list goes back to its
        // first item, and every RDBMS/MDB text box starts empty.
        if (!Page.IsPostBack)
        {
            txtRawDataFormat.Focus();
            ViewState["FileType"] = string.Empty;
            ddlFileType.SelectedIndex = 0;
            txtConnectionString.Text = "";
            txtServerName.Text = "";
            txtDBName.Text = "";
            txtDBUserName.Text = "";
            txtDBPassword.Text = "";
            txtMDBDataSource.Text = "";
            txtMDBUserName.Text = "";
            txtMDBPassword.Text = "";
            txtTableName.Text = "";
            txtRDBMSReaderNo.Text = "";
            txtRDBMSCardNo.Text = "";
            txtRDBMSDate.Text = "";
            txt_RDBMSDateFormat.Text = "";
            txtRDBMSTime.Text = "";
            txt_RDBMSTimeFormat.Text = "";
            txtRDBMSDateTime.Text = "";
            txtRDBMSType.Text = "";
            txt_RDBMSTransactionIdentifier.Text = "";
            txt_TIValue.Text = "";
            txt_FlagField.Text = "";

            DataSet ds = new DataSet();
            // Brands show DisplayName and carry KeyValue as the value. The localized "Select"
            // item, whose value equals its text, is inserted at index 0 only when at least one
            // brand came back.
            ds = objTerminalDatatype.SelectBrandDetails();
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddlBrandType.DataSource = ds.Tables[0];
                ddlBrandType.DataTextField = "DisplayName";
                ddlBrandType.DataValueField = "KeyValue";
                ddlBrandType.DataBind();
                ddlBrandType.Items.Insert(0, rm.GetString("Select", ci));
            }
            ds.Dispose();
            // Each option gets a title tooltip showing its own text. ListItem attributes are not
            // stored in view state, so these titles appear only on the first render.
            foreach (ListItem t in ddlBrandType.Items)
            {
                t.Attributes.Add("title", t.Text);
            }

            // The menu call names item "223", while the rights check in UserRights asks about item
            // 10.
            objCommon.menu("Terminal", "223");
        }



        // On every postback, including the one that fires btnSave_Click, which runs after
        // Page_Load, each panel's date/time choice is re-applied. The combined inputs are enabled
        // only when the panel's combined radio is checked; otherwise the separate date and time
        // inputs are enabled. Example: with rbtDelDateTime unchecked, ddlDateTime and its format
        // box are disabled while ddlDate, ddlTime and their format boxes are enabled.
        if (Page.IsPostBack)
        {
            if (rbtDelDateTime.Checked == true)
            {
                ddlDateTime.Enabled = true;
                txt_DelDateTimeFormat.Enabled = true;
                ddlDate.Enabled = false;
                txt_DelDateFormat.Enabled = false;
                ddlTime.Enabled = false;
                txt_DelTimeFormat.Enabled = false;
            }
            else
            {
                ddlDateTime.Enabled = false;
                txt_DelDateTimeFormat.Enabled = false;
                ddlDate.Enabled = true;
                txt_DelDateFormat.Enabled = true;
                ddlTime.Enabled = true;
                txt_DelTimeFormat.Enabled = true;
            }



            // Same rule for the fixed-length panel: the combined from/to positions and format
            // against the separate date and time positions and formats.
            if (rbtFLDateTime.Checked == true)
            {
                txtFL_DateTimeFrom.Enabled = true;
                txtFL_DateTimeTo.Enabled = true;
                txt_FLDateTimeFormat.Enabled = true;
                txtFL_DateFrom.Enabled = false;
                txtFL_DateTo.Enabled = false;
                txt_FLDateFormat.Enabled = false;
                txtFL_TimeFrom.Enabled = false;
                txtFL_TimeTo.Enabled = false;
                txt_FLTimeFormat.Enabled = false;
            }
            else
            {
                txtFL_DateTimeFrom.Enabled = false;
                txtFL_DateTimeTo.Enabled = false;
                txt_FLDateTimeFormat.Enabled = false;
                txtFL_DateFrom.Enabled = true;
                txtFL_DateTo.Enabled = true;
                txt_FLDateFormat.Enabled = true;
                txtFL_TimeFrom.Enabled = true;
                txtFL_TimeTo.Enabled = true;
                txt_FLTimeFormat.Enabled = true;
            }

            // Same rule for the database panel, whose text boxes the RDBMS and MDB branches of
            // btnSave_Click both read.
            if (rbtDateTime.Checked == true)
            {
                txtRDBMSDateTime.Enabled = true;
                txt_RDBMSDateTimeFormat.Enabled = true;
                txtRDBMSDate.Enabled = false;
                txt_RDBMSDateFormat.Enabled = false;
                txtRDBMSTime.Enabled = false;
                txt_RDBMSTimeFormat.Enabled = false;
            }
            else
            {
                txtRDBMSDateTime.Enabled = false;
                txt_RDBMSDateTimeFormat.Enabled = false;
                txtRDBMSDate.Enabled = true;
                txt_RDBMSDateFormat.Enabled = true;
                txtRDBMSTime.Enabled = true;
                txt_RDBMSTimeFormat.Enabled = true;
            }
        }
    }//end pg load

    /// <summary>
    /// Reads the panel chosen in ddlFileType into the locals below, validates it and inserts. Every
    /// local starts at an empty or neutral value and only the chosen branch fills its own, so the
    /// calls below always receive the full argument list with unused parts empty or zero. If the
    /// selected value matches none of the four branches, everything stays at these defaults and
    /// still goes to the duplicate check and the insert.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        #region " Variables Declaration "
        string rawFormat = "";
        string delimiterSourePath = "";
        string delimiterbackupPath = "";
        string backupType = "";
        string delDelimiter = "";
        string delStringEncloseBy = "";
        string delReaderNoField = "";
        string delCardNoField = "";
        string delDateField = "";
        string delTimeField = "";
        string delDateTimeField = "";
        string delPunchTypeField = "";
        string delTransactionIndetifierField = "";
        string delTransIdentifierValue = "";
        string delDateSeperateFormat = "";
        string delTimeSeperateFormat = "";
        string delDateTimeCombineFormat = "";
        string conString = "";
        string tableName = "";
        string mdbReaderNoField = "";
        string mdbCardNo = "";
        string mdbDateField = "";
        string mdbTimeField = "";
        string mdbDateTimeField = "";
        string mdbPunchType = "";
        string mdbTransactionIdentifier = "";
        string rdbmsReaderNoField = "";
        string rdbmsDelDateTimeField = "";
        string rdbmsDelDateField = "";
        string rdbmsDelTimeField = "";
        string rdbmsCardNo = "";
        string rdbmsPunchType = "";
        string rdbmsTransactionIdentifier = "";
        string rdbmsFlag = "";
        int delNoOfFields = 0;
        // 2 means neither date radio was checked; the branches set 1 for one combined date-time
        // field and 0 for separate date and time. FLDateMethod, strDeltaFec2 (used by RDBMS) and
        // mdbDateMethod follow the same 2/1/0 scheme.
        int delDateMethod = 2;
        int delEmployeeIDWithinTADataFiles = 0;
        int delFileTransactionIndentifier = 0;
        int FLReaderNoFrom = 0;
        int FLReaderNoTo = 0;
        int FLCardNoFrom = 0;
        int FLCardNoTo = 0;
        int FLDateMethod = 2;
        int FLDateTimeFrom = 0;
        int FLDateTimeTo = 0;
        int FLDateFrom = 0;
        int FLDateTo = 0;
        int FLTimeFrom = 0;
        int FLTimeTo = 0;
        int FLPunchTypeFrom = 0;
        int FLPunchTypeTo = 0;
        int FLTransactionIndetifierFrom = 0;
        int FLTransactionIndetifierTo = 0;
        int strDeltaFec2 = 2;
        int mdbDateMethod = 2;
        // Becomes 1 only for RDBMS or MDB with separate date and time and chkEncrypted ticked.
        int delEncrypted = 0;
        int TerminalType = 0;
        #endregion " Variables Declaration "

        // Read for every file type. When the duplicate check fails, focus goes back to this box.
        rawFormat = txtRawDataFormat.Text.Trim();
        // Branches compare SelectedValue, so the localized text that LoadStrings writes on the
        // first item does not change which branch runs.
        if (ddlFileType.SelectedValue == "Delimiter")
        {

            delimiterSourePath = txtDelimiterSourePath.Text.Trim();
            delimiterbackupPath = txtDelimiterBackupPath.Text.Trim();



            // Directory.Exists looks at the web server's own file system, under the identity the
            // site runs as, and returns false for a blank path. The first missing folder stops the
            // save with its alert.
            if (!(Directory.Exists(delimiterSourePath)))
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidFileSourcePath", ci) + "');", true);
                return;
            }

            if (!(Directory.Exists(delimiterbackupPath)))
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidFileBackupPath", ci) + "');", true);
                return;
            }


            // Move maps to "MF" and Rename to "SF"; with neither checked, backupType stays empty.
            if (rbt_DelMove.Checked == true)
            {
                backupType = "MF";
            }
            else if (rbt_DelRename.Checked == true)
            {
                backupType = "SF";
            }


            // int.Parse throws FormatException on blank or non-numeric text, which ends the
            // request before any save.
            delNoOfFields = int.Parse(txtNumberOfFields.Text.Trim());
            delDelimiter = txtDelimiter.Text.Trim();
            delStringEncloseBy = txtStringEnclosedBy.Text.Trim();

            // What gets stored is the item's text, such as "Field2" from
            // txtNumberOfFields_TextChanged, or "-Select-" when nothing was chosen.
            delReaderNoField = ddlReaderNo.SelectedItem.Text;
            // One employee-id flag serves all file types. The delimited, fixed-length and database
            // panels each have their own checkbox, numbered 1, 2 and 3.
            if (chk_EmployeeId1.Checked == true)
            {
                delEmployeeIDWithinTADataFiles = 1;
            }
            delCardNoField = ddlCardNo.SelectedItem.Text;

            // Combined stores one field and its format. Separate stores the date and time fields
            // with their own formats. The other side's variables stay empty.
            if (rbtDelDateTime.Checked == true)
            {
                delDateMethod = 1;
                delDateTimeField = ddlDateTime.SelectedItem.Text;
                delDateTimeCombineFormat = txt_DelDateTimeFormat.Text.Trim();
            }
            else if (rbtDelDateTimeSeperate.Checked == true)
            {
                delDateMethod = 0;
                delDateField = ddlDate.SelectedItem.Text;
                delDateSeperateFormat = txt_DelDateFormat.Text.Trim();
                delTimeField = ddlTime.SelectedItem.Text;
                delTimeSeperateFormat = txt_DelTimeFormat.Text.Trim();
            }

            delPunchTypeField = ddlType.SelectedItem.Text;

            // The identifier field and its value are read only when this box is ticked; otherwise
            // both stay empty and the flag stays 0.
            if (chk_DelTransIdentifier.Checked == true)
            {
                delFileTransactionIndentifier = 1;
                delTransactionIndetifierField = ddlTransactionIdentifier.SelectedItem.Text;
                delTransIdentifierValue = txtDel_TIValue.Text.Trim();
            }


        }
        else if (ddlFileType.SelectedValue == "Fixed Length")
        {
            // Fixed-length paths reuse the delimiter path variables, so they travel in the same
            // arguments of the save call. They get the same folder checks as the delimited panel.
            delimiterSourePath = txtFLSourcePath.Text.Trim();
            delimiterbackupPath = txtFLBackupPath.Text.Trim();



            if (!(Directory.Exists(delimiterSourePath)))
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidFileSourcePath", ci) + "');", true);
                return;
            }

            if (!(Directory.Exists(delimiterbackupPath)))
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidFileBackupPath", ci) + "');", true);
                return;
            }

            if (rbt_FLMove.Checked == true)
            {
                backupType = "MF";
            }
            else if (rbt_FLRename.Checked == true)
            {
                backupType = "SF";
            }

            // Each field is a From/To pair of character positions in a fixed-length line. Every
            // pair is parsed with int.Parse, which throws on blank or non-numeric text.
            FLReaderNoFrom = int.Parse(txtFL_ReaderNoFrom.Text.Trim());
            FLReaderNoTo = int.Parse(txtFL_ReaderNoTo.Text.Trim());
            if (chk_EmployeeId2.Checked == true)
            {
                delEmployeeIDWithinTADataFiles = 1;
            }
            FLCardNoFrom = int.Parse(txtFL_CardNoFrom.Text.Trim());
            FLCardNoTo = int.Parse(txtFL_CardNoTo.Text.Trim());
            if (rbtFLDateTime.Checked == true)
            {
                FLDateMethod = 1;
                FLDateTimeFrom = int.Parse(txtFL_DateTimeFrom.Text.Trim());
                FLDateTimeTo = int.Parse(txtFL_DateTimeTo.Text.Trim());
                // The format variables are shared by all file types and hold whichever panel's
                // formats were read.
                delDateTimeCombineFormat = txt_FLDateTimeFormat.Text.Trim();
            }
            else if (rbtFLDateTimeSeperate.Checked == true)
            {
                FLDateMethod = 0;
                FLDateFrom = int.Parse(txtFL_DateFrom.Text.Trim());
                FLDateTo = int.Parse(txtFL_DateTo.Text.Trim());
                delDateSeperateFormat = txt_FLDateFormat.Text.Trim();
                FLTimeFrom = int.Parse(txtFL_TimeFrom.Text.Trim());
                FLTimeTo = int.Parse(txtFL_TimeTo.Text.Trim());
                delTimeSeperateFormat = txt_FLTimeFormat.Text.Trim();
            }

            FLPunchTypeFrom = int.Parse(txtFL_TypeFrom.Text.Trim());
            FLPunchTypeTo = int.Parse(txtFL_TypeTo.Text.Trim());
            // As in the delimited panel, the identifier positions and value are read only when
            // this box is ticked.
            if (chk_FLTransIdentifier.Checked == true)
            {
                delFileTransactionIndentifier = 1;
                FLTransactionIndetifierFrom = int.Parse(txtFL_TransIdentifierFrom.Text.Trim());
                FLTransactionIndetifierTo = int.Parse(txtFL_TransIdentifierTo.Text.Trim());
                delTransIdentifierValue = txtFL_TIValue.Text.Trim();
            }



        }
        else if (ddlFileType.SelectedValue == "RDBMS")
        {
            // Builds an SQL Server OLE DB connection string from the server, database, user and
            // password boxes and ends it with ";".
            string strConnectionString = "";
            OleDbConnectionStringBuilder rdbmsBuilder = new OleDbConnectionStringBuilder();
            rdbmsBuilder.Provider = "SQLOLEDB.1";
            rdbmsBuilder.DataSource = txtServerName.Text;
            rdbmsBuilder["Initial Catalog"] = txtDBName.Text;
            rdbmsBuilder["User Id"] = txtDBUserName.Text;
            rdbmsBuilder["pwd"] = txtDBPassword.Text;
            strConnectionString = rdbmsBuilder.ConnectionString + ";";

            // The built string is written into txtConnectionString and read back trimmed, so the
            // box, conString and the validator all hold the same text.
            txtConnectionString.Text = "";
            txtConnectionString.Text = strConnectionString;

            conString = txtConnectionString.Text.Trim();
            string encryptedString;
            encryptedString = Encryption.Encrypt(conString, "");
            tableName = txtTableName.Text.Trim();

            // Unlike the delimited panel's dropdowns, these column names are typed in, and the
            // validator below checks them against the table.
            rdbmsReaderNoField = txtRDBMSReaderNo.Text.Trim();
            if (chk_EmployeeId3.Checked == true)
            {
                delEmployeeIDWithinTADataFiles = 1;
            }
            rdbmsCardNo = txtRDBMSCardNo.Text.Trim();
            // strDeltaFec2 is the RDBMS date method: 1 for one combined column, 0 for separate
            // date and time columns.
            if (rbtDateTime.Checked == true)
            {
                strDeltaFec2 = 1;
                rdbmsDelDateTimeField = txtRDBMSDateTime.Text.Trim();
                delDateTimeCombineFormat = txt_RDBMSDateTimeFormat.Text.Trim();
            }
            else if (rbtDateTimeSeperate.Checked == true)
            {
                strDeltaFec2 = 0;
                rdbmsDelDateField = txtRDBMSDate.Text.Trim();
                delDateSeperateFormat = txt_RDBMSDateFormat.Text.Trim();
                rdbmsDelTimeField = txtRDBMSTime.Text.Trim();
                delTimeSeperateFormat = txt_RDBMSTimeFormat.Text.Trim();
                // chkEncrypted is read only for separate date and time; with combined date-time,
                // delEncrypted stays 0.
                if (chkEncrypted.Checked == true)
                {
                    delEncrypted = 1;
                }
            }
            rdbmsPunchType = txtRDBMSType.Text;
            if (chk_TransIdentifier.Checked == true)
            {
                delFileTransactionIndentifier = 1;
                rdbmsTransactionIdentifier = txt_RDBMSTransactionIdentifier.Text.Trim();
                delTransIdentifierValue = txt_TIValue.Text;
            }
            // The flag column is read for RDBMS and MDB alike, and the validator always checks it.
            rdbmsFlag = txt_FlagField.Text.Trim();

            // The overload is chosen by argument count: eight strings for one combined date-time
            // column, nine for separate date and time columns. If neither date radio is checked,
            // succeed stays false and the save ends with no message.
            bool succeed = false;
            if (rbtDateTime.Checked == true)
            {
                succeed = Validate_ConnectionString_Database_Table_Fields(conString, tableName, rdbmsReaderNoField, rdbmsCardNo, rdbmsDelDateTimeField, rdbmsPunchType, rdbmsTransactionIdentifier, rdbmsFlag);
            }
            else if (rbtDateTimeSeperate.Checked == true)
            {
                succeed = Validate_ConnectionString_Database_Table_Fields(conString, tableName, rdbmsReaderNoField, rdbmsCardNo, rdbmsDelDateField, rdbmsDelTimeField, rdbmsPunchType, rdbmsTransactionIdentifier, rdbmsFlag);
            }

            if (!(succeed == true))
            {
                return;
            }
            // Written only after the database checks pass, and only by this branch.
            ViewState["FileType"] = ddlFileType.SelectedValue;
        }
        else if (ddlFileType.SelectedValue == "MDB")
        {
            // MDB builds a Jet OLE DB string from the data source path, user id and password.
            // Unlike RDBMS, it opens no connection and checks no table or column before saving.
            string strConnectionString;
            OleDbConnectionStringBuilder mdbBuilder = new OleDbConnectionStringBuilder();
            mdbBuilder.Provider = "Microsoft.Jet.OLEDB.4.0";
            mdbBuilder.DataSource = txtMDBDataSource.Text;
            mdbBuilder["user id"] = txtMDBUserName.Text;
            mdbBuilder["password"] = txtMDBPassword.Text;
            strConnectionString = mdbBuilder.ConnectionString + ";";
            txtConnectionString.Text = "";
            txtConnectionString.Text = strConnectionString;

            conString = txtConnectionString.Text.Trim();
            tableName = txtTableName.Text.Trim();
            // MDB reads the same text boxes as RDBMS for the table and columns, and its flag
            // column goes into rdbmsFlag.
            mdbReaderNoField = txtRDBMSReaderNo.Text.Trim();
            if (chk_EmployeeId3.Checked == true)
            {
                delEmployeeIDWithinTADataFiles = 1;
            }

            mdbCardNo = txtRDBMSCardNo.Text.Trim();
            if (rbtDateTime.Checked == true)
            {
                mdbDateMethod = 1;
                mdbDateTimeField = txtRDBMSDateTime.Text.Trim();
                delDateTimeCombineFormat = txt_RDBMSDateTimeFormat.Text.Trim();
            }
            else if (rbtDateTimeSeperate.Checked == true)
            {
                mdbDateMethod = 0;
                mdbDateField = txtRDBMSDate.Text.Trim();
                delDateSeperateFormat = txt_RDBMSDateFormat.Text.Trim();
                mdbTimeField = txtRDBMSTime.Text.Trim();
                delTimeSeperateFormat = txt_RDBMSTimeFormat.Text.Trim();
                if (chkEncrypted.Checked == true)
                {
                    delEncrypted = 1;
                }
            }
            mdbPunchType = txtRDBMSType.Text.Trim();
            if (chk_TransIdentifier.Checked == true)
            {
                delFileTransactionIndentifier = 1;
                mdbTransactionIdentifier = txt_RDBMSTransactionIdentifier.Text.Trim();
                delTransIdentifierValue = txt_TIValue.Text.Trim();
            }
            rdbmsFlag = txt_FlagField.Text.Trim();
        }

        // 1 when rb_Yes is checked, otherwise 0. It is passed last to the insert.
        if (rb_Yes.Checked == true)
            TerminalType = 1;
        else
            TerminalType = 0;

        try
        {
            // The duplicate check gets mode 'I', id 0 and a subset of the values, with the
            // connection string as typed. Zero lets the insert run; any other value shows the
            // duplicate alert and returns with focus on the raw format box.
            int strStatus = objTerminalDatatype.CheckTerminalDatatype('I', 0, rawFormat, ddlFileType.SelectedValue, delimiterSourePath, delimiterbackupPath, delNoOfFields, delDelimiter, delStringEncloseBy, delReaderNoField, delCardNoField, delDateMethod, delDateField, delTimeField, delDateTimeField, delPunchTypeField, FLReaderNoFrom, FLReaderNoTo, FLCardNoFrom, FLCardNoTo, FLDateMethod, FLDateFrom, FLDateTo, FLTimeFrom, FLTimeTo, FLDateTimeFrom, FLDateTimeTo, FLPunchTypeFrom, FLPunchTypeTo, conString, tableName, mdbReaderNoField, mdbCardNo, mdbDateMethod, mdbDateField, mdbTimeField, mdbDateTimeField, mdbPunchType, rdbmsReaderNoField, rdbmsCardNo, strDeltaFec2, rdbmsDelDateField, rdbmsDelTimeField, rdbmsDelDateTimeField, rdbmsPunchType, rdbmsFlag);

            if (strStatus == 0)
            {
                // Besides the checked values, the insert also gets the backup type,
                // transaction-identifier settings, formats, encryption flag, user id, brand key
                // and terminal type. The connection string goes through Encryption.Encrypt first.
                objTerminalDatatype.Update_TerminalDatatype("I", 0, rawFormat, ddlFileType.SelectedValue, delimiterSourePath, delimiterbackupPath, backupType, delNoOfFields, delDelimiter, delStringEncloseBy, delReaderNoField, delCardNoField, delDateMethod, delDateField, delTimeField, delDateTimeField, delPunchTypeField, delTransactionIndetifierField, FLReaderNoFrom, FLReaderNoTo, FLCardNoFrom, FLCardNoTo, FLDateMethod, FLDateFrom, FLDateTo, FLTimeFrom, FLTimeTo, FLDateTimeFrom, FLDateTimeTo, FLPunchTypeFrom, FLPunchTypeTo, FLTransactionIndetifierFrom, FLTransactionIndetifierTo, Encryption.Encrypt(conString, ""), tableName, mdbReaderNoField, mdbCardNo, mdbDateMethod, mdbDateField, mdbTimeField, mdbDateTimeField, mdbPunchType, mdbTransactionIdentifier, rdbmsReaderNoField, rdbmsCardNo, strDeltaFec2, rdbmsDelDateField, rdbmsDelTimeField, rdbmsDelDateTimeField, rdbmsPunchType, rdbmsTransactionIdentifier, rdbmsFlag, delEmployeeIDWithinTADataFiles, delDateTimeCombineFormat, delDateSeperateFormat, delTimeSeperateFormat, delEncrypted, delFileTransactionIndentifier, delTransIdentifierValue, gintUserId, ddlBrandType.SelectedValue, TerminalType);
            }
            else
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_DuplicateTerminalDataType", ci) + "');", true);
                txtRawDataFormat.Focus();
                return; ;
            }

        }
        catch (Exception ex)
        {
            throw ex;
        }

        // Reached only after a successful insert. addScriptTags is false because the string
        // carries its own script tags. location.replace swaps this page's history entry for the
        // list page, so Back does not return to the submitted form.
        string strMessage = "";
        strMessage += "<script language='javascript'>";
        strMessage = strMessage + "alert('" + rm.GetString("Alert_TerminalDataTypesavedsuccessfully", ci) + "');";
        strMessage += "location.replace('TA_UI_Master_TerminalDatatype.aspx');";
        strMessage += "</script>";
        System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strMessage, false);
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_TerminalDatatype.aspx");
    }

    /// <summary>
    /// Rebuilds the delimited panel's seven field dropdowns as "-Select-" followed by Field1 to
    /// FieldN, which drops any earlier choices. short.TryParse gives 0 for blank, non-numeric or
    /// out-of-range text (above 32767), leaving only the placeholder, and a negative count adds
    /// nothing. Example: "3" gives -Select-, Field1, Field2, Field3 in every list.
    /// </summary>
    protected void txtNumberOfFields_TextChanged(object sender, EventArgs e)
    {
        ddlReaderNo.Items.Clear();
        ddlCardNo.Items.Clear();
        ddlDate.Items.Clear();
        ddlTime.Items.Clear();
        ddlDateTime.Items.Clear();
        ddlType.Items.Clear();
        ddlTransactionIdentifier.Items.Clear();
        ddlReaderNo.Items.Add("-Select-");
        ddlCardNo.Items.Add("-Select-");
        ddlDate.Items.Add("-Select-");
        ddlTime.Items.Add("-Select-");
        ddlDateTime.Items.Add("-Select-");
        ddlType.Items.Add("-Select-");
        ddlTransactionIdentifier.Items.Add("-Select-");
        short fieldCount;
        short.TryParse(txtNumberOfFields.Text, out fieldCount);
        for (int count = 1; count <= fieldCount; count++)
        {
            ddlReaderNo.Items.Add("Field" + count);
            ddlCardNo.Items.Add("Field" + count);
            ddlDate.Items.Add("Field" + count);
            ddlTime.Items.Add("Field" + count);
            ddlDateTime.Items.Add("Field" + count);
            ddlType.Items.Add("Field" + count);
            ddlTransactionIdentifier.Items.Add("Field" + count);
        }
    }

    #region "Readresources"

    /// <summary>
    /// Sets the captions on all three panels from resources in the given culture; one key serves
    /// the matching label on each panel. ddlFileType.Items[0] is written by index, so the file type
    /// list must already hold an item when this runs.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lbl_Rawformat.Text = rm.GetString("TerminalDataType_RawDataFormat", ci);
        lbl_Filetype.Text = rm.GetString("TerminalDataType_FileType", ci);
        lbl_FileSourcePath1.Text = rm.GetString("TerminalDataType_File_Src_Path", ci);
        lbl_FileBackupPath1.Text = rm.GetString("TerminalDataType_File_Backup_Path", ci);
        lbl_DelBackupType.Text = rm.GetString("TerminalDataType_BackupType", ci);
        rbt_DelMove.Text = rm.GetString("rbtn_TerminalDataType_Move", ci);
        rbt_DelRename.Text = rm.GetString("rbtn_TerminalDataType_Rename", ci);

        lbl_NumberofFields.Text = rm.GetString("TerminalDataType_No_Of_Fields", ci);
        lbl_Delimiter.Text = rm.GetString("TerminalDataType_Delimiter", ci);
        lbl_StringEnclosedBy.Text = rm.GetString("TerminalDataType_Str_Enclosed_By", ci);
        lbl_OurFormat1.Text = rm.GetString("TerminalDataType_OurFormat", ci);
        lbl_RawFileFields1.Text = rm.GetString("TerminalDataType_RawFileFields", ci);
        lbl_ReaderNo1.Text = rm.GetString("TerminalDataType_Reader_No", ci);
        lbl_CardNo1.Text = rm.GetString("TerminalDataType_Card_No", ci);
        chk_EmployeeId1.Text = rm.GetString("email_EmployeeId", ci);
        lbl_DateandTime1.Text = rm.GetString("TerminalDataType_Date_And_Time", ci);
        lbl_DateandTime2.Text = rm.GetString("TerminalDataType_Date_And_Time", ci);
        lbl_Date1.Text = rm.GetString("Reports_Date", ci);
        lbl_Time1.Text = rm.GetString("TerminalDataType_Time", ci);
        lbl_DelDateTimeFormat.Text = rm.GetString("TerminalDataType_DateTimeFormat", ci);
        lbl_DelDateFormat.Text = rm.GetString("DateandTimeFormat_DateFormat", ci);
        lbl_DelTimeFormat.Text = rm.GetString("DateandTimeFormat_TimeFormat", ci);
        lbl_Type1.Text = rm.GetString("PunchTypes_PunchTypes", ci);
        lbl_TransactionIdentifier1.Text = rm.GetString("TerminalDataType_TransactionIdentifier", ci);
        chk_DelTransIdentifier.Text = rm.GetString("TerminalDataType_TransactionIdentifier", ci);
        lblDel_TIValue.Text = rm.GetString("TerminalDataType_TransactionIdentifier_Value", ci);


        lbl_FileSourcePath2.Text = rm.GetString("TerminalDataType_File_Src_Path", ci);
        lbl_FileBackupPath2.Text = rm.GetString("TerminalDataType_File_Backup_Path", ci);
        lbl_FLBackupType.Text = rm.GetString("TerminalDataType_BackupType", ci);
        rbt_FLMove.Text = rm.GetString("rbtn_TerminalDataType_Move", ci);
        rbt_FLRename.Text = rm.GetString("rbtn_TerminalDataType_Rename", ci);
        lbl_OurFormat2.Text = rm.GetString("TerminalDataType_OurFormat", ci);
        lbl_RawFileFields2.Text = rm.GetString("TerminalDataType_RawFileFields", ci);
        lbl_ReaderNo2.Text = rm.GetString("TerminalDataType_Reader_No", ci);
        lbl_CardNo2.Text = rm.GetString("TerminalDataType_Card_No", ci);
        chk_EmployeeId2.Text = rm.GetString("email_EmployeeId", ci);
        lbl_Date2.Text = rm.GetString("Reports_Date", ci);
        lbl_Time2.Text = rm.GetString("TerminalDataType_Time", ci);
        lbl_DateandTime3.Text = rm.GetString("TerminalDataType_Date_And_Time", ci);
        lbl_FLDateTimeFormat.Text = rm.GetString("TerminalDataType_DateTimeFormat", ci);
        lbl_FLDateFormat.Text = rm.GetString("DateandTimeFormat_DateFormat", ci);
        lbl_FLTimeFormat.Text = rm.GetString("DateandTimeFormat_TimeFormat", ci);
        lbl_Type2.Text = rm.GetString("PunchTypes_PunchTypes", ci);
        chk_FLTransIdentifier.Text = rm.GetString("TerminalDataType_TransactionIdentifier", ci);
        lblFL_TIValue.Text = rm.GetString("TerminalDataType_TransactionIdentifier_Value", ci);

        lbl_From1.Text = rm.GetString("email_FromDate", ci);
        lbl_From2.Text = rm.GetString("email_FromDate", ci);
        lbl_From3.Text = rm.GetString("email_FromDate", ci);
        lbl_From4.Text = rm.GetString("email_FromDate", ci);
        lbl_From5.Text = rm.GetString("email_FromDate", ci);
        lbl_From6.Text = rm.GetString("email_FromDate", ci);
        lbl_From7.Text = rm.GetString("email_FromDate", ci);
        lbl_To1.Text = rm.GetString("email_ToDate", ci);
        lbl_To2.Text = rm.GetString("email_ToDate", ci);
        lbl_To3.Text = rm.GetString("email_ToDate", ci);
        lbl_To4.Text = rm.GetString("email_ToDate", ci);
        lbl_To5.Text = rm.GetString("email_ToDate", ci);
        lbl_To6.Text = rm.GetString("email_ToDate", ci);
        lbl_To7.Text = rm.GetString("email_ToDate", ci);
        lbl_ConStr.Text = rm.GetString("lbl_ConnectionFilePath", ci);
        lbl_ConStr1.Text = rm.GetString("lbl_ConnectionFilePath", ci);
        lbl_ConnectionString.Text = rm.GetString("TerminalDataType_Con_string", ci);
        lbl_TableName.Text = rm.GetString("TerminalDataType_Table_Name", ci);
        lbl_OurFormat3.Text = rm.GetString("TerminalDataType_OurFormat", ci);
        lbl_RawFileFields3.Text = rm.GetString("TerminalDataType_RawFileFields", ci);
        lbl_ReaderNo3.Text = rm.GetString("TerminalDataType_Reader_No", ci);
        lbl_CardNo3.Text = rm.GetString("TerminalDataType_Card_No", ci);
        chk_EmployeeId3.Text = rm.GetString("email_EmployeeId", ci);
        lbl_DateandTime4.Text = rm.GetString("TerminalDataType_Date_And_Time", ci);
        lbl_DateandTime5.Text = rm.GetString("TerminalDataType_Date_And_Time", ci);
        lbl_Date3.Text = rm.GetString("Reports_Date", ci);
        lbl_Time3.Text = rm.GetString("TerminalDataType_Time", ci);
        lbl_RDBMSDateTimeFormat.Text = rm.GetString("TerminalDataType_DateTimeFormat", ci);
        lbl_RDBMSDateFormat.Text = rm.GetString("DateandTimeFormat_DateFormat", ci);
        lbl_RDBMSTimeFormat.Text = rm.GetString("DateandTimeFormat_TimeFormat", ci);
        lbl_Type3.Text = rm.GetString("PunchTypes_PunchTypes", ci);
        chk_TransIdentifier.Text = rm.GetString("TerminalDataType_TransactionIdentifier", ci);
        lbl_TransactionIdentifier3.Text = rm.GetString("TerminalDataType_TransactionIdentifier", ci);
        lbl_TIValue.Text = rm.GetString("TerminalDataType_TransactionIdentifier_Value", ci);
        lbl_FlagField.Text = rm.GetString("TerminalDatatype_FlagField", ci);
        rbtDateTime.Text = rm.GetString("DateTimeCombine", ci);
        rbtDateTimeSeperate.Text = rm.GetString("DateTimeSeparate", ci);
        rbtDelDateTime.Text = rm.GetString("DateTimeCombine", ci);
        rbtDelDateTimeSeperate.Text = rm.GetString("DateTimeSeparate", ci);
        rbtFLDateTime.Text = rm.GetString("DateTimeCombine", ci);
        rbtFLDateTimeSeperate.Text = rm.GetString("DateTimeSeparate", ci);
        lblDelimiterDateTimeSeparate.Text = rm.GetString("DateTimeSeparate", ci);
        lblDelimiterDateTimeCombine.Text = rm.GetString("DateTimeCombine", ci);
        lblFixedLengthDateTimeCombine.Text = rm.GetString("DateTimeCombine", ci);
        lblDBMSDateTimeCombine.Text = rm.GetString("DateTimeCombine", ci);
        lblDBMSDateTimeSeparate.Text = rm.GetString("DateTimeSeparate", ci);

        lbl_HeaderTerminalDatatype.Text = rm.GetString("Masters_Terminal_TerminalDataType", ci);
        btnSave.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btnCancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        lblBrandType.Text = rm.GetString("BrandType", ci);
        chkEncrypted.Text = rm.GetString("Encrypt", ci);
        ddlFileType.Items[0].Text = rm.GetString("Select", ci);
        lbl_DBServerName.Text = rm.GetString("Server_Name", ci);
        lbl_DBDatabaseName.Text = rm.GetString("DBDatabaseName", ci);
        lbl_DBUserName.Text = rm.GetString("DBUserID", ci);
        lbl_DBPassword.Text = rm.GetString("Caption_Password", ci);
        lbl_MDBDataSource.Text = rm.GetString("MDBDataSource", ci);
        lbl_MDBUserName.Text = rm.GetString("DBUserID", ci);
        lbl_MDBPassword.Text = rm.GetString("Caption_Password", ci);

        lblTerminalType.Text = rm.GetString("lbl_IsFreeScandevice", ci);
        rb_Yes.Text = rm.GetString("ShiftSetting_Yes", ci);
        rb_No.Text = rm.GetString("ShiftSetting_No", ci);
    }

    #endregion

    #region " User Control Security
    /// <summary>
    /// Redirects to the landing page unless checkRights returns a row for the "addPrv" right on
    /// item 10 for the session's user group. Response.Redirect ends the request at that point.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(10, Convert.ToInt32(Session["userGroup_Id"]), "addPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
    #endregion " 

    /// <summary>
    /// Checks the RDBMS settings when date and time share one column. It opens the connection, runs
    /// the brand's setup script if there is one, finds the table among the database's user tables,
    /// then confirms that each named column exists in it. The first failure registers its alert,
    /// focuses the matching box, closes the connection and returns false.
    /// </summary>
    private Boolean Validate_ConnectionString_Database_Table_Fields(string connectionString, string tableName, string readerNo, string cardNo, string dateTime, string punchType, string transactionIdentifier, string flag)
    {
        #region "Connection String name validation"
        string strStringValue = connectionString;
        string[] strArrySplit = strStringValue.Split(';');
        string strCompare = "Initial Catalog";
        strCompare = strCompare.ToUpper();
        string strFinal = string.Empty;
        string dbName = string.Empty;
        for (int i = 0; i < (strArrySplit.Length - 1); i++)
        {
            string[] parameter = strArrySplit[i].Split('=');
            string strLeft = Convert.ToString(parameter[0]);
            strLeft = strLeft.ToUpper();
            if (strCompare == strLeft)
            {
                dbName = Convert.ToString(parameter[1]);
            }
            else
            {
                strFinal = strFinal + Convert.ToString(strArrySplit[i]) + ";";
            }
        }
        string conString = connectionString;
        OleDbConnection connection;
        try
        {
            connection = new OleDbConnection(conString);
            connection.Open();
            if (connection.State == ConnectionState.Open)
            {
            }
            else
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidConnectionStringPleaseverify", ci) + "');", true);
                txtConnectionString.Focus();
                return false;
            }
        }
        catch (Exception ex)
        {
            // Any exception from opening, such as a bad server, database or login, is shown as its
            // own message. Single quotes become double quotes so the alert's single-quoted literal
            // stays intact.
            string strMessage = "";
            strMessage = ex.Message.ToString();
            strMessage = strMessage.Replace("'", "\"");
            System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + strMessage + "');", true);
            txtConnectionString.Focus();
            return false;
        }

        // For the two brand names compared here, the matching SQL script beside this page,
        // resolved by Server.MapPath against the current request, is run against the target
        // database. It runs before the table and column checks, so it still runs when a later
        // check fails. If the file is missing, nothing runs.
        if (Convert.ToString(ddlBrandType.SelectedItem.Text) == "Suprema")
        {
            if (File.Exists(Server.MapPath("BioStar_TriggerTableCreation.sql")))
            {
                using (StreamReader sr = new StreamReader(Server.MapPath("BioStar_TriggerTableCreation.sql")))
                {
                    while (!sr.EndOfStream)
                    {
                        // Splits the script into batches at lines whose trimmed text is GO in any
                        // letter case; the GO line itself is not sent. Example: "CREATE TABLE…",
                        // "go", "CREATE TRIGGER…" makes two calls to ExecuteTriggerAndTableScript.
                        // A batch also ends at end of file, and a file that ends right after GO
                        // adds no empty batch.
                        var command = new StringBuilder();
                        while (!sr.EndOfStream)
                        {
                            String line = sr.ReadLine();
                            if (line != null && line.ToUpper().Trim().Equals("GO"))
                            {
                                break;
                            }

                            command.AppendLine(line);
                        }
                        objTerminalDatatype.ExecuteTriggerAndTableScript(Convert.ToString(command), conString);
                    }
                }
            }

        } // Suprema Biostar 1 Code Close
        else
        {
            if (Convert.ToString(ddlBrandType.SelectedItem.Text) == "Suprema-Biostar 2")
            {
                if (File.Exists(Server.MapPath("BioStar2_TriggerTableCreation.sql")))
                {
                    using (StreamReader sr = new StreamReader(Server.MapPath("BioStar2_TriggerTableCreation.sql")))
                    {
                        while (!sr.EndOfStream)
                        {
                            var command = new StringBuilder();
                            while (!sr.EndOfStream)
                            {
                                String line = sr.ReadLine();
                                if (line != null && line.ToUpper().Trim().Equals("GO"))
                                {
                                    break;
                                }

                                command.AppendLine(line);
                            }
                            objTerminalDatatype.ExecuteTriggerAndTableScript(Convert.ToString(command), conString);
                        }
                    }
                }
            } // Suprema BioStar 2 Code Close
        }
        #endregion "Connection String name validation"

        #region " Variable Declaration "
        string strQuery = string.Empty;
        string strColumnName = string.Empty;
        OleDbCommand objCommand;
        int rt;
        #endregion " Variable Declaration "

        #region " Table Name validation "
        // OLE DB uses positional ? markers, so the "@name" given to AddWithValue is not matched by
        // name; only parameter order counts. ExecuteScalar returns the id of the first matching
        // user table, or null when none matches, and Convert.ToInt32 turns null into 0.
        strQuery = "select id, name from sysobjects where xtype='U' and type='U' and name = ?";
        objCommand = new OleDbCommand(strQuery, connection);
        objCommand.Parameters.AddWithValue("@name", tableName);
        rt = Convert.ToInt32(objCommand.ExecuteScalar());
        if (rt == 0)
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_SpecifiedTableNameisnotcorrectPleaseverify", ci) + "');", true);
            txtTableName.Focus();
            connection.Close();
            return false;
        }
        #endregion " Table Name validation "

        #region " Reader No. validation "
        // rt is the table's object id from the server, written into the text as a number. Each
        // column query returns the column's name or null, and Convert.ToString(null) gives an
        // empty string, which counts as a missing column.
        strQuery = "select name from syscolumns where id = " + rt + " and name=?";
        objCommand = new OleDbCommand(strQuery, connection);
        objCommand.Parameters.AddWithValue("@name", readerNo);
        strColumnName = Convert.ToString(objCommand.ExecuteScalar());
        if (strColumnName == string.Empty)
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_SpecifiedReaderNoisnotcorrectPleaseverify", ci) + "');", true);
            txtRDBMSReaderNo.Focus();
            connection.Close();
            return false;
        }
        #endregion " Reader No. validation "

        #region " Card No. validation "
        strQuery = "select name from syscolumns where id = " + rt + " and name=?";
        objCommand = new OleDbCommand(strQuery, connection);
        objCommand.Parameters.AddWithValue("@name", cardNo);
        strColumnName = Convert.ToString(objCommand.ExecuteScalar());
        if (strColumnName == string.Empty)
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_SpecifiedCardNoisnotcorrectPleaseverify", ci) + "');", true);
            txtRDBMSCardNo.Focus();
            connection.Close();
            return false;
        }
        #endregion " Card No. validation "

        #region "Date Time Validation"
        strQuery = "select name from syscolumns where id = " + rt + " and name=?";
        objCommand = new OleDbCommand(strQuery, connection);
        objCommand.Parameters.AddWithValue("@name", dateTime);
        strColumnName = Convert.ToString(objCommand.ExecuteScalar());
        if (strColumnName == string.Empty)
        {
            // In this overload a single date-time column is checked, and a failure focuses
            // txtRDBMSDateTime.
            System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_SpecifiedinputisnotcorrectPleaseverify", ci) + "');", true);
            txtRDBMSDateTime.Focus();
            connection.Close();
            return false;
        }
        #endregion

        #region " Punch Type validation "
        strQuery = "select name from syscolumns where id = " + rt + " and name=?";
        objCommand = new OleDbCommand(strQuery, connection);
        objCommand.Parameters.AddWithValue("@name", punchType);
        strColumnName = Convert.ToString(objCommand.ExecuteScalar());
        if (strColumnName == string.Empty)
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_SpecifiedPunchTypeisnotcorrectPleaseverify", ci) + "');", true);
            txtRDBMSType.Focus();
            connection.Close();
            return false;
        }
        #endregion " Punch Type validation "

        #region " Transaction Identifier validation "
        // The identifier column is checked only when chk_TransIdentifier is ticked, the same
        // condition under which btnSave_Click reads it. The flag column below is always checked.
        if (chk_TransIdentifier.Checked == true)
        {
            strQuery = "select name from syscolumns where id = " + rt + " and name=?";
            objCommand = new OleDbCommand(strQuery, connection);
            objCommand.Parameters.AddWithValue("@name", transactionIdentifier);
            strColumnName = Convert.ToString(objCommand.ExecuteScalar());
            if (strColumnName == string.Empty)
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_SpecifiedTransactionIdentifierisnotcorrectPleaseverify", ci) + "');", true);
                txt_RDBMSTransactionIdentifier.Focus();
                connection.Close();
                return false;
            }
        }
        #endregion " Transaction Identifier validation "

        #region " Flag Field validation "

        strQuery = "select name from syscolumns where id = " + rt + " and name=?";
        objCommand = new OleDbCommand(strQuery, connection);
        objCommand.Parameters.AddWithValue("@name", flag);
        strColumnName = Convert.ToString(objCommand.ExecuteScalar());
        if (strColumnName == string.Empty)
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_SpecifiedFlagisnotcorrectPleaseverify", ci) + "');", true);
            txt_FlagField.Focus();
            connection.Close();
            return false;
        }

        #endregion " Flag Field validation "
        // Every check passed: the connection is closed and true lets btnSave_Click record the file
        // type and go on to the duplicate check.
        connection.Close();
        return true;
    }

    /// <summary>
    /// Same steps as the eight-argument overload, used when date and time sit in separate columns.
    /// Both columns are checked, and each failure focuses its own box.
    /// </summary>
    private Boolean Validate_ConnectionString_Database_Table_Fields(string connectionString, string tableName, string readerNo, string cardNo, string date, string time, string punchType, string transactionIdentifier, string flag)
    {
        #region "Connection String Name Validation"
        string strStringValue = connectionString;
        string[] strArrySplit = strStringValue.Split(';');
        string strCompare = "Initial Catalog";
        strCompare = strCompare.ToUpper();
        string strFinal = string.Empty;
        string dbName = string.Empty;
        for (int i = 0; i < (strArrySplit.Length - 1); i++)
        {
            string[] parameter = strArrySplit[i].Split('=');
            string strLeft = Convert.ToString(parameter[0]);
            strLeft = strLeft.ToUpper();
            if (strCompare == strLeft)
            {
                dbName = Convert.ToString(parameter[1]);
            }
            else
            {
                strFinal = strFinal + Convert.ToString(strArrySplit[i]) + ";";
            }
        }
        string conString = connectionString;
        OleDbConnection connection;
        try
        {
            connection = new OleDbConnection(conString);
            connection.Open();
            if (connection.State == ConnectionState.Open)
            {
            }
            else
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_InvalidConnectionStringPleaseverify", ci) + "');", true);
                txtConnectionString.Focus();
                return false;
            }
        }
        catch (Exception ex)
        {
            // The exception message gets the same quote swap as in the other overload, so the
            // single-quoted alert literal stays intact.
            System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + ex.Message.Replace("'", "\"") + "')", true);
            txtConnectionString.Focus();
            return false;
        }
        // Runs the same brand script batches as the other overload, before any table or column
        // check.
        if (Convert.ToString(ddlBrandType.SelectedItem.Text) == "Suprema")
        {
            if (File.Exists(Server.MapPath("BioStar_TriggerTableCreation.sql")))
            {
                using (StreamReader sr = new StreamReader(Server.MapPath("BioStar_TriggerTableCreation.sql")))
                {
                    while (!sr.EndOfStream)
                    {
                        var command = new StringBuilder();
                        while (!sr.EndOfStream)
                        {
                            String line = sr.ReadLine();
                            if (line != null && line.ToUpper().Trim().Equals("GO"))
                            {
                                break;
                            }

                            command.AppendLine(line);
                        }
                        objTerminalDatatype.ExecuteTriggerAndTableScript(Convert.ToString(command), conString);
                    }
                }
            }
        }
        else
        {
            if (Convert.ToString(ddlBrandType.SelectedItem.Text) == "Suprema-Biostar 2")
            {
                if (File.Exists(Server.MapPath("BioStar2_TriggerTableCreation.sql")))
                {
                    using (StreamReader sr = new StreamReader(Server.MapPath("BioStar2_TriggerTableCreation.sql")))
                    {
                        while (!sr.EndOfStream)
                        {
                            var command = new StringBuilder();
                            while (!sr.EndOfStream)
                            {
                                String line = sr.ReadLine();
                                if (line != null && line.ToUpper().Trim().Equals("GO"))
                                {
                                    break;
                                }

                                command.AppendLine(line);
                            }
                            objTerminalDatatype.ExecuteTriggerAndTableScript(Convert.ToString(command), conString);
                        }
                    }
                }
            }
        }
        #endregion " Connection String Name Validation"

        #region " Variable Declaration "
        string strQuery = string.Empty;
        string strColumnName = string.Empty;
        OleDbCommand objCommand;
        int rt;
        #endregion " Variable Declaration "

        #region " Table Name Validation "
        strQuery = "select id, name from sysobjects where xtype='U' and type='U' and name = ?";
        objCommand = new OleDbCommand(strQuery, connection);
        objCommand.Parameters.AddWithValue("@name", tableName);
        rt = Convert.ToInt32(objCommand.ExecuteScalar());
        if (rt == 0)
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_SpecifiedTableNameisnotcorrectPleaseverify", ci) + "');", true);
            txtTableName.Focus();
            connection.Close();
            return false;
        }
        #endregion " Table Name Validation "

        #region " Reader No. Validation "
        strQuery = "select name from syscolumns where id = " + rt + " and name=?";
        objCommand = new OleDbCommand(strQuery, connection);
        objCommand.Parameters.AddWithValue("@name", readerNo);
        strColumnName = Convert.ToString(objCommand.ExecuteScalar());
        if (strColumnName == string.Empty)
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_SpecifiedReaderNoisnotcorrectPleaseverify", ci) + "');", true);
            txtRDBMSReaderNo.Focus();
            connection.Close();
            return false;
        }
        #endregion " Reader No. Validation "

        #region " Card No. Validation "
        strQuery = "select name from syscolumns where id = " + rt + " and name=?";
        objCommand = new OleDbCommand(strQuery, connection);
        objCommand.Parameters.AddWithValue("@name", cardNo);
        strColumnName = Convert.ToString(objCommand.ExecuteScalar());
        if (strColumnName == string.Empty)
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_SpecifiedCardNoisnotcorrectPleaseverify", ci) + "');", true);
            txtRDBMSCardNo.Focus();
            connection.Close();
            return false;
        }
        #endregion " Card No. Validation "

        #region "Date Validation"
        // Date and time are checked in turn. They share one alert text and differ only in which
        // box gets focus.
        strQuery = "select name from syscolumns where id = " + rt + " and name=?";
        objCommand = new OleDbCommand(strQuery, connection);
        objCommand.Parameters.AddWithValue("@name", date);
        strColumnName = Convert.ToString(objCommand.ExecuteScalar());
        if (strColumnName == string.Empty)
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_SpecifiedinputisnotcorrectPleaseverify", ci) + "');", true);
            txtRDBMSDate.Focus();
            connection.Close();
            return false;
        }
        #endregion

        #region "Time Validation"
        strQuery = "select name from syscolumns where id = " + rt + " and name=?";
        objCommand = new OleDbCommand(strQuery, connection);
        objCommand.Parameters.AddWithValue("@name", time);
        strColumnName = Convert.ToString(objCommand.ExecuteScalar());
        if (strColumnName == string.Empty)
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_SpecifiedinputisnotcorrectPleaseverify", ci) + "');", true);
            txtRDBMSTime.Focus();
            connection.Close();
            return false;
        }
        #endregion "Time Validation"

        #region " Punch Type Validation "
        strQuery = "select name from syscolumns where id = " + rt + " and name=?";
        objCommand = new OleDbCommand(strQuery, connection);
        objCommand.Parameters.AddWithValue("@name", punchType);
        strColumnName = Convert.ToString(objCommand.ExecuteScalar());
        if (strColumnName == string.Empty)
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_SpecifiedPunchTypeisnotcorrectPleaseverify", ci) + "');", true);
            txtRDBMSType.Focus();
            connection.Close();
            return false;
        }
        #endregion " Punch Type Validation "

        #region " Transaction Identifier Validation "
        if (chk_TransIdentifier.Checked == true)
        {
            strQuery = "select name from syscolumns where id = " + rt + " and name=?";
            objCommand = new OleDbCommand(strQuery, connection);
            objCommand.Parameters.AddWithValue("@name", transactionIdentifier);
            strColumnName = Convert.ToString(objCommand.ExecuteScalar());
            if (strColumnName == string.Empty)
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_SpecifiedTransactionIdentifierisnotcorrectPleaseverify", ci) + "');", true);
                txt_RDBMSTransactionIdentifier.Focus();
                connection.Close();
                return false;
            }
        }
        #endregion " Transaction Identifier Validation "

        #region " Flag Field Validation "
        // As in the other overload, the flag column is checked whatever the other settings are,
        // and it is the last check before success.
        strQuery = "select name from syscolumns where id = " + rt + " and name=?";
        objCommand = new OleDbCommand(strQuery, connection);
        objCommand.Parameters.AddWithValue("@name", flag);
        strColumnName = Convert.ToString(objCommand.ExecuteScalar());
        if (strColumnName == string.Empty)
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_SpecifiedFlagisnotcorrectPleaseverify", ci) + "');", true);
            txt_FlagField.Focus();
            connection.Close();
            return false;
        }
        #endregion " Flag Field Validation "
        connection.Close();
        return true;
    }
}
