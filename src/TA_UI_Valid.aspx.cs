/*
 * Decides, after login, whether a user may go on into the application and under which edition,
 * using licence and demo state already placed in Session by earlier pages. On first load it looks
 * at those Session flags in a fixed order and shows at most one alert, hiding the demo button when
 * licensing blocks entry. The demo and Proceed buttons record the chosen edition and check the
 * demo expiry held encrypted in app settings. They then claim a per-user slot in the application
 * Cache that caps concurrent logins. Finally they copy last-login and group data into Session and
 * redirect by edition.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Caching;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Globalization;
using System.Resources;
using System.Threading;
using DataAccessLayer;
using Cryptographys;
using System.Net;

/// <summary>
/// IRequiresSessionState gives the handler read and write access to Session, which every handler
/// here depends on.
/// </summary>
public class TA_UI_Valid : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    protected HtmlHead Head1;
    protected HtmlImage IMG2;
    protected Label lbl_Header;
    protected RadioButton rbtnEnterprise;
    protected RadioButton rbtnstandard;
    protected RadioButton rbtnExpress;
    protected LinkButton btnContinueDemoVersion;
    protected LinkButton btn_Proceed;
    protected LinkButton btn_Cancel;
    protected Label lbl_Error;
    protected LinkButton btnLicenseRequest;
    protected LinkButton btnUpdateLicense;
    protected ValidationSummary ValSumVehicle;
    protected HtmlForm form1;

    /// <summary>
    /// Data-layer helpers shared by all handlers of one request; each request gets fresh instances,
    /// so they carry no state between postbacks.
    /// </summary>
    EmployeeEventData ObjEmployeeEventData = new EmployeeEventData();
    Licensing objLicense = new Licensing();
    private string userId;
    private string ipAddress;
    private string session_Id;
    private string res;
    private string db_sessionId;
    private string strDelarLogo = null;
    CultureInfo ci;
    ResourceManager rm;
    /// <summary>
    /// Typed views of the current context's profile and application objects, obtained by casting
    /// the untyped context properties.
    /// </summary>
    protected new DefaultProfile Profile
    {
        get { return (DefaultProfile)this.Context.Profile; }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        string strActiveLanguage;
        // The stored language name is used as the resource base name, so each language maps to its
        // own set of global resources; ci fixes the culture the strings are looked up in.
        strActiveLanguage = Convert.ToString(this.Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strActiveLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        string script2;
        string script1;
        // Licence checks run only on first display, so a button postback does not show the alerts
        // again.
        if (!IsPostBack)
        {

            GetImagePath();

            // The branches are exclusive and tested in order, so only the first matching licence
            // problem is reported; each one hides the demo button so the user can only request or
            // upload a licence.
            if (Session["sLicNotSupport"] != null && Convert.ToString(Session["sLicNotSupport"]) == "1")
            {
                btnContinueDemoVersion.Visible = false;
                script2 = "<script language='javascript' type='text/javascript'>";
                script2 = script2 + "alert('" + rm.GetString("Alert_Licensecannotsupportothissystem", ci) + "');";
                script2 = script2 + " </script>";
                this.RegisterStartupScript("setScript", script2);
            }

            else if (Session["sExpiryDays"] != null && Convert.ToInt32(Session["sExpiryDays"]) < 0)
            {
                btnContinueDemoVersion.Visible = false;
                script1 = "";
                script1 = "<script language='javascript' type='text/javascript'>";
                script1 = script1 + "alert('" + rm.GetString("Alert_YourSoftwareLicenseisexpired", ci) + "');";
                script1 = script1 + " </script>";
                this.RegisterStartupScript("licenseUptScriptExDate", script1);
            }
            else if (Session["sModuleExceeds"] != null && Convert.ToString(Session["sModuleExceeds"]) == "1")
            {
                btnContinueDemoVersion.Visible = false;
                script2 = "<script language='javascript' type='text/javascript'>";
                script2 = script2 + "alert('" + rm.GetString("Alert_Pleaseupdatelicenseaslicenseinformation", ci) + "');";
                script2 = script2 + " </script>";
                this.RegisterStartupScript("setScriptModuleExceeds", script2);
            }
            else if (Session["sEmployeeAllow"] != null && Convert.ToString(Session["sEmployeeAllow"]) == "0")
            {
                btnContinueDemoVersion.Visible = false;
                script2 = "<script language='javascript' type='text/javascript'>";
                script2 = script2 + "alert('" + rm.GetString("Alert_CannotLoginMaximumNoofConcurrentuser", ci) + "');";
                script2 = script2 + " </script>";
                this.RegisterStartupScript("setScript", script2); 
            }
            else if (Session["sTerminalAllow"] != null && Convert.ToString(Session["sTerminalAllow"]) == "0")
            {
                btnContinueDemoVersion.Visible = false;
                script2 = "<script language='javascript' type='text/javascript'>";
                script2 = script2 + "alert('" + rm.GetString("Alert_CannotLoginMaximumNoofTerminalshavebeencreated", ci) + "');";
                script2 = script2 + " </script>";
                this.RegisterStartupScript("setScriptTerminal", script2); 
            }
            else
            {
                // Unless the Session value equals one of three fixed strings, employee activation
                // is applied based on the licence with the argument "5".
                if (Convert.ToString(Session["localMACAdderssForlic"]) != "7054D2AAA9E9" && Convert.ToString(Session["localMACAdderssForlic"]) != "00224DB1924C" && Convert.ToString(Session["localMACAdderssForlic"]) != "ECA86BFF8FBB")
                {
                    objLicense.ActivateEmployeeBasedOnLicence("5");
                }
            }
        }
    }
    /// <summary>
    /// Shows the logo named in the DelarLogo setting, or hides the image when the setting is blank.
    /// If the key is missing, ToString throws, the exception is swallowed, and IMG2 keeps whatever
    /// visibility the markup gives it.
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
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Returns false once the demo period is over. The expiry date comes from the Validate2 setting
    /// after decryption; the Validate1 value is decrypted but not compared. When it returns false
    /// it registers a script that alerts and sends the browser to License_Activation.aspx.
    /// </summary>
    protected bool CheckDemo()
    {
        string script1;
        string Key;
        string date;
        Key = ConfigurationManager.AppSettings["Validate1"].ToString();
        date = ConfigurationManager.AppSettings["Validate2"].ToString();
        Key = Cryptography.Decrypt(Key, "YOUR_DEMO_DECRYPTION_KEY");
        date = Cryptography.Decrypt(date, "YOUR_DEMO_DECRYPTION_KEY");

        DateTime expDate = DateTime.Parse(date);
        // Compare is >= 0, so the demo counts as expired on the expiry day itself, not only after
        // it.
        if (DateTime.Compare(DateTime.Now.Date, expDate) >= 0)
        {
            script1 = "<script language='javascript' type='text/javascript'>";
            script1 = script1 + "alert('" + rm.GetString("Alert_DemoVersionExpired", ci) + "');";
            script1 = script1 + "location.href='License_Activation.aspx';";
            script1 = script1 + " </script>";
            this.RegisterStartupScript("Alert1", script1);
            return false;
        }
        else
        {
            return true;
        }


    }

    /// <summary>
    /// Enforces the concurrent-login limit through the application Cache, which holds one entry per
    /// logged-in user keyed by the upper-cased employee id. It then fills Session and redirects. If
    /// this user already has an entry, it stops and offers Proceed/Cancel instead of redirecting.
    /// </summary>
    private void ConcurrentUserUpdation()
    {

        bool cachestatus = true;
        cls_Common clcom = new cls_Common();
        string script3 = "";
        ipAddress = Request.ServerVariables["REMOTE_ADDR"].ToString();
        string strHostName = Dns.GetHostName();
        IPHostEntry ipHostEntry = Dns.GetHostByName(strHostName);

        userId = Convert.ToString(Session["EmployeeId"]);
        DateTime ContextDate = DateTime.Now;
        IPAddress[] ip = ipHostEntry.AddressList;
        string CookieName = "a";
        session_Id = Session.SessionID.ToString();

        // Cookie "a" carries this session's ID to the browser.
        HttpCookie uCookie1 = new HttpCookie(CookieName, session_Id);
        Response.Cookies.Add(uCookie1);

        // Cache.Count counts every cache item, so the ActiveYearSetting entry is subtracted to
        // leave only user entries. For example, ActiveYearSetting plus two users gives 3, and 3 -
        // 1 = 2.
        int iCnt = HttpContext.Current.Cache.Count;
        string rr = Convert.ToString(Cache["ActiveYearSetting"]);
        if ((rr != null) && (rr != string.Empty))
        {
            iCnt--;
        }
        if (iCnt == 0)
        {
            string cacheItem = Convert.ToString(Cache[userId.ToUpper()]);
            if ((cacheItem == null) || (cacheItem == string.Empty))
            {
                // The arguments are days, hours, minutes, seconds and milliseconds, so the sliding
                // expiry equals Session.Timeout in minutes. With a 20-minute timeout, the entry
                // lapses after 20 minutes without access.
                TimeSpan ts = new TimeSpan(0, 0, HttpContext.Current.Session.Timeout, 0, 0);
                string cacheData = null;
                cacheData = ipAddress.ToString() + ',' + ContextDate + ',' + session_Id;

                // Absolute expiry is DateTime.MaxValue, so only the sliding window removes the
                // entry. NotRemovable keeps it from being evicted under memory pressure. The value
                // has the form "ip,loginTime,sessionId".
                HttpContext.Current.Cache.Insert(userId.ToUpper(), cacheData, null, DateTime.MaxValue, ts, CacheItemPriority.NotRemovable, null);
                Session["cUserName"] = userId.ToUpper();

                cachestatus = true;
            }
        }

        else
        {
            //if Cache is available for a user return prompt to reenter
            string cacheItem = Convert.ToString(Cache[userId.ToUpper()]);
            // An existing entry means another session holds this user; Proceed lets them take that
            // slot over.
            if ((cacheItem != null) && (cacheItem != string.Empty))
            {
                lbl_Error.Text = "User is currently logged in an another session. If you want kill that session Press Proceed!";
                btn_Proceed.Visible = true;
                btn_Cancel.Visible = true;
                return;
            }
            else
            {
                int count = 0;

                count = HttpContext.Current.Cache.Count;
                string rr1 = Convert.ToString(Cache["ActiveYearSetting"]);
                if ((rr1 != null) && (rr1 != string.Empty))
                {
                    count--;
                }
                // Five or more user entries block everyone except the "admin" id. Example:
                // ActiveYearSetting plus five users gives 6 - 1 = 5, so a sixth non-admin user is
                // refused.
                if ((userId.ToLower() != "admin") && count >= 5)
                {
                    script3 = "<script language='javascript' type='text/javascript'>";
                    script3 = script3 + "alert('" + rm.GetString("Alert_CannotLoginMaximumNoofConcurrentuser", ci) + "');";
                    script3 = script3 + "location.href='index.aspx';";
                    script3 = script3 + " </script>";
                    this.RegisterStartupScript("licenseUptScript6", script3);
                    cachestatus = false;
                    return;
                }
                else
                {
                    TimeSpan ts = new TimeSpan(0, 0, HttpContext.Current.Session.Timeout, 0, 0);
                    string cacheData = null;
                    cacheData = ipAddress.ToString() + ',' + ContextDate + ',' + session_Id;

                    HttpContext.Current.Cache.Insert(userId.ToUpper(), cacheData, null, DateTime.MaxValue, ts, CacheItemPriority.NotRemovable, null);
                    Session["cUserName"] = userId.ToUpper();

                    cachestatus = true;
                }

            }
        }
        if (cachestatus)
        {
            DataSet ds1 = new DataSet();
            // The previous login and logout times are read before InsertUpdateLastLogin runs, so
            // Session shows the earlier visit rather than the login just being made.
            ds1 = ObjEmployeeEventData.GetLastLoginTime(Convert.ToString(Session["EmployeeId"]));
            string LastLoginTime = string.Empty;
            string LastLogoutTime = string.Empty;

            if (ds1.Tables[0].Rows.Count > 0)
            {
                if (!(ds1.Tables[0].Rows[0]["LastLoginTime"] == System.DBNull.Value))
                {
                    LastLoginTime = ds1.Tables[0].Rows[0]["LastLoginTime"].ToString();
                }
                if (!(ds1.Tables[0].Rows[0]["LastLogoutTime"] == System.DBNull.Value))
                {
                    LastLogoutTime = ds1.Tables[0].Rows[0]["LastLogoutTime"].ToString();
                }
            }

            Session["LastLoginTime"] = LastLoginTime;
            Session["LastLogoutTime"] = LastLogoutTime;

            // If recording the login fails, the exception text is written into the response and
            // the flow still goes on to the redirect.
            try
            {
                ObjEmployeeEventData.InsertUpdateLastLogin(Convert.ToString(Session["EmployeeId"]));
            }
            catch (Exception Ex)
            {
                Response.Write(Ex.ToString());
            }

            DataSet ds = new DataSet();

            ds = clcom.SelectGroupName(Convert.ToInt32(Session["userGroup_Id"]));

            // Group details are copied only when a row comes back; otherwise those Session keys
            // keep whatever they held before.
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        Session["UserGroupName"] = Convert.ToString(ds.Tables[0].Rows[0]["groupName"]);
                        Session["HasSpecialRights"] = Convert.ToString(ds.Tables[0].Rows[0]["hasSpecialRights"]);
                        Session["IndividualUsers"] = Convert.ToString(ds.Tables[0].Rows[0]["IndividualUsers"]);

                    }

                }
            }

            // Editions "1" (Standard) and "2" (Express) land on Landing.aspx; any other value,
            // including "3" (Enterprise), goes to DashBoard.aspx.
            if (Convert.ToString(Session["Edition"]) == "1" || Convert.ToString(Session["Edition"]) == "2")
            {
                Response.Redirect("Landing.aspx");
            }
            else
            {
                Response.Redirect("DashBoard.aspx");
            }
        }
    }

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("Index.aspx");
    }

    /// <summary>
    /// Takes over a login slot already held in another session. It checks the demo expiry, records
    /// the chosen edition, and replaces the user's cache entry with one tied to this session. It
    /// then repeats the login bookkeeping and redirect of ConcurrentUserUpdation.
    /// </summary>
    protected void btn_Proceed_Click(object sender, EventArgs e)
    {

        if (!CheckDemo())
        {
            return;
        }

        // Enterprise is "3", Standard "1" and Express "2". Express is chosen whenever neither of
        // the other radio buttons is checked.
        if (rbtnEnterprise.Checked == true)
        {
            Session["Edition"] = "3";
            Session["Demo"] = "Enterprise";
            objLicense.EnterpriseGradeUpdation();
        }
        else if (rbtnstandard.Checked == true)
        {
            Session["Edition"] = "1";
            Session["Demo"] = "Standard";
            objLicense.UpdateDefaultGradeForSEFromDemo("SEGrade", 1, Convert.ToInt32(Session["EmpAutoID"]));
        }
        else
        {
            Session["Edition"] = "2";
            Session["Demo"] = "Express";
            objLicense.UpdateDefaultGradeForSEFromDemo("SEGrade", 1, Convert.ToInt32(Session["EmpAutoID"]));
        }

        ObjEmployeeEventData.InsertandUpdateDemoType(Convert.ToString(Session["Demo"]));

        //remove enrty in cache 
        if ((Session["EmployeeId"] != null) && (Session["EmployeeId"].ToString() != ""))
        {
            string rr = Convert.ToString(Cache[Session["EmployeeId"].ToString().ToUpper()]);
            // If the entry has already expired, the method returns here with the edition already
            // saved, and no redirect happens.
            if ((rr != null) && (rr != string.Empty))
            {
                // The logout is recorded before the old entry is removed, so the other session's
                // visit is closed in the data store.
                ObjEmployeeEventData.InsertUpdateLastLogout(Session["EmployeeId"].ToString());

                HttpContext.Current.Cache.Remove(Session["EmployeeId"].ToString().ToUpper());


            }
            else
            {
                return;
            }



            //place enrty in cache  

            ipAddress = Request.ServerVariables["REMOTE_ADDR"].ToString();
            DateTime ContextDate = DateTime.Now;
            TimeSpan ts = new TimeSpan(0, 0, HttpContext.Current.Session.Timeout, 0, 0);
            string cacheData = null;
            userId = Session["EmployeeId"].ToString();

            cacheData = ipAddress.ToString() + ',' + ContextDate + ',' + Session.SessionID.ToString();

            // The new entry uses this request's address and session ID, so the slot now belongs to
            // the current session. The 5-user limit is not rechecked because one entry was removed
            // just before.
            HttpContext.Current.Cache.Insert(userId.ToUpper(), cacheData, null, DateTime.MaxValue, ts, CacheItemPriority.NotRemovable, null);
            Session["cUserName"] = userId.ToUpper();

            DataSet ds1 = new DataSet();
            ds1 = ObjEmployeeEventData.GetLastLoginTime(userId);
            string LastLoginTime = string.Empty;
            string LastLogoutTime = string.Empty;

            if (ds1.Tables[0].Rows.Count > 0)
            {
                if (!(ds1.Tables[0].Rows[0]["LastLoginTime"] == System.DBNull.Value))
                {
                    LastLoginTime = ds1.Tables[0].Rows[0]["LastLoginTime"].ToString();
                }
                if (!(ds1.Tables[0].Rows[0]["LastLogoutTime"] == System.DBNull.Value))
                {
                    LastLogoutTime = ds1.Tables[0].Rows[0]["LastLogoutTime"].ToString();
                }
            }

            Session["LastLoginTime"] = LastLoginTime;
            Session["LastLogoutTime"] = LastLogoutTime;

            // Unlike ConcurrentUserUpdation, a failure here is not caught and stops the handler
            // before the redirect.
            ObjEmployeeEventData.InsertUpdateLastLogin(userId);

            DataSet ds = new DataSet();
            cls_Common clcom = new cls_Common();
            ds = clcom.SelectGroupName(Convert.ToInt32(Session["userGroup_Id"]));

            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        Session["UserGroupName"] = Convert.ToString(ds.Tables[0].Rows[0]["groupName"]);
                        Session["HasSpecialRights"] = Convert.ToString(ds.Tables[0].Rows[0]["hasSpecialRights"]);
                        Session["IndividualUsers"] = Convert.ToString(ds.Tables[0].Rows[0]["IndividualUsers"]);


                    }
                }
            }

            if (Convert.ToString(Session["Edition"]) == "1" || Convert.ToString(Session["Edition"]) == "2")
            {
                Response.Redirect("Landing.aspx");
            }
            else
            {
                Response.Redirect("DashBoard.aspx");
            }
        }
    }

    #region btnContinueDemoVersion_Click
    /// <summary>
    /// Applies the chosen edition and demo type before the expiry check, so they are saved to
    /// Session and the data layer even when CheckDemo then refuses entry and redirects to licence
    /// activation.
    /// </summary>
    protected void btnContinueDemoVersion_Click(object sender, EventArgs e)
    {

        if (rbtnEnterprise.Checked == true)
        {
            Session["Edition"] = "3";
            Session["Demo"] = "Enterprise";
            objLicense.EnterpriseGradeUpdation();
        }
        else if (rbtnstandard.Checked == true)
        {
            Session["Edition"] = "1";
            Session["Demo"] = "Standard";
            objLicense.UpdateDefaultGradeForSEFromDemo("SEGrade", 1, Convert.ToInt32(Session["EmpAutoID"]));
        }
        else
        {
            Session["Edition"] = "2";
            Session["Demo"] = "Express";
            objLicense.UpdateDefaultGradeForSEFromDemo("SEGrade", 1, Convert.ToInt32(Session["EmpAutoID"]));
        }

        ObjEmployeeEventData.InsertandUpdateDemoType(Convert.ToString(Session["Demo"]));

        bool bstatus = CheckDemo();
        if (bstatus == true)
        {
            // Entry continues only while the demo is current; the login limit, Session setup and
            // redirect all happen inside ConcurrentUserUpdation.
            ConcurrentUserUpdation();
        }
    }
    #endregion

    /// <summary>
    /// The licence request and licence upload buttons only navigate; any licence change happens on
    /// those pages.
    /// </summary>
    protected void btnLicenseRequest_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_LicenseRequest.aspx");
    }

    protected void btnUpdateLicense_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_LicenseFileUpload.aspx");
    }
}
