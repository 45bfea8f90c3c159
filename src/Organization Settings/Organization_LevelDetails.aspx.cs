/*
 * Shows the details page for one organization level and sets what the current user may do there.
 * Page_Load loads localized strings for the session's language and registers the
 * delete-confirmation script. On first load it stores the level id from the query string in
 * session and fills the heading from that level's data. It then uses the user group's rights for
 * page 47 to decide whether the Add button and the grid's delete column are visible. The buttons
 * either go to the add page or clear the stored level and return to the list.
 */
using System;
using System.Data;
using Common;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Reflection;
using System.Web.UI.WebControls;
using ClsManageBranch;
using ClsEvent;
using ClsEventData;

public partial class Organization_Settings_Organization_LevelDetails : Base.BasePage
{
    DemoVersion objDemoVersion = new DemoVersion();
    cls_Common objCommon = new cls_Common();
    /// <summary>
    /// rm and ci are set at the start of each Page_Load, and every string lookup below reads them.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;

    #region "********************Page Load function*******************"
    protected override void Page_Load(object sender, EventArgs e)
    {        
        string pageName;
        
        base.Page_Load(sender, e);

        // The session's active-language value is used as the resource set name inside the
        // App_GlobalResources assembly.
        pageName = System.Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(pageName, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        site.SiteMapProvider = System.Convert.ToString(Session["SiteMapProvider"]);

        LoadStrings(ci);

        String strScript = "";
        strScript += "<script language='javascript'>";
        // The localized text is inserted directly into a single-quoted JavaScript string literal.
        strScript += "SetAlertMessages('" + rm.GetString("Alert_AreyousuretoDelete", ci) + "');";
        strScript += "</script>";
        Page.RegisterStartupScript("SetAlertMessages", strScript);

        try
        {
            // The Add button shows only while the grid has no rows. For users with the add right,
            // the same check is repeated below.
            if (grvLevel.Rows.Count > 0) 
            { 
                butAdd.Visible = false; 
            }
            else 
            { 
                butAdd.Visible = true;
            }

            if (!IsPostBack)
            {
                // A missing tid, or one that is not a number within -32768..32767, reads as 0, so
                // the stored level id is left unchanged and the rights check below still runs.
                int levelid = Int16.TryParse(Request.QueryString["tid"], out short tid) ? tid : 0;
                // When the id is 0, no level was given, so the session keeps any earlier level and
                // the heading is left as it is.
                if (levelid != 0)
                {
                    Session["levelid"] = levelid;
                    getLevelDetails();
                }
                objCommon.menu("OrgSettings", "47");
            }

            Cls_CheckUser chk = new Cls_CheckUser();
            // When no rights row exists for this user group, the user is sent back to the levels
            // list.
            DataSet dsChk = chk.checkRights(47, Convert.ToInt32(Session["userGroup_Id"]), " ");
            if (dsChk.Tables[0].Rows.Count > 0)
            {
                // A null value, or any value other than 1, counts as no add right and hides the
                // button.
                if ((dsChk.Tables[0].Rows[0]["addPrv"] != System.DBNull.Value) && (Convert.ToInt32(dsChk.Tables[0].Rows[0]["addPrv"]) == 1))
                {
                    if (grvLevel.Rows.Count > 0)
                    {
                        butAdd.Visible = false;
                    }
                    else
                    {
                        butAdd.Visible = true;
                    }
                }
                else
                {
                    butAdd.Visible = false;
                }

                if ((dsChk.Tables[0].Rows[0]["deletePrv"] != System.DBNull.Value) && (Convert.ToInt32(dsChk.Tables[0].Rows[0]["deletePrv"]) == 1))
                {

                    // Column 4 is the delete column, whose header LoadStrings sets.
                    grvLevel.Columns[4].Visible = true;
                }
                else
                {
                    grvLevel.Columns[4].Visible = false;
                }
            }
            else
            {
                Response.Redirect("Organization_levels.aspx");
            } 
        }
        catch (Exception ex)
        {
            Response.Write(ex);
        }
    }

    protected void getLevelDetails()
    {
        levelsEventData myLevels = new levelsEventData();
        DataSet getProds = new DataSet();

        // The session value was stored from a short, so converting it to Int16 keeps its value.
        getProds = myLevels.selectLevelDetails((int)Convert.ToInt16(Session["levelid"]));
        if (getProds.Tables[0].Rows.Count > 0)
        {
            // An empty level name leaves the heading unchanged. When no level row is found, the
            // heading shows the add-child caption.
            if (Convert.ToString(getProds.Tables[0].Rows[0]["levelName"]) != "")
            {
                lblHead.Text = Convert.ToString(getProds.Tables[0].Rows[0]["levelName"]) + " " + rm.GetString("Caption_Details", ci);
            }
        }
        else
        {
            lblHead.Text = rm.GetString("btn_Add_Child_Level", ci);
        }
    }

    #endregion

    private void LoadStrings(CultureInfo ci)
    {
        lblHeader.Text = rm.GetString("Org_Level_Settings", ci);
        butAdd.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add_Child_Level",ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        grvLevel.Columns[4].HeaderText = rm.GetString("DeleteStatus", ci);
        grvLevel.Columns[2].HeaderText = rm.GetString("Child_Level", ci);
    }

    #region "********************Button functions*******************"
    protected void butAdd_Click(object sender, EventArgs e)
    {
        Response.Redirect("Organization_levelAdd.aspx");
    }

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        // This clears the level id that Page_Load stored, so the levels list is not tied to this
        // level any more.
        Session["levelid"] = null;
        Response.Redirect("Organization_levels.aspx");
    }
    #endregion

    protected void grvLevel_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // In each data row, the lbllev label in the first cell gets the localized delete text.
            Label lbllev = (Label)e.Row.Cells[0].FindControl("lbllev");
            lbllev.Text = rm.GetString("btn_Delete", ci);
        }
    }
}
