/*
 * Shows one terminal data type record as read-only labels and lets the user modify, soft-delete,
 * restore or permanently delete it. On every request Page_Load builds the resource manager and
 * culture, fills the static captions, checks rights (which may redirect), picks the stylesheets
 * and re-reads the record id from the query string. Only the first request calls
 * GetTerminalDatatypeDetails, which fills the value labels from the first returned row and picks a
 * label group from the file type text. The button handlers run on postback with the id re-read in
 * that same Page_Load. Delete button visibility is set in order by rights, then group name, then
 * the record's delete status.
 */
#region NameSpaces

using System;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Web.UI.WebControls;


#endregion

public partial class Masters_TA_UI_Master_TerminalDatatypeView : Base.BasePage
{
    #region Variable_Declaration

    /// <summary>
    /// Loads the record, checks whether restore is allowed, and carries out soft delete, restore
    /// and permanent delete through one method chosen by a mode string.
    /// </summary>
    private TerminalDatatypeEventData objTerminalDatatype = new TerminalDatatypeEventData();
    /// <summary>
    /// Used only to count terminals for this data type before either kind of delete is allowed.
    /// </summary>
    private TerminalEventData objTerminalEventData = new TerminalEventData();
    private Cls_CheckUser objCheckUser = new Cls_CheckUser();
    /// <summary>
    /// Receives the rights row that UserRights reads; only Tables[0].Rows[0] is consulted.
    /// </summary>
    private DataSet ds_Checkuser = new DataSet();
    cls_Common objCommon = new cls_Common();
    /// <summary>
    /// Holds the result of the record lookup; only the first table and its first row are read.
    /// </summary>
    DataSet dsTerminalDataType = new DataSet();
    DataTable dtTerminalDataType = new DataTable();

    /// <summary>
    /// Both stay null until Page_Load assigns them, and every GetString call in this class depends
    /// on them, so nothing that reads captions may run before that point.
    /// </summary>
    ResourceManager rm = null;
    CultureInfo ci = null;
    /// <summary>
    /// Set again on every request from the query string, because each request gets a new page
    /// instance; the click handlers depend on Page_Load having run first.
    /// </summary>
    int gintTerminalDatatypeID;
    /// <summary>
    /// Stays empty unless the session holds a group name, and it is compared exactly to
    /// "SuperAdmin" to decide whether the restore and permanent-delete controls are shown.
    /// </summary>
    string gstrUserGroupName = string.Empty;  
    string strRawdataFormat;
    /// <summary>
    /// The user id passed to the delete and restore calls.
    /// </summary>
    int gintUserId;

    #endregion

    protected override void Page_Load(object sender, EventArgs e)
    {
        // The base page's load runs before any session or resource access here.
        base.Page_Load(sender, e);
        // The active-language session value is used as the resource base name inside the
        // App_GlobalResources assembly, so it picks which resource set every caption comes from.
        string sAct = Convert.ToString(Session["Session_ActiveLanguage"]);

        rm = new ResourceManager(sAct, Assembly.Load("App_GlobalResources"));
        // The current thread culture selects the culture-specific resources for every GetString
        // call made later in this request.
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;

        // Must follow the ResourceManager creation above, since LoadStrings reads every caption
        // through rm and ci.
        LoadStrings(ci);

        // The session value is converted to Int32 and then stored in an int; a non-numeric value
        // makes Convert throw here.
        gintUserId = Convert.ToInt32(Session["EmpAutoID"]);
        // Runs before the SuperAdmin block below so that block can hide restore and permanent
        // delete after the rights check has shown them; swapping the two would let rights re-show
        // those buttons to other groups. A failed check redirects, which ends the response, so
        // later lines do not run.
        UserRights();

        //-----------------------------------------------------//
        // Set CSS style sheet
        //-----------------------------------------------------//
        loadcss();
        // Without a group name in session the value stays empty, which fails the SuperAdmin test
        // below and hides the restore and permanent-delete controls.
        if (Session["UserGroupName"] != null)
        {
            gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        }

        // Adds the permanent-delete confirmation as a raw attribute on every request, postbacks
        // included, while the OnClientClick assignments below run only on the first load.
        btn_PermanentDelete.Attributes.Add("onclick", "return confirm('" + rm.GetString("Alert_AreyouwantDeleteRecordPermanently", ci) + "')");
        // Convert.ToInt16 turns a missing parameter into 0, throws FormatException on non-numeric
        // text and throws OverflowException outside -32768 to 32767; for example "42" becomes 42,
        // which is then widened to int.
        gintTerminalDatatypeID = Convert.ToInt16(Request.QueryString["TerminalDatatype_ID"]);
        // The match is exact and case-sensitive, so every other group loses the delete status row
        // and the restore and permanent-delete buttons, even when its rights allow deletion.
        if (gstrUserGroupName != "SuperAdmin")
        {
            lbl_DeleteStatusMain.Visible = false;
            lbl_DeleteStatus.Visible = false;
            btn_Restore.Visible = false;
            btn_PermanentDelete.Visible = false;
        }
        // The record is queried and the client confirmations are assigned only on the first load;
        // postbacks go straight to the click handlers without reloading the record.
        if (!IsPostBack)
        {
            // Called after the rights and group checks so that its delete-status logic can hide
            // further buttons that those checks left visible.
            GetTerminalDatatypeDetails(gintTerminalDatatypeID);
            btnDelete.OnClientClick = "return confirm('" + rm.GetString("Alert_ConfirmDelete", ci) + "')";
            btn_Restore.OnClientClick = "return confirm('" + rm.GetString("Alert_Areyousuretorestore", ci) + "')";
            btn_PermanentDelete.OnClientClick = "return confirm('" + rm.GetString("Alert_AreyouwantDeleteRecordPermanently", ci) + "')";
            objCommon.menu("Terminal", "223");
        }

    }

