/*
 * Edits one organization level, whose id an earlier page leaves in the session key orgLevelid. The
 * first load fills the text boxes from selectLevelDetails and makes the save button ask for
 * confirmation. Saving writes every box back with ModifyLevel, while cancelling skips the write.
 * Either way the session id is cleared and the browser returns to the details page with the id in
 * the query string.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Globalization;
using System.Reflection;
using System.Threading;
using Base;
using BusinessAccessLayer;

public partial class Masters_TA_UI_Master_LevelModify : BasePage, System.Web.SessionState.IRequiresSessionState
{
    cls_Common objCommon = new cls_Common();
    /// <summary>
    /// This field hides the base rm, so only this page's copy is built from the session language.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    protected override void Page_Load(object sender, System.EventArgs e)
    {

        // The base load runs first, so a request without a logged-in user ends before any data is
        // read.
        base.Page_Load(sender, e);

        String strActiveLanguage = Convert.ToString((this.Session["Session_ActiveLanguage"]));
        rm = new ResourceManager(strActiveLanguage, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        try
        {
            if (!IsPostBack)
            {
                getLevelDetails();

                // Validators run first on the client. If they fail, or the user declines the
                // confirmation, return false stops the postback.
                btn_save.OnClientClick = "if(Page_ClientValidate()) return confirm('"
                    + rm.GetString("Alert_ConfirmSave", ci) + "?');return false;";

                //To highlight menu based on page loaded
                objCommon.menu("OrgSettings", "6");
            }

        }

        catch (Exception ex)
        {
            Response.Write(ex);
        }



    }

    protected void getLevelDetails()
    {
        org_levelsEventData obj = new org_levelsEventData();
        DataSet ds = new DataSet();

        // A missing session value converts to 0 or an empty string. Values above 32767 overflow
        // Int16 and throw, which the caller's catch writes to the page.
        ds = obj.selectLevelDetails(Convert.ToInt16(this.Session["orgLevelid"]), Convert.ToString(this.Session["UserGroupName"]), Convert.ToString(this.Session["LevelRights"]), Convert.ToInt16(this.Session["parentLevelId"]));

        // When no row comes back, every box stays empty and the heading keeps its markup text.
        if (ds.Tables[0].Rows.Count > 0)
        {
            // Only non-empty columns overwrite a box, so blank database values leave the markup
            // defaults in place.
            if (Convert.ToString(ds.Tables[0].Rows[0]["levelName"]) != "")
            {
                lblHead.Text = Convert.ToString(ds.Tables[0].Rows[0]["levelName"]) + " Details";
                txtLevelName.Text = Convert.ToString(ds.Tables[0].Rows[0]["levelName"]);
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["description"]) != "")
            {
                txtDescription.Text = Convert.ToString(ds.Tables[0].Rows[0]["description"]);
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["city"]) != "")
            {
                txtCity.Text = Convert.ToString(ds.Tables[0].Rows[0]["city"]);
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["state"]) != "")
            {
                txtState.Text = Convert.ToString(ds.Tables[0].Rows[0]["state"]);
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["country"]) != "")
            {
                txtCountry.Text = Convert.ToString(ds.Tables[0].Rows[0]["country"]);
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["zip"]) != "")
            {
                txtZip.Text = Convert.ToString(ds.Tables[0].Rows[0]["zip"]);
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["phone1"]) != "")
            {
                txtPhone1.Text = Convert.ToString(ds.Tables[0].Rows[0]["phone1"]);
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["phone2"]) != "")
            {
                txtPhone2.Text = Convert.ToString(ds.Tables[0].Rows[0]["phone2"]);
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["fax1"]) != "")
            {
                txtFax.Text = Convert.ToString(ds.Tables[0].Rows[0]["fax1"]);
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["fax2"]) != "")
            {
                // The fax2 column is shown in txtMobile, and btn_save sends txtMobile back in the
                // position that follows txtFax.
                txtMobile.Text = Convert.ToString(ds.Tables[0].Rows[0]["fax2"]);
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["email"]) != "")
            {
                txtEmail.Text = Convert.ToString(ds.Tables[0].Rows[0]["email"]);
            }
            if (Convert.ToString(ds.Tables[0].Rows[0]["webAddress"]) != "")
            {
                txtWeb.Text = Convert.ToString(ds.Tables[0].Rows[0]["webAddress"]);
            }

        }
    }

    protected void btn_save_Click(object sender, EventArgs e)
    {
        org_levelsEventData obj = new org_levelsEventData();

        // Every box is sent as it was posted, so a box the user cleared is written as an empty
        // string.
        obj.ModifyLevel(Convert.ToInt16(this.Session["orgLevelid"]), txtLevelName.Text, txtDescription.Text, txtCity.Text, txtState.Text, txtCountry.Text, txtZip.Text, txtPhone1.Text, txtPhone2.Text, txtFax.Text, txtMobile.Text, txtEmail.Text, txtWeb.Text);

        // The id is read before the session key is cleared. For example, orgLevelid 12 redirects
        // to TA_UI_Master_LevelDetails.aspx?tid=12, and a lost session gives tid=0.
        int id = Convert.ToInt16(this.Session["orgLevelid"]);
        this.Session["orgLevelid"] = null;
        Response.Redirect("TA_UI_Master_LevelDetails.aspx?tid=" + id);
    }


    /// <summary>
    /// Cancel has no confirmation and writes nothing, but it clears the session id just as saving
    /// does.
    /// </summary>
    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        int id = Convert.ToInt16(this.Session["orgLevelid"]);
        this.Session["orgLevelid"] = null;
        Response.Redirect("TA_UI_Master_LevelDetails.aspx?tid=" + id);
    }
}
