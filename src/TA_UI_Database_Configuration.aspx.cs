/*
 * Lets an installer point the web application and three companion Windows services at a SQL Server
 * database. On the first load it sends the user to Index.aspx if the stored connection string
 * already reaches a database. Otherwise Save builds a SqlClient and an OLE DB connection string
 * from the text boxes and checks the database and a super admin login through cls_Common. It then
 * finds each service's .config file from a path stored in a .txt file under a per-service folder,
 * and requires a matching ServiceName entry in each. Only when every check passes does it encrypt
 * the strings into web.config and the three service configs, then drop "Changed" marker files
 * beside them.
 */
using System;
using System.Configuration;
using System.Xml;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusinessAccessLayer.CommonFunctionality;
using System.ServiceProcess;
using System.Text;
using System.Security.Principal;
using System.Data.SqlClient;
using System.Data.OleDb;

public partial class TA_UI_Database_Configuration : Base.BasePage
    {
    #region Global Variables
    /// <summary>
    /// Shared helper used for the database-existence check and the super admin login check.
    /// </summary>
    cls_Common objCommon = new cls_Common();
    /// <summary>
    /// SqlClient-format connection string. It is appended to, not assigned, so it relies on the
    /// page instance being created fresh for each request and BuildDatabaseConnectionString running
    /// once per request.
    /// </summary>
    StringBuilder sbConnection = new StringBuilder();
    /// <summary>
    /// OLE DB form of the same connection details; it is written only to the data process service
    /// config.
    /// </summary>
    StringBuilder sbDataProcessConnection = new StringBuilder();
    /// <summary>
    /// Filled from Server.MachineName in btnSave_Click; StartService and StopService use it as the
    /// target machine, so it is empty in any request where Save has not run.
    /// </summary>
    string gstrServerName = string.Empty;
    /// <summary>
    /// Assigned in Page_Load on every request, because page fields do not survive a postback and
    /// Save needs the key when it encrypts.
    /// </summary>
    string gstrEncryptedKey = string.Empty;

    /// <summary>
    /// Config path of the collect raw data service. GetRawDataServicePath fills it, and
    /// OverwriteRawDataConnectionString and OverWriteRawDataStatus later read it, so the getter
    /// must run first.
    /// </summary>
    string strRawDataFileName = string.Empty;
    string strRawDataFileType = string.Empty;
    bool blnRawDataExists = false;

    string strDataProcessFileName = string.Empty;
    string strDataProcessFileType = string.Empty;

    string strEmailSchedularFileName = string.Empty;
    string strEmailSchedularFileType = string.Empty;
    bool blnEmailSchedularExists = false;

    bool blnDataProcessExists = false;
    
    /// <summary>
    /// Result of CheckDatabaseExists: "0" means the details were rejected, "1" means the database
    /// was reached, and any other text is shown to the user as the error.
    /// </summary>
    string strDBExists = "0";
    /// <summary>
    /// Nonzero when CheckSuperAdminUser accepted the entered credentials.
    /// </summary>
    int intSuperAdminUser = 0;
    #endregion

    #region Events
    string strDelarLogo;
    /// <summary>
    /// Shows the logo on every request, but runs the existence check only on the first GET, so an
    /// already configured site never shows the form.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
       
        
            GetImagePath();
        

        gstrEncryptedKey = "ENCRYPTION_KEY_PLACEHOLDER";

        if (!IsPostBack)
        {
            string strConnection = "0";
            string strConnectionString = string.Empty;

            strConnectionString = Cryptographys.Cryptography.GetDecryptedConnectionString();

            // Tests the currently stored, decrypted connection string; "1" means setup was already
            // done.
            strConnection = objCommon.CheckDatabaseExists(strConnectionString);


            if (strConnection == "1")
            {
                Response.Redirect("Index.aspx");
            }
            else
            {
                
            }

        }
    }

    /// <summary>
    /// Shows IMG2 with the DelarLogo app setting when it is non-empty and hides it when empty. If
    /// the key is missing, ToString on null throws, the exception is caught, and the image keeps
    /// its markup state.
    /// </summary>
    protected void GetImagePath()
    {
        try
        {
            if (ConfigurationManager.AppSettings["DelarLogo"].ToString() != "")
            {
                strDelarLogo = ConfigurationManager.AppSettings["DelarLogo"].ToString();
                IMG2.Visible = true;
                IMG2.Src = strDelarLogo;
            }
            else
            {
                IMG2.Visible = false;
            }
        }
        catch (Exception ex)
        {
        }
    }
    protected void btnBack_Click(object sender, EventArgs e)
    {
        Response.Redirect("Index.aspx");
    }    

    /// <summary>
    /// Runs the whole save in a fixed order: build strings, check the database, check the super
    /// admin, locate and validate the three service configs, write the encrypted strings, then
    /// write the marker files. Each failed check shows a message and returns before any file is
    /// touched.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {        
        try
        {
            gstrServerName = Server.MachineName.ToString();
        }
        catch (Exception ex)
        {
            throw ex;
        }

        // Repeats the Page_Load check on postback, so posting the form to a site that is already
        // configured redirects instead of overwriting its settings.
        if (objCommon.CheckDatabaseExists(Cryptographys.Cryptography.GetDecryptedConnectionString()) == "1")
        {
            Response.Redirect("Index.aspx");
            return;
        }

        // Both builders read the same text boxes and append to their fields, so they must run
        // exactly once per request.
        BuildDatabaseConnectionString();
        BuildDataProcessConnectionString();

        // For example, if a wrong server name makes CheckDatabaseExists return an error text, that
        // text goes straight to Message and Save stops.
        strDBExists = objCommon.CheckDatabaseExists(sbConnection.ToString());
        if (strDBExists == "0")
        {
            Message("Enter valid Database Connection information");
            return;
        }
        else if (strDBExists == "1")
        {
        }
        else
        {
            Message(strDBExists);
            return;
        }


        // Logs in against the new database with the super admin fields, not the database account
        // fields.
        intSuperAdminUser=objCommon.CheckSuperAdminUser(sbConnection.ToString(), txtTCUserName.Text, txtTCPassword.Text);
        if (intSuperAdminUser == 0)
        {
            Message("Enter valid Timecheck Super Admin User Credentials");
            return;
        }


        #region " Collect Raw Data Setup "

        // Returns an empty string when the setup folder holds no .txt file, and File.Exists then
        // fails, so that case reports a missing path.
        strRawDataFileName = GetRawDataServicePath();
        if (System.IO.File.Exists(strRawDataFileName))
        {            
            strRawDataFileType = System.IO.Path.GetExtension(strRawDataFileName);
        }
        else
        {
            Message("Collect Raw Data File path not exists");
            return;
        }
        // The comparison is ordinal and case sensitive, so "C:\Svc\App.CONFIG" is rejected while
        // "C:\Svc\App.config" passes.
        if (!strRawDataFileType.Equals(".config"))
        {
            Message("Not a valid Collect Raw Data Configuration file");
            return;
        }

        // The extension alone is not enough; the XML must also name the collect raw data service.
        blnRawDataExists = CheckValidRawDataFile(strRawDataFileName);

        if (!blnRawDataExists)
        {
            Message("Not a valid Collect Raw Data Configuration file");
            return;
        }
        #endregion


        #region " Data Process Setup "

        strDataProcessFileName = GetDataProcessServicePath();
        if (System.IO.File.Exists(strDataProcessFileName))
        {
            
            strDataProcessFileType = System.IO.Path.GetExtension(strDataProcessFileName);
        }
        else
        {
            Message("Data Process File path not exists");
            return;            
        }
        if (!strDataProcessFileType.Equals(".config"))
        {
            Message("Not a valid Data Process Configuration file");
            return;
        }

        blnDataProcessExists = CheckValidDataProcessFile(strDataProcessFileName);

        if (!blnDataProcessExists)
        {
            Message("Not a valid Data Process Configuration file");
            return;
        }

        #endregion

        #region " Email Schedular Service Setup "

        strEmailSchedularFileName = GetEmailSchedularServicePath();
        if (System.IO.File.Exists(strEmailSchedularFileName))
        {
           
            strEmailSchedularFileType = System.IO.Path.GetExtension(strEmailSchedularFileName);
        }
        else
        {
            Message("Email Schedular File path not exists");
            return;      
           
        }
        if (!strEmailSchedularFileType.Equals(".config"))
        {
            Message("Not a valid Email Schedular Configuration file");
            return;
               
        }

        blnEmailSchedularExists = CheckValidEmailShedularFile(strEmailSchedularFileName);

        if (!blnEmailSchedularExists)
        {
            Message("Not a valid Email Schedular Configuration file");
            return;

        }

     


        #endregion
        // One encrypted SqlClient string goes to web.config, the raw data config and the email
        // scheduler config; strEncrypt is then reused for the OLE DB string.
        string strEncrypt = Cryptographys.Cryptography.Encrypt(sbConnection.ToString(), gstrEncryptedKey);
        
        try
        {
            // Files are saved one by one in this order, so an exception partway leaves the earlier
            // files already rewritten.
            OverwriteApplicationConnectionString(strEncrypt);
            OverwriteRawDataConnectionString(strEncrypt);

            OverwriteEmailSchedularConnectionString(strEncrypt);

            strEncrypt = Cryptographys.Cryptography.Encrypt(sbDataProcessConnection.ToString(), gstrEncryptedKey);

            OverwriteDataProcessConnectionString(strEncrypt);
        }
        catch (Exception ex)
        {
            throw ex;

        }
        

        try
        {
            // Marker files are written only after all four connection strings have been saved.
            OverWriteRawDataStatus();
            OverWriteEmailSchedularStatus();
            OverWriteDataProcessStatus();
        }
        catch (Exception ex)
        {
            throw ex;
        }
        

        try
        {
                    MessageWithRedirect("Configuration Saved Successfully", "Index.aspx");
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }    

    #endregion

    #region Functions

    /// <summary>
    /// Example: server "SQL01", database "Att", user "sa" gives "Data Source=SQL01;Initial
    /// Catalog=Att;User ID=sa;Password=…". The password is trimmed too, so leading or trailing
    /// spaces in it are dropped.
    /// </summary>
    private void BuildDatabaseConnectionString()
    {
      
        SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder();
        csb.DataSource = txtServerName.Text.Trim();
        csb.InitialCatalog = txtDatabaseName.Text.Trim();
        csb.UserID = txtDBUserName.Text.Trim();
        csb.Password = txtDBPassword.Text.Trim();
        sbConnection.Append(csb.ConnectionString);
 
    }


    /// <summary>
    /// Sets the keys by name on the generic builder, producing Provider=SQLOLEDB.1 with Data
    /// Source, Initial Catalog, User ID and pwd taken from the same text boxes as the SqlClient
    /// string.
    /// </summary>
    private void BuildDataProcessConnectionString()
    {

        OleDbConnectionStringBuilder ocsb = new OleDbConnectionStringBuilder();
        ocsb.Provider = "SQLOLEDB.1";
        ocsb.DataSource = txtServerName.Text.Trim();
        ocsb["Initial Catalog"] = txtDatabaseName.Text.Trim();
        ocsb["User ID"] = txtDBUserName.Text.Trim();
        ocsb["pwd"] = txtDBPassword.Text.Trim();
        sbDataProcessConnection.Append(ocsb.ConnectionString);

    }

    /// <summary>
    /// Asks WebConfigurationManager only for the site's web.config path, then edits the raw XML and
    /// replaces connectionString on every connectionStrings/add named DBConnection. Each add
    /// element must carry a name attribute, or reading its Value throws. Saving web.config makes
    /// ASP.NET restart the application.
    /// </summary>
    public void OverwriteApplicationConnectionString(string ConnStr)
    {
        XmlDocument xd = new XmlDocument();
        string fileName =System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration(Request.ApplicationPath).FilePath;
        xd.Load(fileName);
        XmlNodeList list = xd.SelectNodes("configuration/connectionStrings/add");
        for (int i = 0; i < list.Count; i++)
        {
            XmlAttribute NameAttribute = list[i].Attributes["name"];
            XmlAttribute ConnStrAttribute = list[i].Attributes["connectionString"];

            if (NameAttribute.Value == "DBConnection")
                ConnStrAttribute.Value = ConnStr;
        }
        xd.Save(fileName);
    }

    /// <summary>
    /// Replaces the value of every appSettings/add whose key is ConnectionString in the file found
    /// by GetRawDataServicePath; other entries are left as loaded.
    /// </summary>
    public void OverwriteRawDataConnectionString(string ConnStr) 
    {
        XmlDocument xd = new XmlDocument();
        string fileName = strRawDataFileName;
        xd.Load(fileName);
        XmlNodeList list = xd.SelectNodes("configuration/appSettings/add");
        for (int i = 0; i < list.Count; i++)
        {
            XmlAttribute NameAttribute = list[i].Attributes["key"];
            XmlAttribute ConnStrAttribute = list[i].Attributes["value"];

            if (NameAttribute.Value == "ConnectionString")
                ConnStrAttribute.Value = ConnStr;
        }
        xd.Save(fileName);
    }
    /// <summary>
    /// Same edit as the raw data writer, but it receives the encrypted OLE DB string and targets
    /// the path found by GetDataProcessServicePath.
    /// </summary>
    public void OverwriteDataProcessConnectionString(string ConnStr)
    {
        XmlDocument xd = new XmlDocument();
        string fileName = strDataProcessFileName;
        xd.Load(fileName);
        XmlNodeList list = xd.SelectNodes("configuration/appSettings/add");
        for (int i = 0; i < list.Count; i++)
        {
            XmlAttribute NameAttribute = list[i].Attributes["key"];
            XmlAttribute ConnStrAttribute = list[i].Attributes["value"];

            if (NameAttribute.Value == "ConnectionString")
                ConnStrAttribute.Value = ConnStr;
        }
        xd.Save(fileName);
    }

    /// <summary>
    /// Same edit on the email scheduler config found by GetEmailSchedularServicePath, using the
    /// SqlClient string.
    /// </summary>
    public void OverwriteEmailSchedularConnectionString(string ConnStr)
    {
        XmlDocument xd = new XmlDocument();
        string fileName = strEmailSchedularFileName;
        xd.Load(fileName);
        XmlNodeList list = xd.SelectNodes("configuration/appSettings/add");
        for (int i = 0; i < list.Count; i++)
        {
            XmlAttribute NameAttribute = list[i].Attributes["key"];
            XmlAttribute ConnStrAttribute = list[i].Attributes["value"];

            if (NameAttribute.Value == "ConnectionString")
                ConnStrAttribute.Value = ConnStr;
        }
        xd.Save(fileName);
    }





    /// <summary>
    /// Returns true if any appSettings/add has key ServiceName and value CollectRawDataService.
    /// Entries missing either attribute are skipped, and a later non-matching entry never clears a
    /// match. Malformed XML makes Load throw, which is not caught here. The result is also stored
    /// in blnRawDataExists.
    /// </summary>
    public bool CheckValidRawDataFile(string strRawDataFileName)
    {
        blnRawDataExists = false;

        XmlDocument myXmlDocument = new XmlDocument();

        myXmlDocument.Load(strRawDataFileName);

        XmlNodeList list = myXmlDocument.SelectNodes("configuration/appSettings/add");

        if (list.Count > 0)
        {
            for (int i = 0; i < list.Count; i++)
            {
                XmlAttribute Xatr = list[i].Attributes["key"];
                XmlAttribute ExmlVal = list[i].Attributes["value"];
                if (Xatr != null && ExmlVal != null)
                {
                    if (Xatr.Value == "ServiceName" && ExmlVal.Value == "CollectRawDataService")
                    {
                        blnRawDataExists = true;
                    }
                }
             }
        }
        return blnRawDataExists;
    
    }

    /// <summary>
    /// Same scan as CheckValidRawDataFile, but the expected ServiceName value is ReportSchedular;
    /// the result is also stored in blnEmailSchedularExists.
    /// </summary>
    public bool CheckValidEmailShedularFile(string strEmailSchedularFileName)
    {
        blnEmailSchedularExists = false;

        XmlDocument myXmlDocument = new XmlDocument();

        myXmlDocument.Load(strEmailSchedularFileName);

        XmlNodeList list = myXmlDocument.SelectNodes("configuration/appSettings/add");

        if (list.Count > 0)
        {
            for (int i = 0; i < list.Count; i++)
            {
                XmlAttribute Xatr = list[i].Attributes["key"];
                XmlAttribute ExmlVal = list[i].Attributes["value"];
                if (Xatr != null && ExmlVal != null)
                {
                    if (Xatr.Value == "ServiceName" && ExmlVal.Value == "ReportSchedular")
                    {
                        blnEmailSchedularExists = true;
                    }
                }
            }
        }
        return blnEmailSchedularExists;

    }


    /// <summary>
    /// Reads the service config path out of a text file rather than storing it on the page. It
    /// lists *.txt in the mapped folder and reads the last name GetFiles returns, and that array's
    /// order is not guaranteed when there are several files. A missing folder makes GetFiles throw.
    /// </summary>
    public string GetRawDataServicePath() // to get the file path
    {
        string file = string.Empty;
        // MapPath resolves the folder name relative to this page's directory.
        string[] fileInDir = System.IO.Directory.GetFiles(Server.MapPath("TimecheckCollectRawDataSetup"), "*.txt");
        int count = fileInDir.Length;
        if (count > 0)
        {
            string strLatestSetup = fileInDir[count - 1].ToString();
            System.IO.FileStream fs = new System.IO.FileStream(strLatestSetup, System.IO.FileMode.Open);
            System.IO.StreamReader sr = new System.IO.StreamReader(fs);
            file = sr.ReadToEnd();
            sr.Close();
            fs.Close();
        }


        // Trimming strips the newline a text editor usually leaves, so "C:\Svc\Raw\app.config\r\n"
        // becomes a path File.Exists can match.
        strRawDataFileName = file.ToString().Trim();

        return strRawDataFileName;
    }

    /// <summary>
    /// Same lookup as GetRawDataServicePath in the data process setup folder; the result is also
    /// stored in strDataProcessFileName.
    /// </summary>
    public string GetDataProcessServicePath() // to get the file path
    {
       
        string file = string.Empty;
        string[] fileInDir = System.IO.Directory.GetFiles(Server.MapPath("TimecheckDataProcessSetup"), "*.txt");

        int count = fileInDir.Length;
        if (count > 0)
        {
            string strLatestSetup = fileInDir[count - 1].ToString();
            System.IO.FileStream fs = new System.IO.FileStream(strLatestSetup, System.IO.FileMode.Open);
            System.IO.StreamReader sr = new System.IO.StreamReader(fs);
            file = sr.ReadToEnd();
            sr.Close();
            fs.Close();
        }

        
        strDataProcessFileName = file.ToString().Trim();
       
        return strDataProcessFileName;
    }

    /// <summary>
    /// Same lookup in the email scheduler setup folder; the result is also stored in
    /// strEmailSchedularFileName.
    /// </summary>
    public string GetEmailSchedularServicePath() // to get the file path
    {

        string file = string.Empty;
        string[] fileInDir = System.IO.Directory.GetFiles(Server.MapPath("TimecheckEmailSchedulerSetup"), "*.txt");

        int count = fileInDir.Length;
        if (count > 0)
        {
            string strLatestSetup = fileInDir[count - 1].ToString();
            System.IO.FileStream fs = new System.IO.FileStream(strLatestSetup, System.IO.FileMode.Open);
            System.IO.StreamReader sr = new System.IO.StreamReader(fs);
            file = sr.ReadToEnd();
            sr.Close();
            fs.Close();
        }


        strEmailSchedularFileName = file.ToString().Trim();

        return strEmailSchedularFileName;
    }

   

    /// <summary>
    /// Same scan as CheckValidRawDataFile, expecting the value DataProcessService; the result is
    /// also stored in blnDataProcessExists.
    /// </summary>
    public bool CheckValidDataProcessFile(string strDataProcessFileName)
    {
        blnDataProcessExists = false;

        XmlDocument myXmlDocument = new XmlDocument();

        myXmlDocument.Load(strDataProcessFileName);

        XmlNodeList list = myXmlDocument.SelectNodes("configuration/appSettings/add");

        if (list.Count > 0)
        {
            for (int i = 0; i < list.Count; i++)
            {
                XmlAttribute Xatr = list[i].Attributes["key"];
                XmlAttribute ExmlVal = list[i].Attributes["value"];
                if (Xatr != null && ExmlVal != null)
                {
                    if (Xatr.Value == "ServiceName" && ExmlVal.Value == "DataProcessService")
                    {
                        blnDataProcessExists = true;
                    }
                }
            }
        }
        return blnDataProcessExists;

    }


    /// <summary>
    /// Writes RawData.txt containing "Changed" next to the raw data config, replacing any existing
    /// file. For example, "C:\Svc\Raw\app.config" gives "C:\Svc\Raw\RawData.txt". The path must
    /// contain a backslash, or LastIndexOf returns -1 and Substring throws.
    /// </summary>
    public void OverWriteRawDataStatus()
    {
        int intIndex = 0;
        intIndex = strRawDataFileName.LastIndexOf("\\");
        string strLogFilePath = strRawDataFileName.Substring(0, intIndex) + "\\RawData.txt";
        System.IO.StreamWriter objStreamWriter = System.IO.File.CreateText(strLogFilePath);
        objStreamWriter.Write("Changed");
        objStreamWriter.Flush();
        objStreamWriter.Close();

    }

    /// <summary>
    /// Same marker step for the data process config, writing DataProcess.txt in its folder.
    /// </summary>
    public void OverWriteDataProcessStatus()
    {
        int intIndex = 0;
        intIndex = strDataProcessFileName.LastIndexOf("\\");
        string strLogFilePath = strDataProcessFileName.Substring(0, intIndex) + "\\DataProcess.txt";
        System.IO.StreamWriter objStreamWriter = System.IO.File.CreateText(strLogFilePath);
        objStreamWriter.Write("Changed");
        objStreamWriter.Flush();
        objStreamWriter.Close();

    }

    /// <summary>
    /// Same marker step for the email scheduler config, but the file is named ReportFilePath.txt.
    /// </summary>
    public void OverWriteEmailSchedularStatus()
    {
        int intIndex = 0;
        intIndex = strEmailSchedularFileName.LastIndexOf("\\");
        string strLogFilePath = strEmailSchedularFileName.Substring(0, intIndex) + "\\ReportFilePath.txt";
        System.IO.StreamWriter objStreamWriter = System.IO.File.CreateText(strLogFilePath);
        objStreamWriter.Write("Changed");
        objStreamWriter.Flush();
        objStreamWriter.Close();

    }
    

    /// <summary>
    /// Impersonates the current process identity and starts every service whose display name
    /// matches, but only if its status is Stopped. The target machine is gstrServerName, which is
    /// set only by btnSave_Click. Exceptions are written into the response instead of being
    /// rethrown.
    /// </summary>
    public void StartService(string strServiceDisplayName) // to start the service
    {
        string machineName = gstrServerName;
        WindowsImpersonationContext impersonationContext = null;
        try
        {
            System.Security.Principal.IPrincipal user = User;
            System.Security.Principal.WindowsIdentity wi = WindowsIdentity.GetCurrent();
            impersonationContext = wi.Impersonate();

            // GetServices lists the local machine, while each controller is opened against
            // gstrServerName; these are the same host because that value comes from
            // Server.MachineName.
            ServiceController[] sc = ServiceController.GetServices();
            for (int i = 0; i < sc.Length; i++)
            {
                if (sc[i].DisplayName == strServiceDisplayName)
                {
                    ServiceController service = new ServiceController(sc[i].DisplayName, machineName);
                    if (service.Status == ServiceControllerStatus.Stopped)
                    {
                        service.Start();
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Response.Write(ex.Message);
        }
        finally
        {
            impersonationContext.Undo();
        }
    }

    /// <summary>
    /// Mirror of StartService: it stops a matching service only when its status is Running and does
    /// not wait for the stop to finish.
    /// </summary>
    public void StopService(string strServiceDisplayName) // to stop the service
    {
        string machineName = gstrServerName;
        WindowsImpersonationContext impersonationContext = null;
        try
        {
            System.Security.Principal.WindowsIdentity wi = WindowsIdentity.GetCurrent();
            impersonationContext = wi.Impersonate();
            ServiceController[] sc = ServiceController.GetServices();
            for (int i = 0; i < sc.Length; i++)
            {
                if (sc[i].DisplayName == strServiceDisplayName)
                {
                    ServiceController service = new ServiceController(sc[i].DisplayName, machineName);
                    if (service.Status == ServiceControllerStatus.Running)
                    {
                        service.Stop();
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Response.Write(ex.Message);
        }
        finally
        {
            impersonationContext.Undo();
        }
    }
    #endregion
    

}
