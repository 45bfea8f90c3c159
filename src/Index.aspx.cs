using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>The login page: checks the login name and password, sets the session values the pages read, and sends the user to the licence gate.</summary>
public class Index : Page
{
    protected TextBox txtUserName;
    protected TextBox txtPassword;
    protected Button btnLogin;
    protected Label lblMessage;

    /// <summary>Passwords are stored as the Base64 MD5 hash, as the change-password page writes them.</summary>
    public static string PasswordHash(string password)
    {
        using (MD5 md5 = MD5.Create())
            return Convert.ToBase64String(md5.ComputeHash(Encoding.ASCII.GetBytes(password)));
    }

    protected void btnLogin_Click(object sender, EventArgs e)
    {
        string loginName = txtUserName.Text.Trim();
        if (loginName == "" || txtPassword.Text == "")
        {
            lblMessage.Text = "Enter the user name and the password.";
            return;
        }
        DataSet ds = new Cls_CheckUser().CheckUser(loginName, PasswordHash(txtPassword.Text));
        if (ds.Tables[0].Rows.Count == 0)
        {
            lblMessage.Text = "The user name or the password is wrong.";
            return;
        }
        DataRow user = ds.Tables[0].Rows[0];
        Session.Clear();
        Session["UserID"] = user["Login_Name"];
        Session["EmployeeId"] = user["Login_Name"];
        Session["user"] = user["Employee_Name"];
        Session["EmpAutoID"] = user["Employee_Auto_Id"];
        Session["EmpAutoId"] = user["Employee_Auto_Id"];
        Session["EmployeeCodeId"] = user["Employee_Code_Id"];
        Session["userGroup_Id"] = user["UserGroup_Id"];
        Session["Ses_UserId"] = user["UserGroup_Id"];
        Session["UserGroupName"] = user["GroupName"];
        // The group's special rights and whether it is individual users (True/False), as the gate keeps them; the add and sanction pages read them.
        DataRow group = new cls_Common().SelectGroupName(Convert.ToInt32(user["UserGroup_Id"])).Tables[0].Rows[0];
        Session["HasSpecialRights"] = Convert.ToString(group["hasSpecialRights"]);
        Session["IndividualUsers"] = Convert.ToString(group["IndividualUsers"]);
        // The dashboard shows its counts when the group's dashboard rights turn on its dashboard display.
        DataTable display = new userRightsEventData().SelectDashboardRights(Convert.ToInt32(user["UserGroup_Id"])).Tables[3];
        Session["IsDashboardEnable"] = display.Rows.Count > 0 && Convert.ToInt32(display.Rows[0]["Dash_Display"]) == 1 ? "Yes" : "No";
        // Whether the group may approve leave of past days (True/False); the sanction pages read it.
        Session["AllowLeaveApprovalPastEntry"] = Convert.ToString(Convert.ToBoolean(DataAccessLayer.DBHelper.ExecuteScalar("select Allow_LeaveApproval_PastEntry from TA_Tbl_UserGroup where UserGroup_Id=@Id", "@Id", user["UserGroup_Id"])));
        Session["GradeLevel"] = Convert.ToString(user["Grade_Level"]);
        Session["loginEmailId"] = Convert.ToString(user["Email_Id"]);
        Session["LoginEmailId"] = Convert.ToString(user["Email_Id"]);
        // The language the user chose on the language selection page, else English.
        DataSet lingual = new MultiLingualEventData().GetEmployeeLingual(Convert.ToInt32(user["Employee_Auto_Id"]));
        Session["Session_ActiveLanguage"] = lingual.Tables[0].Rows.Count > 0 ? "Resources." + lingual.Tables[0].Rows[0]["Resource_File_Name"] : "Resources.Resource_EN";
        Session["SiteMapProvider"] = "English";
        Session["GridCSS"] = "../bootstrap/css/GridView.css";
        Session["LevelRights"] = "0";
        Session["EmployeeIds"] = "";
        DataTable settings = DataAccessLayer.DBHelper.ExecuteDataTable("select Setting_Name, Setting_Value from TA_Tbl_Settings");
        foreach (DataRow row in settings.Rows)
        {
            string name = Convert.ToString(row["Setting_Name"]);
            // The shift settings page's report week and month, and its directory sign-in settings (My preferences).
            if (name == "MDateFormat" || name == "MTimeFormat" || name == "IDateFormat" || name == "ITimeFormat" || name == "ReportsBasedOn" || name == "WeekStartDay"
                || name == "WeekEndDay" || name == "MonthStartDay" || name == "MonthEndDay" || name == "IsDomain" || name == "DomainName" || name == "DomainAdminUserName"
                || name == "DomainAdminPassword")
                Session[name] = Convert.ToString(row["Setting_Value"]);
        }
        Session["DateFormat"] = Session["MDateFormat"];
        // The reports' search start date (the summary and schedule reports read it): the first of this month in the display format.
        Session["SearchFromDate"] = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).ToString(Convert.ToString(Session["MDateFormat"]) == "" ? "dd-MMM-yyyy" : Convert.ToString(Session["MDateFormat"]), System.Globalization.CultureInfo.InvariantCulture);
        Session["HostServerURL"] = ConfigurationManager.AppSettings["HostServerURL"];
        // The licence gate compares this machine's network address with the licence's.
        Session["localMACAdderssForlic"] = NetworkInterface.GetAllNetworkInterfaces()
            .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
            .Select(n => n.GetPhysicalAddress().ToString()).FirstOrDefault(a => a != "") ?? "";
        // The login's mark that the masters' single-login check reads (address, time, session id; the newest login wins), as the gate writes it.
        // Mono's cache fails to replace an entry that has been read (LinkedList node error): the old one goes first.
        Cache.Remove(Convert.ToString(user["Login_Name"]).ToUpper());
        Cache.Insert(Convert.ToString(user["Login_Name"]).ToUpper(), Request.ServerVariables["REMOTE_ADDR"] + "," + DateTime.Now + "," + Session.SessionID,
            null, DateTime.MaxValue, TimeSpan.FromMinutes(Session.Timeout), System.Web.Caching.CacheItemPriority.NotRemovable, null);
        // The left menus of the section landing pages, in the session language (multilingual's save clears the session so that the login rebuilds them).
        LeftMenus.Fill(Session);
        Response.Redirect("TA_UI_Valid.aspx");
    }
}
