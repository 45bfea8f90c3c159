/*
 * Collects a customer's address, contact and license-count details and turns them into a license
 * request that is either submitted online or downloaded as a file. Every request checks the user's
 * add right, loads localized captions and registers client-side alert texts; only the first load
 * clears the form. Generate reads the version number, then, when a network interface is available,
 * fetches a request ID and submits the request through the services object, whose reply decides
 * between an already-generated alert and recording the response, mailing admin and client, and
 * clearing the form. If that submission throws, or no network is available, the fields are joined
 * with '*' together with a value read from a .lic file, passed through NodeLocking, written to a
 * .lrf file and streamed back as a download.
 */
using System.Resources;
using System.Data;
using System.Web.Security;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Threading;
using System.Globalization;
using System;
using Microsoft.Win32;
using System.IO;
using System.Configuration;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Net.NetworkInformation;
using OLServices;

public partial class System_Settings_SystemSetting_LicenseRequest : System.Web.UI.Page
{
    /// <summary>
    /// Set to 1 by either mail method after its Send call returns; any failure inside those methods
    /// leaves it as it was.
    /// </summary>
    int MailSendOrNot = 0;
    /// <summary>
    /// These form-value fields are filled only inside the Generate handler; since a page instance
    /// lives for a single request they start empty on every postback.
    /// </summary>
    string company = string.Empty;
    string address1 = string.Empty;
    string address2 = string.Empty;
    string state = string.Empty;
    string zipCode = string.Empty;
    string city = string.Empty;
    string country = string.Empty;
    string phNo = string.Empty;
    string faxNo = string.Empty;
    string mobileNo = string.Empty;
    string emialId = string.Empty;
    string noOfConcurrentUser = string.Empty;
    string noOfEmployee = string.Empty;
    string noOfTerminal = string.Empty;
    /// <summary>
    /// secEmailID holds the optional second client address and versiontype the text of the selected
    /// version type.
    /// </summary>
    string secEmailID = string.Empty; string versiontype = string.Empty;
    /// <summary>
    /// Filled from the first row of the first table that GettingVersionNumber returns; it stays
    /// empty when that table has no rows.
    /// </summary>
    string VersionNumber = string.Empty;
    /// <summary>
    /// Used here only to look up the mail templates for the admin and client messages.
    /// </summary>
    LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    OL_Services Objservices = new OL_Services();
    /// <summary>
    /// Both are assigned in Page_Load on every request, before LoadStrings and before any click
    /// handler runs, so the handlers can always read localized texts through them.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;

    /// <summary>
    /// Supplies the version number and the next request ID, and records the response data once the
    /// server has accepted a request.
    /// </summary>
    Licensing objLic = new Licensing();
    cls_Common objClassCommon = new cls_Common();
    #region Events

    #region PageLoad

    /// <summary>
    /// Function Name   		:	Page_Load
    /// Function Desc           : 	This function will load Page
    /// File Name   			:	systemsetting_licenserequest.aspx 
    /// </summary>

    protected void Page_Load(object sender, EventArgs e)
    {
        // Only the first load focuses the name box, resets the form and calls menu; postbacks keep
        // what the user typed.
        if (!IsPostBack)
        {
            txtName.Focus();//To Focus the cursor in Name field
            // Leaves the three count boxes at "0" and both drop-downs on their first item.
            ClearValues();
            // The "197" here matches the right id that UserRights passes to checkRights.
            objClassCommon.menu("LicenseManager", "197");
            
        }
        // Runs on postbacks too, so a user without the add right is redirected before any click
        // handler can generate a request.
        UserRights();
        // The active language name from the session is used as the resource base name inside the
        // App_GlobalResources assembly.
        string activelang = Convert.ToString(Session["Session_ActiveLanguage"]);//Getting Current Active Language
        rm = new ResourceManager(activelang, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        // The breadcrumb control takes its site map provider name from the session on every
        // request.
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        this.LoadStrings(ci);//Calling LoadStrings Function
        // Passes two localized texts to the client functions MaxLengthh and SetAlertMessages; the
        // key "SetAlertMessages" keeps the block from being registered twice.
        string script = "";
        script += "<script language='javascript'>";
        script = script + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        script = script + "SetAlertMessages('" + rm.GetString("Alert_NoOFConcurrentUsers", ci) + "');";
        script += "</script>";
        Page.RegisterStartupScript("SetAlertMessages", script);

    }

    #endregion

    /// <summary>
    /// Function Name   		:	btnBack_Click
    /// Function Desc           : 	This function will Redirect back to License Manager Window
    /// File Name   			:	systemsetting_licenserequest.aspx 
    /// </summary>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        // Returns to the license manager page without saving anything from the form.
        Response.Redirect("System_LicenseManager.aspx");
    }

