/*
 * Renders the signed-in user's navigation menu as nested HTML lists, and shows the user name, the
 * active year and a logout link. Each load first checks that the cached login record for the
 * session's employee belongs to the current session, and redirects to the index page if it does
 * not. It then fills the user label, builds the menu and loads localized captions. Menu rows come
 * from cls_Common queries for top-level pages, their child pages and report items. Their labels
 * come from a ResourceManager chosen by the session's active language, held in fields shared by
 * the methods below.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Resources;
using System.Text;
using System.Linq;
using System.Web;
using System.Web.Caching;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


/// <summary>
///UserControls_TA_uc_MainMenu 的类
///</summary>
public partial class UserControls_TA_uc_MainMenu : System.Web.UI.UserControl {
    
    /// <summary>
    /// Profile 属性。
    /// </summary>
    protected global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    /// ApplicationInstance 属性。
    /// </summary>
    protected global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    
    /// <summary>
    /// divMenu 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// 如果修改了该字段，请将其移动到设计器文件中。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMenu;
    
    /// <summary>
    /// lblYear 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// 如果修改了该字段，请将其移动到设计器文件中。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblYear;
    
    /// <summary>
    /// lblYearData 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// 如果修改了该字段，请将其移动到设计器文件中。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblYearData;
    
    /// <summary>
    /// Div1 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// 如果修改了该字段，请将其移动到设计器文件中。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div1;
    
    /// <summary>
    /// lbl_Login 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// 如果修改了该字段，请将其移动到设计器文件中。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lbl_Login;
    
    /// <summary>
    /// lbl_user 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// 如果修改了该字段，请将其移动到设计器文件中。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lbl_user;
    
    /// <summary>
    /// Div2 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// 如果修改了该字段，请将其移动到设计器文件中。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div2;
    
    /// <summary>
    /// lbtn_logout 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// 如果修改了该字段，请将其移动到设计器文件中。
    /// </remarks>
    protected global::System.Web.UI.WebControls.LinkButton lbtn_logout;
    
    /// <summary>
    /// Div3 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段定义。
    /// 如果修改了该字段，请将其移动到设计器文件中。
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div3;
    
    /// <summary>
    /// Every localized lookup in the control reads these two fields. They are set from the session
    /// language and the thread's current culture, so they must be assigned before the menu markup
    /// or the captions are built.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
    
    private cls_Common objClsCommon = new cls_Common();
    private LoginListEventData loginList = new LoginListEventData();
    /// <summary>
    /// Used only by logout, to record the employee's last logout.
    /// </summary>
    private EmployeeEventData ObjEmployeeEventData = new EmployeeEventData();
    
    public UserControls_TA_uc_MainMenu() {
    }
    
    protected void Page_Load(object sender, EventArgs e) {
        // The cache entry is keyed by the upper-cased employee id and holds a comma-separated
        // record whose third field is a session id. Only the session whose id matches passes. For
        // example, a record "E1,x,abc" seen from session "xyz" redirects to the index page, and so
        // does a missing entry.
        if (Session["EmployeeId"] != null) {
            string cachedLogin = Convert.ToString(Cache[Session["EmployeeId"].ToString().ToUpper()]);
            if (string.IsNullOrEmpty(cachedLogin)) {
                Response.Redirect("../index.aspx");
            } else {
                string[] loginParts = cachedLogin.Split(',');
                string loginSessionId = loginParts[2];
                if (Session.SessionID != loginSessionId) {
                    Response.Redirect("../index.aspx");
                }
            }
        }
        
        // A missing user value converts to an empty string and gives an empty label. Names over 15
        // characters show their first 15 characters plus "...", while the tooltip always carries
        // the full name.
        string userName = Convert.ToString(Session["user"]);
        if (userName.Length > 15) {
            lbl_user.Text = userName.Substring(0, 15) + "...";
            lbl_user.ToolTip = userName;
        } else {
            lbl_user.Text = userName;
            lbl_user.ToolTip = userName;
        }
        
        // loadMenu assigns rm and ci itself before building markup, so it can run ahead of the
        // language block below.
        loadMenu();
        
        if (Session["Session_ActiveLanguage"] == null) {
            Response.Redirect("../index.aspx");
        } else {
            string language = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(language, System.Reflection.Assembly.Load("App_GlobalResources"));
            ci = System.Threading.Thread.CurrentThread.CurrentCulture;
            LoadStrings(ci);
        }
        
        // The prompt text comes from the "Alert_Logout" resource. When the user cancels, the
        // confirm returns false, which stops the postback, so lbtn_logout_Click runs only after
        // the user accepts.
        lbtn_logout.OnClientClick = "javascript:return confirm('" + rm.GetString("Alert_Logout", ci) + "');";
    }
    
    /// <summary>
    /// Builds up to three menu levels. Top-level pages are queried with parent 0. Each one's
    /// children are queried by its pageid. Each child whose pageId equals a ParentIdForSubMenu
    /// value in the report menu gets a nested dropdown of report items.
    /// </summary>
    private void loadMenu() {
        if (Session["Session_ActiveLanguage"] == null) {
            Response.Redirect("../index.aspx");
        } else {
            string language = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(language, System.Reflection.Assembly.Load("App_GlobalResources"));
            ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        }
        
        // edition is "Standard" or "Express" only when Session["Demo"] holds exactly that text.
        // Any other value, or none, leaves it empty. It is then passed to the page and report item
        // queries.
        string edition = string.Empty;
        if (Session["Demo"] != null) {
            if (Session["Demo"].ToString() == "Standard") {
                edition = "Standard";
            } else if (Session["Demo"].ToString() == "Express") {
                edition = "Express";
            }
        }
        
        cls_Common common = new cls_Common();
        DataSet mainMenu = new DataSet();
        DataSet subMenu = new DataSet();
        DataSet reportMenu = new DataSet();
        DataSet reportItems = new DataSet();
        
        divMenu.InnerHtml = "<div id='divMenu' class='menu'>";
        divMenu.InnerHtml = "<ul class='tabs'>";
        
        // A missing group id converts to 0, as does an explicit 0. In that case no items are added
        // and only the closing list tags are appended.
        if (Convert.ToInt16(Session["userGroup_Id"]) != 0) {
            mainMenu = common.getUserMenu(0, Convert.ToInt16(Session["userGroup_Id"]), edition);
            for (int menuIndex = 0; menuIndex < mainMenu.Tables[0].Rows.Count; menuIndex++) {
                DataRow menuRow = mainMenu.Tables[0].Rows[menuIndex];
                string menuName = menuRow["displayName"].ToString();
                divMenu.InnerHtml += "<li class='hasmore'><a href='../" + menuRow["path"] + "' title='" + rm.GetString(menuName, ci) + " '><span>" + rm.GetString(menuName, ci) + "</span> </a>";
                
                // Children are looked up by the parent row's pageid, with the same user group and
                // edition.
                subMenu = common.getUserMenu(Convert.ToInt32(menuRow["pageid"]), Convert.ToInt16(Session["userGroup_Id"]), edition);
                divMenu.InnerHtml += "<ul class='dropdown'>";
                for (int subIndex = 0; subIndex < subMenu.Tables[0].Rows.Count; subIndex++) {
                    DataRow subRow = subMenu.Tables[0].Rows[subIndex];
                    string subName = subRow["displayName"].ToString();
                    // Child and report links use only the first segment of the parent's path. For
                    // example, parent path "Admin/Home.aspx" and child path "Users.aspx" give
                    // "../Admin/Users.aspx".
                    string[] menuPath = menuRow["path"].ToString().Split("/".ToCharArray());
                    
                    // A child with an empty path is rendered as text inside a nav-arrow span, with
                    // no href.
                    if (subRow["path"].ToString() != string.Empty) {
                        divMenu.InnerHtml += "<li class='hasmore'><a href='../" + menuPath[0] + "/" + subRow["path"] + "' title='" + rm.GetString(subName, ci) + " '>" + rm.GetString(subName, ci) + " </a>";
                    } else {
                        divMenu.InnerHtml += "<li class='hasmore'><a title='" + rm.GetString(subName, ci) + " '><span class='nav-arrow'>" + rm.GetString(subName, ci) + "</span> </a>";
                    }
                    
                    // The report menu is fetched again for each child. Every row whose
                    // ParentIdForSubMenu equals the child's pageId appends one dropdown of the
                    // items under that parent. Two such rows would therefore append two dropdowns.
                    reportMenu = common.getReportMenu("ReportsMenu", Convert.ToInt16(Session["userGroup_Id"]));
                    for (int reportIndex = 0; reportIndex < reportMenu.Tables[0].Rows.Count; reportIndex++) {
                        string parentId = reportMenu.Tables[0].Rows[reportIndex]["ParentIdForSubMenu"].ToString();
                        if (subRow["pageId"].ToString() == parentId) {
                            reportItems = common.getReportMenu(parentId, Convert.ToInt16(Session["userGroup_Id"]), edition);
                            divMenu.InnerHtml += "<ul class='dropdown'>";
                            for (int itemIndex = 0; itemIndex < reportItems.Tables[0].Rows.Count; itemIndex++) {
                                DataRow itemRow = reportItems.Tables[0].Rows[itemIndex];
                                string itemName = itemRow["displayName"].ToString();
                                divMenu.InnerHtml += "<li class='hasmore'><a href='../" + menuPath[0] + "/" + itemRow["path"] + "' title='" + rm.GetString(itemName, ci) + " '>" + rm.GetString(itemName, ci) + "</a></li>";
                            }
                            divMenu.InnerHtml += "</ul>";
                        }
                    }
                    // The child's list item is closed only after its report dropdowns, so those
                    // dropdowns nest inside it.
                    divMenu.InnerHtml += "</li>";
                }
                divMenu.InnerHtml += "</ul>";
                divMenu.InnerHtml += "</li>";
                // Releases this iteration's child data. subMenu is reassigned on the next
                // top-level row.
                subMenu.Clear();
                subMenu.Dispose();
            }
        }
        
        divMenu.InnerHtml += "</ul>";
        divMenu.InnerHtml += "</div>";
        mainMenu.Clear();
        mainMenu.Dispose();
        
        // The active year is read from the application cache rather than the session, so every
        // user sees the same value. Full English month names are shortened to three letters, so
        // "April - March" becomes "Apr - Mar". An empty value clears the data label and leaves the
        // year caption as it was.
        string activeYear = Convert.ToString(Cache["ActiveYearSetting"]);
        if (!string.IsNullOrEmpty(activeYear)) {
            lblYear.Text = rm.GetString("Year", ci);
            lblYearData.Text = activeYear;
            if (lblYearData.Text.Contains("January")) {
                lblYearData.Text = lblYearData.Text.Replace("January", "Jan");
            }
            if (lblYearData.Text.Contains("February")) {
                lblYearData.Text = lblYearData.Text.Replace("February", "Feb");
            }
            if (lblYearData.Text.Contains("March")) {
                lblYearData.Text = lblYearData.Text.Replace("March", "Mar");
            }
            if (lblYearData.Text.Contains("April")) {
                lblYearData.Text = lblYearData.Text.Replace("April", "Apr");
            }
            if (lblYearData.Text.Contains("June")) {
                lblYearData.Text = lblYearData.Text.Replace("June", "Jun");
            }
            if (lblYearData.Text.Contains("July")) {
                lblYearData.Text = lblYearData.Text.Replace("July", "Jul");
            }
            if (lblYearData.Text.Contains("August")) {
                lblYearData.Text = lblYearData.Text.Replace("August", "Aug");
            }
            if (lblYearData.Text.Contains("September")) {
                lblYearData.Text = lblYearData.Text.Replace("September", "Sep");
            }
            if (lblYearData.Text.Contains("October")) {
                lblYearData.Text = lblYearData.Text.Replace("October", "Oct");
            }
            if (lblYearData.Text.Contains("November")) {
                lblYearData.Text = lblYearData.Text.Replace("November", "Nov");
            }
            if (lblYearData.Text.Contains("December")) {
                lblYearData.Text = lblYearData.Text.Replace("December", "Dec");
            }
        } else {
            lblYearData.Text = string.Empty;
        }
    }
    
    /// <summary>
    /// Called from Page_Load with the thread's current culture. It sets the captions of the login
    /// label and the logout link from rm.
    /// </summary>
    private void LoadStrings(CultureInfo ci) {
        lbl_Login.Text = rm.GetString("Login", ci);
        lbtn_logout.Text = rm.GetString("btn_Logout", ci);
    }
    
    /// <summary>
    /// The last logout is recorded, the cache entry removed and the session cleared only when both
    /// the session employee id and its cache entry exist. The redirect to Index.aspx happens in
    /// every case. Once the cache entry is gone, the Page_Load check redirects any later request
    /// that carries that employee id.
    /// </summary>
    protected void lbtn_logout_Click(object sender, EventArgs e) {
        if (Session["EmployeeId"] != null) {
            string employeeId = Session["EmployeeId"].ToString();
            string cachedLogin = Convert.ToString(Cache[Session["EmployeeId"].ToString().ToUpper()]);
            if (!string.IsNullOrEmpty(cachedLogin)) {
                ObjEmployeeEventData.InsertUpdateLastLogout(employeeId);
                HttpContext.Current.Cache.Remove(Session["EmployeeId"].ToString().ToUpper());
                Session.Clear();
            }
        }
        HttpContext.Current.Response.Redirect("../Index.aspx");
    }
}
