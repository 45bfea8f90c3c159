/*
 * Shows the installed license's details to a user whose group may view them. Every request loads
 * localized labels from a resource set chosen by the session language and checks view rights,
 * redirecting users who lack them. Only on the first request does it read the last .lic file in
 * the LicenseFile folder, decrypt it and split it into fields. If the MAC address in the license
 * matches what NodeLocking returns, it fills the text boxes; otherwise it shows a localized alert.
 * The back button returns to the license manager page.
 */
using System;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Reflection;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data;
using System.Data.SqlClient;
using System.IO;

public partial class System_Settings_SystemSetting_ViewLicenseInfo : Base.BasePage
{
    /// <summary>
    /// Used by UserRights to fetch the rights rows for screen 199 and the user's group.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    private cls_Common objClassCommon = new cls_Common();
    /// <summary>
    /// Rebuilt on every Page_Load before LoadStrings, so every rm.GetString call in this page runs
    /// after it is set.
    /// </summary>
    private ResourceManager rm;
    private string source_Language;
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);   
        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session language is the resource base name inside App_GlobalResources, while ci
        // still comes from the thread's current culture.
        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        Session["Direction"] = rm.GetString("Direction", ci);
        LoadStrings(ci);
        // Runs on postbacks too, so the rights check guards every request, not just the first.
        UserRights();
        if (!IsPostBack)
        {
            objClassCommon.menu("LicenseManager", "199");
            // The folder is resolved one level above this page's folder.
            string[] FINames = Directory.GetFiles(Server.MapPath("..\\LicenseFile"), "*.lic");
            int fCount;
            fCount = FINames.Length;
            if (fCount>0)
            {
                // When several .lic files exist, only the last path in the returned array is read.
                string filename = FINames[fCount - 1].ToString();
                FileStream fstr = new FileStream(filename, FileMode.Open);
                StreamReader strd = new StreamReader(fstr);
                string Encryptedtext = strd.ReadToEnd();
                strd.Close();
                fstr.Close();
                string key = string.Empty;
                // If decryption throws, an alert is registered and the page stops with every
                // license field left blank.
                try
                {
                    key = Encryption.Decrypt(Encryptedtext, "");
                }
                catch
                {
                    string strScript;                   
                    strScript = "<script language='javascript' type='text/javascript'>";
                    strScript += "alert('" + rm.GetString("Alert_Licenseinformationarenotcorrect", ci) + "');";
                    strScript += " </script>";
                    RegisterStartupScript("AlertLicInfoNotCorrect", strScript);
                    return;
                }
                // The decrypted text needs at least seven '#' parts and a first part with nine
                // comma fields, or the indexing below throws. For example, "P,30,V,5,100,M,G,E,3"
                // gives product P, timeout 30, version V, 5 users, 100 employees, MAC M,
                // generation date G, expiry E and 3 terminals.
                string[] Splitter = key.Split('#');
                string FirstPart = Splitter[0].ToString();

                string[] SplitFirstPart = FirstPart.Split(',');
                string ProductName = SplitFirstPart[0].ToString();                
                string SessionTimeOut = SplitFirstPart[1].ToString();                
                string GenDate = SplitFirstPart[6].ToString();                
                string NoOfConcurrentUser = SplitFirstPart[3].ToString();               
                string NoOfEmployee = SplitFirstPart[4].ToString();                
                string NoOfTerminal = SplitFirstPart[8].ToString();                
                string MACAddress = SplitFirstPart[5].ToString();               
                string ExpiryDate = SplitFirstPart[7].ToString();                
                string versiontype = SplitFirstPart[2].ToString();
                // Convert.ToDateTime throws here if the expiry field is not a parsable date.
                DateTime expirydate = Convert.ToDateTime(ExpiryDate);
                string sourceHDDSerNo = Splitter[1].ToString();
                string SourceCPUId = Splitter[2].ToString();
                string SrcComputerName = Splitter[3].ToString();
                string SrcIPAdd = Splitter[4].ToString();
                string SourceMacAdd = Splitter[5].ToString();
                string SerialNo = Splitter[6].ToString();
                NodeLocking obj=new NodeLocking();
                string attachedMACAdd=obj.VerifyMACAddress(MACAddress);
                // On a mismatch only the alert is shown and no field is filled.
                if(MACAddress!=attachedMACAdd)
                {
                    string strScript;
                    strScript = "<script language='javascript' type='text/javascript'>";
                    strScript += "alert('" + rm.GetString("Alert_Licensecannotsupportothissystem", ci) + "');";
                    strScript += " </script>";
                    RegisterStartupScript("setScript", strScript);
                    return;
                }
                else
                {
                    txtNoConcurrentUser.Text = NoOfConcurrentUser;
                    txtNoEmployee.Text = NoOfEmployee;
                    txtNoOfTerminal.Text = NoOfTerminal;
                    // Both dates are reformatted with the pattern stored in the session, so what
                    // is displayed depends on that setting.
                    txtLicGenDate.Text = Convert.ToDateTime(GenDate).ToString(Convert.ToString(Session["MDateFormat"]));
                    txtExpiryDate.Text = Convert.ToDateTime(ExpiryDate).ToString(Convert.ToString(Session["MDateFormat"]));
                    lblVersionType.Text = Convert.ToString(Session["Demo"]);
                    return;
                }
            }
            else
            {
                return;
            }       
        }
    }
    private void UserRights()
    {
        //Check user rights.
        ds_Checkuser = objCheckUser.checkRights(199, Convert.ToInt32(Session["userGroup_Id"]), "");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // A null viewPrv or any value other than 1 counts as having no view right.
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) != 1)
            {
                Response.Redirect("SystemLandingPage.aspx");
                return;
            }
        }
        else
        {
            // A group with no rights row for this screen is redirected as well.
            Response.Redirect("SystemLandingPage.aspx");
        }
    }



    private void LoadStrings(CultureInfo ci)
    {
        lbl_Header.Text = rm.GetString("License_Info", ci);        
        lblNoConcurrentUser.Text = rm.GetString("No_Of_Concurrent_Users", ci);
        lblNoemployee.Text = rm.GetString("No_Of_Employees", ci);
        lblNoOfTerminal.Text = rm.GetString("No_Of_Terminals", ci);
        lblLicGenDate.Text = rm.GetString("License_Generation_Date", ci);
        lblExpiryDate.Text = rm.GetString("License_Expiry_Date", ci);
        btnBack.Text = rm.GetString("btn_Back", ci);
        lblVT.Text = rm.GetString("lblVerisonType", ci);
    }
    /// <summary>
    /// Returns to the license manager page without reading or changing anything.
    /// </summary>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        Response.Redirect("System_LicenseManager.aspx");
    }
}