    /// <summary>
    /// Function Name   		:	btnGenerateLicenseRequest_Click
    /// Function Desc           : 	This function will save details about client and will generate license request file
    /// File Name   			:	systemsetting_licenserequest.aspx.cs 
    /// </summary>
    protected void btnGenerateLicenseRequest_Click(object sender, EventArgs e)
    {
        try
        {
            // Both counts go through Int16, so text that is not a number or is above 32767 throws
            // and lands in the outer catch; when concurrent users exceed employees (for example 12
            // against 10) nothing else runs and no request is built, while 5 against 10 continues.
            if (Convert.ToInt16(txtNoOfConcurrentUser.Text) <= Convert.ToInt16(txtNoOfEmployee.Text))
            {
                #region Variable Assignment
                company = txtName.Text.Trim();
                address1 = txtAddress1.Text.Trim();
                address2 = txtAddress2.Text.Trim();
                state = txtState.Text.Trim();
                zipCode = txtZipCode.Text.Trim();
                city = txtCity.Text.Trim();
                // ListItem.ToString returns the item's Text, so the country's display name is
                // stored rather than its value.
                country = ddlCountry.SelectedItem.ToString();
                phNo = txtTelephoneNo.Text.Trim();
                faxNo = txtFaxNo.Text.Trim();
                mobileNo = txtMobileNo.Text.Trim();
                emialId = txtEmailId.Text.Trim();
                noOfConcurrentUser = txtNoOfConcurrentUser.Text.Trim();
                noOfEmployee = txtNoOfEmployee.Text.Trim();
                noOfTerminal = txtNoOfTerminal.Text.Trim();
                secEmailID = txtSecondEmailId.Text.Trim();
                versiontype = Convert.ToString(ddlVersiontype.SelectedItem.Text);
                // Taken before the network check because the MAC address is sent with the online
                // request and recorded with the response.
                string MacAddress = GetMACAddress();
                // Stays -1 and is sent as-is when the server returns no RequestID row.
                Int64 requestID = -1;
                #endregion

                #region Checking NetworkAvailablity
                // Read before branching so the version number ends up in both the online request
                // and the offline '*'-joined string.
                DataSet dsVersionNumber = new DataSet();
                dsVersionNumber = objLic.GettingVersionNumber();
                if (dsVersionNumber.Tables.Count > 0)
                {
                    if (dsVersionNumber.Tables[0].Rows.Count > 0)
                    {
                        VersionNumber = Convert.ToString(dsVersionNumber.Tables[0].Rows[0]["versionNumber"]);
                    }
                }


                // GetIsNetworkAvailable only tells whether some interface is up; whether the
                // server can be reached is found out by the try around InsertRequest below.
                bool IsNetworkAvailable = System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable();
                if (IsNetworkAvailable == true) // Checking NetworkAvailablity
                {
                    #region Getting RequestID From Server
                    DataSet ds;
                    ds = new DataSet();
                    // The request ID comes from the first row of the first table; without such a
                    // row requestID keeps its -1.
                    ds = objLic.SelectLicenseRequestID();
                    if (ds.Tables.Count > 0)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            requestID = Convert.ToInt64(ds.Tables[0].Rows[0]["RequestID"]);

                        }
                    }
                    #endregion

                    #region Getting Email To and CC
                    // Any exception from InsertRequest or from reading its reply sends control to
                    // the catch below, which falls back to building the request file for download.
                    try
                    {
                        DataSet ds1;
                        ds1 = new DataSet();
                        // The counts already passed the Int16 check above, so the Int64
                        // conversions here succeed; the current user from the session is sent
                        // along with the form values.
                        ds1 = Objservices.InsertRequest(requestID, company, address1, address2, city, zipCode, state, country, phNo, faxNo, mobileNo, emialId, secEmailID, Convert.ToInt64(noOfConcurrentUser), Convert.ToInt64(noOfEmployee), Convert.ToInt64(noOfTerminal), versiontype, VersionNumber, MacAddress, Convert.ToString(Session["user"]), "");
                        if (ds1.Tables.Count > 0)
                        {
                            if (ds1.Tables[0].Rows.Count > 0)
                            {
                                Int64 returnRequestID = Convert.ToInt64(ds1.Tables[0].Rows[0]["RequestID"]);
                                // A returned RequestID of 0 gets the already-generated alert and a
                                // redirect to the activation page instead of mails.
                                if (returnRequestID == 0)
                                {
                                    ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Alert_Licfilealreadygenerated", ci) + "');window.location='SystemSetting_License_Activation.aspx';", true);
                                    ClearValues();
                                }
                                else
                                {
                                    // The admin To and CC lists come from the reply row and may
                                    // each hold several addresses separated by ';', which
                                    // TriggerMail splits.
                                    string MailIdAdminTo = Convert.ToString(ds1.Tables[0].Rows[0]["ToMailID"]);
                                    string MailIdAdminCC = Convert.ToString(ds1.Tables[0].Rows[0]["CCMailID"]);
                                    string ClientMailID = Convert.ToString(txtEmailId.Text);
                                    if (Convert.ToString(txtSecondEmailId.Text) != string.Empty)
                                    {
                                        // Joining with ';' lets TriggerMailForClient split the two
                                        // boxes into two recipients, for example "a@x" and "b@y"
                                        // become "a@x;b@y".
                                        ClientMailID = ClientMailID + ";" + txtSecondEmailId.Text;
                                    }
                                    // The response is recorded with the returned ID and the MAC
                                    // address before any mail is attempted, so a mail failure does
                                    // not skip it.
                                    objLic.InsertLicenseResponseData(returnRequestID, MacAddress, Convert.ToBoolean(true));
                                    // Both mail methods read the name, counts and version straight
                                    // from the form controls, so they must run before ClearValues.
                                    TriggerMail("TimeCheck License Request Send Successfully", "TimeCheck License Request ", MailIdAdminTo, MailIdAdminCC); //To Trigger Mail
                                    TriggerMailForClient("TimeCheck License Request Send Successfully", "TimeCheck License Request ", ClientMailID); //To Trigger MailFor Client
                                    // Clearing earlier would put empty names and "0" counts into
                                    // the mail bodies.
                                    ClearValues();
                                    // After the alert the browser reloads this page, giving a
                                    // fresh empty form.
                                    ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Alert_LicenseRequestSendSuccessfully", ci) + "');window.location='SystemSetting_LicenseRequest.aspx';", true);
                                }
                            }
                            else
                            {
                                // Shown when the reply has a table with no rows; when the reply
                                // has no tables at all, no message is shown.
                                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Alert_Unabletosendlicenserequest", ci) + "');", true);
                            }
                        }
                    }
                    #endregion

                    #region downloadFile

                    catch
                    {
                        // Fallback path: the fields are appended with '*' between them in a fixed
                        // order, with troubleTicket between the employee count and the terminal
                        // count, for example "Name*Addr1**State*...*10*20*T1*3*...".
                        string WinBridge_Host_URL = string.Empty;
                        string troubleTicket = string.Empty;
                        WinBridge_Host_URL += company;
                        WinBridge_Host_URL = WinBridge_Host_URL + "*" + address1;
                        WinBridge_Host_URL = WinBridge_Host_URL + "*" + address2;
                        WinBridge_Host_URL = WinBridge_Host_URL + "*" + state;
                        WinBridge_Host_URL = WinBridge_Host_URL + "*" + zipCode;
                        WinBridge_Host_URL = WinBridge_Host_URL + "*" + city;
                        WinBridge_Host_URL = WinBridge_Host_URL + "*" + country;
                        WinBridge_Host_URL = WinBridge_Host_URL + "*" + phNo;
                        WinBridge_Host_URL = WinBridge_Host_URL + "*" + faxNo;
                        WinBridge_Host_URL = WinBridge_Host_URL + "*" + mobileNo;
                        WinBridge_Host_URL = WinBridge_Host_URL + "*" + emialId;
                        WinBridge_Host_URL = WinBridge_Host_URL + "*" + noOfConcurrentUser;
                        WinBridge_Host_URL = WinBridge_Host_URL + "*" + noOfEmployee;

                        // Looks in the LicenseFile folder one level above this page and takes the
                        // last .lic entry in the order GetFiles returns; with no such file
                        // troubleTicket stays empty and its field is empty between two '*'.
                        string[] files = Directory.GetFiles(Server.MapPath(@"..\LicenseFile"), "*.lic");
                        int length = files.Length;
                        if (length > 0)
                        {
                            string strfilename = files[length - 1].ToString();
                            // The whole file is read as one string and both streams are closed
                            // before decrypting.
                            FileStream fs = new FileStream(strfilename, FileMode.Open);
                            StreamReader objStreamReader = new StreamReader(fs);
                            string strLine = objStreamReader.ReadToEnd();
                            objStreamReader.Close();
                            fs.Close();
                            string desEncrypted = string.Empty;
                            try
                            {
                                // If decrypting fails, an alert is shown and the handler returns,
                                // so no request file is written or downloaded.
                                desEncrypted = Encryption.Decrypt(strLine, "");
                            }
                            catch
                            {
                                string strScript2 = "<script language='javascript' type='text/javascript'>";
                                strScript2 = strScript2 + "alert('" + rm.GetString("Alert_Licenseinformationarenotcorrect", ci) + "');";
                                strScript2 += " </script>";
                                this.RegisterStartupScript("AlertLicInfoNotCorrect", strScript2);
                                return;
                            }
                            // troubleTicket is the text before the first ',' of the part before
                            // the first '#', for example "T1,x,y#z" gives "T1".
                            string[] spiltedStringKey = desEncrypted.Split('#');
                            string licenseKey = spiltedStringKey[0].ToString();
                            string[] splitLicenseKey = licenseKey.Split(',');
                            troubleTicket = splitLicenseKey[0].ToString();
                        }
                        // Terminal count, second email, version type and version number follow
                        // troubleTicket, making eighteen '*'-separated fields in all.
                        WinBridge_Host_URL = WinBridge_Host_URL + "*" + troubleTicket;
                        WinBridge_Host_URL = WinBridge_Host_URL + "*" + noOfTerminal;


                        WinBridge_Host_URL = WinBridge_Host_URL + "*" + secEmailID;
                        WinBridge_Host_URL = WinBridge_Host_URL + "*" + versiontype;
                        WinBridge_Host_URL = WinBridge_Host_URL + "*" + VersionNumber;
                        // Keeps the joined string in the session; nothing on this page reads it
                        // back.
                        Session["companyDetails"] = WinBridge_Host_URL;


                        Logger log = new Logger();
                        // The file name is the company name with invalid characters replaced,
                        // saved as .lrf in the LicenseFile folder.
                        log.FileName = LicenseRequestFilePath(company);
                        FileInfo objFile = new FileInfo(log.FileName);
                        NodeLocking objNodeLocking = new NodeLocking();
                        // The joined string goes through NodeLocking and the result is written
                        // into the request file through Logger.
                        log.Write(objNodeLocking.GetEncryptedNodeId("", WinBridge_Host_URL));
                        // Clearing the response drops any page output so that only the file bytes
                        // follow; the attachment header makes the browser offer the file for
                        // saving under its own name.
                        Response.Clear();
                        Response.ContentType = MimeType(log.FileName);
                        HttpContext.Current.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + Path.GetFileName(log.FileName) + "\"");
                        FileStream objFileStream = new FileStream(log.FileName, FileMode.Open);
                        long lngFileSize = objFileStream.Length;
                        // The buffer is sized to the whole file and filled by a single Read call
                        // before the stream is closed.
                        byte[] buffer = new byte[(int)lngFileSize];
                        objFileStream.Read(buffer, 0, (int)objFileStream.Length);
                        objFileStream.Close();
                        Response.BinaryWrite(buffer);
                        Response.Flush();
                        // SuppressContent and CompleteRequest stop the page's markup from being
                        // appended after the file while letting the request finish without
                        // Response.End.
                        Response.SuppressContent = true;
                        HttpContext.Current.ApplicationInstance.CompleteRequest();

                    }
                    #endregion
                }
                else//IsNetwokorkAvailable == false
                {
                    #region Network Not Available
                    // No network: the same string is built, written and downloaded as in the
                    // fallback above, so a change to the field order must be made in both places.
                    string WinBridge_Host_URL = string.Empty;
                    string troubleTicket = string.Empty;
                    WinBridge_Host_URL += company;
                    WinBridge_Host_URL = WinBridge_Host_URL + "*" + address1;
                    WinBridge_Host_URL = WinBridge_Host_URL + "*" + address2;
                    WinBridge_Host_URL = WinBridge_Host_URL + "*" + state;
                    WinBridge_Host_URL = WinBridge_Host_URL + "*" + zipCode;
                    WinBridge_Host_URL = WinBridge_Host_URL + "*" + city;
                    WinBridge_Host_URL = WinBridge_Host_URL + "*" + country;
                    WinBridge_Host_URL = WinBridge_Host_URL + "*" + phNo;
                    WinBridge_Host_URL = WinBridge_Host_URL + "*" + faxNo;
                    WinBridge_Host_URL = WinBridge_Host_URL + "*" + mobileNo;
                    WinBridge_Host_URL = WinBridge_Host_URL + "*" + emialId;
                    WinBridge_Host_URL = WinBridge_Host_URL + "*" + noOfConcurrentUser;
                    WinBridge_Host_URL = WinBridge_Host_URL + "*" + noOfEmployee;

                    // Same .lic lookup as the fallback path; the last file in GetFiles order
                    // supplies troubleTicket.
                    string[] files = Directory.GetFiles(Server.MapPath(@"..\LicenseFile"), "*.lic");
                    int length = files.Length;
                    if (length > 0)
                    {
                        string strfilename = files[length - 1].ToString();
                        FileStream fs = new FileStream(strfilename, FileMode.Open);
                        StreamReader objStreamReader = new StreamReader(fs);
                        string strLine = objStreamReader.ReadToEnd();
                        objStreamReader.Close();
                        fs.Close();
                        string desEncrypted = string.Empty;
                        try
                        {
                            // A decrypt failure alerts and returns before any file is written.
                            desEncrypted = Encryption.Decrypt(strLine, "");
                        }
                        catch
                        {
                            string strScript2 = "<script language='javascript' type='text/javascript'>";
                            strScript2 = strScript2 + "alert('" + rm.GetString("Alert_Licenseinformationarenotcorrect", ci) + "');";
                            strScript2 += " </script>";
                            this.RegisterStartupScript("AlertLicInfoNotCorrect", strScript2);
                            return;
                        }
                        // troubleTicket is again the first ','-part of the text before the first
                        // '#'.
                        string[] spiltedStringKey = desEncrypted.Split('#');
                        string licenseKey = spiltedStringKey[0].ToString();
                        string[] splitLicenseKey = licenseKey.Split(',');
                        troubleTicket = splitLicenseKey[0].ToString();
                    }

                    // Appended in the same position as in the fallback path so both paths produce
                    // the same layout.
                    WinBridge_Host_URL = WinBridge_Host_URL + "*" + troubleTicket;
                    WinBridge_Host_URL = WinBridge_Host_URL + "*" + noOfTerminal;

                    WinBridge_Host_URL = WinBridge_Host_URL + "*" + secEmailID;
                    WinBridge_Host_URL = WinBridge_Host_URL + "*" + versiontype;
                    WinBridge_Host_URL = WinBridge_Host_URL + "*" + VersionNumber;
                    Session["companyDetails"] = WinBridge_Host_URL;


                    // Writes the NodeLocking result for the joined string into the .lrf file named
                    // after the company.
                    Logger log = new Logger();
                    log.FileName = LicenseRequestFilePath(company);
                    FileInfo objFile = new FileInfo(log.FileName);
                    NodeLocking objNodeLocking = new NodeLocking();
                    log.Write(objNodeLocking.GetEncryptedNodeId("", WinBridge_Host_URL));
                    // Streams the file as an attachment exactly as the fallback path does.
                    Response.Clear();
                    Response.ContentType = MimeType(log.FileName);
                    HttpContext.Current.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + Path.GetFileName(log.FileName) + "\"");
                    FileStream objFileStream = new FileStream(log.FileName, FileMode.Open);