    /// <summary>
    /// Fetchs the selected Terminal DataType record
    /// </summary>
    /// <param name="gintTerminalDatatypeID"></param>
    private void GetTerminalDatatypeDetails(int gintTerminalDatatypeID)
    {

        dsTerminalDataType = objTerminalDatatype.Select_TerminalDatatypebyId(gintTerminalDatatypeID, gstrUserGroupName);
        // Only the first table is used; if it has no rows, every value label keeps its markup text
        // and the delete-status handling below is skipped.
        dtTerminalDataType = dsTerminalDataType.Tables[0];

        if (dtTerminalDataType.Rows.Count > 0)
        {
            // Each column is tested against DBNull before it is converted, so a null column leaves
            // the label's existing text instead of writing over it.
            if (dtTerminalDataType.Rows[0]["DisplayName"] != DBNull.Value)
            {
                lblBrandType.Text = Convert.ToString(dtTerminalDataType.Rows[0]["DisplayName"]);
            }
            if (dtTerminalDataType.Rows[0]["Raw_Data_Format"] != DBNull.Value)
            {
                lbl_RawDataFormat.Text = Convert.ToString(dtTerminalDataType.Rows[0]["Raw_Data_Format"]);
            }
            if (dtTerminalDataType.Rows[0]["FileType"] != DBNull.Value)
            {
                lbl_FileType.Text = Convert.ToString(dtTerminalDataType.Rows[0]["FileType"]);
            }
            if (dtTerminalDataType.Rows[0]["IsFreeScan"] != DBNull.Value)
            {
                // A stored 1 shows the localized Yes, any other non-null number shows No, and a
                // null leaves the label untouched.
                if (Convert.ToInt32(dtTerminalDataType.Rows[0]["IsFreeScan"]) == 1)
                {
                    lbl_TerminalType.Text = rm.GetString("ShiftSetting_Yes", ci);

                }
                else
                {
                    lbl_TerminalType.Text = rm.GetString("ShiftSetting_No", ci);
                }
            }


            // The branch is chosen from the label text just written, which holds the FileType
            // column only when that column was non-null. The match is exact, so a value other than
            // the four handled strings fills only the shared fields above and the delete status.
            if (lbl_FileType.Text == "Delimiter")
            {
                // Delimiter records use the lbl_Del* labels; the source path, backup path and
                // backup type columns are shared with fixed-length records but are shown in a
                // separate group.
                if (dtTerminalDataType.Rows[0]["File_SourcePath"] != DBNull.Value)
                {
                    lbl_DelFileSourcePath.Text = Convert.ToString(dtTerminalDataType.Rows[0]["File_SourcePath"]);
                }
                if (dtTerminalDataType.Rows[0]["File_BackupPath"] != DBNull.Value)
                {
                    lbl_DelFileBackupPath.Text = Convert.ToString(dtTerminalDataType.Rows[0]["File_BackupPath"]);
                }
                if (dtTerminalDataType.Rows[0]["File_BackupType"] != DBNull.Value)
                {
                    // A stored code of "MF" shows the Move caption and "SF" shows the Rename
                    // caption; any other code leaves the label unchanged.
                    if (Convert.ToString(dtTerminalDataType.Rows[0]["File_BackupType"]) == "MF")
                    {
                        lbl_DelFileBackupType.Text = rm.GetString("rbtn_TerminalDataType_Move", ci);
                    }
                    else if (Convert.ToString(dtTerminalDataType.Rows[0]["File_BackupType"]) == "SF")
                    {
                        lbl_DelFileBackupType.Text = rm.GetString("rbtn_TerminalDataType_Rename", ci);
                    }
                }

                // The field count, delimiter, enclosing character and the position columns below
                // are shown as stored, without conversion.
                if (dtTerminalDataType.Rows[0]["Delimiter_NoOfFields"] != DBNull.Value)
                {
                    lbl_NoOfFields.Text = Convert.ToString(dtTerminalDataType.Rows[0]["Delimiter_NoOfFields"]);
                }

                if (dtTerminalDataType.Rows[0]["Delimiter_Delimiter"] != DBNull.Value)
                {
                    lbl_Delimiter.Text = Convert.ToString(dtTerminalDataType.Rows[0]["Delimiter_Delimiter"]);
                }

                if (dtTerminalDataType.Rows[0]["Delimiter_StringEnclosedBy"] != DBNull.Value)
                {
                    lbl_StringEnclosedBy.Text = Convert.ToString(dtTerminalDataType.Rows[0]["Delimiter_StringEnclosedBy"]);
                }

                if (dtTerminalDataType.Rows[0]["Delimiter_ReaderNo"] != DBNull.Value)
                {
                    lbl_DelReaderNo.Text = Convert.ToString(dtTerminalDataType.Rows[0]["Delimiter_ReaderNo"]);
                }

                if (dtTerminalDataType.Rows[0]["Delimiter_CardNo"] != DBNull.Value)
                {
                    lbl_DelCardNo.Text = Convert.ToString(dtTerminalDataType.Rows[0]["Delimiter_CardNo"]);
                }
                if (dtTerminalDataType.Rows[0]["Delimiter_Date"] != DBNull.Value)
                {
                    lbl_DelDate.Text = Convert.ToString(dtTerminalDataType.Rows[0]["Delimiter_Date"]);
                }

                // DateFormat, TimeFormat and DateTimeFormat are shared columns that each branch
                // displays in its own label group.
                if (dtTerminalDataType.Rows[0]["DateFormat"] != DBNull.Value)
                {
                    lbl_DelDateFormat.Text = Convert.ToString(dtTerminalDataType.Rows[0]["DateFormat"]);
                }

                if (dtTerminalDataType.Rows[0]["Delimiter_Time"] != DBNull.Value)
                {
                    lbl_DelTime.Text = Convert.ToString(dtTerminalDataType.Rows[0]["Delimiter_Time"]);
                }

                if (dtTerminalDataType.Rows[0]["TimeFormat"] != DBNull.Value)
                {
                    lbl_DelTimeFormat.Text = Convert.ToString(dtTerminalDataType.Rows[0]["TimeFormat"]);
                }

                if (dtTerminalDataType.Rows[0]["Delimiter_DateTime"] != DBNull.Value)
                {
                    lbl_DelDateTime.Text = Convert.ToString(dtTerminalDataType.Rows[0]["Delimiter_DateTime"]);
                }

                if (dtTerminalDataType.Rows[0]["DateTimeFormat"] != DBNull.Value)
                {
                    lbl_DelDateTimeFormat.Text = Convert.ToString(dtTerminalDataType.Rows[0]["DateTimeFormat"]);
                }

                if (dtTerminalDataType.Rows[0]["Delimiter_Type"] != DBNull.Value)
                {
                    lbl_DelType.Text = Convert.ToString(dtTerminalDataType.Rows[0]["Delimiter_Type"]);
                }

                if (dtTerminalDataType.Rows[0]["Delimiter_TransactionIdentifier"] != DBNull.Value)
                {
                    lbl_DelTransIdentifier.Text = Convert.ToString(dtTerminalDataType.Rows[0]["Delimiter_TransactionIdentifier"]);
                }

                // TransactionIdentifierValue is also shared and appears under the fixed-length and
                // database branches, each with its own label.
                if (dtTerminalDataType.Rows[0]["TransactionIdentifierValue"] != DBNull.Value)
                {
                    lbl_DelTIValue.Text = Convert.ToString(dtTerminalDataType.Rows[0]["TransactionIdentifierValue"]);
                }
            }

            else if (lbl_FileType.Text == "Fixed Length")
            {
                // Fixed-length records use the lbl_FL* labels, and each field is shown as a raw
                // From/To pair of stored values.
                if (dtTerminalDataType.Rows[0]["File_SourcePath"] != DBNull.Value)
                {
                    lbl_FLFileSourcePath.Text = Convert.ToString(dtTerminalDataType.Rows[0]["File_SourcePath"]);
                }
                if (dtTerminalDataType.Rows[0]["File_BackupPath"] != DBNull.Value)
                {
                    lbl_FLFileBackupPath.Text = Convert.ToString(dtTerminalDataType.Rows[0]["File_BackupPath"]);
                }
                if (dtTerminalDataType.Rows[0]["File_BackupType"] != DBNull.Value)
                {
                    // Uses the same MF/SF mapping as the delimiter branch; unknown codes leave the
                    // label unchanged.
                    if (Convert.ToString(dtTerminalDataType.Rows[0]["File_BackupType"]) == "MF")
                    {
                        lbl_FLFileBackupType.Text = rm.GetString("rbtn_TerminalDataType_Move", ci);
                    }
                    else if (Convert.ToString(dtTerminalDataType.Rows[0]["File_BackupType"]) == "SF")
                    {
                        lbl_FLFileBackupType.Text = rm.GetString("rbtn_TerminalDataType_Rename", ci);
                    }
                }

                // Each From/To pair of columns is checked and shown separately, so a null end of a
                // pair leaves only that label untouched.
                if (dtTerminalDataType.Rows[0]["FixedLength_ReaderNoFrom"] != DBNull.Value)
                {
                    lbl_FLReaderNoFrom.Text = Convert.ToString(dtTerminalDataType.Rows[0]["FixedLength_ReaderNoFrom"]);
                }

                if (dtTerminalDataType.Rows[0]["FixedLength_ReaderNoTo"] != DBNull.Value)
                {
                    lbl_FLReaderNoTo.Text = Convert.ToString(dtTerminalDataType.Rows[0]["FixedLength_ReaderNoTo"]);
                }

                if (dtTerminalDataType.Rows[0]["FixedLength_CardNoFrom"] != DBNull.Value)
                {
                    lbl_FLCardNoFrom.Text = Convert.ToString(dtTerminalDataType.Rows[0]["FixedLength_CardNoFrom"]);
                }

                if (dtTerminalDataType.Rows[0]["FixedLength_CardNoTo"] != DBNull.Value)
                {
                    lbl_FLCardNoTo.Text = Convert.ToString(dtTerminalDataType.Rows[0]["FixedLength_CardNoTo"]);
                }
                if (dtTerminalDataType.Rows[0]["FixedLength_DateFrom"] != DBNull.Value)
                {
                    lbl_FLDateFrom.Text = Convert.ToString(dtTerminalDataType.Rows[0]["FixedLength_DateFrom"]);
                }

                if (dtTerminalDataType.Rows[0]["FixedLength_DateTo"] != DBNull.Value)
                {
                    lbl_FLDateTo.Text = Convert.ToString(dtTerminalDataType.Rows[0]["FixedLength_DateTo"]);
                }

                if (dtTerminalDataType.Rows[0]["DateFormat"] != DBNull.Value)
                {
                    lbl_FLDateFormat.Text = Convert.ToString(dtTerminalDataType.Rows[0]["DateFormat"]);
                }

                if (dtTerminalDataType.Rows[0]["FixedLength_TimeFrom"] != DBNull.Value)
                {
                    lbl_FLTimeFrom.Text = Convert.ToString(dtTerminalDataType.Rows[0]["FixedLength_TimeFrom"]);
                }

                if (dtTerminalDataType.Rows[0]["FixedLength_TimeTo"] != DBNull.Value)
                {
                    lbl_FLTimeTo.Text = Convert.ToString(dtTerminalDataType.Rows[0]["FixedLength_TimeTo"]);
                }

                if (dtTerminalDataType.Rows[0]["TimeFormat"] != DBNull.Value)
                {
                    lbl_FLTimeFormat.Text = Convert.ToString(dtTerminalDataType.Rows[0]["TimeFormat"]);
                }

                if (dtTerminalDataType.Rows[0]["FixedLength_DateTimeFrom"] != DBNull.Value)
                {
                    lbl_FLDateTimeFrom.Text = Convert.ToString(dtTerminalDataType.Rows[0]["FixedLength_DateTimeFrom"]);
                }

                if (dtTerminalDataType.Rows[0]["FixedLength_DateTimeTo"] != DBNull.Value)
                {
                    lbl_FLDateTimeTo.Text = Convert.ToString(dtTerminalDataType.Rows[0]["FixedLength_DateTimeTo"]);
                }

                if (dtTerminalDataType.Rows[0]["DateTimeFormat"] != DBNull.Value)
                {
                    lbl_FLDateTimeFormat.Text = Convert.ToString(dtTerminalDataType.Rows[0]["DateTimeFormat"]);
                }

                if (dtTerminalDataType.Rows[0]["FixedLength_TypeFrom"] != DBNull.Value)
                {
                    lbl_FLTypeFrom.Text = Convert.ToString(dtTerminalDataType.Rows[0]["FixedLength_TypeFrom"]);
                }

                if (dtTerminalDataType.Rows[0]["FixedLength_TypeTo"] != DBNull.Value)
                {
                    lbl_FLTypeTo.Text = Convert.ToString(dtTerminalDataType.Rows[0]["FixedLength_TypeTo"]);
                }

                if (dtTerminalDataType.Rows[0]["FixedLength_TransactionIdentifierFrom"] != DBNull.Value)
                {
                    lbl_FLTransIdentifierFrom.Text = Convert.ToString(dtTerminalDataType.Rows[0]["FixedLength_TransactionIdentifierFrom"]);
                }

                if (dtTerminalDataType.Rows[0]["FixedLength_TransactionIdentifierTo"] != DBNull.Value)
                {
                    lbl_FLTransIdentifierTo.Text = Convert.ToString(dtTerminalDataType.Rows[0]["FixedLength_TransactionIdentifierTo"]);
                }

                if (dtTerminalDataType.Rows[0]["TransactionIdentifierValue"] != DBNull.Value)
                {
                    lbl_FLTIValue.Text = Convert.ToString(dtTerminalDataType.Rows[0]["TransactionIdentifierValue"]);
                }
            }

            else if (lbl_FileType.Text == "RDBMS")
            {
                // RDBMS records read the RDBMS_* column names into the lbl_RDBMS* labels.
                if (dtTerminalDataType.Rows[0]["RDBMS_ReaderNo"] != DBNull.Value)
                {
                    lbl_RDBMSReaderNo.Text = Convert.ToString(dtTerminalDataType.Rows[0]["RDBMS_ReaderNo"]);
                }

                if (dtTerminalDataType.Rows[0]["RDBMS_CardNo"] != DBNull.Value)
                {
                    lbl_RDBMSCardNo.Text = Convert.ToString(dtTerminalDataType.Rows[0]["RDBMS_CardNo"]);
                }

                if (dtTerminalDataType.Rows[0]["RDBMS_Date"] != DBNull.Value)
                {
                    lbl_RDBMSDate.Text = Convert.ToString(dtTerminalDataType.Rows[0]["RDBMS_Date"]);
                }

                if (dtTerminalDataType.Rows[0]["RDBMS_Time"] != DBNull.Value)
                {
                    lbl_RDBMSTime.Text = Convert.ToString(dtTerminalDataType.Rows[0]["RDBMS_Time"]);
                }

                if (dtTerminalDataType.Rows[0]["RDBMS_DateTime"] != DBNull.Value)
                {
                    lbl_RDBMSDateTime.Text = Convert.ToString(dtTerminalDataType.Rows[0]["RDBMS_DateTime"]);
                }

                if (dtTerminalDataType.Rows[0]["RDBMS_Type"] != DBNull.Value)
                {
                    lbl_RDBMSType.Text = Convert.ToString(dtTerminalDataType.Rows[0]["RDBMS_Type"]);
                }

                if (dtTerminalDataType.Rows[0]["RDBMS_TransactionIdentifier"] != DBNull.Value)
                {
                    lbl_RDBMSTransIdentifier.Text = Convert.ToString(dtTerminalDataType.Rows[0]["RDBMS_TransactionIdentifier"]);
                }
            }
            else if (lbl_FileType.Text == "MDB")
            {
                // MDB records read the MDB_* columns but write into the same lbl_RDBMS* labels, so
                // both types share one display group.
                if (dtTerminalDataType.Rows[0]["MDB_ReaderNo"] != DBNull.Value)
                {
                    lbl_RDBMSReaderNo.Text = Convert.ToString(dtTerminalDataType.Rows[0]["MDB_ReaderNo"]);
                }

                if (dtTerminalDataType.Rows[0]["MDB_CardNo"] != DBNull.Value)
                {
                    lbl_RDBMSCardNo.Text = Convert.ToString(dtTerminalDataType.Rows[0]["MDB_CardNo"]);
                }

                if (dtTerminalDataType.Rows[0]["MDB_Date"] != DBNull.Value)
                {
                    lbl_RDBMSDate.Text = Convert.ToString(dtTerminalDataType.Rows[0]["MDB_Date"]);
                }

                if (dtTerminalDataType.Rows[0]["MDB_Time"] != DBNull.Value)
                {
                    lbl_RDBMSTime.Text = Convert.ToString(dtTerminalDataType.Rows[0]["MDB_Time"]);
                }

                if (dtTerminalDataType.Rows[0]["MDB_DateTime"] != DBNull.Value)
                {
                    lbl_RDBMSDateTime.Text = Convert.ToString(dtTerminalDataType.Rows[0]["MDB_DateTime"]);
                }

                if (dtTerminalDataType.Rows[0]["MDB_Type"] != DBNull.Value)
                {
                    lbl_RDBMSType.Text = Convert.ToString(dtTerminalDataType.Rows[0]["MDB_Type"]);
                }

                if (dtTerminalDataType.Rows[0]["MDB_TransactionIdentifier"] != DBNull.Value)
                {
                    lbl_RDBMSTransIdentifier.Text = Convert.ToString(dtTerminalDataType.Rows[0]["MDB_TransactionIdentifier"]);
                }
            }

            // Connection details, table name, formats and flag are read the same way for RDBMS and
            // MDB, and the connection string is taken apart differently for each.
            if ((lbl_FileType.Text == "RDBMS") || (lbl_FileType.Text == "MDB"))
            {
                if (dtTerminalDataType.Rows[0]["ConnectionString"] != DBNull.Value)
                {
                    char[] lcharRDBMS = new Char[1] { ';' };
                    string lstrConnectionString = "";
                    // The working text starts as the label's current text, so when the stored
                    // value is an empty string the parsing below runs on that text instead.
                    string lstrConnectionDetails = lbl_ConnectionString.Text;
                    lstrConnectionString = Convert.ToString(dtTerminalDataType.Rows[0]["ConnectionString"]);

                    if (lstrConnectionString != "")
                    {
                        // Whether the value contains ';' decides how it is read: more than one
                        // segment is used as is, and a single segment is passed to
                        // Encryption.Decrypt first. For example "A=1;B=2" splits into 2 parts and
                        // is not decrypted.
                        string[] lstrConnectionString_Value = lstrConnectionString.Split(lcharRDBMS);
                        if (lstrConnectionString_Value.Length > 1)
                            lstrConnectionDetails = Convert.ToString(dtTerminalDataType.Rows[0]["ConnectionString"]);
                        else
                            lstrConnectionDetails = Encryption.Decrypt(Convert.ToString(dtTerminalDataType.Rows[0]["ConnectionString"]), "");
                    
                    }

                    if (lbl_FileType.Text == "RDBMS")
                    {
                        string strCheckDatatype = "";
                        string sptChr = "";

                        // splitstring counts segments from 0, so index 1 is the second ';' segment
                        // and segment 0 is never shown. Splitting that segment on '=' and taking
                        // index 1 gives the text after the first '='. For
                        // "P=x;S=srv;D=db;U=u;W=pw" this yields "srv", and indexes 2, 3 and 4
                        // yield "db", "u" and "pw".
                        strCheckDatatype = splitstring(';', lstrConnectionDetails, 1);

                        sptChr = splitstring('=', strCheckDatatype, 1);
                        lbl_DBServerName.Text = sptChr;

                        strCheckDatatype = ""; sptChr = "";
                        strCheckDatatype = splitstring(';', lstrConnectionDetails, 2);
                        sptChr = splitstring('=', strCheckDatatype, 1);
                        lbl_DBDatabaseName.Text = sptChr;

                        strCheckDatatype = ""; sptChr = "";
                        strCheckDatatype = splitstring(';', lstrConnectionDetails, 3);
                        sptChr = splitstring('=', strCheckDatatype, 1);
                        lbl_DBUserName.Text = sptChr;

                        strCheckDatatype = ""; sptChr = "";
                        strCheckDatatype = splitstring(';', lstrConnectionDetails, 4);
                        sptChr = splitstring('=', strCheckDatatype, 1);
                        // The password text is only tested for emptiness; a non-empty value is
                        // displayed as ten asterisks and its real value is never written to a
                        // label.
                        if (sptChr == "")
                            lbl_DBPassword.Text = "";
                        else
                            lbl_DBPassword.Text = "**********";

                        // Masks the same segment index the password was read from, so the full
                        // connection string label shows every part except that value.
                        lbl_ConnectionString.Text = MaskConnectionPassword(lstrConnectionDetails, 4);
                    }

                    else
                    {
                        string strCheckDatatype = "";
                        string sptChr = "";

                        // MDB connection text uses one fewer segment: index 1 is the data source,
                        // index 2 the user and index 3 the password, with segment 0 skipped as for
                        // RDBMS.
                        strCheckDatatype = splitstring(';', lstrConnectionDetails, 1);
                        sptChr = splitstring('=', strCheckDatatype, 1);
                        lbl_MDBDataSource.Text = sptChr;

                        strCheckDatatype = ""; sptChr = "";
                        strCheckDatatype = splitstring(';', lstrConnectionDetails, 2);
                        sptChr = splitstring('=', strCheckDatatype, 1);
                        lbl_MDBUserName.Text = sptChr;

                        strCheckDatatype = ""; sptChr = "";
                        strCheckDatatype = splitstring(';', lstrConnectionDetails, 3);
                        sptChr = splitstring('=', strCheckDatatype, 1);
                        if (sptChr == "")
                            lbl_MDBPassword.Text = "";
                        else
                            lbl_MDBPassword.Text = "**********";

                        // Index 3 matches the MDB password segment read just above.
                        lbl_ConnectionString.Text = MaskConnectionPassword(lstrConnectionDetails, 3);
                    }
                }

                // The remaining columns are shown for both database types and use the single
                // lbl_RDBMS* format labels.
                if (dtTerminalDataType.Rows[0]["TableName"] != DBNull.Value)
                {
                    lbl_TableName.Text = Convert.ToString(dtTerminalDataType.Rows[0]["TableName"]);
                }

                if (dtTerminalDataType.Rows[0]["DateFormat"] != DBNull.Value)
                {
                    lbl_RDBMSDateFormat.Text = Convert.ToString(dtTerminalDataType.Rows[0]["DateFormat"]);
                }

                if (dtTerminalDataType.Rows[0]["TimeFormat"] != DBNull.Value)
                {
                    lbl_RDBMSTimeFormat.Text = Convert.ToString(dtTerminalDataType.Rows[0]["TimeFormat"]);
                }

                if (dtTerminalDataType.Rows[0]["DateTimeFormat"] != DBNull.Value)
                {
                    lbl_RDBMSDateTimeFormat.Text = Convert.ToString(dtTerminalDataType.Rows[0]["DateTimeFormat"]);
                }

                if (dtTerminalDataType.Rows[0]["TransactionIdentifierValue"] != DBNull.Value)
                {
                    lbl_RDBMSTIValue.Text = Convert.ToString(dtTerminalDataType.Rows[0]["TransactionIdentifierValue"]);
                }

                if (dtTerminalDataType.Rows[0]["RDBMS_MDB_Flag"] != DBNull.Value)
                {
                    lbl_FlagField.Text = Convert.ToString(dtTerminalDataType.Rows[0]["RDBMS_MDB_Flag"]);
                }

            }

            // The stored flag is turned into text, so a boolean column gives "True" or "False" and
            // that text drives both button visibility and the displayed value.
            if (dtTerminalDataType.Rows[0]["IsDeleted"] != DBNull.Value)
            {
                lbl_DeleteStatus.Text = Convert.ToString(dtTerminalDataType.Rows[0]["IsDeleted"]);
                // A deleted record hides Delete and a live one hides Restore. The localized
                // Grid_True and Grid_False texts are accepted as well as the raw ones, and any
                // other text changes no buttons.
                if ((lbl_DeleteStatus.Text == "True") || (lbl_DeleteStatus.Text == rm.GetString("Grid_True", ci)))
                {
                    btnDelete.Visible = false;
                }
                else if ((lbl_DeleteStatus.Text == "False") || (lbl_DeleteStatus.Text == rm.GetString("Grid_False", ci)))
                {
                    btn_Restore.Visible = false;
                }
            }

            // The raw text is replaced by its localized form only after the buttons have been
            // decided; any other stored text is shown unchanged.
            if (lbl_DeleteStatus.Text == "True")
            {
                lbl_DeleteStatus.Text = rm.GetString("Grid_True", ci);
            }
            else if (lbl_DeleteStatus.Text == "False")
            {
                lbl_DeleteStatus.Text = rm.GetString("Grid_False", ci);
            }
        }
    }

