/*
 * Master page that guards every content page, draws the shared layout and fills it with text for
 * the session's language. Page_Load first builds a resource manager from the session language
 * name. It then redirects to Index.aspx when the employee's cache entry is missing or owned by
 * another session, or when no user name is in session. On the first request of a page it reuses or
 * builds the three-level menu HTML, keeping it in session, and stores the getOrgLevelUpdated
 * result in session. On every request it picks left-to-right or right-to-left stylesheets and
 * shows the logos, and the logout handler removes the shared cache entry and the session before
 * redirecting.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.IO;
using System.Reflection;
using System.Data.SqlClient;
using System.Configuration;



public partial class TimeCheck : System.Web.UI.MasterPage
{
    /// <summary>
    /// Resource manager for the session's language; Page_Load, loadcss, loadMenu and LoadYear each
    /// rebuild it from Session["Session_ActiveLanguage"], so it reflects the current session value
    /// wherever it is read.
    /// </summary>
    ResourceManager rm;
    /// <summary>
    /// Application-relative logo path built from the "DelarLogo" app setting in GetImagePath.
    /// </summary>
    string strDelarLogo;
    cls_Common objCommon = new cls_Common();
    LoginListEventData loginList = new LoginListEventData();
    /// <summary>
    /// Used by the logout handler to call InsertUpdateLastLogout for the employee.
    /// </summary>
    EmployeeEventData ObjEmployeeEventData = new EmployeeEventData();
    protected void Page_Load(object sender, EventArgs e)
    {
        // The session language value is used as the resource base name, so it must name a resource
        // set compiled into App_GlobalResources, such as "Resources.Resource_AR" tested in
        // loadcss.
        string str_lang = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(str_lang, System.Reflection.Assembly.Load("App_GlobalResources"));
        CultureInfo ci = Thread.CurrentThread.CurrentCulture;
        // LoadStrings reads through rm, so it must run after rm is assigned above.
        LoadStrings(ci);

        //  Session check
        if (Session["EmployeeId"] != null)
        {
            // The cache entry is keyed by the upper-cased employee id and shared across sessions.
            // Convert.ToString turns a missing entry into an empty string, so a missing and an
            // empty entry both send the user to Index.aspx.
            if (Convert.ToString(Context.Cache[Session["EmployeeId"].ToString().ToUpper()]) == null || Convert.ToString(Context.Cache[Session["EmployeeId"].ToString().ToUpper()]) == string.Empty)
            {
                Response.Redirect("~/Index.aspx");
            }
            else
            {
                string strarr = Convert.ToString(Context.Cache[Session["EmployeeId"].ToString().ToUpper()]);
                // The entry is a comma-separated string whose third field holds the session id
                // that owns the login; it needs at least three fields or arr[2] throws.
                string[] arr = strarr.Split(',');
                string cacheuserkey = arr[2].ToString();
                // A different session id means the employee's login belongs to another session, so
                // this request is sent back to Index.aspx.
                if (Session.SessionID != cacheuserkey)
                {
                    // Dashboard, landing and calendar pages get a relative Index.aspx, all other
                    // pages get ../Index.aspx, one folder up. The match is case-sensitive and
                    // accepts only the two spellings listed for each page.
                    string pageName = new FileInfo(Request.Url.LocalPath).Name;
                    if (pageName == "DashBoard.aspx" || pageName == "dashboard.aspx" || pageName == "Landing.aspx" || pageName == "landing.aspx" || pageName == "MyCalendar.aspx" || pageName == "mycalendar.aspx")
                    {
                        System.Web.HttpContext.Current.Response.Redirect("Index.aspx");
                    }
                    else
                    {
                        System.Web.HttpContext.Current.Response.Redirect("../Index.aspx");
                    }
                }
            }
        }

        // A missing or empty user name redirects; Response.Redirect with one argument ends the
        // response, so nothing below runs for such requests or for the redirects above.
        if (Session["user"] == null || Session["user"].ToString() == "")
        {
            Response.Redirect("~/Index.aspx");
        }
        else
        {
            // Names over 15 characters are cut for display, with the full name kept in the
            // tooltip; a 20-character name shows its first 15 characters followed by "...".
            if (Convert.ToString(Session["user"]).Length > 15)
            {
                lbl_user.Text = Convert.ToString(Session["user"]).Substring(0, 15) + "...";
                lbl_User2.Text = lbl_user.Text;
                lbl_user.ToolTip = Convert.ToString(Session["user"]);
                lbl_User2.ToolTip = Convert.ToString(Session["user"]);
            }
            else
            {
                lbl_user.Text = Convert.ToString(Session["user"]);
                lbl_user.ToolTip = Convert.ToString(Session["user"]);
                lbl_User2.Text = Convert.ToString(Session["user"]);
                lbl_User2.ToolTip = Convert.ToString(Session["user"]);
            }
        }

        if (!Page.IsPostBack)
        {
            // The menu HTML is kept in session after the first build, so later pages reuse it
            // without querying the menu data again; an empty stored menu is rebuilt.
            if (Convert.ToString(Session["TopMenu"]) != string.Empty)
            {
                MainMenu.InnerHtml = Convert.ToString(Session["TopMenu"]);
                LoadYear();
            }
            else
            {
                loadMenu();
            }
            // Returning false from the confirm dialog cancels the logout postback; the prompt text
            // comes from the "Alert_Logout" resource.
            lbtn_logout.OnClientClick = "javascript:return confirm('" + rm.GetString("Alert_Logout", ci) + "');";
        }

        // Runs on postbacks as well, so direction and stylesheets follow the language value
        // currently in session.
        loadcss();
        GetImagePath();

        if (!this.IsPostBack)
        {
            // When no group name is in session the stored value is an empty DataSet rather than
            // null.
            cls_master_levels objLevel = new cls_master_levels();
            DataSet dsLevel = new DataSet();

            if (Session["UserGroupName"] != null)
            {
                dsLevel = objLevel.getOrgLevelUpdated(0, Convert.ToString(Session["LevelRights"]), 0, Convert.ToString(Session["UserGroupName"]));
            }

            Session["OrgLevels"] = dsLevel;
        }

        // With "LDAPrequired" set to "1" the A1 link is hidden through inline style, so it is
        // still rendered but not displayed.
        if (Convert.ToString(ConfigurationManager.AppSettings["LDAPrequired"]) == "1") // hide the email link
        {
            A1.Style.Add("display", "none");
        }
    }

    /// <summary>
    /// Shows the optional dealer logo from app settings and the customer logo from the branding
    /// data. Any exception is recorded in the trace log rather than thrown.
    /// </summary>
    protected void GetImagePath()
    {
        try
        {
            // A missing "DelarLogo" key makes ToString throw. The catch below then records it in
            // the trace log.
            if (ConfigurationManager.AppSettings["DelarLogo"].ToString() != "")
            {
                strDelarLogo = "~/" + ConfigurationManager.AppSettings["DelarLogo"].ToString();
                IMG2.Visible = true;
                IMG2.Src = strDelarLogo;
            }
            else
            {
                IMG2.Visible = false;
            }
            // The customer logo is read as bytes from the first row; a null column or no rows
            // hides IMG1, while a result with no tables leaves its visibility unchanged.
            ds_Logo = obj_Branding.SelectCusLogo();
            if (ds_Logo != null)
            {
                if (ds_Logo.Tables.Count > 0)
                {
                    if (ds_Logo.Tables[0].Rows.Count > 0)
                    {
                        if (ds_Logo.Tables[0].Rows[0]["Cus_Image"] != System.DBNull.Value)
                        {
                            byte[] data = (byte[])ds_Logo.Tables[0].Rows[0]["Cus_Image"];
                            // GetImage writes the bytes to Customer_Logo.jpg under the application
                            // root, the file IMG1 points to below.
                            GetImage(data);
                            // Marks this page's response as not cacheable.
                            System.Web.HttpContext.Current.Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);

                            Random rand_gen = new Random();
                            // The random query value makes each URL differ, so the browser fetches
                            // the rewritten file instead of reusing a cached copy.
                            this.IMG1.Src = "~/Customer_Logo.jpg" + "?Rnd=" + rand_gen.NextDouble();
                        }
                        else
                        {
                            IMG1.Visible = false;
                        }
                    }
                    else
                    {
                        IMG1.Visible = false;
                    }
                }
            }
            ds_Logo.Dispose();
        }
        catch (Exception exp)
        {
            Trace.Warn("TimeCheck", exp.Message, exp);
        }
    }

    /// <summary>
    /// One lock shared by all requests, because every request writes the same file path.
    /// </summary>
    private static readonly object logoFileLock = new object();

    /// <summary>
    /// Deletes any existing Customer_Logo.jpg, decodes the bytes with System.Drawing and saves the
    /// image there; bytes that are not an image make Image.FromStream throw, which the catch in
    /// GetImagePath records. The lock keeps one request from deleting the file while another is
    /// writing it.
    /// </summary>
    public void GetImage(byte[] Logo)
    {
        lock (logoFileLock)
        {
        string path = AppDomain.CurrentDomain.BaseDirectory + "Customer_Logo.jpg";
        if (System.IO.File.Exists(path))
            System.IO.File.Delete(path);
        MemoryStream ms = new MemoryStream(Logo);
        System.Drawing.Image img;
        img = System.Drawing.Image.FromStream(ms);
        img.Save(path);
        img.Dispose();

        ms.Dispose();
        ms.Close();
        }
    }

    /// <summary>
    /// Sets the page direction from the "Direction" resource and stores the localized Edit, Delete
    /// and View labels in session for other pages to read.
    /// </summary>
    private void loadcss()
    {
        CultureInfo ci = Thread.CurrentThread.CurrentCulture;
        string str = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(str, System.Reflection.Assembly.Load("App_GlobalResources"));

        ci = Thread.CurrentThread.CurrentCulture;

        MasHtml.Attributes.Add("dir", rm.GetString("Direction", ci));
        Session["Edit"] = rm.GetString("Grid_Edit", ci);
        Session["Delete"] = rm.GetString("btn_Delete", ci);
        Session["View"] = rm.GetString("btn_View", ci);

        // Only the exact value "Resources.Resource_AR" selects the right-to-left stylesheets; any
        // other value, including an empty one, selects the left-to-right set.
        if (str == "Resources.Resource_AR")
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css";
            stylebuild.Href = "../bootstrap/font-awesome/css/build-rtl.css";
            stylejvectormap.Href = "../plugins/jvectormap/jquery-jvectormap-1.2.2-rtl.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";
            styleallskins.Href = "../dist/css/_all-skins.min-rtl.css";
            stylecustom.Href = "../dist/css/custom-rtl.css";
            stylefonts.Href = "../dist/css/fonts.css";
            styledatepicker3.Href = "../plugins/datepicker/datepicker3-rtl.css";
            styledaterangepicker.Href = "../plugins/daterangepicker/daterangepicker-bs3-rtl.css";
            styleProgressBar.Href = "../css/ProgressBar-rtl.css";
            styleselect2.Href = "../plugins/select2/select2.min-rtl.css";
            styleAutocomp.Href = "../bootstrap/css/autoCompleteNew-rtl.css";
            // GridCSS and SiteMapProvider go into session rather than onto controls, so they reach
            // code outside this master page.
            Session["GridCSS"] = "../bootstrap/css/GridView-rtl.css";
            Session["SiteMapProvider"] = "Arabic";
        }
        else
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome.css";
            stylebuild.Href = "../bootstrap/font-awesome/css/build.css";
            stylejvectormap.Href = "../plugins/jvectormap/jquery-jvectormap-1.2.2.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min.css";
            styleallskins.Href = "../dist/css/_all-skins.min.css";
            stylecustom.Href = "../dist/css/custom.css";
            stylefonts.Href = "../dist/css/fonts.css";
            styledatepicker3.Href = "../plugins/datepicker/datepicker3.css";
            styledaterangepicker.Href = "../plugins/daterangepicker/daterangepicker-bs3.css";
            styleProgressBar.Href = "../css/ProgressBar.css";
            styleselect2.Href = "../plugins/select2/select2.min.css";
            styleAutocomp.Href = "../bootstrap/css/autoCompleteNew.css";
            Session["GridCSS"] = "../bootstrap/css/GridView.css";
            Session["SiteMapProvider"] = "English";
        }

    }

    /// <summary>
    /// Builds the menu as nested list HTML in MainMenu by calling getUserMenu once per parent:
    /// parent 0 gives the top level, each row's pageid gives its children, and each child's pageId
    /// gives a third level. Each displayName doubles as a resource key, so a row named "Reports"
    /// takes its text from "Reports", its tooltip from "Reports_Title" and, at top level, its icon
    /// file from "Reports_Icon".
    /// </summary>
    private void loadMenu()
    {
        CultureInfo ci = Thread.CurrentThread.CurrentCulture;
        string str = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(str, System.Reflection.Assembly.Load("App_GlobalResources"));

        ci = Thread.CurrentThread.CurrentCulture;
        string Version = string.Empty;
        // Only "Standard" and "Express" are passed on as the version filter; any other or missing
        // value passes an empty string.
        if (Session["Demo"] != null)
        {
            if (Session["Demo"].ToString() == "Standard")
            {
                Version = "Standard";
            }
            else if (Session["Demo"].ToString() == "Express")
            {
                Version = "Express";
            }
        }

        cls_Common objCommon = new cls_Common();
        DataSet dsMenuTitle = new DataSet();
        DataSet dsSubMenuTitle = new DataSet();
        DataSet dsSubMenuTitle2 = new DataSet();

        // A missing group id converts to 0, which skips all queries and leaves MainMenu without
        // items; that empty HTML is saved in session, so the next first request builds it again.
        if (Convert.ToInt16(Session["userGroup_Id"]) != 0)
        {
            dsMenuTitle = objCommon.getUserMenu(0, Convert.ToInt16(Session["userGroup_Id"]), Version);         //Hierarchy level pageId=0
            for (int i = 0; i <= dsMenuTitle.Tables[0].Rows.Count - 1; i++)
            {
                string idvalue = Convert.ToString(dsMenuTitle.Tables[0].Rows[i]["displayName"]);
                string titleidvalue = idvalue + "_Title";
                string iconIdValue = idvalue + "_Icon";
                dsSubMenuTitle = objCommon.getUserMenu(Convert.ToInt32(dsMenuTitle.Tables[0].Rows[i]["pageid"]), Convert.ToInt16(Session["userGroup_Id"]), Version);  //Sub Menu level (parent ID=pageid)

                // A top item with children gets a right-angle arrow and opens a nested list that
                // is closed after the child loop.
                if (dsSubMenuTitle.Tables[0].Rows.Count > 0)
                {
                    //Level 1 
                    MainMenu.InnerHtml += "<li id='" + Convert.ToString(dsMenuTitle.Tables[0].Rows[i]["displayName"]) + "'><a class='menu-hed' href='" + dsMenuTitle.Tables[0].Rows[i]["path"] + "' id='" + Convert.ToString(dsMenuTitle.Tables[0].Rows[i]["pageid"]) + "' title='" + rm.GetString(titleidvalue, ci) + " '><img class='icon' src='dist/img/" + rm.GetString(iconIdValue, ci) + "'><span>" + rm.GetString(idvalue, ci) + "</span><i class='fa fa-angle-right pull-right'></i></a>";
                    MainMenu.InnerHtml += "<ul class='treeview-menu'>";
                }
                else
                {
                    //Level 1
                    MainMenu.InnerHtml += "<li id='" + Convert.ToString(dsMenuTitle.Tables[0].Rows[i]["displayName"]) + "'><a class='menu-hed' href='" + dsMenuTitle.Tables[0].Rows[i]["path"] + "' id='" + Convert.ToString(dsMenuTitle.Tables[0].Rows[i]["pageid"]) + "' title='" + rm.GetString(titleidvalue, ci) + " '><img class='icon' src='dist/img/" + rm.GetString(iconIdValue, ci) + "'><span>" + rm.GetString(idvalue, ci) + "</span></a>";
                }

                for (int j = 0; j <= dsSubMenuTitle.Tables[0].Rows.Count - 1; j++)
                {
                        // A child with an empty path renders a link without href plus an arrow,
                        // serving as the header of its own third-level list.
                        if (dsSubMenuTitle.Tables[0].Rows[j]["path"].ToString() != string.Empty)
                        {
                                string idvalue1 = Convert.ToString(dsSubMenuTitle.Tables[0].Rows[j]["displayName"]);
                                string titleidvalue1 = idvalue1 + "_Title";
                                MainMenu.InnerHtml += "<li id='" + Convert.ToString(dsSubMenuTitle.Tables[0].Rows[j]["displayName"]) + "'><a href='" + dsSubMenuTitle.Tables[0].Rows[j]["path"] + "' id='" + Convert.ToString(dsSubMenuTitle.Tables[0].Rows[j]["pageid"]) + "' title='" + rm.GetString(titleidvalue1, ci) + " '><i class='fa fa-circle-o'></i>" + rm.GetString(idvalue1, ci) + " </a>";
                        }
                        else
                        {
                            string idvalue1 = Convert.ToString(dsSubMenuTitle.Tables[0].Rows[j]["displayName"]);
                            string titleidvalue1 = idvalue1 + "_Title";
                            MainMenu.InnerHtml += "<li id='" + Convert.ToString(dsSubMenuTitle.Tables[0].Rows[j]["displayName"]) + "'><a id='" + Convert.ToString(dsSubMenuTitle.Tables[0].Rows[j]["pageid"]) + "' title='" + rm.GetString(titleidvalue1, ci) + " '><i class='fa fa-circle-o'></i>" + rm.GetString(idvalue1, ci) + " <i class='fa fa-angle-right pull-right MenuPadding' ></i></a>";
                        }

                        // Each child triggers a further query, so building the menu costs one
                        // query for the top level, one per top item and one per child.
                        dsSubMenuTitle2 = objCommon.getUserMenu(Convert.ToInt32(dsSubMenuTitle.Tables[0].Rows[j]["pageId"]), Convert.ToInt16(Session["userGroup_Id"]), Version);  //Sub Menu level (parent ID=pageid)
                        if (dsSubMenuTitle2.Tables[0].Rows.Count > 0)
                        {
                            //Level 2
                            MainMenu.InnerHtml += "<ul class='treeview-menu' id='" + dsSubMenuTitle.Tables[0].Rows[j]["displayname"].ToString() + "' style='padding:10px'>";
                            for (int l = 0; l <= dsSubMenuTitle2.Tables[0].Rows.Count - 1; l++)
                            {
                                string idvalue1 = Convert.ToString(dsSubMenuTitle2.Tables[0].Rows[l]["displayName"]);
                                string titleidvalue1 = idvalue1 + "_Title";
                                MainMenu.InnerHtml += "<li class='active MenuPadding1' id='" + Convert.ToString(dsSubMenuTitle2.Tables[0].Rows[l]["displayName"]) + "'><a href='" + dsSubMenuTitle2.Tables[0].Rows[l]["path"] + "' id='" + Convert.ToString(dsSubMenuTitle2.Tables[0].Rows[l]["pageid"]) + "' title='" + rm.GetString(titleidvalue1, ci) + " '><i class='fa fa-circle-o'></i>" + rm.GetString(idvalue1, ci) + "</a></li>";
                            }
                            // Exactly two third-level rows add an extra separator item at the end
                            // of that list.
                            if (dsSubMenuTitle2.Tables[0].Rows.Count == 2)
                            {
                                MainMenu.InnerHtml += "<li class='line-spec'></li>";
                            }
                            MainMenu.InnerHtml += "</ul>";
                        }
                        MainMenu.InnerHtml += "</li>";
                }

                if (dsSubMenuTitle.Tables[0].Rows.Count > 0)
                {
                    MainMenu.InnerHtml += "</ul>";
                }
                MainMenu.InnerHtml += "</li>";
                dsSubMenuTitle.Dispose();
            }
        }
        dsMenuTitle.Clear();
        dsMenuTitle.Dispose();
        // Both keys receive the same HTML; Page_Load reads TopMenu to skip rebuilding on later
        // first requests.
        Session["TopMenu"] = MainMenu.InnerHtml;
        Session["TopMenuPrevious"] = MainMenu.InnerHtml;
        LoadYear();
    }



    /// <summary>
    /// Shows the cached "ActiveYearSetting" text with full English month names cut to three
    /// letters, so "April - March" becomes "Apr - Mar".
    /// </summary>
    private void LoadYear()
    {
        CultureInfo ci = Thread.CurrentThread.CurrentCulture;
        string str = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(str, System.Reflection.Assembly.Load("App_GlobalResources"));

        ci = Thread.CurrentThread.CurrentCulture;
        string check = Convert.ToString(Context.Cache["ActiveYearSetting"]);
        if (check != null && check != "")
        {
            lblYear.Text = rm.GetString("Year", ci);
            lblYearData.Text = check;
            if (lblYearData.Text.Contains("January")) lblYearData.Text = lblYearData.Text.Replace("January", "Jan");
            if (lblYearData.Text.Contains("February")) lblYearData.Text = lblYearData.Text.Replace("February", "Feb");
            if (lblYearData.Text.Contains("March")) lblYearData.Text = lblYearData.Text.Replace("March", "Mar");
            if (lblYearData.Text.Contains("April")) lblYearData.Text = lblYearData.Text.Replace("April", "Apr");
            if (lblYearData.Text.Contains("May")) lblYearData.Text = lblYearData.Text.Replace("May", "May");
            if (lblYearData.Text.Contains("June")) lblYearData.Text = lblYearData.Text.Replace("June", "Jun");
            if (lblYearData.Text.Contains("July")) lblYearData.Text = lblYearData.Text.Replace("July", "Jul");
            if (lblYearData.Text.Contains("August")) lblYearData.Text = lblYearData.Text.Replace("August", "Aug");
            if (lblYearData.Text.Contains("September")) lblYearData.Text = lblYearData.Text.Replace("September", "Sep");
            if (lblYearData.Text.Contains("October")) lblYearData.Text = lblYearData.Text.Replace("October", "Oct");
            if (lblYearData.Text.Contains("November")) lblYearData.Text = lblYearData.Text.Replace("November", "Nov");
            if (lblYearData.Text.Contains("December")) lblYearData.Text = lblYearData.Text.Replace("December", "Dec");
        }
        else
        {
            // Without a cached setting only the value label is cleared; lblYear keeps the text
            // from its markup.
            lblYearData.Text = string.Empty;
        }
    }
    /// <summary>
    /// Uses the rm field as it stands, so the caller must assign rm first, as Page_Load does.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_Login.Text = rm.GetString("Login", ci);
        lbtn_logout.Text = rm.GetString("btn_Logout", ci);
        lbl_OT_Comp.Text = rm.GetString("lbl_NewsEvents", ci);
    }

    DataSet ds_Image = new DataSet();
    /// <summary>
    /// Branding data source and its result set, used by GetImagePath for the customer logo.
    /// </summary>
    BrandingEventdata obj_Branding = new BrandingEventdata();
    DataSet ds_Logo = new DataSet();
    /// <summary>
    /// Ends the login and sends the user to Index.aspx, choosing the relative path by page name as
    /// Page_Load does.
    /// </summary>
    protected void lbtn_logout_Click(object sender, EventArgs e)
    {
        if (Session["EmployeeId"] != null)
        {
            string EmployeeId = Session["EmployeeId"].ToString();

            //For Portal Check
            if (Convert.ToString(Context.Cache[Session["EmployeeId"].ToString().ToUpper()]) != null && Convert.ToString(Context.Cache[Session["EmployeeId"].ToString().ToUpper()]) != string.Empty)
            {
                // Only when the shared cache entry exists is the logout recorded, the entry
                // removed and the session cleared; removing the entry makes Page_Load redirect any
                // other session of this employee. Without the entry the session is left as is and
                // the user is only redirected.
                ObjEmployeeEventData.InsertUpdateLastLogout(EmployeeId);
                System.Web.HttpContext.Current.Cache.Remove(Session["EmployeeId"].ToString().ToUpper());
                Session.Clear();
            }
        }
        string pageName = new FileInfo(Request.Url.LocalPath).Name;
        // Same page split as in Page_Load but compared in upper case, so any spelling of these
        // three page names matches.
        if (pageName.ToUpper() == "DASHBOARD.ASPX" || pageName.ToUpper() == "LANDING.ASPX" || pageName.ToUpper() == "MYCALENDAR.ASPX")
        {
            System.Web.HttpContext.Current.Response.Redirect("Index.aspx");
        }
        else
        {
            System.Web.HttpContext.Current.Response.Redirect("../Index.aspx");
        }
    }
   
}