                    long lngFileSize = objFileStream.Length;
                    byte[] buffer = new byte[(int)lngFileSize];
                    objFileStream.Read(buffer, 0, (int)objFileStream.Length);
                    objFileStream.Close();
                    Response.BinaryWrite(buffer);
                    Response.Flush();
                    Response.SuppressContent = true;
                    HttpContext.Current.ApplicationInstance.CompleteRequest();
                    #endregion
                }
                #endregion

            }
        }
        catch (Exception ex)
        {
            // Catches number conversion errors and any other exception from the handler and shows
            // the exception text in an alert under the same key as the decrypt alert.
            string strScript = "<script language='javascript' type='text/javascript'>";
            strScript = strScript + "alert('" + ex.ToString() + "');";
            strScript += " </script>";
            this.RegisterStartupScript("AlertLicInfoNotCorrect", strScript);
        }
    }
    #endregion


    #region SystemDefinedFunctions
    /// <summary>
    /// Sets every caption, button text and validator message from the resource manager; it runs on
    /// each request so texts follow a change of active language, and it needs rm to be set first.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {


        lbl_Header.Text = rm.GetString("License_Request_Generation", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lblCompanyDetail.Text = rm.GetString("Customer", ci);
        lblName.Text = rm.GetString("OrgLevels_CompDetails_Name", ci);
        lblAddress1.Text = rm.GetString("Address_1", ci);
        lblAddress2.Text = rm.GetString("Address_2", ci);
        lblCity.Text = rm.GetString("Masters_Generic_City", ci);
        lblZipCode.Text = rm.GetString("Zip_Code", ci);
        lblState.Text = rm.GetString("Masters_Generic_State", ci);
        lblCountry.Text = rm.GetString("Masters_Generic_Country", ci);
        lblCommunicationDetail.Text = rm.GetString("Communication", ci);
        lblTelephoneNo.Text = rm.GetString("Telephone_No", ci);
        lblFaxNo.Text = rm.GetString("Fax_No", ci);
        lblMobileNo.Text = rm.GetString("Mobile_No", ci);
        lblLicenseDetail.Text = rm.GetString("License_For", ci);
        lblNoOfConcurrentUser.Text = rm.GetString("No_Of_Concurrent_Users", ci);
        lblNoOfEmployee.Text = rm.GetString("No_Of_Employees", ci);
        lblNoOfTerminal.Text = rm.GetString("No_Of_Terminals", ci);
        txtSecEmailID.Text = rm.GetString("lblSecondaryEmail", ci);
        lblEmailId.Text = rm.GetString("EmployeeMaster_EmailId", ci);
        // The two non-breaking spaces put a gap between the link button's icon area and its text.
        btnGenerateLicenseRequest.Text = "&nbsp;&nbsp;" + rm.GetString("Generate", ci);
        btnBack.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        //Validation...
        rfvName.ErrorMessage = rm.GetString("Alert_EnterName", ci);
        rfvAddress1.ErrorMessage = rm.GetString("Alert_EnterAddress1", ci);
        rfvCity.ErrorMessage = rm.GetString("Alert_EnterCity", ci);
        rfvState.ErrorMessage = rm.GetString("Alert_EnterState", ci);
        rfvCountry.ErrorMessage = rm.GetString("Validator_State_CountryName", ci);
        rfvTelephoneno.ErrorMessage = rm.GetString("Alert_EnterTelePhoneNo", ci);
        rfvMobileNo.ErrorMessage = rm.GetString("Alert_EnterMobileNo", ci);
        rfvEmailId.ErrorMessage = rm.GetString("Alert_EnterEMailId", ci);
        rfvNoOfConcurrentUser.ErrorMessage = rm.GetString("Alert_EnteNoOfConcurrentUsers", ci);
        revMailId.ErrorMessage = rm.GetString("Alert_EnterValidEmailId", ci);
        rfvNoOfEmployee.ErrorMessage = rm.GetString("Alert_EnterNoOfEmployees", ci);
        rfvNoOfTerminal.ErrorMessage = rm.GetString("Alert_EnterNoOfTerminals", ci);

        // Needs at least one item in the country list; since ClearValues selects index 0, a reset
        // form shows this localized prompt.
        ddlCountry.Items[0].Text = rm.GetString("Select", ci);//Assigning Text to the first Item in the Country Dropdown(as--Select--)

    }
    #endregion


    /// <summary>
    /// To get physical address of  System
    /// </summary>
    public string GetMACAddress()
    {
        // Walks the interfaces in the order GetAllNetworkInterfaces returns; once an adapter
        // yields a non-empty physical address later adapters are skipped, so an adapter with an
        // empty address (such as loopback) lets the next one be tried.
        NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
        String sMacAddress = string.Empty;
        foreach (NetworkInterface adapter in nics)
        {
            if (sMacAddress == String.Empty)// only return MAC Address from first card  
            {

                IPInterfaceProperties properties = adapter.GetIPProperties();
                // PhysicalAddress.ToString gives the hex digits with no separators; the result
                // stays empty if no adapter has an address.
                sMacAddress = adapter.GetPhysicalAddress().ToString();
            }
        }
        return sMacAddress;
    }

    /// <summary>
    /// Replaces each character that is invalid in a file name with '_', so "A/B: Ltd" becomes "A_B_
    /// Ltd.lrf" on Windows, placed in the same LicenseFile folder that is searched for .lic files.
    /// </summary>
    private string LicenseRequestFilePath(string companyName)
    {
        StringBuilder fileName = new StringBuilder(companyName);
        foreach (char invalidChar in Path.GetInvalidFileNameChars())
        {
            fileName.Replace(invalidChar, '_');
        }
        return Path.Combine(Server.MapPath("../LicenseFile"), fileName.ToString() + ".lrf");
    }

    /// <summary>
    /// Looks up the extension under HKEY_CLASSES_ROOT and uses its "Content Type" value; when the
    /// extension is not registered or has no such value, the default string is returned.
    /// </summary>
    private string MimeType(string Filename)
    {
        string ret = "application/octetstream";
        string ext = System.IO.Path.GetExtension(Filename).ToLower();
        Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(ext);
        if (rk != null && rk.GetValue("Content Type") != null)
            ret = rk.GetValue("Content Type").ToString();
        return ret;
    }

    /// <summary>
    /// Checks right 197 with "addPrv" for the session's user group; a missing group id converts to
    /// 0, and an empty first table redirects to the landing page.
    /// </summary>
    void UserRights()
    {

        ds_Checkuser = objCheckUser.checkRights(197, Convert.ToInt32(Session["userGroup_Id"]), "addPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("SystemLandingPage.aspx");
        }
    }
    /// <summary>
    /// The counts are reset to "0", which still passes the concurrent-users-not-above-employees
    /// check on Generate.
    /// </summary>
    public void ClearValues()
    {
        txtName.Text = string.Empty;
        txtAddress1.Text = string.Empty;
        txtAddress2.Text = string.Empty;
        txtState.Text = string.Empty;
        txtZipCode.Text = string.Empty;
        txtCity.Text = string.Empty;
        ddlCountry.SelectedIndex = 0;
        txtTelephoneNo.Text = string.Empty;
        txtFaxNo.Text = string.Empty;
        txtMobileNo.Text = string.Empty;
        txtEmailId.Text = string.Empty;
        txtNoOfConcurrentUser.Text = "0";
        txtNoOfEmployee.Text = "0";
        txtNoOfTerminal.Text = "0";
        txtSecondEmailId.Text = string.Empty;
        ddlVersiontype.SelectedIndex = 0;
    }
    #region TRIGGER MAIL
    /// <summary>
    /// Loads the "License Request" template, fills its placeholders from the form controls and
    /// sends it through the SMTP host and port from appSettings to the ';'-separated To and CC
    /// lists.
    /// </summary>
    public void TriggerMail(string bodyContent, string subject, string ToEmail, string CcEmail)
    {
        string CcValue;
        string SMTPClientMailID = string.Empty, SMTPClientHost = string.Empty, Port = string.Empty, MailAuthenticateUser = string.Empty, MailAuthenticatePassword = string.Empty;
        DataTable tableLeaveType = new DataTable();
        MailMessage mail = new MailMessage();

        #region Email

        try
        {
            string strEmailID = "License Request";
            tableLeaveType = objLeaveApplicationEventData.GetEmailScripts(strEmailID);
            // A missing template row throws here and the catch below ends the method without
            // sending.
            CcValue = tableLeaveType.Rows[0]["ScriptText"].ToString();
            SMTPClientMailID = Convert.ToString(ConfigurationManager.AppSettings["FromId"]);
            SMTPClientHost = Convert.ToString(ConfigurationManager.AppSettings["SMTPClientHost"]);
            Port = Convert.ToString(ConfigurationManager.AppSettings["SMTPPort"]);
            MailAuthenticateUser = Convert.ToString(ConfigurationManager.AppSettings["MailAuthenticateUser"]);
            MailAuthenticatePassword = Convert.ToString(ConfigurationManager.AppSettings["MailAuthenticatePassword"]);



            NetworkCredential smtpUserInfo = new NetworkCredential();
            // A missing or non-numeric SMTPPort setting makes this conversion throw, which also
            // ends the method without a mail.
            SmtpClient smtpclient = new SmtpClient(SMTPClientHost, Convert.ToInt32(Port));



            mail.IsBodyHtml = true;

            // The subject is the given text, the trimmed name and the current long date joined by
            // " | ".
            mail.Subject = subject + " | " + txtName.Text.Trim() + " | " + DateTime.Now.ToLongDateString();
            // Each placeholder token in the template is replaced in turn; a token absent from the
            // template leaves the body unchanged.
            mail.Body = CcValue.Replace("<<licenserequestdetails>>", txtName.Text + " requested the license ");
            mail.Body = mail.Body.Replace("<<lblemployee>>", "Number Of Employees");
            mail.Body = mail.Body.Replace("<<employee>>", txtNoOfEmployee.Text);
            mail.Body = mail.Body.Replace("<<lblconcurrentusers>>", "Number Of Concurrent Users");
            mail.Body = mail.Body.Replace("<<concurrentusers>>", txtNoOfConcurrentUser.Text);
            mail.Body = mail.Body.Replace("<<lblterminals>>", "Number Of Terminals");
            mail.Body = mail.Body.Replace("<<terminals>>", txtNoOfTerminal.Text);
            mail.Body = mail.Body.Replace("<<lblversion>>", "Version Type");
            mail.Body = mail.Body.Replace("<<version>>", ddlVersiontype.SelectedItem.Text);
            mail.Body = mail.Body.Replace("<<regards>>", "Regards,");
            mail.Body = mail.Body.Replace("<<clientname>>", txtName.Text);
            mail.From = new MailAddress(SMTPClientMailID);
            AlternateView htmlView = null;
            htmlView = AlternateView.CreateAlternateViewFromString(mail.Body, null, "text/html");
            // Both logos are embedded with content ids image1 and imgCompLogo so the HTML template
            // can show them through cid: references.
            LinkedResource imageResource = new LinkedResource(Server.MapPath("~/images/logo.png"), "image/png");
            imageResource.ContentId = "image1";
            imageResource.TransferEncoding = System.Net.Mime.TransferEncoding.Base64;
            htmlView.LinkedResources.Add(imageResource);
            LinkedResource imageResourceCompLogo = new LinkedResource(Server.MapPath("~/images/AngLogoNew.png"), "image/png");
            imageResourceCompLogo.ContentId = "imgCompLogo";
            imageResourceCompLogo.TransferEncoding = System.Net.Mime.TransferEncoding.Base64;
            htmlView.LinkedResources.Add(imageResourceCompLogo);
            mail.AlternateViews.Add(htmlView);

            // Empty entries from a trailing or doubled ';' are skipped so no empty address is
            // added.
            char[] splitchar = { ';' };
            string[] strToEmailID = ToEmail.Split(splitchar);
            foreach (string itemToEmailID in strToEmailID)
            {
                if (itemToEmailID != string.Empty)
                {
                    mail.To.Add(itemToEmailID);
                }
            }

            string[] strCcEmailID = CcEmail.Split(splitchar);
            foreach (string itemcCEmailID in strCcEmailID)
            {
                if (itemcCEmailID != string.Empty)
                {
                    mail.CC.Add(itemcCEmailID);
                }
            }
            // Only a successful Send reaches the flag; on any exception the caller carries on as
            // if the mail had gone.
            smtpclient.Send(mail);
            MailSendOrNot = 1;

        }

        catch (Exception ex)
        {

        }
        #endregion
    }
    #endregion
    /// <summary>
    /// Same steps as TriggerMail but with the "License Request Client" template, a greeting to the
    /// entered name, a fixed name string in place of the client name and no CC list.
    /// </summary>
    public void TriggerMailForClient(string bodyContent, string subject, string ToEmail)
    {
        string CcValue;
        string SMTPClientMailID = string.Empty, SMTPClientHost = string.Empty, Port = string.Empty, MailAuthenticateUser = string.Empty, MailAuthenticatePassword = string.Empty;
        DataTable tableLeaveType = new DataTable();
        MailMessage mail = new MailMessage();

        #region Email

        try
        {
            string strEmailID = "License Request Client";
            tableLeaveType = objLeaveApplicationEventData.GetEmailScripts(strEmailID);
            // Without a template row this throws and the client mail is skipped.
            CcValue = tableLeaveType.Rows[0]["ScriptText"].ToString();
            SMTPClientMailID = Convert.ToString(ConfigurationManager.AppSettings["FromId"]);
            SMTPClientHost = Convert.ToString(ConfigurationManager.AppSettings["SMTPClientHost"]);
            Port = Convert.ToString(ConfigurationManager.AppSettings["SMTPPort"]);
            MailAuthenticateUser = Convert.ToString(ConfigurationManager.AppSettings["MailAuthenticateUser"]);
            MailAuthenticatePassword = Convert.ToString(ConfigurationManager.AppSettings["MailAuthenticatePassword"]);



            NetworkCredential smtpUserInfo = new NetworkCredential();
            SmtpClient smtpclient = new SmtpClient(SMTPClientHost, Convert.ToInt32(Port));



            mail.IsBodyHtml = true;

            mail.Subject = subject + " | " + txtName.Text.Trim() + " | " + DateTime.Now.ToLongDateString();
            // The greeting is inserted in bold as HTML, which the body allows because IsBodyHtml
            // is set.
            mail.Body = CcValue.Replace("<<licenserequestusername>>", "<b>Dear " + txtName.Text + "</b>");
            mail.Body = mail.Body.Replace("<<licenserequestdetails>>", " You have send " + "TimeCheck" + " license requestion ");
            mail.Body = mail.Body.Replace("<<lblemployee>>", "Number Of Employees");
            mail.Body = mail.Body.Replace("<<employee>>", txtNoOfEmployee.Text);
            mail.Body = mail.Body.Replace("<<lblconcurrentusers>>", "Number Of Concurrent Users");
            mail.Body = mail.Body.Replace("<<concurrentusers>>", txtNoOfConcurrentUser.Text);
            mail.Body = mail.Body.Replace("<<lblterminals>>", "Number Of Terminals");
            mail.Body = mail.Body.Replace("<<terminals>>", txtNoOfTerminal.Text);
            mail.Body = mail.Body.Replace("<<lblversion>>", "Version Type");
            mail.Body = mail.Body.Replace("<<version>>", ddlVersiontype.SelectedItem.Text);
            mail.Body = mail.Body.Replace("<<regards>>", "Regards,");
            mail.Body = mail.Body.Replace("<<clientname>>", "TimeCheck");
            mail.From = new MailAddress(SMTPClientMailID);

            AlternateView htmlView = null;
            htmlView = AlternateView.CreateAlternateViewFromString(mail.Body, null, "text/html");
            // The same two logos are embedded under the same content ids as in the admin mail.
            LinkedResource imageResource = new LinkedResource(Server.MapPath("~/images/logo.png"), "image/png");
            imageResource.ContentId = "image1";
            imageResource.TransferEncoding = System.Net.Mime.TransferEncoding.Base64;
            htmlView.LinkedResources.Add(imageResource);
            LinkedResource imageResourceCompLogo = new LinkedResource(Server.MapPath("~/images/AngLogoNew.png"), "image/png");
            imageResourceCompLogo.ContentId = "imgCompLogo";
            imageResourceCompLogo.TransferEncoding = System.Net.Mime.TransferEncoding.Base64;
            htmlView.LinkedResources.Add(imageResourceCompLogo);
            mail.AlternateViews.Add(htmlView);

            char[] splitchar = { ';' };
            // Splits the client addresses joined with ';' by the caller and skips empty parts.
            string[] strToEmailID = ToEmail.Split(splitchar);
            foreach (string itemToEmailID in strToEmailID)
            {
                if (itemToEmailID != string.Empty)
                {
                    mail.To.Add(itemToEmailID);
                }
            }

            // Sends to the client addresses only; any failure is caught below and the flag keeps
            // its value.
            smtpclient.Send(mail);
            MailSendOrNot = 1;

        }

        catch (Exception ex)
        {

        }
        #endregion
    }
}
