/*
 * Lets the signed-in employee choose a display language from a dropdown and save it as their own
 * preference. Page_Load builds a ResourceManager from the resource base name held in session,
 * localizes the labels, and checks modify rights for page 75 on every request. On the first load
 * only, it fills the dropdown, preselects the employee's stored language and registers a startup
 * script with localized alert texts. Saving writes the choice, evicts the employee's cache entry,
 * clears the whole session and redirects to the index page. The rm and ci fields are shared, so
 * Page_Load must set them before LoadStrings and fillLanguage run.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using BusinessAccessLayer;
using System.Resources;
using System.Reflection;
using System.Globalization;
using System.Threading;
using System.Web.SessionState;

public class System_Settings_System_MultiLingual : Base.BasePage
{
    #region CONTROLS

    protected Label lbl_Header;
    protected SiteMapPath site;
    protected Label lbl_IndicatesMandatoryFields;
    protected Label lbl_Language;
    protected HiddenField hdnLanguage;
    protected DropDownList ddlLanguage;
    protected LinkButton btn_Save;

    #endregion

    #region DECLARATION

    /// <summary>
    /// Rebuilt on every request from the session's resource base name. LoadStrings, fillLanguage
    /// and the startup script all read their texts through it.
    /// </summary>
    private ResourceManager rm;
    private string source_Language;
    private CultureInfo ci;

    MultiLingualEventData objMultiLingualEventData = new MultiLingualEventData();
    DataSet ds_MultiLingual = new DataSet();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    cls_Common objCommon = new cls_Common();

    #endregion

    #region PAGELOAD
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        if (!Page.IsPostBack)
        {
            CheckPages(0);
            objCommon.menu("Configuration", "75");
        }
        #region MultiLingual
        // getActiveLanguage stores this value as "Resources." followed by a resource file name. It
        // is therefore the base name of a class in the App_GlobalResources assembly.
        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        // The culture comes from the current thread, not from the saved language choice. The base
        // name picks the resource set, and the culture only affects the lookup within it.
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        // The text direction is kept in session so it is available beyond this page.
        Session["Direction"] = rm.GetString("Direction", ci);
        // Must run after rm is set. It also writes ddlLanguage.Items[0], so the dropdown must
        // already hold an item: from the markup on the first load, and from view state on
        // postbacks.
        LoadStrings(ci);
        #endregion

        // Runs on every request, postbacks included. A group without the modify right is
        // redirected before any save handler can run.
        UserRights();

        if (!IsPostBack)
        {
            // fillLanguage must come before setActiveLanguage, because selecting a value needs the
            // bound items to exist.
            fillLanguage();
            setActiveLanguage(Convert.ToInt32(Session["EmpAutoID"]));
            ddlLanguage.Focus();
            String csname1 = "SetAlertMessages";
            String cstext1 = "";
            cstext1 += "<script language='javascript'>";
            // The three localized messages are passed to the client-side SetAlertMessages function
            // when the page starts up.
            cstext1 += "SetAlertMessages('" + rm.GetString("Alert_SelectLanguage") + "','" + rm.GetString("Alert_Selectedlanguagealreadycurrentlanguage")
                     + "','" + rm.GetString("Alert_AreyousurechangeLanguage") + "');";
            cstext1 += "</script>";
            Page.RegisterStartupScript(csname1, cstext1);
            // The browser posts back only when MultiLingualValidation returns true. Returning
            // false cancels the save.
            btn_Save.OnClientClick = "javascript:return MultiLingualValidation();";
        }
    }
    #endregion

    #region LOAD STRING
    private void LoadStrings(CultureInfo ci)
    {
        lbl_Header.Text = rm.GetString("SystemSettings_MultiLingualSelection", ci);
        // The two non-breaking spaces put a gap in front of the button caption.
        btn_Save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        lbl_Language.Text = rm.GetString("SystemSettings_MultiLingual_Language", ci);
        ddlLanguage.Items[0].Text = rm.GetString("Select", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields",ci);
    }
    #endregion

    #region EVENTS
    #region BUTTONEVENTS
    protected void btn_Save_Click(object sender, EventArgs e)
    {
        // Items.Insert(0, string) gives the placeholder its text as its value. The client
        // validation therefore has to stop a save on the placeholder, or Convert.ToInt32 gets a
        // non-numeric value.
        objMultiLingualEventData.InsertorUpdateEmployeeLingual(Convert.ToInt32(ddlLanguage.SelectedItem.Value),
                                                                Convert.ToInt32(Session["EmpAutoID"]));
        // The cache key is the upper-cased employee id read from session. The removal must happen
        // before Session.Clear, which erases that id.
        HttpContext.Current.Cache.Remove(Convert.ToString(Session["EmployeeId"]).ToUpper());
        // Clearing the session also drops the active language and the cached menu strings.
        // Redirecting to the index page lets them be built again under the new preference.
        Session.Clear();
        Response.Redirect("../Index.aspx");
    }
    #endregion

    #region GENERATE MENU
    /// <summary>
    /// Rebuilds six HTML menu strings in session. The top bar is built only when userGroup_Id is
    /// non-zero, while menu levels 1 to 5 are always fetched. Each row's displayName is used as a
    /// resource key for both the link text and its title.
    /// </summary>
    protected void GenerateMenu()
    {
        Session["TopMenu"] = "";
        Session["MasterLeftMenu"] = "";
        Session["OrgLeftMenu"] = "";
        Session["ReportLeftMenu"] = "";
        Session["SystemLeftMenu"] = "";
        Session["TransLeftMenu"] = "";
        #region Multilingual
        string _Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(_Language, Assembly.Load("App_GlobalResources"));
        CultureInfo ci = Thread.CurrentThread.CurrentCulture;
        #endregion

        // strdemo becomes "Standard" only when Session["Demo"] equals exactly "Standard".
        // Otherwise an empty string is passed to getUserMenu.
        string strdemo = string.Empty;
        if (Session["Demo"] != null)
        {
            if (Session["Demo"].ToString() == "Standard")
            {
                strdemo = "Standard";
            }
        }

        cls_Common objCommon1 = new cls_Common();
        DataSet ds = new DataSet();

        Session["TopMenu"] = "<table border='0' cellpadding=0 cellspacing=0><tr><td width'10'>&nbsp;</td>";

        if (Convert.ToInt16(Session["userGroup_Id"]) != 0)
        {
            #region Page Menu
            ds = objCommon1.getUserMenu(0, Convert.ToInt16(Session["userGroup_Id"]), strdemo);
            // The inclusive bound of Count - 1 visits every row, and an empty table adds no links.
            // A "|" separator cell follows each link, including the last one.
            for (int i = 0; i <= ds.Tables[0].Rows.Count - 1; i++)
            {
                string key = Convert.ToString(ds.Tables[0].Rows[i]["displayName"]);
                Session["TopMenu"] = Session["TopMenu"] +
                    "<td align='center'><a href='../" + ds.Tables[0].Rows[i]["path"] + "' title='" + rm.GetString(key, ci) + " '>" + rm.GetString(key, ci) + " </a></td>";
                Session["TopMenu"] = Session["TopMenu"] + "<td width='15' align='center'>|</td>";
            }
            #endregion
        }
        Session["TopMenu"] = Session["TopMenu"] + "</tr></table>";
        // The DataSet is cleared and disposed before ds is reassigned to the next level's result.
        ds.Clear();
        ds.Dispose();

        #region Master's
        ds = objCommon1.getUserMenu(1, Convert.ToInt16(Session["userGroup_Id"]), strdemo);
        Session["MasterLeftMenu"] = "<span class='LeftMenuHeader'>" + rm.GetString("Menu_Masters", ci) + "</span>";
        for (int i = 0; i <= ds.Tables[0].Rows.Count - 1; i++)
        {
            string key = Convert.ToString(ds.Tables[0].Rows[i]["displayName"]);
            Session["MasterLeftMenu"] = Session["MasterLeftMenu"] +
                "<a class='leftMenu' href='" + ds.Tables[0].Rows[i]["path"] + "' title='" + rm.GetString(key, ci) + " '>" + rm.GetString(key, ci) + " </a>";
        }
        ds.Clear();
        ds.Dispose();
        #endregion

        #region Transactions
        ds = objCommon1.getUserMenu(2, Convert.ToInt16(Session["userGroup_Id"]), strdemo);
        Session["TransLeftMenu"] = "<span class='LeftMenuHeader'>" + rm.GetString("Menu_Transactions", ci) + "</span>";
        for (int i = 0; i <= ds.Tables[0].Rows.Count - 1; i++)
        {
            string key = Convert.ToString(ds.Tables[0].Rows[i]["displayName"]);
            Session["TransLeftMenu"] = Session["TransLeftMenu"] +
                "<a class='leftMenu' href='" + ds.Tables[0].Rows[i]["path"] + "' title='" + rm.GetString(key, ci) + " '>" + rm.GetString(key, ci) + " </a>";
        }
        ds.Clear();
        ds.Dispose();
        #endregion

        #region REPORTS
        ds = objCommon1.getUserMenu(3, Convert.ToInt16(Session["userGroup_Id"]), strdemo);
        Session["ReportLeftMenu"] = "<span class='LeftMenuHeader'>" + rm.GetString("Menu_Reports", ci) + "</span>";
        for (int i = 0; i <= ds.Tables[0].Rows.Count - 1; i++)
        {
            string key = Convert.ToString(ds.Tables[0].Rows[i]["displayName"]);
            Session["ReportLeftMenu"] = Session["ReportLeftMenu"] +
                "<a class='leftMenu' href='" + ds.Tables[0].Rows[i]["path"] + "' title='" + rm.GetString(key, ci) + " '>" + rm.GetString(key, ci) + " </a>";
        }
        ds.Clear();
        ds.Dispose();
        #endregion

        #region ORGANIZATION SETTINGS
        ds = objCommon1.getUserMenu(4, Convert.ToInt16(Session["userGroup_Id"]), strdemo);
        Session["OrgLeftMenu"] = "<span class='LeftMenuHeader'>" + rm.GetString("Menu_Org_Settings", ci) + "</span>";
        for (int i = 0; i <= ds.Tables[0].Rows.Count - 1; i++)
        {
            string key = Convert.ToString(ds.Tables[0].Rows[i]["displayName"]);
            Session["OrgLeftMenu"] = Session["OrgLeftMenu"] +
                "<a class='leftMenu' href='" + ds.Tables[0].Rows[i]["path"] + "' title='" + rm.GetString(key, ci) + " '>" + rm.GetString(key, ci) + " </a>";
        }
        ds.Clear();
        ds.Dispose();
        #endregion

        #region SYSTEM SETTINGS
        ds = objCommon1.getUserMenu(5, Convert.ToInt16(Session["userGroup_Id"]), strdemo);
        Session["SystemLeftMenu"] = "<span class='LeftMenuHeader'>" + rm.GetString("Menu_System_Settings", ci) + "</span>";
        for (int i = 0; i <= ds.Tables[0].Rows.Count - 1; i++)
        {
            string key = Convert.ToString(ds.Tables[0].Rows[i]["displayName"]);
            Session["SystemLeftMenu"] = Session["SystemLeftMenu"] +
                "<a class='leftMenu' href='" + ds.Tables[0].Rows[i]["path"] + "' title='" + rm.GetString(key, ci) + " '>" + rm.GetString(key, ci) + " </a>";
        }
        ds.Clear();
        ds.Dispose();
        #endregion
    }
    #endregion
    #endregion

    #region FUNCTIONS
    #region GETACTIVELANGUAGE
    /// <summary>
    /// Reads only the first row of the active-language details, so an empty table makes Rows[0]
    /// throw. It saves the resource base name to session for later Page_Load calls, then
    /// relocalizes the labels with a fresh ResourceManager.
    /// </summary>
    private void getActiveLanguage()
    {
        ds_MultiLingual = objMultiLingualEventData.GetActiveLanguageDetails();
        Session["Session_ActiveLanguage"] = "";
        source_Language = "Resources." + Convert.ToString(ds_MultiLingual.Tables[0].Rows[0]["Resource_File_Name"]);
        Session["Session_ActiveLanguage"] = source_Language;
        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        CultureInfo ci = Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);
    }
    #endregion

    #region FILLLANGUAGE
    private void fillLanguage()
    {
        // DataBind replaces the items that came from the markup with one item per row:
        // Language_Name as the text and Language_Id as the value.
        ds_MultiLingual = objMultiLingualEventData.GetLanguageDetails();
        ddlLanguage.DataSource = ds_MultiLingual;
        ddlLanguage.DataTextField = "Language_Name";
        ddlLanguage.DataValueField = "Language_Id";
        ddlLanguage.DataBind();
        // The placeholder is inserted at index 0 after binding, so each language's index is its
        // row position plus one. It uses the ci field that Page_Load set earlier.
        ddlLanguage.Items.Insert(0, rm.GetString("Select", ci));
        // Clearing is safe here because DataBind has already copied the rows into the dropdown
        // items.
        ds_MultiLingual.Clear();

        foreach (ListItem li in ddlLanguage.Items)
        {
            // Each item's tooltip repeats its visible text.
            li.Attributes.Add("title", li.Text);
        }
    }

    #endregion

    #region setActiveLanguage
    /// <summary>
    /// If the employee has a stored language, it is selected and its dropdown index goes into
    /// hdnLanguage. With no table or no row, the value "1" is selected and hdnLanguage is set to
    /// "2". Setting SelectedValue to a value that no item has throws once items are bound.
    /// </summary>
    private void setActiveLanguage(int EmpID)
    {
        ds_MultiLingual = objMultiLingualEventData.GetEmployeeLingual(EmpID);
        if (ds_MultiLingual.Tables.Count > 0)
        {
            if (ds_MultiLingual.Tables[0].Rows.Count > 0)
            {
                ddlLanguage.SelectedValue = Convert.ToString(ds_MultiLingual.Tables[0].Rows[0]["Language_Id"]);
                // SelectedIndex counts the placeholder at 0. For example, a stored language bound
                // from the first row gives "1".
                hdnLanguage.Value = ddlLanguage.SelectedIndex.ToString();
            }
            else
            {
                ddlLanguage.SelectedValue = "1";
                hdnLanguage.Value = "2";
            }
        }
        else
        {
            ddlLanguage.SelectedValue = "1";
            hdnLanguage.Value = "2";
        }
    }
    #endregion
    #endregion

    #region USERRIGHTS
    private void UserRights()
    {
        // Checks the "modifyPrv" right on page 75 for the current user group.
        ds_Checkuser = objCheckUser.checkRights
                                    (
                                        75,
                                        Convert.ToInt32(Session["userGroup_Id"]),
                                        "modifyPrv"
                                    );

        // An empty result means no right. Response.Redirect then ends the response, so the rest of
        // Page_Load does not run.
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("SystemLandingPage.aspx");
        }
    }
    #endregion
}