    /// <summary>
    /// To split the string
    /// </summary>
    /// <param name="chrStr"></param>
    /// <param name="sptChr"></param>
    /// <param name="sptCount"></param>
    /// <returns></returns>
    protected string splitstring(char chrStr, string sptChr, int sptCount)
    {
        // Returns the segment at a 0-based index after splitting on one character, or empty text
        // when that segment is not there.
        char[] chrSpt = new char[1] { chrStr };
        string strAccountId = "";

        // Empty input returns "" without splitting.
        if (sptChr != "")
        {
            string[] arrSplit = sptChr.Split(chrSpt);
            strAccountId = "";
            // A negative or out-of-range index returns "" instead of throwing, so a connection
            // string with fewer segments gives empty labels. For example "a=b" split on '=' gives
            // "b" at index 1 and "" at index 2.
            if (sptCount >= 0 && arrSplit.Length > sptCount)
                strAccountId = arrSplit[sptCount];
        }

        return strAccountId;

    }

    /// <summary>
    /// Replaces the password value of a connection string for display
    /// </summary>
    /// <param name="strConnection"></param>
    /// <param name="intPasswordIndex"></param>
    /// <returns></returns>
    private string MaskConnectionPassword(string strConnection, int intPasswordIndex)
    {
        // Split keeps empty segments, so the Join below puts every original ';' back, including a
        // trailing one; segments other than the chosen index pass through unchanged.
        string[] arrSplit = strConnection.Split(';');
        if (intPasswordIndex >= 0 && arrSplit.Length > intPasswordIndex)
        {
            // Only a segment that has an '=' followed by at least one character is masked. "W=pw"
            // has '=' at 1 and length 4, and 1 < 3, so it becomes "W=**********". "W=" gives 1 <
            // 1, which is false, and a segment without '=' gives -1, so both are left as they are.
            int intPos = arrSplit[intPasswordIndex].IndexOf('=');
            if (intPos >= 0 && intPos < arrSplit[intPasswordIndex].Length - 1)
                arrSplit[intPasswordIndex] = arrSplit[intPasswordIndex].Substring(0, intPos + 1) + "**********";
        }
        return string.Join(";", arrSplit);
    }

