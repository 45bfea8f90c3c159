/*
 * Applies a software license to this installation from an encrypted .lic file. The file comes
 * either from a user upload or from an online licensing service, looked up by a stored request ID.
 * Both paths decrypt the file and require its embedded MAC address to equal this server's. They
 * stop early when a modification license meets a pending forwarded record, and otherwise delete
 * every other .lic file in the LicenseFile folder. They then write re-encrypted package values and
 * a page table through Licensing, call LogoutUsers and redirect. The online path saves the
 * downloaded text to disk and hands off to InsertDetails, which also sends notification mails and
 * may re-establish the session through CheckDemo and ConcurrentUserUpdation.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.IO;
using System.Globalization;
using System.Resources;
using System.Reflection;
using System.Threading;

using DataAccessLayer;
using System.Web.Profile;
using System.Net;
using System.Net.Sockets;
using System.Net.Mail;
using System.Text;
using Cryptographys;
using System.Net.NetworkInformation;

/// <summary>
/// Code-behind page. IRequiresSessionState gives every handler read and write access to Session
/// values such as userGroup_Id, EmployeeId and EmpAutoID, which the license steps read.
/// </summary>
public class System_Settings_SystemSetting_LicenseUpdater : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected Label lbl_Header;
    protected SiteMapPath site;
    protected Label lbl_IndicatesMandatoryFields;
    protected Label lblError;
    protected Label lblManual;
    protected Label lblLicenseFile;
    protected FileUpload fp_ImportFilePath;
    protected LinkButton btnUpload;
    protected LinkButton btnBack;
    protected Label lblOnlineUpdate;
    protected Label Label3;
    protected Panel pnlActiveLoading;
    protected Panel pnlActiveProgress;
    protected HiddenField hdnActiveProgress;
    protected AjaxControlToolkit.ModalPopupExtender popupActiveProgress;
    protected UpdatePanel UpdatePanel1;
    protected LinkButton btnActivation;
    protected HtmlGenericControl trActive;
    protected Label lblLoading;
    protected Panel pnlLoading;
    protected Panel pnlProgress;
    protected HiddenField hdnProgress;
    protected AjaxControlToolkit.ModalPopupExtender popupProgress;
    protected UpdatePanel upLeave;
    protected LinkButton btnReactivation;
    protected HtmlGenericControl trReActive;

    /// <summary>
    /// Set to 1 by TriggerMail and TriggerMailCustomer only after a send completes. InsertDetails
    /// also sets it to 1 itself just before its mail check.
    /// </summary>
    int MailSendOrNot = 0;
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    cls_Common objClassCommon = new cls_Common();
    DataSet ds_Checkuser = new DataSet();
    LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();

    /// <summary>
    /// Client for the online licensing web service; LicenseActivate returns the row carrying the
    /// encrypted license text and the mail details.
    /// </summary>
    OLServices.OL_Services Objservices = new OLServices.OL_Services();

    /// <summary>
    /// Every license-table read and write on this page goes through this one instance.
    /// </summary>
    Licensing objLicense = new Licensing();

    DongleAuthentication dongleAuthentication = new DongleAuthentication();

    /// <summary>
    /// The three alert branches of btnUpload_Click append to this field; a new page instance per
    /// request means it starts empty each time.
    /// </summary>
    string strScriptn = string.Empty;
    EmployeeEventData ObjEmployeeEventData = new EmployeeEventData();

    /// <summary>
    /// Both are assigned in Page_Load and read by every alert that looks up a localized message, so
    /// handlers running after Page_Load can rely on them.
    /// </summary>
    CultureInfo ci;
    ResourceManager rm;

    /****************Page Security Method Starts Here***********************/
    void UserRights()
    {
        // Asks for rows granting the addPrv privilege on page id 198 to the session's user group;
        // Convert.ToInt32 turns a missing userGroup_Id into 0. An empty first table means the
        // right is absent.
        ds_Checkuser = objCheckUser.checkRights(198, Convert.ToInt32(Session["userGroup_Id"]), "addPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            // Response.Redirect(string) ends the response, so the rest of Page_Load and any button
            // handler do not run for a user without the right.
            Response.Redirect("SystemLandingPage.aspx");
        }
    }
    /**********************Page Security Method Ends Here*********************/

    int master = 0;
    int transaction = 0;
    int report = 0;
    int organizationSetting = 0;
    int systemSetting = 0;
    int dongleId;
    int customerId;
    int softwareId;
    int packageId;
    int noOfConcurrentUser;
    string packageVersion;
    DateTime expiryDate;
    DateTime dateOfIssue;
    string module;
    string module1;
    string module2;
    string module3;
    string module4;
    string module5;
    /// <summary>
    /// These three fields are filled by ConcurrentUserUpdation and make up the value it writes into
    /// the application cache.
    /// </summary>
    string userId;
    string ipAddress;
    string session_Id;   

    /// <summary>
    /// Runs on every request, postbacks included, so the rights check and the resource lookup
    /// always happen before any button handler.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Menu set-up for this page happens only on the first GET, not on postbacks.
            objClassCommon.menu("LicenseManager", "198");
        }
        UserRights();

        string lang = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session's active language string is the resource base name searched inside the
        // App_GlobalResources assembly, and the thread's current culture selects the localized
        // variant.
        rm = new ResourceManager(lang, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        // The breadcrumb reads its nodes from whichever site map provider the session names.
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        // LoadStrings depends on rm and ci, so it must run after both are set.
        LoadStrings(ci);
    }

    /// <summary>
    /// Fills the visible labels and button captions from the resource set; the upload and
    /// activation buttons get two non-breaking spaces in front of their caption as padding.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_Header.Text = rm.GetString("License_Updater", ci); ;

        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);

        lblLicenseFile.Text = rm.GetString("Select_License_File", ci);
        btnUpload.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Upload", ci);
        btnBack.Text = rm.GetString("btn_Back", ci);

        lblManual.Text = rm.GetString("lblManualUpdation", ci);
        lblOnlineUpdate.Text = rm.GetString("lblOnlineUpdation", ci);
        btnActivation.Text = "&nbsp;&nbsp;" + rm.GetString("lblActivateNow", ci);
        
    }

    /// <summary>
    /// Returns to the license manager page without changing anything.
    /// </summary>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        Response.Redirect("System_LicenseManager.aspx");
    }

    /// <summary>
    /// Applies a license file that btnActivation_Click or btnReactivation_Click has already written
    /// into the LicenseFile folder. Apart from filename, which locates the file, the arguments come
    /// from the online service row and feed only the two notification mails.
    /// </summary>
    public void InsertDetails(string CustomerName, string VersionType, string ToMailID, string CCmailID, string filename, string EmployeeEmail)
    {
        bool ApproveSchedule = false;

        string licenseKey = string.Empty;
        // The folder is resolved from the application root with ~. licenseKey below becomes the
        // full path of the file and is compared as an exact string with each path
        // Directory.GetFiles returns for this folder.
        string path = Server.MapPath("~\\LicenseFile").ToString();
        // Only the name part is kept, so any directory portion in the service-supplied name is
        // dropped and the file is looked up directly inside the LicenseFile folder.
        filename = Path.GetFileName(filename);
        FileInfo myFile = new FileInfo(path + "\\" + filename);
        // The LicenseKey app setting chooses the license mechanism; only the value LicenseFile
        // leads to any processing in this method.
        string dongleType = System.Configuration.ConfigurationManager.AppSettings["LicenseKey"].ToString();

        if (dongleType == "LicenseFile")
        {
            licenseKey = path + "\\" + filename;
            // The whole file is read as one string, and both streams are closed before decryption,
            // well ahead of the deletions later in this method.
            FileStream FS = new FileStream(licenseKey, FileMode.Open);
            StreamReader SR = new StreamReader(FS);
            string loginDetails = SR.ReadToEnd();
            SR.Close();
            FS.Close();
            string decryptString = Encryption.Decrypt(loginDetails, "");
            // The decrypted text is split into '#'-separated sections: section 0 holds the package
            // values and every later section holds page records.
            string[] decimalvalues = decryptString.Split('#');

            // Section 0 is read by position: 0 employees, 1 the modify flag, 2 modules, 3
            // terminals, 4 concurrent users, 5 MAC address, 6 expiry date, 7 issue date, 8 version
            // type. Fewer than nine values makes a later index throw IndexOutOfRangeException.
            string[] packageval = decimalvalues[0].ToString().Split(',');
            string MacAddress = packageval[5].ToString();
            string ActualMacAddress = GetMACAddress();

            // The license applies only where GetMACAddress returns exactly field 5, character for
            // character; a mismatch shows the localized alert and stops before any file is deleted
            // or any data written.
            if (MacAddress != ActualMacAddress)
            {
                string strScriptnForValidation = "<script language='javascript' type='text/javascript'>";
                strScriptnForValidation += "alert('" + rm.GetString("Alert_Licensecannotsupportothissystem", ci) + "');";
                strScriptnForValidation += " </script>";
                RegisterStartupScript("setScript", strScriptnForValidation);
                return;
            }

            int arrayCount = 0;

            // A modify flag of "1" first consults the pending forwarded records; any other flag
            // value goes straight to applying the license.
            if (packageval[1].ToString() == "1")
            {
                DataSet dsFwd = new DataSet();
                dsFwd = objLicense.SelectLICPendingForwardedRecords();
                // Only the Result text of the first row matters; an empty Result, like an empty
                // table, lets the license be applied as usual.
                if (dsFwd.Tables[0].Rows.Count > 0)
                {
                    string Result = string.Empty;
                    Result = dsFwd.Tables[0].Rows[0]["Result"].ToString();
                    if (Result != string.Empty)
                    {
                        // In this blocked case only the newly placed file itself is removed, so it
                        // does not stay in the folder; all other .lic files are left alone.
                        string[] licenseFilePlusDongle = Directory.GetFiles(Server.MapPath("~\\LicenseFile"), "*.lic"); ;
                        arrayCount = licenseFilePlusDongle.Length;
                        if (arrayCount > 0)
                        {
                            for (int Index = 0; Index < arrayCount; Index++)
                            {
                                string file = licenseFilePlusDongle[Index].ToString();
                                if (file == licenseKey)
                                {
                                    FileInfo DeleteFile = new FileInfo(file);
                                    DeleteFile.Delete();
                                }
                            }
                        }

                        // When CheckDemo is true, ConcurrentUserUpdation decides whether the
                        // session is refreshed and the browser sent to Landing.aspx, and the
                        // method returns either way. When CheckDemo is false, only Result is
                        // shown.
                        bool demoResult = CheckDemo();
                        if (demoResult)
                        {
                            if (ConcurrentUserUpdation())
                            {
                                DataSet dsLastLogin = new DataSet();
                                // Read before InsertUpdateLastLogin is called; a DBNull column or
                                // a missing row leaves an empty string in the matching Session
                                // value.
                                dsLastLogin = ObjEmployeeEventData.GetLastLoginTime(Convert.ToString(Session["EmployeeId"]));
                                string lastLoginTime = string.Empty;
                                string lastLogoutTime = string.Empty;
                                if (dsLastLogin.Tables[0].Rows.Count > 0)
                                {
                                    if (dsLastLogin.Tables[0].Rows[0]["LastLoginTime"] != DBNull.Value)
                                    {
                                        lastLoginTime = dsLastLogin.Tables[0].Rows[0]["LastLoginTime"].ToString();
                                    }
                                    if (dsLastLogin.Tables[0].Rows[0]["LastLogoutTime"] != DBNull.Value)
                                    {
                                        lastLogoutTime = dsLastLogin.Tables[0].Rows[0]["LastLogoutTime"].ToString();
                                    }
                                }
                                Session["LastLoginTime"] = lastLoginTime;
                                Session["LastLogoutTime"] = lastLogoutTime;
                                try
                                {
                                    // A failure here is written into the response as text and the
                                    // method carries on.
                                    ObjEmployeeEventData.InsertUpdateLastLogin(Convert.ToString(Session["EmployeeId"]));
                                }
                                catch (Exception ex)
                                {
                                    Response.Write(ex.ToString());
                                }

                                DataSet dsGroup = new DataSet();
                                // Group name and right flags go into Session only when the data
                                // set, its first table and a first row all exist; otherwise the
                                // earlier Session values stay.
                                dsGroup = objClassCommon.SelectGroupName(Convert.ToInt32(Session["userGroup_Id"]));
                                if (dsGroup != null)
                                {
                                    if (dsGroup.Tables.Count > 0)
                                    {
                                        if (dsGroup.Tables[0].Rows.Count > 0)
                                        {
                                            Session["UserGroupName"] = Convert.ToString(dsGroup.Tables[0].Rows[0]["groupName"]);
                                            Session["HasSpecialRights"] = Convert.ToString(dsGroup.Tables[0].Rows[0]["hasSpecialRights"]);
                                            Session["IndividualUsers"] = Convert.ToString(dsGroup.Tables[0].Rows[0]["IndividualUsers"]);
                                        }
                                    }
                                }

                                // The alert shows the database Result text, then the browser
                                // navigates to Landing.aspx.
                                string strScriptnLanding = "<script language='javascript' type='text/javascript'>";
                                strScriptnLanding += "alert('" + Result + "');";
                                strScriptnLanding += "location.href='Landing.aspx';";
                                strScriptnLanding += " </script>";
                                RegisterStartupScript("setScript", strScriptnLanding);
                            }
                            // Returning here skips the whole apply stage below, whether or not the
                            // session step succeeded.
                            return;
                        }

                        // Reached when CheckDemo is false: Result is shown and no license data is
                        // written.
                        string strScriptn = "<script language='javascript' type='text/javascript'>";
                        strScriptn += "alert('" + Result + "');";
                        strScriptn += " </script>";
                        RegisterStartupScript("setScript", strScriptn);
                        return;
                    }
                }              
            }

            // From here the license is applied. Every .lic file in the folder other than the one
            // just placed is deleted. Example: a folder with A.lic, TA_LIC_SE_1.lic and the new
            // file keeps only the new file, and ApproveSchedule becomes true because a deleted
            // name contained TA_LIC_SE.
            string[] licenseFilePlusDongle1 = Directory.GetFiles(Server.MapPath("~\\LicenseFile"), "*.lic"); ;
            arrayCount = licenseFilePlusDongle1.Length;
            if (arrayCount > 0)
            {
                for (int Index = 0; Index < arrayCount; Index++)
                {
                    string file = licenseFilePlusDongle1[Index].ToString();
                    if (file != licenseKey)
                    {
                        if (file.Contains("TA_LIC_SE"))
                        {
                            ApproveSchedule = true;
                        }
                        FileInfo DeleteFile = new FileInfo(file);
                        DeleteFile.Delete();
                    }
                }
            }

            // Each package value is stored encrypted with Encryption.Encrypt. The plain IsModify
            // and noOfConcurrentUser strings are kept as well, because later steps use them
            // unencrypted.
            string noOfEmployee = packageval[0].ToString();
            string noOfEmployee1 = Encryption.Encrypt(noOfEmployee, "");

            string IsModify = packageval[1].ToString();
            string IsModify1 = Encryption.Encrypt(IsModify, "");

            string noOfModule = packageval[2].ToString();
            string noOfModule1 = Encryption.Encrypt(noOfModule, "");

            string noOfTerminal = packageval[3].ToString();
            string noOfTerminal1 = Encryption.Encrypt(noOfTerminal, "");

            string noOfConcurrentUser = packageval[4].ToString();
            string noOfConcurrentUser1 = Encryption.Encrypt(noOfConcurrentUser, "");
            // The stored MAC address is the one read from the license, which has already matched
            // this machine above.
            string macAddress = Encryption.Encrypt(MacAddress, "");

            string expiryDate = packageval[6].ToString();
            string expiryDate1 = Encryption.Encrypt(expiryDate, "");

            string dateOfIssue = packageval[7].ToString();
            string dateOfIssue1 = Encryption.Encrypt(dateOfIssue, "");

            string versionType = packageval[8].ToString();
            string versionType1 = Encryption.Encrypt(versionType, "");

            // These six counts go to InsertIntoProtectionTable as empty strings.
            string NoOfSHR = "";
            string NoOfLUD = "";
            string NoOfRoster = "";
            string NoOfSE = "";
            string NoOfOT = "";
            string NoOfPH = "";
            string excludedPageIds = string.Empty;

            // The in-memory table has the columns InsertIntoTATblPage receives: pageId, orderBy
            // and ParentIdForSubMenu as double, parentId as int, and displayName and path as text.
            DataTable licensePageList = new DataTable("TA_Tbl_Page");

            DataColumn pageId = new DataColumn("pageId", System.Type.GetType("System.Double"));
            DataColumn displayName = new DataColumn("displayName", System.Type.GetType("System.String"));
            DataColumn pathColumn = new DataColumn("path", System.Type.GetType("System.String"));
            DataColumn parentId = new DataColumn("parentId", System.Type.GetType("System.Int32"));
            DataColumn orderBy = new DataColumn("orderBy", System.Type.GetType("System.Double"));
            DataColumn ParentIdForSubMenu = new DataColumn("ParentIdForSubMenu", System.Type.GetType("System.Double"));

            licensePageList.Columns.Add(pageId);
            licensePageList.Columns.Add(displayName);
            licensePageList.Columns.Add(pathColumn);
            licensePageList.Columns.Add(parentId);
            licensePageList.Columns.Add(orderBy);
            licensePageList.Columns.Add(ParentIdForSubMenu);

            string tempId = string.Empty;
            string tempParent = string.Empty;

            // Section 0 was already used for package values, so only sections 1 and above are
            // parsed as pages; each holds '*'-separated records.
            for (int i = 0; i < decimalvalues.Length; i++)
            {
                if (i != 0)
                {
                    string key2 = decimalvalues[i].ToString();
                    string[] decimalvalues2 = key2.Split('*');

                    for (int j = 0; j < decimalvalues2.Length; j++)
                    {
                        string pipeKey2 = decimalvalues2[j].ToString();
                        // Each record is comma-separated: 1 page id, 2 parent id, 3 inclusion
                        // flag, 4 display name, 5 path, 6 order, 7 optional submenu parent. An
                        // included record with fewer than eight fields throws on index 7, and
                        // non-numeric ids or order values throw FormatException in the
                        // conversions.
                        string[] pipevalues2 = pipeKey2.Split(',');

                        // Flag "1" adds the page to the table; any other flag appends its id to
                        // excludedPageIds. Example: included records 12 and 14, both with parent
                        // 3, plus excluded 20 and 21 give tempId "12,14", tempParent "3,3" and
                        // excludedPageIds "20,21".
                        if (pipevalues2[3].ToString() == "1")
                        {
                            DataRow dr = licensePageList.NewRow();
                            dr.BeginEdit();
                            dr["pageId"] = Convert.ToDouble(Convert.ToString(pipevalues2[1]));
                            dr["displayName"] = Convert.ToString(pipevalues2[4]);
                            dr["path"] = Convert.ToString(pipevalues2[5]);
                            dr["parentId"] = Convert.ToInt32(Convert.ToString(pipevalues2[2]));
                            dr["orderBy"] = Convert.ToDouble(Convert.ToString(pipevalues2[6]));
                            // An empty field 7 leaves ParentIdForSubMenu as DBNull instead of a
                            // number.
                            if (Convert.ToString(pipevalues2[7]) == string.Empty)
                            {
                            }
                            else
                            {
                                dr["ParentIdForSubMenu"] = Convert.ToDouble(Convert.ToString(pipevalues2[7]));
                            }
                            dr.EndEdit();
                            licensePageList.Rows.Add(dr);

                            // Only included pages with a non-zero parent are collected. tempId and
                            // tempParent grow in step, so the nth id in one pairs with the nth
                            // parent in the other.
                            if (Convert.ToString(pipevalues2[2]) != "0")
                            {
                                if (tempId == string.Empty)
                                {
                                    tempId = Convert.ToString(pipevalues2[1]);
                                    tempParent = Convert.ToString(pipevalues2[2]);
                                }
                                else
                                {
                                    tempId = tempId + "," + Convert.ToString(pipevalues2[1]);
                                    tempParent = tempParent + "," + Convert.ToString(pipevalues2[2]);
                                }
                            }
                        }
                        else
                        {
                            if (excludedPageIds == string.Empty)
                            {
                                excludedPageIds = Convert.ToString(pipevalues2[1]);
                            }
                            else
                            {
                                excludedPageIds = excludedPageIds + "," + Convert.ToString(pipevalues2[1]);
                            }
                        }
                    }
                }
            }

            // Order of writes: protection values, then the page table, then employee activation by
            // the plain concurrent-user count, then the user rights refresh.
            objLicense.InsertIntoProtectionTable(noOfEmployee1, IsModify1, noOfModule1, noOfTerminal1, noOfConcurrentUser1, versionType1, macAddress, expiryDate1, dateOfIssue1, NoOfSHR, NoOfLUD, NoOfRoster, NoOfSE, NoOfOT, NoOfPH, excludedPageIds);
            objLicense.InsertIntoTATblPage(licensePageList);
            objLicense.ActivateEmployeeBasedOnLicence(noOfConcurrentUser);
            objLicense.UpdateUserRightsDetails();

            int InsIntoSEGrade = 0;
            // For a modify license, the SE grade default is set only when
            // CheckPageExistsInLicense(228) returns 0. Otherwise default rights for the collected
            // child pages are updated, and only if a deleted file name contained TA_LIC_SE.
            InsIntoSEGrade = objClassCommon.CheckPageExistsInLicense(228);
            if ((IsModify == "1") && (InsIntoSEGrade == 0))
            {
                // A missing EmpAutoID in Session becomes 0 through Convert.ToInt32.
                objLicense.UpdateDefaultGradeForSE("SEGrade", 1, Convert.ToInt32(Session["EmpAutoID"]));
            }
            else
            {
                if (ApproveSchedule)
                { objLicense.UpdateDefaultRights(tempId, tempParent, Convert.ToInt32(Session["EmpAutoID"])); }
            }

            // LogoutUsers is called on a separately constructed Base.BasePage once all license
            // data is written.
            Base.BasePage x = new Base.BasePage();
            x.LogoutUsers();

            // The flag is set right before the check, so on this path both mails are always
            // attempted.
            MailSendOrNot = 1;
            if (MailSendOrNot == 1)
            {
                // Any failure inside the mail methods is caught there, so the success alert below
                // is registered whether or not the mail went out.
                TriggerMail("<b>Dear Admin</b>,<br /><br /><font face='Verdana' color='#000' size='2'>License was activated by " + CustomerName + " sucessfully.<br /> Kindly find the configuration details below<br /></font>", "Timecheck - License Activation", ToMailID, CCmailID, noOfConcurrentUser, noOfTerminal, versionType, CustomerName, VersionType);

                TriggerMailCustomer("<b>Dear " + CustomerName + "</b>,<br /><br /><font face='Verdana' color='#000' size='2'>License was activated sucessfully.<br /> Kindly find the configuration details below<br /></font>", "Timecheck - License Activation", EmployeeEmail, noOfConcurrentUser, noOfTerminal, versionType, CustomerName, VersionType);
            }

            // This script uses its own key, distinct from the early alerts, and sends the browser
            // to ../index.aspx after the message.
            string strScriptn1 = "<script language='javascript' type='text/javascript'>";
            strScriptn1 += "alert('" + rm.GetString("Alert_LicenseInformationupdatedsuccessfully", ci) + "');";
            strScriptn1 += "window.location.href='../index.aspx';";
            strScriptn1 += " </script>";
            RegisterStartupScript("scriptLicenseUpdate", strScriptn1);
        }
        else if (dongleType == "UniKeyDongle")
        {                     
            // The UniKeyDongle and HaspDongle settings leave the method without touching files or
            // data.
            return;
        }
        else if (dongleType == "HaspDongle")
        {           
        }
    }

    /// <summary>
    /// Manual path: the uploaded file goes through the same checks and writes as InsertDetails. It
    /// sends no mails, skips CheckDemo and the session step, and resolves the folder relative to
    /// this page with .. instead of ~.
    /// </summary>
    protected void btnUpload_Click(object sender, EventArgs e)    // To upload the license file
    {
        Boolean ApproveSchedule = false;

        // With no file chosen, the localized browse alert is shown instead.
        if (fp_ImportFilePath.HasFile)
        {
            string fileName = Path.GetFileName(fp_ImportFilePath.FileName);
            // Path.GetExtension keeps the name's letter case, so only names ending in lower-case
            // .lic are accepted; anything else gets the not-a-license alert.
            string extension = Path.GetExtension(fileName);
            if (extension == ".lic")
            {
                //// Getting the file
                string path2 = Server.MapPath("..\\LicenseFile").ToString();
                // The file is written to disk under its client name, stripped of any directory
                // part, before its size is compared.
                fp_ImportFilePath.SaveAs(path2 + "\\" + fileName);
                FileInfo myFile = new FileInfo(path2 + "\\" + fileName);

                //// To check that the file size of the uploaded license file matches
                if (fp_ImportFilePath.PostedFile.ContentLength == myFile.Length)
                {
                    // Reached only when the stored file length equals the posted content length; a
                    // mismatch shows the upload error alert.
                    string dongleType = System.Configuration.ConfigurationManager.AppSettings["LicenseKey"].ToString();
                    string licenseKey = string.Empty;

                    if (dongleType == "LicenseFile")
                    {
                        licenseKey = path2 + "\\" + fileName;
                        FileStream FS = new FileStream(licenseKey, FileMode.Open);
                        StreamReader SR = new StreamReader(FS);
                        string loginDetails = SR.ReadToEnd();
                        SR.Close();
                        FS.Close();
                        string decryptString = Encryption.Decrypt(loginDetails, "");
                        // Same format as in InsertDetails: '#' separates sections, and section 0
                        // holds the positional package values separated by ','.
                        string[] decimalvalues = decryptString.Split('#');
                        string[] packageval = decimalvalues[0].ToString().Split(',');

                        string MacAddress = packageval[5].ToString();                       

                        /// For checking MAC Address 
                        string ActualMacAddress = GetMACAddress();                        
                        // A mismatched MAC only shows the alert; the uploaded file stays in the
                        // folder.
                        if (MacAddress != ActualMacAddress)
                        {
                            string strScriptnForValidation = "<script language='javascript' type='text/javascript'>";
                            strScriptnForValidation += "alert('" + rm.GetString("Alert_Licensecannotsupportothissystem", ci) + "');";
                            strScriptnForValidation += " </script>";
                            RegisterStartupScript("setScript", strScriptnForValidation);
                        }
                        else
                        {
                            int fileCount = 0;
                            // When a modify license meets a pending record with a non-empty
                            // Result, the uploaded file is deleted, Result is shown, and the
                            // handler stops before any data is written.
                            if (packageval[1].ToString() == "1")
                            {
                                DataSet dsFwd = new DataSet();
                                dsFwd = objLicense.SelectLICPendingForwardedRecords();

                                if (dsFwd.Tables[0].Rows.Count > 0)
                                {
                                    string Result = string.Empty;
                                    Result = dsFwd.Tables[0].Rows[0]["Result"].ToString();

                                    if (Result != string.Empty)
                                    {
                                        string[] licenseFilePlusDongle = Directory.GetFiles(Server.MapPath("..\\LicenseFile"), "*.lic");
                                        fileCount = licenseFilePlusDongle.Length;

                                        if (fileCount > 0)
                                        {
                                            for (int Index = 0; Index < fileCount; Index++)
                                            {
                                                string file = licenseFilePlusDongle[Index].ToString();
                                                if (file == licenseKey)
                                                {
                                                    FileInfo DeleteFile = new FileInfo(file);
                                                    DeleteFile.Delete();
                                                }
                                            }
                                        }

                                        string strScriptn = "<script language='javascript' type='text/javascript'>";
                                        strScriptn += "alert('" + Result + "');";
                                        strScriptn += " </script>";
                                        RegisterStartupScript("setScript", strScriptn);

                                        return;
                                    }
                                }
                            }

                            ///// For deleting the license file except the already uploaded license file
                            string[] licenseFilePlusDongle1 = Directory.GetFiles(Server.MapPath("..\\LicenseFile"), "*.lic");
                            // Every other .lic file is deleted, and a deleted name containing
                            // TA_LIC_SE turns on ApproveSchedule for the rights step below.
                            fileCount = licenseFilePlusDongle1.Length;
                            if (fileCount > 0)
                            {
                                for (int Index = 0; Index < fileCount; Index++)
                                {
                                    string file = licenseFilePlusDongle1[Index].ToString();
                                    if (file != licenseKey)
                                    {
                                        if (file.Contains("TA_LIC_SE"))
                                        {
                                            ApproveSchedule = true;
                                        }
                                        FileInfo DeleteFile = new FileInfo(file);
                                        DeleteFile.Delete();
                                    }
                                }
                            }

                            /////// Getting the license file packages to in the array
                            string noOfEmployee = packageval[0].ToString();
                            // Values are re-encrypted one by one for InsertIntoProtectionTable,
                            // exactly as in InsertDetails.
                            string noOfEmployee1 = Encryption.Encrypt(noOfEmployee, "");

                            string IsModify = packageval[1].ToString();
                            string IsModify1 = Encryption.Encrypt(IsModify, "");

                            string noOfModule = packageval[2].ToString();
                            string noOfModule1 = Encryption.Encrypt(noOfModule, "");

                            string noOfTerminal = packageval[3].ToString();
                            string noOfTerminal1 = Encryption.Encrypt(noOfTerminal, "");

                            string noOfConcurrentUser = packageval[4].ToString();
                            string noOfConcurrentUser1 = Encryption.Encrypt(noOfConcurrentUser, "");

                            string macAddress = Encryption.Encrypt(MacAddress, "");

                            string expiryDate = packageval[6].ToString();
                            string expiryDate1 = Encryption.Encrypt(expiryDate, "");

                            string dateOfIssue = packageval[7].ToString();
                            string dateOfIssue1 = Encryption.Encrypt(dateOfIssue, "");

                            string versionType = packageval[8].ToString();
                            string versionType1 = Encryption.Encrypt(versionType, "");

                            string NoOfSHR = "";
                            string NoOfLUD = "";
                            string NoOfRoster = "";
                            string NoOfSE = "";
                            string NoOfOT = "";
                            string NoOfPH = "";
                            string excludedPageIds = string.Empty;

                            /////// Creating pagelist table to store the key values from the license file
                            DataTable licensePageList = new DataTable("TA_Tbl_Page");
                            DataColumn pageId = new DataColumn("pageId", System.Type.GetType("System.Double"));
                            DataColumn displayName = new DataColumn("displayName", System.Type.GetType("System.String"));
                            DataColumn path = new DataColumn("path", System.Type.GetType("System.String"));
                            DataColumn parentId = new DataColumn("parentId", System.Type.GetType("System.Int32"));
                            DataColumn orderBy = new DataColumn("orderBy", System.Type.GetType("System.Double"));
                            DataColumn ParentIdForSubMenu = new DataColumn("ParentIdForSubMenu", System.Type.GetType("System.Double"));
                            licensePageList.Columns.Add(pageId);
                            licensePageList.Columns.Add(displayName);
                            licensePageList.Columns.Add(path);
                            licensePageList.Columns.Add(parentId);
                            licensePageList.Columns.Add(orderBy);
                            licensePageList.Columns.Add(ParentIdForSubMenu);

                            string tempId = string.Empty;
                            string tempParent = string.Empty;

                            /// To store the page details in the page table
                            for (int i = 0; i < decimalvalues.Length; i++)
                            {
                                // Page sections start at index 1. Parsing and the tempId,
                                // tempParent and excludedPageIds lists follow the same rules as in
                                // InsertDetails.
                                if (i != 0)
                                {
                                    string key2 = decimalvalues[i].ToString();
                                    string[] decimalvalues2 = key2.Split('*');

                                    for (int j = 0; j < decimalvalues2.Length; j++)
                                    {
                                        string pipeKey2 = decimalvalues2[j].ToString();
                                        string[] pipevalues2 = pipeKey2.Split(',');

                                        if (pipevalues2[3].ToString() == "1")
                                        {
                                            DataRow dr = licensePageList.NewRow();
                                            dr.BeginEdit();
                                            dr["pageId"] = Convert.ToDouble(pipevalues2[1].ToString());
                                            dr["displayName"] = pipevalues2[4].ToString();
                                            dr["path"] = pipevalues2[5].ToString();
                                            dr["parentId"] = Convert.ToInt32(pipevalues2[2].ToString());
                                            dr["orderBy"] = Convert.ToDouble(pipevalues2[6].ToString());
                                            if (pipevalues2[7].ToString() == string.Empty)
                                            {
                                            }
                                            else
                                            {
                                                dr["ParentIdForSubMenu"] = Convert.ToDouble(pipevalues2[7].ToString());
                                            }
                                            dr.EndEdit();
                                            licensePageList.Rows.Add(dr);

                                            if (pipevalues2[2].ToString() != "0")
                                            {
                                                if (tempId == string.Empty)
                                                {
                                                    tempId = pipevalues2[1].ToString();
                                                    tempParent = pipevalues2[2].ToString();
                                                }
                                                else
                                                {
                                                    tempId = tempId + "," + pipevalues2[1].ToString();
                                                    tempParent = tempParent + "," + pipevalues2[2].ToString();
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (excludedPageIds == string.Empty)
                                            {
                                                excludedPageIds = pipevalues2[1].ToString();
                                            }
                                            else
                                            {
                                                excludedPageIds = excludedPageIds + "," + pipevalues2[1].ToString();
                                            }
                                        }
                                    }
                                }
                            }
                            // Same write order as in InsertDetails: protection values, pages,
                            // employee activation, user rights.
                            objLicense.InsertIntoProtectionTable(noOfEmployee1, IsModify1, noOfModule1, noOfTerminal1, noOfConcurrentUser1, versionType1, macAddress, expiryDate1, dateOfIssue1, NoOfSHR, NoOfLUD, NoOfRoster, NoOfSE, NoOfOT, NoOfPH, excludedPageIds);
                            objLicense.InsertIntoTATblPage(licensePageList);
                            objLicense.ActivateEmployeeBasedOnLicence(noOfConcurrentUser);
                            objLicense.UpdateUserRightsDetails();

                            int InsIntoSEGrade = 0;
                            InsIntoSEGrade = objClassCommon.CheckPageExistsInLicense(228);

                            // Same choice between the SE grade default and the default rights
                            // update as in InsertDetails.
                            if ((IsModify == "1") && (InsIntoSEGrade == 0))
                            {
                                objLicense.UpdateDefaultGradeForSE("SEGrade", 1, Convert.ToInt32(Session["EmpAutoID"]));
                            }
                            else
                            {
                                if (ApproveSchedule)
                                { objLicense.UpdateDefaultRights(tempId, tempParent, Convert.ToInt32(Session["EmpAutoID"])); }
                            }

                            Base.BasePage x = new Base.BasePage();
                            x.LogoutUsers();

                            // On success the alert is followed by navigation to ../Index.aspx.
                            string strScriptn1 = "<script language='javascript' type='text/javascript'>";
                            strScriptn1 += "alert('" + rm.GetString("Alert_LicenseInformationupdatedsuccessfully", ci) + "');";
                            strScriptn1 += "location.href='../Index.aspx';";
                            strScriptn1 += " </script>";
                            RegisterStartupScript("scriptLicenseUpdate", strScriptn1);
                        }
                    }
                    else if (dongleType == "UniKeyDongle")
                    {                        
                    }
                    else if (dongleType == "HaspDongle")
                    {                       
                    }
                }
                else
                {
                    // Reached when the saved file's length differs from the posted content length.
                    strScriptn += "<script language='javascript'>";
                    strScriptn += "alert('" + rm.GetString("Alert_ErrorinUploading", ci) + "');";
                    strScriptn += "</script>";
                    this.Page.RegisterStartupScript("Alert", strScriptn);
                }
            }
            else
            {
                // Reached for any extension other than lower-case .lic.
                strScriptn += "<script language='javascript'>";
                strScriptn += "alert('"+ rm.GetString("Alert_Theselectedfileisnotlicensefile", ci) +"');";
                strScriptn += "</script>";
                this.Page.RegisterStartupScript("Alert", strScriptn); 
            }
        }
        else
        {
            strScriptn += "<script language='javascript'>";
            strScriptn += "alert('"+ rm.GetString("Alert_Pleasebrowsethelicensefile", ci) +"');";
            strScriptn += "</script> ";
            this.Page.RegisterStartupScript("Alert", strScriptn);
        }
    }

    /// <summary>
    /// Online activation: looks up the stored request ID, asks the licensing web service for the
    /// generated license, writes it into the LicenseFile folder and hands it to InsertDetails.
    /// </summary>
    protected void btnActivation_Click(object sender, EventArgs e)
    {
        // GetIsNetworkAvailable reports only that some network interface is up, not that the
        // service is reachable; when it is false, the no-connection alert is shown.
        bool IsConnected = NetworkInterface.GetIsNetworkAvailable();

        if (IsConnected)
        {
            Int64 RequestID = 0;
            DataSet ds = new DataSet();
            // Only the first row's RequestID is used. No table, no row, or a value of 0 or less
            // ends the handler with no message.
            ds = objLicense.SelectLicenseRequestID();
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    RequestID = Convert.ToInt64(ds.Tables[0].Rows[0]["RequestID"]);

                    if (RequestID > 0)
                    {
                        DataSet dtOlDetails = new DataSet();
                        // Convert.ToInt16 throws OverflowException for a RequestID above 32767,
                        // before the service is called.
                        dtOlDetails = Objservices.LicenseActivate(Convert.ToInt16(RequestID), true);

                        if (dtOlDetails.Tables.Count > 0)
                        {
                            if (dtOlDetails.Tables[0].Rows.Count > 0)
                            {
                                // The service row supplies the encrypted license text, the file
                                // name to write it under, and the mail details passed on to
                                // InsertDetails.
                                string EncryptData = Convert.ToString(dtOlDetails.Tables[0].Rows[0]["EncryptData"]); // To get the Online file contents

                                string ToMailID = Convert.ToString(dtOlDetails.Tables[0].Rows[0]["ToMailID"]); // Received Mail ID
                                string CCMailID = Convert.ToString(dtOlDetails.Tables[0].Rows[0]["CCMailID"]); // copied Mail ID
                                string CustomerName = Convert.ToString(dtOlDetails.Tables[0].Rows[0]["CustName"]);
                                string VersionType = Convert.ToString(dtOlDetails.Tables[0].Rows[0]["VersionType"]);
                                string FileName = Convert.ToString(dtOlDetails.Tables[0].Rows[0]["FileNames"]);
                                string EmployeeEmail = Convert.ToString(dtOlDetails.Tables[0].Rows[0]["EmployeeEmail"]);

                                // An empty EncryptData means the request has not been processed
                                // yet, and the user is told so.
                                if (EncryptData != "")
                                {

                                    string path = Server.MapPath("~\\LicenseFile").ToString();
                                    // Only the name part of the service-supplied file name is
                                    // kept, so the file is written directly into the LicenseFile
                                    // folder.
                                    FileName = Path.GetFileName(FileName);
                                    string lFile = path + "\\" + FileName;

                                    FileInfo myFile = new FileInfo(lFile);

                                    // The target file is deleted first, so the append-mode
                                    // StreamWriter below starts a fresh file; WriteLine adds a
                                    // line break after the text.
                                    if (myFile.Exists)
                                    {
                                        myFile.Delete();
                                    }
                                    StreamWriter SWriter = new StreamWriter(path + "\\" + FileName, true);
                                    SWriter.WriteLine(EncryptData);
                                    SWriter.Close();

                                    ///// Function to insert the License Activation Details in dashboard
                                    InsertDetails(CustomerName, VersionType, ToMailID, CCMailID, FileName, EmployeeEmail);
                                    // UpdateResponseDetails runs after InsertDetails returns,
                                    // including when InsertDetails stopped at the MAC or
                                    // pending-record check; an exception thrown inside
                                    // InsertDetails skips it.
                                    objLicense.UpdateResponseDetails(RequestID, Convert.ToBoolean(false));
                                }
                                else
                                {
                                    ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Alert_Stillyourlicenserequestisnotyetprocessed", ci) + "');", true);
                                }
                            }
                        }
                        else
                        {
                            // A service result with no table also gets the not-yet-processed
                            // alert, while a table with no rows gets no message.
                            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Alert_Stillyourlicenserequestisnotyetprocessed", ci) + "');", true);
                        }
                    }
                }
            }
        }
        else
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('"+ rm.GetString("Alert_Internetconnectionwillnotbeavailable", ci) +"');", true);
        }
    }

    /// <summary>
    /// Returns the first non-empty physical address, in GetAllNetworkInterfaces order, formatted by
    /// PhysicalAddress.ToString as hex digits with no separators, such as 001A2B3C4D5E. Adapters
    /// with an empty address are passed over, and no adapters at all yield an empty string.
    /// </summary>
    public string GetMACAddress()
    {
        NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
        String sMacAddress = string.Empty;
        foreach (NetworkInterface adapter in nics)
        {
            // Once a non-empty address is found, the loop keeps running but no later adapter
            // replaces it.
            if (sMacAddress == String.Empty)// only return MAC Address from first card  
            {
                IPInterfaceProperties properties = adapter.GetIPProperties();
                sMacAddress = adapter.GetPhysicalAddress().ToString();
            }
        }
        return sMacAddress;
    }

    /// <summary>
    /// Works exactly like btnActivation_Click, except that the request ID comes from
    /// SelectLicenseRequestIDReactivation.
    /// </summary>
    protected void btnReactivation_Click(object sender, EventArgs e)
    {

        bool IsConnected = NetworkInterface.GetIsNetworkAvailable();

        if (IsConnected)
        {
            Int64 RequestID = 0;
            DataSet ds = new DataSet();
            ds = objLicense.SelectLicenseRequestIDReactivation();
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    RequestID = Convert.ToInt64(ds.Tables[0].Rows[0]["RequestID"]);

                    if (RequestID > 0)
                    {
                        DataSet dtOlDetails = new DataSet();
                        // As in activation, Convert.ToInt16 throws OverflowException for a
                        // RequestID above 32767.
                        dtOlDetails = Objservices.LicenseActivate(Convert.ToInt16(RequestID), true);

                        if (dtOlDetails.Tables.Count > 0)
                        {
                            if (dtOlDetails.Tables[0].Rows.Count > 0)
                            {
                                string EncryptData = Convert.ToString(dtOlDetails.Tables[0].Rows[0]["EncryptData"]); // To get the Online file contents

                                string ToMailID = Convert.ToString(dtOlDetails.Tables[0].Rows[0]["ToMailID"]); // Received Mail ID
                                string CCMailID = Convert.ToString(dtOlDetails.Tables[0].Rows[0]["CCMailID"]); // copied Mail ID
                                string CustomerName = Convert.ToString(dtOlDetails.Tables[0].Rows[0]["CustName"]);
                                string VersionType = Convert.ToString(dtOlDetails.Tables[0].Rows[0]["VersionType"]);
                                string FileName = Convert.ToString(dtOlDetails.Tables[0].Rows[0]["FileNames"]);
                                string EmployeeEmail = Convert.ToString(dtOlDetails.Tables[0].Rows[0]["EmployeeEmail"]);

                                if (EncryptData != "")
                                {
                                    string path = Server.MapPath("~\\LicenseFile").ToString();
                                    FileName = Path.GetFileName(FileName);
                                    string lFile = path + "\\" + FileName;

                                    FileInfo myFile = new FileInfo(lFile);

                                    if (myFile.Exists)
                                    {
                                        myFile.Delete();
                                    }
                                    StreamWriter SWriter = new StreamWriter(path + "\\" + FileName, true);
                                    SWriter.WriteLine(EncryptData);
                                    SWriter.Close();

                                    ///// Function to insert the License Activation Details in dashboard
                                    InsertDetails(CustomerName, VersionType, ToMailID, CCMailID, FileName, EmployeeEmail);
                                    // Runs once InsertDetails returns, whether the license was
                                    // applied or a check stopped it early.
                                    objLicense.UpdateResponseDetails(RequestID, Convert.ToBoolean(false));
                                }
                                else
                                {
                                    ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Alert_Stillyourlicenserequestisnotyetprocessed", ci) + "');", true);
                                }
                            }
                        }
                        else
                        {
                            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Alert_Stillyourlicenserequestisnotyetprocessed", ci) + "');", true);
                        }
                    }
                }
            }
        }
        else
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Alert_Internetconnectionwillnotbeavailable", ci) + "');", true);
        }
    }

    /// <summary>
    /// Returns true when today's date is on or after the date held in the Validate2 app setting.
    /// </summary>
    private bool CheckDemo()
    {
        string str = "";
        string str1 = "";
        string str2 = "";
        System.Globalization.CultureInfo cuinfo = System.Globalization.CultureInfo.InvariantCulture;

        // Both settings must exist, because calling ToString on a missing AppSettings entry throws
        // NullReferenceException.
        str1 = System.Configuration.ConfigurationManager.AppSettings["Validate1"].ToString();
        str2 = System.Configuration.ConfigurationManager.AppSettings["Validate2"].ToString();

        str1 = Cryptography.Decrypt(str1, "CONFIG_DECRYPTION_KEY");
        str2 = Cryptography.Decrypt(str2, "CONFIG_DECRYPTION_KEY");

        // After decryption the text must read exactly MM/dd/yyyy in the invariant culture, or
        // ParseExact throws FormatException.
        System.DateTime x = DateTime.ParseExact(str2, "MM/dd/yyyy", cuinfo);
        int result;

        // Both sides are midnight dates. Compare gives 0 when today equals the parsed date and a
        // positive number after it, and both cases return true; a future date returns false.
        result = System.DateTime.Compare(System.DateTime.Now.Date, x);

        if (result >= 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Registers the current user in the application cache as a concurrent session and returns
    /// whether the login may proceed. Entries are keyed by the upper-cased EmployeeId with the
    /// value ip,time,sessionId, and their count is the measure of concurrent users.
    /// </summary>
    private bool ConcurrentUserUpdation()
    {
        string strScriptn = "";
        bool result = true;

        cls_Common Objclscommon = new cls_Common();

        string strScript = "";
        bool result1 = true;

        // The client address, the current time and the session id are what the cache entry
        // records.
        ipAddress = Request.ServerVariables["REMOTE_ADDR"].ToString();


        string strHostName = System.Net.Dns.GetHostName();
        System.Net.IPHostEntry ipEntry = System.Net.Dns.GetHostByName(strHostName);
        userId = Convert.ToString(Session["EmployeeId"]);
        DateTime dtCurrentTime = DateTime.Now;
        System.Net.IPAddress[] addr = ipEntry.AddressList;
        session_Id = Session.SessionID.ToString();

        // Cache.Count covers every item in the application cache, so the ActiveYearSetting item is
        // subtracted when present. Example: ActiveYearSetting plus two user entries gives 3 - 1 =
        // 2.
        int count = System.Web.HttpContext.Current.Cache.Count;
        string actYrSetting = Convert.ToString(Cache["ActiveYearSetting"]);
        if (actYrSetting != null && actYrSetting != string.Empty)
        {
            count = count - 1;
        }
        // With no other entries, the user is registered if not already cached. If an entry for
        // this user is already there, control reaches the final return true with no new insert.
        if (count == 0)
        {
            string strForValue = Convert.ToString(Cache[userId.ToUpper()]);
            if (strForValue == null || strForValue == string.Empty)
            {
                // TimeSpan(0,0,Timeout,0,0) is Timeout minutes, for example 20 with the default
                // session timeout. DateTime.MaxValue as the absolute expiry leaves only this
                // sliding window, and NotRemovable keeps the cache from evicting the entry under
                // memory pressure.
                TimeSpan CacheDuration = new TimeSpan(0, 0, System.Web.HttpContext.Current.Session.Timeout, 0, 0);
                string strCacheValue = string.Empty;
                strCacheValue = ipAddress.ToString() + "," + dtCurrentTime + "," + session_Id;
                System.Web.HttpContext.Current.Cache.Insert(userId.ToUpper(), strCacheValue, null, DateTime.MaxValue, CacheDuration, System.Web.Caching.CacheItemPriority.NotRemovable, null);
                // cUserName holds the same upper-cased key; for example EmployeeId emp01 gives
                // EMP01.
                Session["cUserName"] = userId.ToUpper();                
                return true;
            }
        }
        else
        {
            // An existing entry for this user means another session holds the login, so the alert
            // is shown and false is returned.
            string strForValue = Convert.ToString(Cache[userId.ToUpper()]);
            if (strForValue != null && strForValue != string.Empty)
            {
                strScript = "<script language='javascript' type='text/javascript'>"; 
                strScript += "alert('" + rm.GetString("Alert_Useriscurrentlyloggedinananothersession", ci) + "');"; 
                strScript += " </script>"; 
                RegisterStartupScript("licenseUptScript6", strScript);
                return false;
            }
            else
            {
                // The count is recomputed the same way, leaving out the ActiveYearSetting item
                // when present.
                int iRecords = System.Web.HttpContext.Current.Cache.Count;
                string actYrSettingInternal = Convert.ToString(Cache["ActiveYearSetting"]);
                if (actYrSettingInternal != null && actYrSettingInternal != string.Empty)
                {
                    iRecords = iRecords - 1;
                }

                // Any user whose id is not admin, in any letter case, is refused once 3 or more
                // entries are counted. Example: ActiveYearSetting plus three user entries counts
                // 3, so a fourth user is refused; with two entries the user is added.
                if (userId.ToLower() != "admin" && iRecords >= 3)
                {
                    strScript = "<script language='javascript' type='text/javascript'>"; 
                    strScript += "alert('" + rm.GetString("Alert_CannotLoginMaximumNoofConcurrentuser", ci) + "');"; 
                    strScript += "location.href='index.aspx';"; 
                    strScript += " </script>"; 
                    RegisterStartupScript("licenseUptScript6", strScript);
                    return false;
                }
                else
                {
                    TimeSpan CacheDuration = new TimeSpan(0, 0, System.Web.HttpContext.Current.Session.Timeout, 0, 0);
                    string strCacheValue = string.Empty;
                    strCacheValue = ipAddress.ToString() + "," + dtCurrentTime + "," + session_Id;
                    System.Web.HttpContext.Current.Cache.Insert(userId.ToUpper(), strCacheValue, null, DateTime.MaxValue, CacheDuration, System.Web.Caching.CacheItemPriority.NotRemovable, null);
                    Session["cUserName"] = userId.ToUpper();                        
                    return true;
                }
            }
        }
        // Only the count-zero branch with an existing entry for this user reaches this line,
        // returning true.
        return result;
    }

    /// <summary>
    /// Builds the admin notification from the License Activation mail template and sends it over
    /// SMTP to semicolon-separated To and CC lists. Any exception, from a missing template row to a
    /// failed send, is caught and ignored, leaving MailSendOrNot as it was.
    /// </summary>
    public void TriggerMail(string bodyContent, string subject, string ToEmail, string CcEmail, string noOfEmployee, string noOfConcurrentUser, string noOfTerminal, string CustomerName, string packageVersion)
    {
        string textMessage;
        string username = string.Empty;
        string password = string.Empty;
        string from = string.Empty;
        string smtpHost = string.Empty;
        string smtpPort = string.Empty;
        DataTable dtUser = new DataTable();
        MailMessage email = new MailMessage();
        MailMessage email1 = new MailMessage();

        try
        {
            string mailType = "License Activation";
            dtUser = objLeaveApplicationEventData.GetEmailScripts(mailType);

            // The template is the ScriptText of the first returned row; no rows makes this throw,
            // and the method ends silently through the catch.
            textMessage = dtUser.Rows[0]["ScriptText"].ToString();

            from = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["FromId"]);
            smtpHost = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["SMTPClientHost"]);
            smtpPort = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["SMTPPort"]);
            username = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["MailAuthenticateUser"]);
            password = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["MailAuthenticatePassword"]);
            NetworkCredential loginInfo = new NetworkCredential();
            // A non-numeric SMTPPort setting makes Convert.ToInt32 throw FormatException, which
            // the catch below absorbs.
            SmtpClient smtpClient = new SmtpClient(smtpHost, Convert.ToInt32(smtpPort));

            email.IsBodyHtml = true;
            email.Subject = subject;

            // Placeholders in double angle brackets are replaced in turn. bodyContent goes in
            // first, so any placeholder text inside it is also replaced by the later calls.
            email.Body = textMessage.Replace("<<licenserequestdetails>>", bodyContent);

            email.Body = email.Body.Replace("<<lblemployee>>", "Number Of Employees");
            email.Body = email.Body.Replace("<<employee>>", noOfEmployee);

            email.Body = email.Body.Replace("<<lblconcurrentusers>>", "Number Of Concurrent Users");
            email.Body = email.Body.Replace("<<concurrentusers>>", noOfConcurrentUser);

            email.Body = email.Body.Replace("<<lblterminals>>", "Number Of Terminals");
            email.Body = email.Body.Replace("<<terminals>>", noOfTerminal);

            email.Body = email.Body.Replace("<<lblversion>>", "Version Type");
            email.Body = email.Body.Replace("<<version>>", packageVersion);

            email.Body = email.Body.Replace("<<regards>>", "Regards,");
            email.Body = email.Body.Replace("<<clientname>>", CustomerName);

            email.From = new MailAddress(from);
            AlternateView htmlView = null;
            // The HTML view carries the finished body so the two images can travel with it; their
            // ContentId values image1 and imgCompLogo are what a cid: reference in the template
            // points to.
            htmlView = AlternateView.CreateAlternateViewFromString(email.Body, null, "text/html");

            LinkedResource res = new LinkedResource(Server.MapPath("~/images/logo.png"), "image/png");
            res.ContentId = "image1";
            res.TransferEncoding = System.Net.Mime.TransferEncoding.Base64;
            htmlView.LinkedResources.Add(res);

            LinkedResource companyLogo = new LinkedResource(Server.MapPath("~/images/AngLogoNew.png"), "image/png");
            companyLogo.ContentId = "imgCompLogo";
            companyLogo.TransferEncoding = System.Net.Mime.TransferEncoding.Base64;
            htmlView.LinkedResources.Add(companyLogo);

            email.AlternateViews.Add(htmlView);

            string[] toAddresses;
            string[] ccAddresses;

            char[] splitchar = { ';' };

            // Splitting on ';' and skipping empty pieces means two addresses with a trailing
            // semicolon give exactly two recipients.
            toAddresses = ToEmail.Split(splitchar);
            foreach (string toAddress in toAddresses)
            {
                if (toAddress != string.Empty)
                {
                    email.To.Add(toAddress);
                }
            }
            // The CC list is handled the same way, so an empty CcEmail adds no CC recipient.
            ccAddresses = CcEmail.Split(splitchar);
            foreach (string ccAddress in ccAddresses)
            {
                if (ccAddress != string.Empty)
                {
                    email.CC.Add(ccAddress);
                }
            }
            smtpClient.Send(email);
            // Set only after Send returns without an exception.
            MailSendOrNot = 1;
        }
        catch (Exception e1)
        {

        }
    }

    /// <summary>
    /// Same as TriggerMail, but sent only to ToEmail with no CC list, and with the signature
    /// placeholder filled by a fixed literal instead of CustomerName.
    /// </summary>
    public void TriggerMailCustomer(string bodyContent, string subject, string ToEmail, string noOfEmployee, string noOfConcurrentUser, string noOfTerminal, string CustomerName, string packageVersion)
    {
        string textMessage;
        string username = string.Empty;
        string password = string.Empty;
        string from = string.Empty;
        string smtpHost = string.Empty;
        string smtpPort = string.Empty;
        DataTable dtUser = new DataTable();
        MailMessage email = new MailMessage();
        MailMessage email1 = new MailMessage();

        try
        {
            string mailType = "License Activation";
            dtUser = objLeaveApplicationEventData.GetEmailScripts(mailType);

            // As in TriggerMail, a template query with no rows throws here and is absorbed by the
            // catch.
            textMessage = dtUser.Rows[0]["ScriptText"].ToString();

            from = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["FromId"]);
            smtpHost = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["SMTPClientHost"]);
            smtpPort = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["SMTPPort"]);
            username = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["MailAuthenticateUser"]);
            password = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["MailAuthenticatePassword"]);
            NetworkCredential loginInfo = new NetworkCredential();
            SmtpClient smtpClient = new SmtpClient(smtpHost, Convert.ToInt32(smtpPort));

            email.IsBodyHtml = true;
            email.Subject = subject;

            email.Body = textMessage.Replace("<<licenserequestdetails>>", bodyContent);

            email.Body = email.Body.Replace("<<lblemployee>>", "Number Of Employees");
            email.Body = email.Body.Replace("<<employee>>", noOfEmployee);

            email.Body = email.Body.Replace("<<lblconcurrentusers>>", "Number Of Concurrent Users");
            email.Body = email.Body.Replace("<<concurrentusers>>", noOfConcurrentUser);

            email.Body = email.Body.Replace("<<lblterminals>>", "Number Of Terminals");
            email.Body = email.Body.Replace("<<terminals>>", noOfTerminal);

            email.Body = email.Body.Replace("<<lblversion>>", "Version Type");
            email.Body = email.Body.Replace("<<version>>", packageVersion);

            email.Body = email.Body.Replace("<<regards>>", "Regards,");
            email.Body = email.Body.Replace("<<clientname>>", "TimeCheck");

            email.From = new MailAddress(from);
            AlternateView htmlView = null;
            htmlView = AlternateView.CreateAlternateViewFromString(email.Body, null, "text/html");

            LinkedResource res = new LinkedResource(Server.MapPath("~/images/logo.png"), "image/png");
            res.ContentId = "image1";
            res.TransferEncoding = System.Net.Mime.TransferEncoding.Base64;
            htmlView.LinkedResources.Add(res);

            LinkedResource companyLogo = new LinkedResource(Server.MapPath("~/images/AngLogoNew.png"), "image/png");
            companyLogo.ContentId = "imgCompLogo";
            companyLogo.TransferEncoding = System.Net.Mime.TransferEncoding.Base64;
            htmlView.LinkedResources.Add(companyLogo);

            email.AlternateViews.Add(htmlView);

            string[] toAddresses;

            char[] splitchar = { ';' };

            // Empty pieces from the ';' split are skipped, so a trailing semicolon adds no blank
            // recipient.
            toAddresses = ToEmail.Split(splitchar);
            foreach (string toAddress in toAddresses)
            {
                if (toAddress != string.Empty)
                {
                    email.To.Add(toAddress);
                }
            }

            // Exceptions from the send or any earlier step are swallowed by the empty catch below,
            // and MailSendOrNot then stays unchanged.
            smtpClient.Send(email);
            MailSendOrNot = 1;
        }
        catch (Exception e1)
        {

        }
    }   
}
