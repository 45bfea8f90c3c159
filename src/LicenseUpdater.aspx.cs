/*
 * Applies a license file to the application when the update button is clicked, provided the
 * LicenseKey app setting is "LicenseFile". The click handler reads the last .lic file listed in
 * the LicenseFile folder, decrypts it, and compares the MAC address it carries with the one
 * GetMACAddress reads from this machine. On a match it deletes every .lic file and may stop on a
 * pending forwarded record. Otherwise it re-encrypts the header fields and splits the page records
 * into a table of licensed pages and a list of excluded page ids, then hands both to Licensing.
 * Every outcome reaches the user as an alert script registered on the page.
 */
#pragma warning disable 1591

using System;
using System.Data;

    /// <summary>
    /// Session state is required because the click handler reads Session["Edition"] and
    /// Session["EmpAutoID"].
    /// </summary>
    public class LicenseUpdater : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
        protected TA_uc_HeaderMain TA_uc_Header1;
        
        protected System.Web.UI.WebControls.Label lblHeader;
        
        protected System.Web.UI.WebControls.Button btnLicenseUpdation;
        
        protected System.Web.UI.WebControls.Label lblMsg;
        
        protected TA_uc_FooterMain TA_uc_Footer1;
        
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        
        private int master;
        
        private int transaction;
        
        private int report;
        
        private int organizationSetting;
        
        private int systemSetting;
        
        private int dongleId;
        
        private int customerId;
        
        private int softwareId;
        
        private int packageId;
        
        private int noOfConcurrentUser;
        
        private string packageVersion;
        
        private System.DateTime expiryDate;
        
        private System.DateTime dateOfIssue;
        
        private string module;
        
        private string module1;
        
        private string module2;
        
        private string module3;
        
        private string module4;
        
        private string module5;
        
        /// <summary>
        /// Carries all the database writes of the click handler, plus the pending-record query.
        /// </summary>
        private Licensing objLicense = new Licensing();
        
        private cls_Common objClassCommon = new cls_Common();
        
        private DongleAuthentication dongleAuthentication = new DongleAuthentication();
        
        /// <summary>
        /// Casts the request's profile to DefaultProfile, so a profile of any other type makes the
        /// getter throw.
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected new ASP.global_asax ApplicationInstance {
            get {
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        protected void Page_Load(object sender, System.EventArgs e) {
            if ((!this.IsPostBack)) {
            }
            else {
            }
        }
        
        // To get the Mac Address of the system. 
        public string GetMACAddress()
        {            
            System.Net.NetworkInformation.NetworkInterface[] nics = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();

            String sMacAddress = string.Empty;
            // The test is on the string being empty, so an adapter whose physical address prints
            // as empty is passed over and the next adapter is tried; once an address is found,
            // later adapters are visited but ignored, and the result stays empty if no adapter has
            // one.
            foreach (System.Net.NetworkInformation.NetworkInterface adapter in nics)
            {
                if (sMacAddress == String.Empty)// only return MAC Address from first card
                {
                    System.Net.NetworkInformation.IPInterfaceProperties properties = adapter.GetIPProperties();
                    // PhysicalAddress.ToString gives hex digits with no separators, so the license
                    // must hold the address in exactly that form to match.
                    sMacAddress = adapter.GetPhysicalAddress().ToString();
                }
            }
            return sMacAddress;            
        }
        
        protected void btnLicenseUpdation_Click(object sender, System.EventArgs e) {
            // A missing LicenseKey setting makes ToString throw, and values other than the three
            // tested do nothing.
            string strProjectType = System.Configuration.ConfigurationManager.AppSettings["LicenseKey"].ToString();
            if (strProjectType == "LicenseFile")
            {  
                string[] files = System.IO.Directory.GetFiles(Server.MapPath("LicenseFile"), "*.lic");
                int length = files.Length;

                if (length > 0)
                {
                    // Only the last path in the returned array is read; any other .lic files in
                    // the folder are ignored here but deleted on success.
                    string filename = files[length - 1].ToString();

                    System.IO.FileStream myFisStream = new System.IO.FileStream(filename, System.IO.FileMode.Open);
                    System.IO.StreamReader myStreamReader = new System.IO.StreamReader(myFisStream);

                    string strData = myStreamReader.ReadToEnd();
                    myStreamReader.Close();
                    myFisStream.Close();

                    // The decrypted text is split on '#': segment 0 is the license header and
                    // every later segment holds page records.
                    string DecryptData = Encryption.Decrypt(strData, "");

                    string[] strSpilt = DecryptData.Split('#');
                    string[] strValues;
                    string strSingleUserValue = strSpilt[0].ToString();
                    // Header fields by index: 0 customer name, 1 stand-alone flag, 2 concurrent
                    // users, 3 single users, 4 issue date, 5 MAC address, 6 last assign date, 7
                    // user id, 8 enabled; a header with fewer than nine fields throws when read
                    // below.
                    strValues = strSingleUserValue.Split(',');
                    string strMacAddress = strValues[5].ToString();//get the mac address from the license file    
                    string strSystemMacAddress = GetMACAddress();//get the mac address from the system

                    // The comparison is exact and case-sensitive, so a MAC written with dashes or
                    // lower-case letters never matches.
                    if (strMacAddress != strSystemMacAddress)//checks whether mac address matches or not
                    {
                        string msg1 = "<script language='javascript' type='text/javascript'>";
                        msg1 += "alert('License cannot support to this system');";
                        msg1 += " </script>";
                        // On a mismatch nothing is deleted or stored; the file stays in place.
                        RegisterStartupScript("setScript", msg1);
                    }
                    else
                    {
                        // Every .lic file is deleted here, before the pending-record check, so an
                        // early return below still leaves the folder empty.
                        string[] files1 = System.IO.Directory.GetFiles(Server.MapPath("LicenseFile"), "*.lic");
                        int length1 = files1.Length;
                        if (length1 > 0)
                        {
                            for (int i = 0; i < length1; i++)
                            {
                                string getFile = files1[i].ToString();
                                System.IO.FileInfo fileInfo = new System.IO.FileInfo(getFile);
                                fileInfo.Delete();
                            }
                        }

                        // The pending check runs only for edition "0" or "3" with stand-alone flag
                        // "1"; a missing Edition session value makes ToString throw.
                        if( ((Session["Edition"].ToString() == "0") || (Session["Edition"].ToString() == "3")) && (strValues[1].ToString() == "1") )
                        {
                            DataSet dsSelect = new DataSet();
                            dsSelect = objLicense.SelectLICPendingForwardedRecords();
                            if (dsSelect.Tables[0].Rows.Count > 0)
                            {
                                string resultPending = string.Empty;
                                // Only the first row's Result is examined; a non-empty value is
                                // shown as the alert and the method returns before any license
                                // data is written.
                                resultPending = dsSelect.Tables[0].Rows[0]["Result"].ToString();
                                if (resultPending != string.Empty)
                                {
                                    Base.BasePage bp = new Base.BasePage();
                                    string msg1 = "<script language='javascript' type='text/javascript'>";
                                    msg1 = msg1 + "alert('" + System.Web.HttpUtility.JavaScriptStringEncode(resultPending) + "');";
                                    msg1 += " </script>";
                                    RegisterStartupScript("setScript", msg1);
                                    return;
                                }
                            }
                        }

                        // Each header field is encrypted separately before storage; the MAC stored
                        // is the one from the file, which equals the machine's at this point.
                        string customerName = strValues[0].ToString();
                        string EncustomerName = Encryption.Encrypt(customerName, "");
                        string standAlone = strValues[1].ToString();
                        string EnstandAlone = Encryption.Encrypt(standAlone, "");
                        string noOfConcUsers = strValues[2].ToString();
                        string EnnoOfConcUsers = Encryption.Encrypt(noOfConcUsers, "");
                        string noOfSingleUsers = strValues[3].ToString();
                        string EnnoOfSingleUsers = Encryption.Encrypt(noOfSingleUsers, "");
                        string issueDate = strValues[4].ToString();
                        string EnissueDate = Encryption.Encrypt(issueDate, "");
                        string EnmacAddress = Encryption.Encrypt(strMacAddress, "");
                        string lastassignDate = strValues[6].ToString();
                        string ENlastassignDate = Encryption.Encrypt(lastassignDate, "");
                        string userId = strValues[7].ToString();
                        string ENuserId = Encryption.Encrypt(userId, "");
                        string Enabled = strValues[8].ToString();
                        string ENEnabled = Encryption.Encrypt(Enabled, "");

                        //Modules
                        string module1 = "";
                        string module2 = "";
                        string module3 = "";
                        string module4 = "";
                        string module5 = "";
                        string module6= "";


                        // Collects the ids of page records whose flag is not "1", joined by
                        // commas.
                        string strGeofacilityPageIds = string.Empty;

                        DataTable departmentPagesTable = new DataTable("TA_Tbl_Page");
                        DataColumn departmentColumn1 = new DataColumn("pageId", System.Type.GetType("System.Double"));
                        DataColumn departmentColumn2 = new DataColumn("displayName", System.Type.GetType("System.String"));
                        DataColumn departmentColumn3 = new DataColumn("path", System.Type.GetType("System.String"));
                        DataColumn departmentColumn4 = new DataColumn("parentId", System.Type.GetType("System.Int32"));
                        DataColumn departmentColumn5 = new DataColumn("orderBy", System.Type.GetType("System.Double"));

                        departmentPagesTable.Columns.Add(departmentColumn1);
                        departmentPagesTable.Columns.Add(departmentColumn2);
                        departmentPagesTable.Columns.Add(departmentColumn3);
                        departmentPagesTable.Columns.Add(departmentColumn4);
                        departmentPagesTable.Columns.Add(departmentColumn5);

                        for (int modules = 0; modules < strSpilt.Length; modules++)
                        {
                            // Segment 0 is the header already parsed, so only later segments are
                            // treated as page records.
                            if (modules > 0)
                            {

                                string AllSingleUserValues = strSpilt[modules].ToString();
                                // Page records are separated by '*'; fields are 1 page id, 2
                                // parent id, 3 flag, 4 display name, 5 path, 6 order.
                                string[] strAllSingleUserValues = AllSingleUserValues.Split('*');

                                for (int i = 0; i < strAllSingleUserValues.Length; i++)
                                {
                                   

                                    string SingleUserValues = strAllSingleUserValues[i].ToString();
                                    string[] strAllValues = SingleUserValues.Split(',');

                                    // For example "a,12,3,1,Home,Home.aspx,2*a,14,3,0,b,c,1" adds
                                    // one row with pageId 12, parentId 3, orderBy 2, and puts 14
                                    // in the id list.
                                    if (strAllValues[3].ToString() == "1")
                                    {
                                        DataRow dr = departmentPagesTable.NewRow();
                                        dr.BeginEdit();
                                       dr["pageId"] = Convert.ToDouble(strAllValues[1].ToString());
                                        dr["displayName"] = strAllValues[4].ToString();
                                        dr["path"] = strAllValues[5].ToString();
                                        dr["parentId"] = Convert.ToInt32(strAllValues[2].ToString());
                                        dr["orderBy"] = Convert.ToDouble(strAllValues[6].ToString());
                                        dr.EndEdit();
                                        departmentPagesTable.Rows.Add(dr);
                                    }
                                    else
                                    {
                                        // With excluded records 14 then 15, the list becomes "14"
                                        // and then "14,15".
                                        if (strGeofacilityPageIds == string.Empty)
                                        {
                                            strGeofacilityPageIds = strAllValues[1].ToString();
                                        }
                                        else
                                        {
                                            strGeofacilityPageIds += "," + strAllValues[1].ToString();
                                        }
                                    }
                                }
                            }
                        }

                        //Updating License Key Details
                        objLicense.InsertIntoProtectionTable(EncustomerName, EnstandAlone, EnnoOfConcUsers, EnnoOfSingleUsers, EnissueDate, ENEnabled, EnmacAddress, ENlastassignDate, ENuserId, module1, module2, module3, module4, module5, module6, strGeofacilityPageIds);

                        //Updating License Pages
                        objLicense.InsertIntoTATblPage(departmentPagesTable);

                        //Activate Employees
                        objLicense.ActivateEmployeeBasedOnLicence(issueDate);
                        //Set As a default configuration if used in the single user license system
                        objLicense.UpdateUserRightsDetails();

                        int pagePresence = 0;
                        // The page check is made only after the new pages have been passed to
                        // InsertIntoTATblPage.
                        pagePresence = objClassCommon.CheckPageExistsInLicense(228);

                        if (standAlone == "1" && pagePresence == 0)
                        {
                            // A missing EmpAutoID session value converts to 0 here rather than
                            // throwing.
                            objLicense.UpdateDefaultGradeForSE("SEGrade", 1, Convert.ToInt32(Session["EmpAutoID"]));
                        }

                        string msg2 = "<script language='javascript' type='text/javascript'>";
                        msg2 += "alert('License Information has been updated successfully!');";
                        // After the alert the browser is sent to Index.aspx.
                        msg2 += "location.href='Index.aspx';";
                        msg2 += " </script>";
                        RegisterStartupScript("scriptLicenseUpdate", msg2);
                    }
                }
                else
                {
                    string msg1 = "<script language='javascript' type='text/javascript'>";
                    // Each backslash becomes "/\", so C:\Site\LicenseFile turns into
                    // C:/\Site/\LicenseFile, which the JavaScript string shows as
                    // C:/Site/LicenseFile.
                    msg1 = msg1 + "alert('Please place the license file in the following path " + Server.MapPath("LicenseFile").Replace("\\", "/\\") + "');";
                    msg1 += " </script>";
                    RegisterStartupScript("setScript", msg1);
                }
            }
            else if (strProjectType == "UniKeyDongle")
            {
                // The UniKeyDongle and HaspDongle settings both end the handler with no action and
                // no message.
                return;
            }
            else if (strProjectType == "HaspDongle")
            {
            }
  
        }
    }

#pragma warning restore 1591
