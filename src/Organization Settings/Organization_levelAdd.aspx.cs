/*
 * Renders a localized form for naming a new organization level and saves it under the level whose
 * id is held in session. Page_Load builds a ResourceManager from the session's active language,
 * and LoadStrings uses it to fill labels, validator text and button captions on every request,
 * postbacks included. On first load it sets the menu, focuses the name box and adds a
 * validate-then-confirm step to the add button. butAdd_Click passes the trimmed name, parent level
 * id and employee id to insertNewLevel. When the returned recCount is zero or less, it clears the
 * session level id, shows a success alert and moves to the levels list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Resources;
using System.Globalization;
using System.Reflection;
using System.Threading;
using BusinessAccessLayer;

public class Organization_Settings_Organization_levelAdd : Base.BasePage, IRequiresSessionState
{
    #region Controls
    protected Label lblHeader;
    protected SiteMapPath site;
    protected Label lblFilter;
    protected Label lbl_Man;
    protected Label lblLeavelName;
    protected TextBox txtLevelName;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected LinkButton btnAdd;
    protected LinkButton btnCancel;
    protected ValidationSummary vsySummary;
    #endregion

    #region Local Variables
    cls_Common objcommon = new cls_Common();
    private ResourceManager objResourceManager;
    private CultureInfo objCultureInfo;
    #endregion

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        String actLang = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name comes straight from the session language value.
        // objResourceManager must be set here before LoadStrings and the confirm text read from
        // it.
        objResourceManager = new ResourceManager(actLang, Assembly.Load("App_GlobalResources"));
        objCultureInfo = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(objCultureInfo);

        if (!IsPostBack)
        {
            objcommon.menu("OrgSettings", "47");

            txtLevelName.Focus();
            // Page_ClientValidate runs the page validators first. If they fail, the script returns
            // false and the postback is cancelled. If they pass, the result of the localized
            // confirm decides whether the click posts back.
            btnAdd.OnClientClick = "if(Page_ClientValidate()) return confirm('" + objResourceManager.GetString("Alert_AreyousuretoAddChildLevel", objCultureInfo) + "');return false;";
        }
    }
    #region MemberShip Provider

    protected DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)Context.Profile;
        }

    }

    #endregion

    #region ApplicationProvider
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)Context.ApplicationInstance;
        }
    }
    #endregion


    protected void butAdd_Click(object sender, EventArgs e)
    {
        // A missing session value converts to 0, and that 0 is sent as the parent level id.
        int intlevelid = Convert.ToInt16(Session["levelid"]);
        if (intlevelid == 0)
        {
            intlevelid = 0;
        }
        levelsEventData objleveldata = new levelsEventData();

        DataSet ds = new DataSet();
        // Single quotes in the name are doubled before it is passed on, so "O'Neil" is sent as
        // "O''Neil".
        ds = objleveldata.insertNewLevel(txtLevelName.Text.Trim().Replace("'", "''"), intlevelid, Convert.ToString(Session["EmpAutoID"]));

        if (ds.Tables[0].Rows.Count > 0)
        {
            if (ds.Tables[0].Rows[0]["recCount"] != System.DBNull.Value)
            {
                // Only a recCount of zero or less reaches the success path below.
                if (Convert.ToInt16(ds.Tables[0].Rows[0]["recCount"]) > 0)
                {
                }

                else
                {
                    // Clearing levelid means a later add uses parent id 0 unless the session value
                    // is set again.
                    Session["levelid"] = null;
                    string sScript;
                    sScript = "alert('" + objResourceManager.GetString("Alert_Level_Settings_Saved_Successfully", objCultureInfo) + "');"
                        + "location.replace('Organization_levels.aspx');";


                    Page.ClientScript.RegisterStartupScript(GetType(), "alertBox", sScript, true);
                }
            }
        }
    }
    private void LoadStrings(CultureInfo ci)
    {
        lblHeader.Text = objResourceManager.GetString("Org_Level_Settings", ci);
        lblLeavelName.Text = objResourceManager.GetString("LevelDetails_LevelName", ci);
        lbl_Man.Text = objResourceManager.GetString("IndicatesMandatoryFields", ci);
        RequiredFieldValidator1.ErrorMessage = objResourceManager.GetString("Req_Levelname", ci);
        // The two non-breaking spaces pad the caption away from the button's left edge.
        btnAdd.Text = "&nbsp;&nbsp;" + objResourceManager.GetString("btn_Add_Child_Level", ci);
        btnCancel.Text = "&nbsp;&nbsp;" + objResourceManager.GetString("btn_Back", ci);
        lblFilter.Text = objResourceManager.GetString("lblFilter", ci);
    }


    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        // Leaving this way does not save anything and keeps Session["levelid"] as it is.
        Response.Redirect("Organization_levels.aspx");
    }
}
