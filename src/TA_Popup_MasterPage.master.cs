/*
 * Sets the popup master page's text direction and chooses left-to-right or right-to-left
 * stylesheets from the session's active language. On each load the language name becomes a
 * resource base name, and its Direction string fills the dir attribute of the html element. An
 * exact match on the Arabic resource name switches every style link to its rtl variant. It also
 * writes the grid stylesheet path and the site map provider name into session state for pages to
 * read later.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Resources;
using System.Reflection;
using System.Globalization;
using System.Threading;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Web.UI.HtmlControls;
using System.Security.AccessControl;


using System.Web.Security;
using System.DirectoryServices;
using System.Web.Configuration;


public partial class TA_Popup_MasterPage : System.Web.UI.MasterPage
{
    private ResourceManager rm;

    #region Pageload

    protected void Page_Load(object sender, EventArgs e)
    {
        loadcss();
    }
    #endregion

    #region Functions

    /// <summary>
    /// Any value other than the exact Arabic resource name, including an empty session value, falls
    /// to the left-to-right branch.
    /// </summary>
    private void loadcss()
    {
        string source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        CultureInfo ci = Thread.CurrentThread.CurrentCulture;

        // The dir value comes from the resource file, not from the branch below, so it depends
        // only on which resource set is loaded.
        MasReportHtml.Attributes.Add("dir", rm.GetString("Direction", ci));
        //html dir="rtl"
        if (source_Language == "Resources.Resource_AR")
        {

            stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";

            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css";
            stylebuild.Href = "../bootstrap/font-awesome/css/build-rtl.css";
            stylejvectormap.Href = "../plugins/jvectormap/jquery-jvectormap-1.2.2-rtl.css";

            //AdminLTE.min.css
            styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";

            styleallskins.Href = "../dist/css/_all-skins.min-rtl.css";
            stylecustom.Href = "../dist/css/custom-rtl.css";
            // The same font file is used in both branches.
            stylefonts.Href = "../dist/css/fonts.css";
            styledatepicker3.Href = "../plugins/datepicker/datepicker3-rtl.css";
            styledaterangepicker.Href = "../plugins/daterangepicker/daterangepicker-bs3-rtl.css";
            //ProgressBar
            styleProgressBar.Href = "../css/ProgressBar-rtl.css";


            //select2.min.css

            styleselect2.Href = "../plugins/select2/select2.min-rtl.css";

            styleAutocomp.Href = "../bootstrap/css/autoCompleteNew-rtl.css";

            // These session values outlive this request; the city add page, for one, reads
            // SiteMapProvider from here.
            Session["GridCSS"] = "../bootstrap/css/GridView-rtl.css";
            Session["SiteMapProvider"] = "Arabic";
        }
        else
        {

            stylebootstrap.Href = "../bootstrap/css/bootstrap.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome.css";
            stylebuild.Href = "../bootstrap/font-awesome/css/build.css";
            stylejvectormap.Href = "../plugins/jvectormap/jquery-jvectormap-1.2.2.css";

            //AdminLTE.min.css
            styleAdminLTE.Href = "../dist/css/AdminLTE.min.css";

            styleallskins.Href = "../dist/css/_all-skins.min.css";
            stylecustom.Href = "../dist/css/custom.css";
            stylefonts.Href = "../dist/css/fonts.css";
            styledatepicker3.Href = "../plugins/datepicker/datepicker3.css";
            styledaterangepicker.Href = "../plugins/daterangepicker/daterangepicker-bs3.css";
            //ProgressBar
            styleProgressBar.Href = "../css/ProgressBar.css";

            styleselect2.Href = "../plugins/select2/select2.min.css";
            styleAutocomp.Href = "../bootstrap/css/autoCompleteNew.css";

            // Set on every load, so switching language updates the grid stylesheet on the next
            // page that reads it.
            Session["GridCSS"] = "../bootstrap/css/GridView.css";
            Session["SiteMapProvider"] = "English";
        }

    }

    #endregion
}
