/*
 * Builds a nested HTML menu of up to three levels as one string of ul/li markup from rows that
 * cls_Common returns, then stores it in session. ManageMenus reads the resource file path, role id
 * and package id from session. The resource path chooses between two layouts. Both layouts fetch
 * top-level rows, then the children of each row, then a third level under each child, and close
 * the tags in step so the levels nest. Every label is looked up in the global resource assembly
 * for the current thread culture.
 */
using System;
using System.Data;
using System.Resources;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;

using DataAccessLayer;
using BusinessAccessLayer;

public partial class Transactions_TA_UI_Transactions_LeaveSanctionModify_Angler : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Returns nothing and has no parameters; its whole result is the markup it writes into
    /// Session["language"] and Session["hm"] at the end.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ManageMenus()
    {
        // A missing session value becomes an empty string here, which leads to the second layout
        // at 56.
        string resource = Convert.ToString(Session["ResourceFilePath"]);
        // Assigns the resourceManager field, which every label lookup below uses. GetString
        // returns null for a missing key, and concatenating null adds nothing, so an unknown key
        // gives an empty label.
        resourceManager = new ResourceManager(resource, Assembly.Load("App_GlobalResources"));
        System.Globalization.CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;

        string refer = string.Empty;

        // refer stays empty when RoleId is missing or is anything other than "1" or "2", and it is
        // passed unchanged to every getUserMenu call.
        if (Session["RoleId"] != null)
        {
            if (Session["RoleId"].ToString() == "1")
            {
                refer = "1";
            }

            else if (Session["RoleId"].ToString() == "2")
            {
                refer = "2";
            }
        }

        cls_Common cm = new cls_Common();
        DataSet dsMenu = new DataSet();
        DataSet dsSubMenu = new DataSet();
        DataSet dsNavigation = new DataSet();

        DataSet dsCount = new DataSet();
        // i and j are reused as counters by the inner loops of both layouts.
        int i = 0;
        int j = 0;
        int k = 1;

        string myMenu = string.Empty;


        // Only this exact base name selects the first layout; any other value, including empty,
        // uses the second.
        if (resource == "Resources.Resource_AR")
        {
            myMenu += "<div id=myjquerymenu class=jquerycssmenu><ul>";
            myMenu = "<ul>";
            // Convert.ToInt16 turns a missing DropPackageId into 0, which skips all fetching; the
            // closing tags at 123 and 124 are still appended.
            if (Convert.ToInt16(Session["DropPackageId"]) != 0)
            {
                // The first argument is 0 for the top level and a row's Menu_Id for its children
                // at 73.
                dsMenu = cm.getUserMenu(0, Convert.ToInt16(Session["DropPackageId"]), refer);

                // Writing the bound as `<= Count - 1` is the same as `< Count`, so an empty table
                // runs no iterations.
                for (int mainIndex = 0; mainIndex <= dsMenu.Tables[0].Rows.Count - 1; mainIndex++)
                {
                    string PageTitle = dsMenu.Tables[0].Rows[mainIndex]["Menu_Name"].ToString();


                    myMenu += "<li><a href=" + dsMenu.Tables[0].Rows[mainIndex]["Page_Url"] + "?queryStringNextPage=TA_UI_Transactions_Transfer_Angler.aspx&PageTitle=" + resourceManager.GetString(PageTitle, ci) + ">" + resourceManager.GetString(PageTitle, ci) + "</a>";



                    dsSubMenu = cm.getUserMenu(Convert.ToInt32(dsMenu.Tables[0].Rows[mainIndex]["Menu_Id"]), Convert.ToInt16(Session["DropPackageId"]), refer);

                    myMenu += ("<ul>");


                    for (int subIndex = 0; subIndex <= dsSubMenu.Tables[0].Rows.Count - 1; subIndex++)
                    {
                        string SP = dsSubMenu.Tables[0].Rows[subIndex]["Menu_Name"].ToString();


                        // A row with an empty Page_Url gets a shaded item whose link starts with
                        // `#`, so it does not load another page.
                        if (dsSubMenu.Tables[0].Rows[subIndex]["Page_Url"].ToString() != string.Empty)
                        {
                            myMenu += "<li><a href=" + dsSubMenu.Tables[0].Rows[subIndex]["Page_Url"] + "?queryStringNextPage=TA_UI_Transactions_Transfer_Angler.aspx&PageTitle=" + resourceManager.GetString(SP, ci) + ">" + resourceManager.GetString(SP, ci) + "</a>";
                        }
                        else
                        {
                            myMenu += "<li style='background-color:#C6D8E9'><a href=#?queryStringNextPage=TA_UI_Transactions_Transfer_Angler.aspx&PageTitle=" + resourceManager.GetString(SP, ci) + ">" + resourceManager.GetString(SP, ci) + "</a>";
                        }

                        // This is fetched again for every submenu row with the same arguments. The
                        // loop below keeps only the rows whose Nav_Id equals this submenu's
                        // Menu_Id.
                        dsNavigation = cm.getReportMenu("ScreenId", Convert.ToInt16(Session["DropPackageId"]));

                        for (i = 0; i <= dsNavigation.Tables[0].Rows.Count - 1; i++)
                        {
                            // Each matching navigation row adds its own third-level ul, so
                            // duplicate Nav_Id rows give repeated lists under one item.
                            if (dsSubMenu.Tables[0].Rows[subIndex]["Menu_Id"].ToString() == dsNavigation.Tables[0].Rows[i]["Nav_Id"].ToString())
                            {
                                dsCount = cm.getReportMenu(dsNavigation.Tables[0].Rows[i]["Nav_Id"].ToString(), Convert.ToInt16(Session["DropPackageId"]));

                                myMenu += ("<ul>");
                                for (j = 0; j <= dsCount.Tables[0].Rows.Count - 1; j++)
                                {
                                    string PageLbl = dsCount.Tables[0].Rows[j]["Menu_Name"].ToString();

                                    myMenu += "<li><a href=" + dsCount.Tables[0].Rows[j]["Page_Url"] + "?queryStringNextPage=TA_UI_Transactions_Transfer_Angler.aspx&PageTitle=" + resourceManager.GetString(PageLbl, ci) + ">" + resourceManager.GetString(PageLbl, ci) + "</a>";
                                }

                                myMenu += ("</ul>");
                            }

                        }
                        // This closes the submenu item only after its third-level lists, which
                        // keeps them nested inside it.
                        myMenu += ("</li>");

                    }
                    myMenu += ("</ul>");
                    myMenu += ("</li>");

                    // The submenu set is disposed for each main row and replaced by the next
                    // fetch.
                    dsSubMenu.Dispose();
                    k++;
                }

            }
            myMenu += ("</ul>");
            myMenu += ("</li>");
        }
        else
        {
            if (Convert.ToInt16(Session["DropPackageId"]) != 0)
            {

                dsMenu = cm.getUserMenu(0, Convert.ToInt16(Session["DropPackageId"]), refer);

                for (int mainIndex = 0; mainIndex <= dsMenu.Tables[0].Rows.Count - 1; mainIndex++)
                {
                    string PageLblMain = Convert.ToString(dsMenu.Tables[0].Rows[mainIndex]["Menu_Name"]);
                    // The resource keys come from the row name; for example Menu_Name "Leave"
                    // gives the keys "Leave_Title" and "Leave_URL".
                    string resourceKeyMain = PageLblMain + "_Title";
                    string resourceUrlMain = PageLblMain + "_URL";

                    dsSubMenu = cm.getUserMenu(Convert.ToInt32(dsMenu.Tables[0].Rows[mainIndex]["Menu_Id"]), Convert.ToInt16(Session["DropPackageId"]), refer);
                    // A ul is opened only when child rows exist, and 189 closes it on the same
                    // test. The markup at 142 and 147 is identical.
                    if (dsSubMenu.Tables[0].Rows.Count > 0)
                    {
                        // Here the href is the Menu_Name itself. Page_Url goes into
                        // queryStringNextPage, and the packageId parameter carries the row's
                        // Menu_Id.
                        myMenu += "<li><a href=" + PageLblMain + "?queryStringNextPage=" + dsMenu.Tables[0].Rows[mainIndex]["Page_Url"] + "&packageId=" + Convert.ToString(dsMenu.Tables[0].Rows[mainIndex]["Menu_Id"]) + "&PageTitle=" + resourceManager.GetString(resourceKeyMain, ci) + "&PageUrl=" + resourceManager.GetString(resourceUrlMain, ci) + ">" + resourceManager.GetString(PageLblMain, ci) + "</a>";
                        myMenu += ("<ul>");
                    }
                    else
                    {
                        myMenu += "<li><a href=" + PageLblMain + "?queryStringNextPage=" + dsMenu.Tables[0].Rows[mainIndex]["Page_Url"] + "&packageId=" + Convert.ToString(dsMenu.Tables[0].Rows[mainIndex]["Menu_Id"]) + "&PageTitle=" + resourceManager.GetString(resourceKeyMain, ci) + "&PageUrl=" + resourceManager.GetString(resourceUrlMain, ci) + ">" + resourceManager.GetString(PageLblMain, ci) + "</a>";
                    }


                    for (int subIndex = 0; subIndex <= dsSubMenu.Tables[0].Rows.Count - 1; subIndex++)
                    {
                        string PageLbl = Convert.ToString(dsSubMenu.Tables[0].Rows[subIndex]["Menu_Name"]);
                        string resourceKey = PageLbl + "_Title";


                        // A child with an empty Page_Url falls back to
                        // TA_UI_Transactions_Transfer_Angler.aspx as queryStringNextPage, shown at
                        // 163.
                        if (dsSubMenu.Tables[0].Rows[subIndex]["Page_Url"].ToString() != string.Empty)
                        {
                            myMenu += "<li><a href=" + PageLbl + "?queryStringNextPage=" + dsSubMenu.Tables[0].Rows[subIndex]["Page_Url"] + "&packageId=" + Convert.ToString(dsSubMenu.Tables[0].Rows[subIndex]["Menu_Id"]) + "&PageTitle=" + resourceManager.GetString(resourceKey, ci) + ">" + resourceManager.GetString(PageLbl, ci) + "</a>";
                        }
                        else
                        {
                            myMenu += "<li><a href=" + PageLbl + "?queryStringNextPage=TA_UI_Transactions_Transfer_Angler.aspx&packageId=" + Convert.ToString(dsSubMenu.Tables[0].Rows[subIndex]["Menu_Id"]) + "&PageTitle=" + resourceManager.GetString(resourceKey, ci) + ">" + resourceManager.GetString(PageLbl, ci) + "</a>";
                        }

                        // In this layout the third level comes from getUserMenu with the child's
                        // Menu_Id as parent, not from getReportMenu as in the first layout.
                        dsCount = cm.getUserMenu(Convert.ToInt32(dsSubMenu.Tables[0].Rows[subIndex]["Menu_Id"]), Convert.ToInt16(Session["DropPackageId"]), refer);

                        if (dsCount.Tables[0].Rows.Count > 0)
                        {
                            // The nested list takes the child's Menu_Id as its element id.
                            myMenu += "<ul id=" + dsSubMenu.Tables[0].Rows[subIndex]["Menu_Id"].ToString() + ">";
                            for (j = 0; j <= dsCount.Tables[0].Rows.Count - 1; j++)
                            {
                                string PageLblnav = Convert.ToString(dsCount.Tables[0].Rows[j]["Menu_Name"]);
                                string resourceKeyn = PageLblnav + "_Title";

                                myMenu += "<li><a href=" + PageLblnav + "?queryStringNextPage=" + dsCount.Tables[0].Rows[j]["Page_Url"] + "&packageId=" + Convert.ToString(dsCount.Tables[0].Rows[j]["Menu_Id"]) + "&PageTitle=" + resourceManager.GetString(resourceKeyn, ci) + ">" + resourceManager.GetString(PageLblnav, ci) + "</a>";

                            }
                            // The fixed report link is added only when the third level has exactly
                            // two rows; it goes after them.
                            if (dsCount.Tables[0].Rows.Count == 2)
                            {
                                myMenu += "<li><a href=CommonGenericReport.aspx?RedirectId=IB_Custom_Leave_Planner_Report_Angler.aspx>TA Leave Planner Report</a></li>";
                            }
                            myMenu += ("</ul>");

                        }
                        // This closes the child item, whether or not a nested list was written
                        // inside it.
                        myMenu += ("</li>");

                    }
                    if (dsSubMenu.Tables[0].Rows.Count > 0)
                    {
                        myMenu += ("</ul>");
                    }
                    myMenu += ("</li>");

                    dsSubMenu.Dispose();
                    k++;
                }
            }
        }


        // Only dsMenu is cleared and disposed here; dsSubMenu was disposed inside the loop.
        dsMenu.Clear();
        dsMenu.Dispose();
        // Both keys receive the same markup and replace whatever they held before.
        Session["language"] = myMenu;
        Session["hm"] = myMenu;
    }
}
