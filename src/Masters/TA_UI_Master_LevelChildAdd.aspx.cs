/*
 * Lets a user with add rights create a new unit at the level given by the tid query string.
 * Page_Load checks the right, fills labels and validator messages from the session's language
 * resources, and on first load stores the level and a zero parent in the session. The save handler
 * checks the logo, the chosen levels and the name before inserting the unit, then refreshes the
 * session's unit list and returns to the level details page. Cancel returns there without saving.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>The unit add page that the units list's and the level child page's Add open (?tid=: the level; no part brings its code):
/// the unit modify page's fields and checks, the parent unit chosen in the level lists, saved as a new unit.</summary>
public class Masters_TA_UI_Master_LevelChildAdd : Base.BasePage
{
    protected SiteMapPath site;
    protected Label lblHead, lbl_Man, lbl_Name, lbl_Description, lbl_City, lbl_State, lbl_Country, lbl_Zip, lbl_Phone1, lbl_Phone2, lbl_Fax, lbl_Mobile, lbl_Email, lbl_WebAdd, lbl_Logo;
    protected TextBox txtLevelName, txtDescription, txtCity, txtState, txtCountry, txtZip, txtPhone1, txtPhone2, txtFax, txtMobile, txtEmail, txtWeb;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected RegularExpressionValidator RegularExpressionValidator1, RegularExpressionValidator2;
    protected FileUpload upLogo;
    protected HtmlGenericControl LogoIdView;
    protected LinkButton btn_save, btn_cancel;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // rm is rebuilt on every request from the session's active language, so all texts below
        // follow that language.
        rm = new System.Resources.ResourceManager(Convert.ToString(Session["Session_ActiveLanguage"]), System.Reflection.Assembly.Load("App_GlobalResources"));
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // Screen 6 with the add privilege: an empty result means no right, and the user is sent
        // away before any field is filled.
        if (new Cls_CheckUser().checkRights(6, Convert.ToInt32(Session["userGroup_Id"]), "addPrv").Tables[0].Rows.Count == 0)
            Response.Redirect("MasterLandingPage.aspx");
        // Generic heading. On first load it is replaced by the level's own name when one is found.
        lblHead.Text = rm.GetString("Menu_Masters_OrgLevels");
        lbl_Name.Text = rm.GetString("OrgLevels_CompDetails_Name");
        lbl_Description.Text = rm.GetString("Designation_DesignationDesc");
        lbl_City.Text = rm.GetString("Masters_Generic_City");
        lbl_State.Text = rm.GetString("Masters_Generic_State");
        lbl_Country.Text = rm.GetString("Masters_Generic_Country");
        lbl_Zip.Text = rm.GetString("OrgLevels_CompDetails_Zip");
        lbl_Phone1.Text = rm.GetString("OrgLevels_CompDetails_Phone1");
        lbl_Phone2.Text = rm.GetString("OrgLevels_CompDetails_Phone2");
        lbl_Fax.Text = rm.GetString("OrgLevels_CompDetails_Fax");
        lbl_Mobile.Text = rm.GetString("OrgLevels_CompDetails_Mobile");
        lbl_Email.Text = rm.GetString("OrgLevels_CompDetails_Email");
        lbl_WebAdd.Text = rm.GetString("OrgLevels_CompDetails_WebAddr");
        lbl_Logo.Text = rm.GetString("OrgLevels_CompDetails_Logo");
        lbl_Man.Text = rm.GetString("IndicatesMandatoryFields");
        // The two non-breaking spaces come before the localised button text.
        btn_save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save");
        btn_cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back");
        RequiredFieldValidator1.ErrorMessage = rm.GetString("Alert_EnterName");
        RegularExpressionValidator1.ErrorMessage = rm.GetString("Alert_EnterValidEmailId");
        RegularExpressionValidator2.ErrorMessage = rm.GetString("Alert_EnterValidWebAddress");
        // Only a top level's unit (a company) has a logo, as on the modify page.
        LogoIdView.Visible = Convert.ToInt32(Request.QueryString["tid"]) == 1;
        if (!IsPostBack)
        {
            // The level lists (TA_uc_Levels) read the level; a top level's unit has no parent, a lower one's is the unit chosen in the lists.
            Session["orgLevelid"] = Convert.ToInt16(Request.QueryString["tid"]);
            // The parent starts at 0 on first load, so a choice left from an earlier visit does
            // not carry over.
            Session["parentLevelId"] = 0;
            DataSet ds = new org_levelsEventData().selectLevelDetails(Convert.ToInt16(Session["orgLevelid"]), Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["LevelRights"]), 0);
            // The name is used only when a row with a non-empty levelName comes back. For example,
            // "Branch" gives "Branch - Add"; otherwise the generic heading stays.
            if (ds.Tables[0].Rows.Count > 0 && Convert.ToString(ds.Tables[0].Rows[0]["levelName"]) != "")
                lblHead.Text = Convert.ToString(ds.Tables[0].Rows[0]["levelName"]) + " - Add";
            txtLevelName.Focus();
            new cls_Common().menu("OrgSettings", "6");
        }
    }

    protected void btn_save_Click(object sender, EventArgs e)
    {
        // IsValid is false when the name is empty or the email or web address fails its pattern.
        // Nothing is saved then.
        if (!IsValid) return;
        byte[] image = null;
        if (upLogo.HasFile)
        {
            // Only the extension is checked, ignoring case: "LOGO.BMP" passes and "logo.png" stops
            // the save. With no file, image stays null and the unit is saved without a logo.
            if (!upLogo.PostedFile.FileName.ToLower().EndsWith(".bmp"))
            {
                Message(rm.GetString("Alert_PleaseSelectFileforlogo"));
                return;
            }
            image = upLogo.FileBytes;
        }
        org_levelsEventData objOrgLevels = new org_levelsEventData();
        // parentLevelId stays 0 unless the level lists have set it since the first load.
        short levelId = Convert.ToInt16(Session["orgLevelid"]), parentLevelId = Convert.ToInt16(Session["parentLevelId"]);
        DataSet dsResult = objOrgLevels.SelectMinLevel(levelId, parentLevelId);
        // The save goes on only if SelectMinLevel returns a row whose Result is 1. No row or any
        // other value means not every level was chosen.
        if (dsResult.Tables[0].Rows.Count == 0 || Convert.ToInt32(dsResult.Tables[0].Rows[0]["Result"]) != 1)
        {
            Message(rm.GetString("Alert_Selectallorganizationlevels"));
            return;
        }
        // A non-zero result means the trimmed name already exists under this parent. The 0 stands
        // for the new unit, which has no id yet.
        if (objOrgLevels.CheckLevelNameUpdate(parentLevelId, levelId, 0, txtLevelName.Text.Trim()) != 0)
        {
            Message(rm.GetString("Alert_Levelnamealreadyexits"));
            return;
        }
        // The name is trimmed, and the name and address texts are HTML-encoded. Zip, phones, email
        // and web are stored as typed.
        objOrgLevels.InsertChildLevel("I", levelId, Server.HtmlEncode(txtLevelName.Text.Trim()), parentLevelId, Server.HtmlEncode(txtDescription.Text), Server.HtmlEncode(txtCity.Text), Server.HtmlEncode(txtState.Text),
            Server.HtmlEncode(txtCountry.Text), txtZip.Text, txtPhone1.Text, txtPhone2.Text, txtFax.Text, txtMobile.Text, txtEmail.Text, txtWeb.Text, 0, image, Convert.ToString(Session["EmpAutoID"]));
        // Clears the parent choice so the next add starts without one.
        Session["parentLevelId"] = null;
        // The level lists of the other pages (getOrg) read the units from the session: the new unit joins them.
        Session["OrgLevels"] = new cls_master_levels().getOrgLevelUpdated(0, Convert.ToString(Session["LevelRights"]), 0, Convert.ToString(Session["UserGroupName"]));
        MessageWithReplace(rm.GetString("Alert_Levelsavedsuccessful"), "TA_UI_Master_LevelDetails.aspx?tid=" + levelId);
    }

    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        // The level comes from the session, not the query string. If the session has expired, tid
        // is empty.
        Response.Redirect("TA_UI_Master_LevelDetails.aspx?tid=" + Session["orgLevelid"]);
    }
}
