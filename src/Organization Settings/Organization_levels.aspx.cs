/*
 * Shows the organization levels in a DevExpress grid, with captions localized through a
 * ResourceManager picked by the session language. It also shows or hides the add, delete, edit and
 * view controls according to the rights returned for the user's group on menu item 47. Page_Load
 * must build rm and ci before LoadStrings and UserRights run, and the delete and update handlers
 * later use the same fields to build their alert text. Deletes go through levelsEventData.DelLev
 * with mode "D", and a startup script then alerts and reloads the page. The grid's update result
 * picks either the saved alert or the duplicate-name alert.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Resources;
using System.Threading;
using System.Globalization;


public partial class Organization_Settings_Organization_Levels : Base.BasePage
{
    #region "Class Object"
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    string gstrUserGroupName = string.Empty;
    cls_Common objCommon = new cls_Common();
    /// <summary>
    /// Set again on every request in Page_Load from the session language, and read by every handler
    /// below, so those handlers depend on Page_Load having run first in the same request.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
    #endregion
    #region "Page_Load"
    /// <summary>
    /// Page_Load
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected override void Page_Load(object sender, EventArgs e)
    {
        //Base Class Method Page Load     
        base.Page_Load(sender, e);

        // Applied on every request, postbacks included, because the grid styling is not kept
        // between requests here.
        grvLevel.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
        if (!(this.Page.IsPostBack))
        {

            //Menu Colour
            objCommon.menu("OrgSettings", "47");
        }

        //Session Stored In Language
        string Sess_Language;
        Sess_Language = Convert.ToString(Session["Session_ActiveLanguage"]);

        // The session language string is used as the resource base name inside the
        // App_GlobalResources assembly.
        rm = new ResourceManager(Sess_Language, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        //Calling Resource String Function
        LoadStrings(ci);
        //User Rights Section
        UserRights();
        btn_Delete.Focus();
    }
    #endregion

    #region "Delete Button"
    /// <summary>
    /// btn_delete_Click_1
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_delete_Click_1(object sender, EventArgs e)
    {
        //Calling Function Files
        levelsEventData objLevels = new levelsEventData();
        // The sender is the row's delete link, and its CommandName carries the level id.
        LinkButton lnk_del = sender as LinkButton;
        // Parsed to Int32 and then turned back into a string, so a non-numeric CommandName throws
        // a FormatException before DelLev is called.
        Int32 intLockid = Convert.ToInt32(lnk_del.CommandName);
        objLevels.DelLev(Convert.ToString(intLockid), "D");

        string strScript;
        // location.replace reloads the list without adding a browser history entry, so the grid
        // rebinds without the deleted level.
        strScript = "alert('"+rm.GetString("Alert_Level_Settings_Deleted_Successfully",ci)+"');location.replace('Organization_levels.aspx');";
        Page.ClientScript.RegisterStartupScript(GetType(), "alertBox", strScript, true);
    }
    #endregion

    #region "Add Level Button Section"
    /// <summary>
    /// butAdd_Click
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void butAdd_Click(object sender, EventArgs e)
    {
        //Response Direct Page
        Response.Redirect("Organization_levelAdd.aspx");
    }
    #endregion

    #region "Delete Button"
    /// <summary>
    /// btn_Delete_Click
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        levelsEventData objLevels = new levelsEventData();

        // hdnSelectRow carries the rows chosen on the client. When it is empty, nothing is
        // deleted, but the success alert below is still registered.
        if (hdnSelectRow.Value != string.Empty)
        {
            objLevels.DelLev(hdnSelectRow.Value, "D");
        }
        //Alert Message Alert_Level_Settings_Deleted_Successfully
        string strScript;
        strScript = "alert('" + rm.GetString("Alert_Level_Settings_Deleted_Successfully", ci) + "');location.replace('Organization_levels.aspx');";
        Page.ClientScript.RegisterStartupScript(GetType(), "alertBox", strScript, true);
    }
    #endregion

    #region "Resource Section"
    /// <summary>
    /// LoadStrings
    /// </summary>
    /// <param name="ci"></param>

    private void LoadStrings(CultureInfo ci)
    {
        // The non-breaking spaces pad the button text away from its icon or edge.
        butAdd.Text = "&nbsp;&nbsp;" + rm.GetString("btn_AddNewLevel", ci);
        btn_Delete.Text = "&nbsp;&nbsp;"+ rm.GetString("btn_Delete", ci);
        // Captions are tied to fixed column positions: 1 is the level id, 2 the name, 3 the parent
        // id and 4 the edit column. Reordering the grid's columns changes which caption each
        // column gets.
        grvLevel.Columns[1].Caption = rm.GetString("Level_Id", ci);
        grvLevel.Columns[3].Caption = rm.GetString("Parent_Id", ci);
        grvLevel.Columns[2].Caption = rm.GetString("LevelDetails_LevelName", ci);
        grvLevel.Columns[4].Caption = rm.GetString("Grid_Edit", ci);
        lblTitle.Text = rm.GetString("Org_Level_Settings", ci);
    }
    #endregion

    #region "User Rights"
    /// <summary>
    /// UserRights
    /// </summary>
    private void UserRights()
    {
        // Any exception in this block is swallowed, which leaves the buttons and columns as the
        // markup declared them.
        try
        {
            int iUsergroupId = Convert.ToInt32(Session["userGroup_Id"]);

            ds_Checkuser = objCheckUser.checkRights(47, iUsergroupId, "");

            // With no rights row for the group, the user is sent to the landing page.
            if (ds_Checkuser.Tables[0].Rows.Count > 0)
            {
                //Add Rights
                if (ds_Checkuser.Tables[0].Rows[0]["addPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["addPrv"]) == 1)
                {
                     // Even with add rights, the add button appears only while the grid shows no
                     // rows. For example, a VisibleRowCount of 3 hides it.
                     if (grvLevel.VisibleRowCount > 0)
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
                //Delete Rights
                if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1)
                {
                    // Delete rights switch column 0 and column 6 together with the bulk delete
                    // button.
                    grvLevel.Columns[0].Visible = true;
                    grvLevel.Columns[6].Visible = true;
                    btn_Delete.Visible = true;
                }
                else
                {
                    grvLevel.Columns[0].Visible = false;
                    grvLevel.Columns[6].Visible = false;
                    btn_Delete.Visible = false;
                }
                //Modify Rights
                if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1)
                {
                    // Column 4 is the edit column captioned in LoadStrings.
                    grvLevel.Columns[4].Visible = true;
                }
                else
                {
                    grvLevel.Columns[4].Visible = false;
                }
                //View Rights
                if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1)
                {
                    grvLevel.Columns[5].Visible = true;
                }
                else
                {
                    grvLevel.Columns[5].Visible = false;
                }

            }
            else
            {
                Response.Redirect("OrganizationLandingPage.aspx");
            }

        }
        catch { }
    }
    #endregion

    /// <summary>
    /// ObjectDataSource1_Updated
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ObjectDataSource1_Updated(object sender, ObjectDataSourceStatusEventArgs e)
    {
        //Alert Message
        DataSet ds_levelname = new DataSet();
        // The data source's return value is expected to be a DataSet whose first cell is a status
        // code.
        ds_levelname = (DataSet)e.ReturnValue;
        if ((ds_levelname != null) && (ds_levelname.Tables.Count > 0) && (ds_levelname.Tables[0].Rows.Count > 0))
        {
            // A first cell of "0" shows the saved alert. Any other value, DBNull included, shows
            // the name-already-exists alert, so "1" gives the duplicate message.
            if ((ds_levelname.Tables[0].Rows[0][0] != DBNull.Value) && (Convert.ToString(ds_levelname.Tables[0].Rows[0][0]) == "0"))
            {
                this.Page.RegisterStartupScript("Alert", "<script>alert('" + rm.GetString("Alert_Level_Settings_Saved_Successfully", ci) + "');</script>");
            }
            else
            {
                this.Page.RegisterStartupScript("Alert", "<script>alert('" + rm.GetString("Alert_Levelnamealreadyexits", ci) + "');</script>");
            }
        }     
    }
    /// <summary>
    /// grvLevel_HtmlRowCreated
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void grvLevel_HtmlRowCreated(object sender, DevExpress.Web.ASPxGridViewTableRowEventArgs e)
    {        
        // Only data rows carry the btnDelete template control, so header and footer rows are
        // skipped.
        if (e.RowType == DevExpress.Web.GridViewRowType.Data)
        {
            LinkButton imgBtn = grvLevel.FindRowCellTemplateControl(e.VisibleIndex, null, "btnDelete") as LinkButton;
            if (imgBtn != null)
            {
                if (imgBtn.Enabled == false)
                {
                    // A disabled delete link loses its client click script, so clicking it runs
                    // nothing on the client.
                    imgBtn.OnClientClick = null;
                }
            }
        }    
    }
}