    #region fnLoadStrings

    /// <summary>
    /// To Load strings from Recource file
    /// </summary>
    /// <param name="ci"></param>

    private void LoadStrings(CultureInfo ci)
    {
        // Runs on every request, postbacks included, so captions always follow the current
        // language. The numbered suffixes 1, 2 and 3 mark the delimiter, fixed-length and
        // RDBMS/MDB groups, and the seven From/To captions belong to the fixed-length pairs.
        lbl_Rawformat.Text = rm.GetString("TerminalDataType_RawDataFormat", ci);
        lbl_FileType1.Text = rm.GetString("TerminalDataType_FileType", ci);
        lbl_FileSourcePath1.Text = rm.GetString("TerminalDataType_File_Src_Path", ci);
        lbl_FileBackupPath1.Text = rm.GetString("TerminalDataType_File_Backup_Path", ci);
        lbl_FileBackupType1.Text = rm.GetString("TerminalDataType_BackupType", ci);
        lbl_NumberofFields.Text = rm.GetString("TerminalDataType_No_Of_Fields", ci);
        lbl_Delimiter1.Text = rm.GetString("TerminalDataType_Delimiter", ci);
        lbl_StringEnclosedBy1.Text = rm.GetString("TerminalDataType_Str_Enclosed_By", ci);
        lbl_OurFormat1.Text = rm.GetString("TerminalDataType_OurFormat", ci);
        lbl_RawFileFields1.Text = rm.GetString("TerminalDataType_RawFileFields", ci);
        lbl_ReaderNo1.Text = rm.GetString("TerminalDataType_Reader_No", ci);
        lbl_CardNo1.Text = rm.GetString("TerminalDataType_Card_No", ci);
        lbl_DateandTime1.Text = rm.GetString("TerminalDataType_Date_And_Time", ci);
        lbl_DateandTime2.Text = rm.GetString("TerminalDataType_Date_And_Time", ci);
        lbl_Date4.Text = rm.GetString("Reports_Date", ci);
        lbl_Time4.Text = rm.GetString("TerminalDataType_Time", ci);
        lbl_DateTimeFormat1.Text = rm.GetString("TerminalDataType_DateTimeFormat", ci);
        lbl_DateFormat1.Text = rm.GetString("DateandTimeFormat_DateFormat", ci);
        lbl_TimeFormat1.Text = rm.GetString("DateandTimeFormat_TimeFormat", ci);
        lbl_Type1.Text = rm.GetString("PunchTypes_PunchTypes", ci);
        lbl_TransIdentifier1.Text = rm.GetString("TerminalDataType_TransactionIdentifier", ci);
        lbl_TransIdentifierValue1.Text = rm.GetString("TerminalDataType_TransactionIdentifier_Value", ci);

        lbl_FileSourcePath2.Text = rm.GetString("TerminalDataType_File_Src_Path", ci);
        lbl_FileBackupPath2.Text = rm.GetString("TerminalDataType_File_Backup_Path", ci);
        lbl_FileBackupType2.Text = rm.GetString("TerminalDataType_BackupType", ci);
        lbl_OurFormat2.Text = rm.GetString("TerminalDataType_OurFormat", ci);
        lbl_RawFileFields2.Text = rm.GetString("TerminalDataType_RawFileFields", ci);
        lbl_ReaderNo2.Text = rm.GetString("TerminalDataType_Reader_No", ci);
        lbl_CardNo2.Text = rm.GetString("TerminalDataType_Card_No", ci);
        lbl_Date2.Text = rm.GetString("Reports_Date", ci);
        lbl_Time2.Text = rm.GetString("TerminalDataType_Time", ci);
        lbl_DateandTime3.Text = rm.GetString("TerminalDataType_Date_And_Time", ci);
        lbl_DateTimeFormat2.Text = rm.GetString("TerminalDataType_DateTimeFormat", ci);
        lbl_DateFormat2.Text = rm.GetString("DateandTimeFormat_DateFormat", ci);
        lbl_TimeFormat2.Text = rm.GetString("DateandTimeFormat_TimeFormat", ci);
        lbl_Type2.Text = rm.GetString("PunchTypes_PunchTypes", ci);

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

        lbl_TransIdentifier2.Text = rm.GetString("TerminalDataType_TransactionIdentifier", ci);
        lbl_TransIdentifierValue2.Text = rm.GetString("TerminalDataType_TransactionIdentifier_Value", ci);
        lbl_ConnectionString1.Text = rm.GetString("TerminalDataType_Con_string", ci);
        lbl_TableName1.Text = rm.GetString("TerminalDataType_Table_Name", ci);
        lbl_OurFormat3.Text = rm.GetString("TerminalDataType_OurFormat", ci);
        lbl_RawFileFields3.Text = rm.GetString("TerminalDataType_RawFileFields", ci);
        lbl_ReaderNo3.Text = rm.GetString("TerminalDataType_Reader_No", ci);
        lbl_CardNo3.Text = rm.GetString("TerminalDataType_Card_No", ci);
        lbl_DateandTime4.Text = rm.GetString("TerminalDataType_Date_And_Time", ci);
        lbl_DateandTime5.Text = rm.GetString("TerminalDataType_Date_And_Time", ci);
        lbl_Date3.Text = rm.GetString("Reports_Date", ci);
        lbl_Time3.Text = rm.GetString("TerminalDataType_Time", ci);
        lbl_Type3.Text = rm.GetString("PunchTypes_PunchTypes", ci);
        lbl_DateTimeFormat3.Text = rm.GetString("TerminalDataType_DateTimeFormat", ci);
        lbl_DateFormat3.Text = rm.GetString("DateandTimeFormat_DateFormat", ci);
        lbl_TimeFormat3.Text = rm.GetString("DateandTimeFormat_TimeFormat", ci);
        lbl_TransIdentifier3.Text = rm.GetString("TerminalDataType_TransactionIdentifier", ci);
        lbl_TransIdentifierValue3.Text = rm.GetString("TerminalDataType_TransactionIdentifier_Value", ci);

        // Captions shared by all groups: the header, flag field and delete status title.
        lbl_HeaderTerminalDatatype.Text = rm.GetString("Masters_Terminal_TerminalDataType", ci);
        lbl_FlagField1.Text = rm.GetString("TerminalDatatype_FlagField", ci);
        lbl_DeleteStatusMain.Text = rm.GetString("DeleteStatus", ci);

        // Button captions are set here every request; Delete, Back, Restore and Permanent Delete
        // get two non-breaking-space entities before their text.
        btnModify.Text = rm.GetString("btn_Modify", ci);
        btnDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btnCancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btn_Restore.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore", ci);
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_PermanentDelete", ci);

        // The captions for the parsed connection parts are shared between the RDBMS and MDB
        // display groups.
        lbl_BrandType.Text = rm.GetString("BrandType", ci);
        lbl_DBServerName1.Text = rm.GetString("Server_Name", ci);
        lbl_DBDatabaseName1.Text = rm.GetString("DBDatabaseName", ci);
        lbl_DBUserName1.Text = rm.GetString("DBUserID", ci);
        lbl_DBPassword1.Text = rm.GetString("Caption_Password", ci);
        lbl_MDBDataSource1.Text = rm.GetString("MDBDataSource", ci);
        lbl_MDBUserName1.Text = rm.GetString("DBUserID", ci);
        lbl_MDBPassword1.Text = rm.GetString("Caption_Password", ci);

        lbl_DateTimeSeparate.Text = rm.GetString("DateTimeSeparate", ci);
        lbl_DateTimeSeparate1.Text = rm.GetString("DateTimeSeparate", ci);
        lbl_DateTimeCombine.Text = rm.GetString("DateTimeCombine", ci);
        lbl_DateTimeCombine1.Text = rm.GetString("DateTimeCombine", ci);

        lbl_Trans_Identifier.Text = rm.GetString("TerminalDataType_TransactionIdentifier", ci);
        lbl_Trans_Identifier1.Text = rm.GetString("TerminalDataType_TransactionIdentifier", ci);
        lbl_Conn_File_Path.Text = rm.GetString("lbl_ConnectionFilePath", ci);
        lbl_Conn_File_Path1.Text = rm.GetString("lbl_ConnectionFilePath", ci);
        lblTerminalType.Text = rm.GetString("lbl_IsFreeScandevice", ci);
    }
    #endregion

