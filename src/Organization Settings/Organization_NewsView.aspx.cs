/*
 * Shows news and event entries in a grid and lets users with the right privileges soft-delete,
 * restore or permanently delete the rows picked on the client. Page_Load checks rights for screen
 * 53 and loads localized captions and alert texts. It then hides the restore and purge controls
 * from every group except SuperAdmin. The picked ids reach the server in hdnSelectRow, and each
 * button passes that string and the session's employee id to NewsEventData before the list
 * reloads. While rows render, GridView1_HtmlRowCreated localizes the deleted flag and gathers
 * deleted ids into hdnDeletedData for the client script.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BusinessAccessLayer.Masters.NewsEventsTableAdapters;
using BusinessAccessLayer;
using System.Globalization;
using System.Resources;
using System.Reflection;
using System.Threading;
using Base;
using DevExpress.Web;
using System.Data.SqlClient;

/// <summary>
/// IRequiresSessionState gives every handler session access, which they need for the grid style,
/// language, user group, group id and employee id.
/// </summary>
public class Organization_Settings_Organization_NewsView : BasePage, System.Web.SessionState.IRequiresSessionState
{
    #region Controls
    protected Label lbl_Header;
    protected SiteMapPath site;
    protected HiddenField hdnSelectRow;
    protected HiddenField hdnGetAllid;
    protected ASPxGridView GridView1;
    protected ObjectDataSource ObjectDataSource1;
    protected LinkButton btn_add;
    protected LinkButton btn_Delete;
    protected LinkButton btn_Restore;
    protected HiddenField hdnDeletedData;
    protected LinkButton btn_PermanentDelete;
    #endregion
    #region Variables
    /// <summary>
    /// Shared by the three button handlers, each of which passes it the raw id string from
    /// hdnSelectRow.
    /// </summary>
    NewsEventData objNews = new NewsEventData();
    private string gstrUserGroupName = string.Empty;
    cls_Common objcommon = new cls_Common();
    #endregion
    #region Multi_Language

    /// <summary>
    /// Typed views of the request's profile and application instance, obtained by casting what the
    /// context already holds.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }
    #endregion

    /// <summary>
    /// Page_Load rebuilds rm and ci on every request, and the button handlers read them, so the
    /// handlers depend on Page_Load having run earlier in the same request, as the page lifecycle
    /// ensures.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
    string source_Language;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        #region Multiple Language
        // The grid stylesheet path is read from session on every request, so an empty session
        // value gives an empty path.
        GridView1.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
        string inlineScript="";
        if (!Page.IsPostBack)
        {
            // The page check and menu setup run only on the first load; postbacks skip them.
            CheckPages(0);
            objcommon.menu("Others", "53");
        }
        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session's active language is used as the resource base name, so strings come from
        // that language's set in App_GlobalResources, looked up for the thread's current culture.
        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);
        inlineScript = "";
        inlineScript += "<script language='javascript'>";
        // RestoreAlert receives five localized messages by position: no records, confirm restore,
        // not deleted, nothing selected, and no deleted records. The client function reads them in
        // this order, so any reorder here must be matched there.
        inlineScript += "RestoreAlert('" + rm.GetString("Alert_Norecordsfound", ci) + "','" + rm.GetString("Alert_Areyousuretorestore", ci) + "','" + rm.GetString("Alert_Selecteddataisnotindeletedstatus", ci) + "','" + rm.GetString("Alert_Selectdatatorestore", ci) + "','" + rm.GetString("Alert_Nodeletedrecordsavailable", ci) + "');";
        inlineScript += "</script>";
        Page.RegisterStartupScript("RestoreAlert", inlineScript);
        #endregion
        // UserRights runs before the group check below, so for non-SuperAdmin users the check
        // overrides any visibility that the delete right gave to restore and permanent delete.
        UserRights();
        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);

        if (gstrUserGroupName != "SuperAdmin")
        {
            // Column 5 carries the delete-status caption set in LoadStrings, and only SuperAdmin
            // sees it.
            this.GridView1.Columns[5].Visible = false;
            btn_Restore.Visible = false;
            btn_PermanentDelete.Visible = false;
        }

        btn_add.Focus();
    }

    #region Button_Code

    protected void btn_add_Click(object sender, EventArgs e)
    {
        Response.Redirect("Organization_News.aspx");
    }

    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        // With no selection the data call is skipped, but the success alert still shows and the
        // page still reloads.
        if (hdnSelectRow.Value != string.Empty)
        {
            objNews.temporaryDeleteNews(hdnSelectRow.Value, Convert.ToString(Session["EmpAutoID"]));
        }
        // location.replace reloads the list in place of the current history entry.
        string jsString1 = "alert('" + rm.GetString("Alert_NewsEvents_Deleted_Successfully", ci) + ".');location.replace('Organization_NewsView.aspx');";
        Page.ClientScript.RegisterStartupScript(this.GetType(), "alertBox", jsString1, true);
    }


    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        if (hdnSelectRow.Value != string.Empty)
        {
            objNews.restoreNews(hdnSelectRow.Value, Convert.ToString(Session["EmpAutoID"]));
        }
        // Restore reloads through a server-side redirect rather than an alert.
        Response.Redirect("Organization_NewsView.aspx");
    }
    /// <summary>
    /// Permanent delete follows the same path as soft delete, with the same empty-selection
    /// behaviour and a reload through location.replace.
    /// </summary>
    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        if (hdnSelectRow.Value != string.Empty)
        {
            objNews.permanentDeleteNews(hdnSelectRow.Value, Convert.ToString(Session["EmpAutoID"]));
        }
        string jsString = "alert('News Events deleted successfully');location.replace('Organization_NewsView.aspx');";

        Page.ClientScript.RegisterStartupScript(this.GetType(), "alertBox", jsString, true);
    }

    #endregion

    #region CodeFor_Multilanguage

    /// <summary>
    /// Captions are set by column index 1 to 5, so they follow the column order in the grid markup;
    /// adding or moving a column there shifts every caption.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_Header.Text = rm.GetString("UserGroups_NewsEvents", ci);
        btn_add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add", ci);
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        GridView1.Columns[5].Caption = rm.GetString("DeleteStatus", ci);
        GridView1.Columns[4].Caption = rm.GetString("Designation_DesignationDesc", ci);
        GridView1.Columns[3].Caption = rm.GetString("NewsEvents_Title", ci);
        GridView1.Columns[2].Caption = rm.GetString("OnDuty_OutDate", ci);
        GridView1.Columns[1].Caption = rm.GetString("OnDuty_InDate", ci);
        btn_Restore.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore", ci);
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_PermanentDelete", ci);
      
    }

    #endregion

    #region UserRights

    /// <summary>
    /// Rights come from the first row that checkRights returns for screen 53 and the session user
    /// group. A null privilege counts as not granted, and no row at all sends the user to the
    /// landing page.
    /// </summary>
    private void UserRights()
    {
        Cls_CheckUser UserRights = new Cls_CheckUser();
        DataSet dsRights = UserRights.checkRights(53, Convert.ToInt32(Session["userGroup_Id"]), " ");
        if (dsRights.Tables[0].Rows.Count > 0)
        {
            if (dsRights.Tables[0].Rows[0]["addPrv"] != DBNull.Value && Convert.ToInt32(dsRights.Tables[0].Rows[0]["addPrv"]) == 1)
            {
                btn_add.Visible = true;
            }
            else
            {
                btn_add.Visible = false;
            }
            if (dsRights.Tables[0].Rows[0]["deletePrv"] != DBNull.Value && Convert.ToInt32(dsRights.Tables[0].Rows[0]["deletePrv"]) == 1)
            {
                btn_Delete.Visible = true;
                // Column 0 and the delete, restore and purge buttons all depend on the delete
                // privilege.
                GridView1.Columns[0].Visible = true;
                btn_PermanentDelete.Visible = true;
                btn_Restore.Visible = true;
            }
            else
            {
                btn_Delete.Visible = false;
                btn_PermanentDelete.Visible = false;
                btn_Restore.Visible = false;
                GridView1.Columns[0].Visible = false;
            }
        }
        else
        {
            Response.Redirect("OrganizationLandingPage.aspx");
        }
    }

    #endregion

    /// <summary>
    /// Runs once for each rendered row. It calls base.Page_Load and rebuilds rm and ci from the
    /// session language before it reads the row's lblIsDeleted template label.
    /// </summary>
    protected void GridView1_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        base.Page_Load(sender, e);
        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);

        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        if (e.RowType == GridViewRowType.Data)
        {
            Label lblIsDeleted = (Label)GridView1.FindRowCellTemplateControl(e.VisibleIndex, null, "lblIsDeleted");

            if (lblIsDeleted != null)
            {

                // The label may hold the raw "True" or the already localized value, so both are
                // tested before the text is painted red.
                if (lblIsDeleted.Text == "True" || lblIsDeleted.Text == rm.GetString("Grid_True", ci))
                {

                    lblIsDeleted.ForeColor = System.Drawing.Color.Red;
                }
            }
            if (lblIsDeleted != null)
            {
                if (lblIsDeleted.Text == "True")
                {
                    lblIsDeleted.Text = rm.GetString("Grid_True", ci);
                    // Deleted ids build up comma-separated without repeats: first "7", then
                    // "7,12". A later row with id 7 is found by Split and IndexOf and skipped.
                    if (hdnDeletedData.Value == string.Empty)
                    {
                        hdnDeletedData.Value = e.GetValue("NewsEvent_Id").ToString();
                    }
                    else
                    {
                        if (Array.IndexOf(hdnDeletedData.Value.Split(','), e.GetValue("NewsEvent_Id").ToString()) < 0)
                        {
                            hdnDeletedData.Value = hdnDeletedData.Value + "," + e.GetValue("NewsEvent_Id").ToString();
                        }
                    }
                }
                else if (lblIsDeleted.Text == "False")
                {
                    // Rows that are not deleted get the localized false text and add nothing to
                    // the list.
                    lblIsDeleted.Text = rm.GetString("Grid_False", ci);
                }
            }
        }
    }

}
