/*
 * Renders the signed-in user's top navigation and header for a user control, and guards the page
 * against stale or duplicated logins. Page_Load checks the application cache entry for the
 * employee against the current session, shows the user name, builds the menu through loadMenu,
 * then loads localized labels and the logout prompt. loadMenu turns menu rows from cls_Common into
 * nested HTML lists written into divMenu and copied into Session["TopMenu"]. The rm field is
 * shared state: each method that reads strings expects it to be assigned first. Logout removes the
 * cache entry, clears the session and returns to the index page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Resources;
using System.Reflection;


public partial class TA_uc_MainMenuMain : System.Web.UI.UserControl
{
    cls_Common objCommon = new cls_Common();

    LoginListEventData loginList = new LoginListEventData();
    /// <summary>
    /// Used only by the logout handler to record the logout for the employee.
    /// </summary>
    EmployeeEventData ObjEmployeeEventData = new EmployeeEventData();
    DataSet ds_Image = new DataSet();
    /// <summary>
    /// Assigned in both Page_Load and loadMenu from the session language; LoadStrings reads it and
    /// relies on it being set before it runs.
    /// </summary>
    ResourceManager rm;
    protected void Page_Load(object sender, EventArgs e)
    {
        // The cache entry is keyed by the upper-cased employee id and holds a comma-separated
        // value whose third field is the session id of the allowed login. A missing entry, or a
        // different session id, sends the user back to the index page.
        if (Session["EmployeeId"] != null)
        {
            string alreadyLoggedIn = Convert.ToString(Cache[Session["EmployeeId"].ToString().ToUpper()]);
            if (alreadyLoggedIn == null || alreadyLoggedIn == string.Empty)
            {
                Response.Redirect("index.aspx");

            }
            else
            {
                string[] values = (Convert.ToString(Cache[Session["EmployeeId"].ToString().ToUpper()])).Split(',');
                // Assumes the cached value has at least three comma-separated fields; fewer would
                // throw here.
                string CachedSessionId = values[2].ToString();
                if (Session.SessionID != CachedSessionId)
                {
                    Response.Redirect("index.aspx");
                }
            }
        }

        // Runs even after the checks above, so a missing or empty user name also forces a
        // redirect.
        if (Session["user"] == null || Session["user"].ToString() == "")
        {
            Response.Redirect("Index.aspx");
        }
        else
        {
            // Long names are cut for display, with the full name kept in the tooltip; a
            // 20-character name shows its first 15 characters plus "...".
            if (Convert.ToString(Session["user"]).Length > 15)
            {
                lbl_user.Text = Convert.ToString(Session["user"]).Substring(0, 15) + "...";
                lbl_user.ToolTip = Convert.ToString(Session["user"]);

            }
            else
            {
                lbl_user.Text = Convert.ToString(Session["user"]);
                lbl_user.ToolTip = Convert.ToString(Session["user"]);
            }
        }
        loadMenu();
        string activelanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session language string is the resource base name (for example
        // "Resources.Resource_AR", tested in loadMenu), read from the App_GlobalResources assembly
        // with the current thread culture.
        rm = new System.Resources.ResourceManager(activelanguage, Assembly.Load("App_GlobalResources"));
        CultureInfo ci = Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);
        // The confirm text comes from the "Alert_Logout" resource; returning false from the
        // browser dialog stops the postback, so the logout handler runs only after the user
        // agrees.
        lbtn_logout.OnClientClick = "javascript:return confirm('" + rm.GetString("Alert_Logout", ci) + "');";
    }
    /// <summary>
    /// Builds a three-level menu: top items come from getUserMenu with parent 0, each top item's
    /// children from getUserMenu with its pageid, and a child gets a further list when its pageId
    /// matches a ParentIdForSubMenu row from getReportMenu("ReportsMenu", ...). Display names are
    /// resource keys, translated with rm.
    /// </summary>
    private void loadMenu()
    {
        CultureInfo ci;
        string activelanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new System.Resources.ResourceManager(activelanguage, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        string demoIndicated = string.Empty;
        // Only the exact values "Standard" and "Express" are passed on; anything else leaves an
        // empty string as the demo filter.
        if (Session["Demo"] != null)
        {
            if (Session["Demo"].ToString() == "Standard")
            {
                demoIndicated = "Standard";
            }
            else if (Session["Demo"].ToString() == "Express")
            {
                demoIndicated = "Express";
            }
        }
        cls_Common objCommon = new cls_Common();
        DataSet mainMenu = new DataSet();
        DataSet subMenu = new DataSet();
        DataSet reportsMenu = new DataSet();
        DataSet reportsMenu_SubMenu = new DataSet();
        int menucount = 1;
        // Both branches emit the same markup; the only difference is that the non-Arabic branch
        // also passes the demo filter when loading report submenu entries.
        if (activelanguage == "Resources.Resource_AR")
        {
            divMenu.InnerHtml = "<div id='divMenu' class='menu'>";
            divMenu.InnerHtml = "<ul class='tabs'>";
            // Convert.ToInt16 yields 0 for a missing session value, so with no user group only the
            // empty outer list is written.
            if (Convert.ToInt16(Session["userGroup_Id"]) != 0)
            {
                mainMenu = objCommon.getUserMenu(0, Convert.ToInt16(Session["userGroup_Id"]), demoIndicated);
                for (int i = 0; i <= mainMenu.Tables[0].Rows.Count - 1; i++)
                {
                    string Label = mainMenu.Tables[0].Rows[i]["displayName"].ToString();
                    divMenu.InnerHtml = divMenu.InnerHtml + "<li class='hasmore'><a href='" + mainMenu.Tables[0].Rows[i]["path"]
                    + "' title='" + rm.GetString(Label, ci) + " '><span>" + rm.GetString(Label, ci) + "</span> </a>";
                    subMenu = objCommon.getUserMenu(Convert.ToInt32(mainMenu.Tables[0].Rows[i]["pageid"]), Convert.ToInt16(Session["userGroup_Id"]), demoIndicated);
                    divMenu.InnerHtml += "<ul class='dropdown'>";
                    for (int n = 0; n <= subMenu.Tables[0].Rows.Count - 1; n++)
                    {
                        string label1 = subMenu.Tables[0].Rows[n]["displayName"].ToString();
                        // Child links are prefixed with the first path segment of their parent; a
                        // parent path "Admin/Home.aspx" and child path "Users.aspx" give
                        // "Admin/Users.aspx".
                        string[] splitStr = mainMenu.Tables[0].Rows[i]["path"].ToString().Split("/".ToCharArray());

                        // A child with an empty path is rendered as a label without an href,
                        // marked with the nav-arrow span so it can act as a heading for a nested
                        // report list.
                        if (subMenu.Tables[0].Rows[n]["path"].ToString() != string.Empty)
                        {
                            divMenu.InnerHtml = divMenu.InnerHtml + "<li class='hasmore'><a href='" + splitStr[0] + "/" + subMenu.Tables[0].Rows[n]["path"]
                                + "' title='" + rm.GetString(label1, ci) + " '>" + rm.GetString(label1, ci) + " </a>";
                        }
                        else
                        {
                            divMenu.InnerHtml = divMenu.InnerHtml + "<li class='hasmore'><a title='" + rm.GetString(label1, ci)
                                + " '><span class='nav-arrow'>" + rm.GetString(label1, ci) + " </span></a>";
                        }
                        // The report menu is fetched again for every child row, and each matching
                        // report row below appends its own nested dropdown.
                        reportsMenu = objCommon.getReportMenu("ReportsMenu", Convert.ToInt16(Session["userGroup_Id"]));
                        for (int m = 0; m <= reportsMenu.Tables[0].Rows.Count - 1; m++)
                        {
                            // Match is by string comparison of the ids, so values must format
                            // identically to match.
                            if (subMenu.Tables[0].Rows[n]["pageId"].ToString() == reportsMenu.Tables[0].Rows[m]["ParentIdForSubMenu"].ToString())
                            {
                                reportsMenu_SubMenu = objCommon.getReportMenu(reportsMenu.Tables[0].Rows[m]["ParentIdForSubMenu"].ToString(), Convert.ToInt16(Session["userGroup_Id"]));
                                divMenu.InnerHtml += "<ul class='dropdown'>";
                                for (int w = 0; w <= reportsMenu_SubMenu.Tables[0].Rows.Count - 1; w++)
                                {
                                    string label_2 = reportsMenu_SubMenu.Tables[0].Rows[w]["displayName"].ToString();
                                    divMenu.InnerHtml = divMenu.InnerHtml + "<li class='hasmore'><a href='" + splitStr[0] + "/"
                                        + reportsMenu_SubMenu.Tables[0].Rows[w]["path"] + "' title='" + rm.GetString(label_2, ci) + " '>" + rm.GetString(label_2, ci) + "</a></li>";
                                }
                                divMenu.InnerHtml += "</ul>";
                            }
                        }
                        // Closes the child item only after any nested report list, keeping the
                        // report dropdown inside that child's li element.
                        divMenu.InnerHtml += "</li>";
                    }
                    divMenu.InnerHtml += "</ul>";
                    divMenu.InnerHtml += "</li>";
                    // Releases each child data set before moving to the next top-level item.
                    subMenu.Clear(); subMenu.Dispose();

                    menucount++;
                }
            }
            divMenu.InnerHtml += "</ul>";
            divMenu.InnerHtml += "</div>";
        }
        else
        {
            divMenu.InnerHtml = "<div id='divMenu' class='menu'>";
            divMenu.InnerHtml = "<ul class='tabs'>";
            // Mirrors the branch above; keep any change to the markup in both branches.
            if (Convert.ToInt16(Session["userGroup_Id"]) != 0)
            {
                mainMenu = objCommon.getUserMenu(0, Convert.ToInt16(Session["userGroup_Id"]), demoIndicated);
                for (int i = 0; i <= mainMenu.Tables[0].Rows.Count - 1; i++)
                {
                    String Label = mainMenu.Tables[0].Rows[i]["displayName"].ToString();
                    divMenu.InnerHtml = divMenu.InnerHtml + "<li class='hasmore'><a href='" + mainMenu.Tables[0].Rows[i]["path"]
                    + "' title='" + rm.GetString(Label, ci) + " '><span>" + rm.GetString(Label, ci) + "</span> </a>";
                    subMenu = objCommon.getUserMenu(Convert.ToInt32(mainMenu.Tables[0].Rows[i]["pageid"]), Convert.ToInt16(Session["userGroup_Id"]), demoIndicated);
                    divMenu.InnerHtml += "<ul class='dropdown'>";
                    for (int n = 0; n <= subMenu.Tables[0].Rows.Count - 1; n++)
                    {
                        String label1 = subMenu.Tables[0].Rows[n]["displayName"].ToString();
                        string[] splitStr = mainMenu.Tables[0].Rows[i]["path"].ToString().Split("/".ToCharArray());

                        if (subMenu.Tables[0].Rows[n]["path"].ToString() != string.Empty)
                        {
                            divMenu.InnerHtml = divMenu.InnerHtml + "<li class='hasmore'><a href='" + splitStr[0] + "/" + subMenu.Tables[0].Rows[n]["path"]
                                + "' title='" + rm.GetString(label1, ci) + " '>" + rm.GetString(label1, ci) + " </a>";
                        }
                        else
                        {
                            divMenu.InnerHtml = divMenu.InnerHtml + "<li class='hasmore'><a title='" + rm.GetString(label1, ci)
                                + " '><span class='nav-arrow'>" + rm.GetString(label1, ci) + " </span></a>";
                        }
                        reportsMenu = objCommon.getReportMenu("ReportsMenu", Convert.ToInt16(Session["userGroup_Id"]));
                        for (int m = 0; m <= reportsMenu.Tables[0].Rows.Count - 1; m++)
                        {
                            if (subMenu.Tables[0].Rows[n]["pageId"].ToString() == reportsMenu.Tables[0].Rows[m]["ParentIdForSubMenu"].ToString())
                            {
                                // Unlike the other branch, the report submenu query here also
                                // receives the demo filter.
                                reportsMenu_SubMenu = objCommon.getReportMenu(reportsMenu.Tables[0].Rows[m]["ParentIdForSubMenu"].ToString(), Convert.ToInt16(Session["userGroup_Id"]), demoIndicated);
                                divMenu.InnerHtml += "<ul class='dropdown'>";
                                for (int w = 0; w <= reportsMenu_SubMenu.Tables[0].Rows.Count - 1; w++)
                                {
                                    string label_2 = reportsMenu_SubMenu.Tables[0].Rows[w]["displayName"].ToString();
                                    divMenu.InnerHtml = divMenu.InnerHtml + "<li class='hasmore'><a href='" + splitStr[0] + "/"
                                        + reportsMenu_SubMenu.Tables[0].Rows[w]["path"] + "' title='" + rm.GetString(label_2, ci) + " '>" + rm.GetString(label_2, ci) + "</a></li>";
                                }
                                divMenu.InnerHtml += "</ul>";
                            }
                        }
                        divMenu.InnerHtml += "</li>";
                    }
                    divMenu.InnerHtml += "</ul>";
                    divMenu.InnerHtml += "</li>";
                    subMenu.Clear(); subMenu.Dispose();

                    menucount++;
                }
            }
            divMenu.InnerHtml += "</ul>";
            divMenu.InnerHtml += "</div>";
        }
        mainMenu.Clear();
        mainMenu.Dispose();
        // Stores the finished markup in the session under "TopMenu".
        Session["TopMenu"] = divMenu.InnerHtml;

        // The active year text comes from the application cache; an empty value clears the year
        // label.
        string year = Convert.ToString(Cache["ActiveYearSetting"]);
        if (year != null && year != "")
        {
            lblYear.Text = rm.GetString("Year", ci);
            lblYearData.Text = year;
            // Full English month names are shortened to three letters, so "September" becomes
            // "Sep"; Replace is case-sensitive, so lower-case names stay unchanged.
            if (lblYearData.Text.Contains("January"))
            {
                lblYearData.Text = lblYearData.Text.Replace("January", "Jan");
            }

            if (lblYearData.Text.Contains("February"))
            {
                lblYearData.Text = lblYearData.Text.Replace("February", "Feb");
            }
            if (lblYearData.Text.Contains("March"))
            {
                lblYearData.Text = lblYearData.Text.Replace("March", "Mar");
            }
            if (lblYearData.Text.Contains("April"))
            {
                lblYearData.Text = lblYearData.Text.Replace("April", "Apr");
            }
            if (lblYearData.Text.Contains("May"))
            {
                lblYearData.Text = lblYearData.Text.Replace("May", "May");
            }
            if (lblYearData.Text.Contains("June"))
            {
                lblYearData.Text = lblYearData.Text.Replace("June", "Jun");
            }
            if (lblYearData.Text.Contains("July"))
            {
                lblYearData.Text = lblYearData.Text.Replace("July", "Jul");
            }
            if (lblYearData.Text.Contains("August"))
            {
                lblYearData.Text = lblYearData.Text.Replace("August", "Aug");
            }
            if (lblYearData.Text.Contains("September"))
            {
                lblYearData.Text = lblYearData.Text.Replace("September", "Sep");
            }
            if (lblYearData.Text.Contains("October"))
            {
                lblYearData.Text = lblYearData.Text.Replace("October", "Oct");
            }
            if (lblYearData.Text.Contains("November"))
            {
                lblYearData.Text = lblYearData.Text.Replace("November", "Nov");
            }
            if (lblYearData.Text.Contains("December"))
            {
                lblYearData.Text = lblYearData.Text.Replace("December", "Dec");
            }
        }
        else
        {
            lblYearData.Text = string.Empty;
        }
    }
    /// <summary>
    /// Requires rm to be assigned; called from Page_Load after loadMenu and the resource manager
    /// set-up.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_Login.Text = rm.GetString("Login", ci);
        lbtn_logout.Text = rm.GetString("btn_Logout", ci);
    }

    /// <summary>
    /// Only a session that still has a cache entry records the logout and clears its state; in
    /// every case the user is redirected to the index page.
    /// </summary>
    protected void lbtn_logout_Click(object sender, EventArgs e)
    {
        if (Session["EmployeeId"] != null)
        {
            string employeeid = Session["EmployeeId"].ToString();
            string alreadyLoggedIn = Convert.ToString(Cache[Session["EmployeeId"].ToString().ToUpper()]);
            
            if (alreadyLoggedIn != null && alreadyLoggedIn != string.Empty)
            {
                ObjEmployeeEventData.InsertUpdateLastLogout(employeeid);
                // Removing the entry makes any other session for this employee fail the check in
                // Page_Load and be redirected.
                HttpContext.Current.Cache.Remove(Session["EmployeeId"].ToString().ToUpper());
                Session.Clear();
            }

        }
        HttpContext.Current.Response.Redirect("Index.aspx");
    }
}