    /// <summary>
    /// Check the logged in user credentials 
    /// </summary>
    private void UserRights()
    {
        // Reads rights for the session's user group, which Convert.ToInt32 turns into 0 when the
        // session value is null.
        ds_Checkuser = objCheckUser.checkRights(10, Convert.ToInt32(Session["userGroup_Id"]), "");
        // A user group with no rights row is sent to the landing page.
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // View rights must be non-null and exactly 1; anything else redirects back to the list
            // page, and the redirect ends the response before the other checks run.
            if (!(ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != DBNull.Value && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1)))
            {
                Response.Redirect("TA_UI_Master_TerminalDatatype.aspx");
            }
            // Modify rights follow the same non-null-and-1 rule and only toggle the Modify button.
            if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != DBNull.Value && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1))
            {
                btnModify.Visible = true;
            }
            else
            {
                btnModify.Visible = false;
            }
            // One delete flag shows or hides all three deletion buttons together; Page_Load and
            // GetTerminalDatatypeDetails then narrow this by group name and by delete status.
            if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != DBNull.Value && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1))
            {
                btnDelete.Visible = true;
                btn_PermanentDelete.Visible = true;
                btn_Restore.Visible = true;
            }
            else
            {
                btnDelete.Visible = false;
                btn_PermanentDelete.Visible = false;
                btn_Restore.Visible = false;
            }
        }
        else
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }

    /// <summary>
    /// On Modify button redirect to Modify Page
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnModify_Click(object sender, EventArgs e)
    {
        // The id is turned into text, encrypted and URL-encoded, so any characters the encryption
        // produces survive in the query string of the modify page.
        Response.Redirect("TA_UI_Master_TerminalDatatypeModify.aspx?TerminalDatatype_ID=" + Server.UrlEncode(Cryptographys.Cryptography.Encrypt(Convert.ToString(gintTerminalDatatypeID), "ENCRYPTION_KEY_PLACEHOLDER")));
    }

    /// <summary>
    /// On Delete Button call delete method
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // Copies the displayed raw data format into the field before the deletion check.
        strRawdataFormat = lbl_RawDataFormat.Text;

        string strConnection = string.Empty;
        int ansTerminalDataType;

        // Any positive terminal count blocks the delete and only shows a message; a count of zero
        // or less proceeds.
        ansTerminalDataType = objTerminalEventData.GetCountTerminal(gintTerminalDatatypeID, strConnection);

        if (ansTerminalDataType > 0)
        {
            Message(rm.GetString("Master_Terminal_DataType_Delete", ci));
        }
        else
        {
            // The shared method is told which action to take by its third argument, here
            // "TemporaryDelete"; after it returns, the user is sent back to the list with a
            // success message.
            objTerminalDatatype.PermanentDeleteTerminalDataTypes(Convert.ToString(gintTerminalDatatypeID), gintUserId, "TemporaryDelete");
            MessageWithRedirect(rm.GetString("Alert_TerminalDataTypedeletedsuccessfully", ci), "TA_UI_Master_TerminalDatatype.aspx");
        }
    }

    /// <summary>
    /// Restore the record
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        int ansTerminalDataType;
        // A positive result from the restore check blocks the restore and shows a message;
        // otherwise the shared method runs in "Restore" mode.
        ansTerminalDataType = objTerminalDatatype.CheckRestoreTerminalDataType(gintTerminalDatatypeID);
        if (ansTerminalDataType > 0)
        {
            Message(rm.GetString("Message_Cannot_Restore", ci));
        }
        else
        {
            objTerminalDatatype.PermanentDeleteTerminalDataTypes(Convert.ToString(gintTerminalDatatypeID), gintUserId, "Restore");
            MessageWithRedirect(rm.GetString("Alert_TerminalDataTyperestoredsuccessfully", ci), "TA_UI_Master_TerminalDatatype.aspx");
        }
    }

    /// <summary>
    /// Called Permanent Delete function
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_PermanentDelete_Click(object sender, System.EventArgs e)
    {
        // Uses the same terminal-count guard as the soft delete, so a data type still counted by
        // terminals cannot be removed either way.
        strRawdataFormat = lbl_RawDataFormat.Text;

        string strConnection = string.Empty;
        int ansTerminalDataType;

        ansTerminalDataType = objTerminalEventData.GetCountTerminal(gintTerminalDatatypeID, strConnection);

        if (ansTerminalDataType > 0)
        {
            Message(rm.GetString("Master_Terminal_DataType_Delete", ci));
        }
        else
        {
            // Differs from the soft delete only in the "PermanentDelete" mode string, and shows
            // the same success message.
            objTerminalDatatype.PermanentDeleteTerminalDataTypes(Convert.ToString(gintTerminalDatatypeID), gintUserId, "PermanentDelete");
            MessageWithRedirect(rm.GetString("Alert_TerminalDataTypedeletedsuccessfully", ci), "TA_UI_Master_TerminalDatatype.aspx");
        }
    }

    /// <summary>
    /// On Cancel button call this method
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // Returns to the list page without changing the record.
        Response.Redirect("TA_UI_Master_TerminalDatatype.aspx");
    }

    /// <summary>
    /// Sets the page direction and the style sheets for the active language
    /// </summary>
    private void loadcss()
    {
        CultureInfo lciCulture;
        // Builds the ResourceManager again from the same session value, replacing the one
        // Page_Load created; the culture is kept in a local variable.
        string sAct = Convert.ToString(Session["Session_ActiveLanguage"]);

        rm = new ResourceManager(sAct, Assembly.Load("App_GlobalResources"));
        lciCulture = System.Threading.Thread.CurrentThread.CurrentCulture;

        // Sets the page's text direction from the "Direction" resource of the active language.
        HtmlTerminalDataType.Attributes.Add("dir", rm.GetString("Direction", lciCulture));
        // Only an exact match on this one resource base name selects the right-to-left variants of
        // the bootstrap, font-awesome, AdminLTE and custom stylesheets; fonts.css is the same in
        // both branches.
        if (sAct == "Resources.Resource_AR")
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";
            stylecustom.Href = "../dist/css/custom-rtl.css";
            stylefonts.Href = "../dist/css/fonts.css";
        }
        else
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min.css";
            stylecustom.Href = "../dist/css/custom.css";
            stylefonts.Href = "../dist/css/fonts.css";
        }
    }

}
