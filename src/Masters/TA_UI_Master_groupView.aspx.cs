/*
 * Code-behind for a page that lists user groups in a GridView, translates its labels and shows the
 * add button only to groups with add rights. Page_Load builds a ResourceManager from the session
 * language and takes the current thread culture. LoadStrings and the grid row handlers read all
 * their text through these shared rm and ci fields, so Page_Load must set them before any binding.
 * Search and Clear bind the grid by pointing its DataSourceID at ObjectDataSource1. Each data row
 * then hides its delete link or dashboard link depending on lookups.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Resources;
using System.Threading;
using System.Globalization;
using System.Text;
using BusinessAccessLayer;
public partial class Masters_TA_UI_Master_groupView : Base.BasePage
{
    private ResourceManager rm;
    private CultureInfo ci;
    private string strSetAlert;
    cls_Common objcommon = new cls_Common();
    /// <summary>
    /// Written once for each data row in grdViewUserGroup_RowCreated, so after a bind it holds only
    /// the last row's result.
    /// </summary>
    int dashboard = 0;
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        if (!Page.IsPostBack)
        {
            // Runs only on the first request, not on postbacks. The 21 here is the same number
            // passed to checkRights below.
            objcommon.menu("Previlege", "21");
        }
        string strCltre;
        strCltre = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name is whatever string the session holds as the active language, and
        // the resources are loaded from the App_GlobalResources assembly.
        rm = new System.Resources.ResourceManager(strCltre, System.Reflection.Assembly.Load("App_GlobalResources"));
        // Lookups use the thread's culture, not the session language, to pick culture-specific
        // resources.
        ci = Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        // Uses += on a field that starts as null, which .NET concatenates as empty. The two
        // translated alert texts are embedded unescaped between single quotes in the script.
        strSetAlert += "<script language='javascript'>";
        strSetAlert += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "','" + rm.GetString("Alert_AreyousuretoDelete", ci) + "');";
        strSetAlert += "</script>";
        Page.RegisterStartupScript("MaxLengthh", strSetAlert);


        //check rights and show or hide the add button
        Cls_CheckUser cuser = new Cls_CheckUser();
        System.Data.DataSet dschkUsers = cuser.checkRights(21, Convert.ToInt32(Session["userGroup_Id"]), " ");
        // An empty result means the user's group has no rights row for this page, so the user is
        // sent away. Otherwise btn_add shows only when addPrv is exactly 1, and a DBNull or any
        // other value hides it.
        if (dschkUsers.Tables[0].Rows.Count > 0)
        { 
            if (dschkUsers.Tables[0].Rows[0]["addPrv"] != System.DBNull.Value && Convert.ToInt32(dschkUsers.Tables[0].Rows[0]["addPrv"]) == 1)
            {
                btn_add.Visible = true;
            }
            else
            {
                btn_add.Visible = false;
            }    
        }
        else
        {
            // Redirect with one argument ends the current response, so the code after it does not
            // run.
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
    //load labels
    private void LoadStrings(CultureInfo ci)
    {
        lbl_HeaderUserGroups.Text = rm.GetString("Menu_Masters_UserGroups", ci);
        btn_add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add", ci);
        grdViewUserGroup.Columns[0].HeaderText = rm.GetString("AddGroups_GroupName", ci);
        lbl_GroupName.Text = rm.GetString("AddGroups_GroupName", ci);
        btn_Search.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Search", ci);
        btn_Clear.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Clear", ci);

        lblFilter.Text = rm.GetString("lblFilter", ci);
    }
    // Search the user group for specified value.
    private void FillGrid_Search()
    {
        // Writing the trimmed text back makes the box show exactly what was searched on. A blank
        // entry shows an alert and unbinds the grid instead of searching.
        string txt_group = txt_GroupName.Text.Trim();
        txt_GroupName.Text = txt_group;
        if(txt_group == string.Empty)
        {
            Message(rm.GetString("Alert_Pleasetypethegroupnametosearch", ci));
            grdViewUserGroup.Columns.Clear(); grdViewUserGroup.DataSourceID = "";
            txt_GroupName.Focus();
        }
        else
        {
            grdViewUserGroup.DataSourceID = ObjectDataSource1.ID;
        }
    }
    public void GetEmptyText(object sender, EventArgs e)
    {
        Label lblNoRecords = (Label)sender;
        lblNoRecords.Text = rm.GetString("Alert_Norecordsfound", ci);
    }
    // Clear the searching box and set default view
    protected void btn_Clear_Click(object sender, EventArgs e)
    {
        txt_GroupName.Text = string.Empty;
        // Empties the search box and rebinds the grid to ObjectDataSource1.
        grdViewUserGroup.DataSourceID = ObjectDataSource1.ID;
    }
    protected void btn_Search_Click(object sender, EventArgs e)
    {
        FillGrid_Search();
    }
    protected void btn_add_Click(object sender, EventArgs e)
    {
        // The add page reads the session from the session cookie.
        Response.Redirect("TA_UI_Master_groupAdd.aspx");
    }
    protected void grdViewUserGroup_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            int intUserGroupId = Convert.ToInt16(((Label)e.Row.Cells[0].FindControl("lblID")).Text);
            userRightsEventData obj = new userRightsEventData();
            System.Data.DataSet dschk = new System.Data.DataSet();
            // When the lookup returns a positive recCount for this group, the delete link and its
            // separator are hidden. An empty table or a DBNull count leaves them visible.
            dschk = obj.CheckUserGroupForDel(intUserGroupId, "C");
            if (dschk.Tables[0].Rows.Count > 0)
            {
                if (dschk.Tables[0].Rows[0]["recCount"] != System.DBNull.Value)
                {
                    if (Convert.ToInt16(dschk.Tables[0].Rows[0]["recCount"]) > 0)
                    {
                        Label Delete = (Label)e.Row.Cells[0].FindControl("lblDele");
                        Delete.Visible = false;
                        Delete = (Label)e.Row.Cells[0].FindControl("lblSep");
                        Delete.Visible = false;
                    }
                }
            }

            Label EditLevel = (Label)e.Row.Cells[0].FindControl("lblEditLevel");
            EditLevel.Text = rm.GetString("LevelWiseRights", ci);
            EditLevel.ToolTip = rm.GetString("lblEditgrouprights", ci);

            Label EditHLevel = (Label)e.Row.Cells[0].FindControl("lblHId");
            EditHLevel.ToolTip = rm.GetString("lblEditLevelwiseRights", ci);

            Label Edit = (Label)e.Row.Cells[0].FindControl("lblEdit");
            Edit.Text = rm.GetString("ModuleRights", ci);
            Edit.ToolTip = rm.GetString("lblEditgrouprights", ci);

            Label Delete1 = (Label)e.Row.Cells[0].FindControl("lblDele");
            Delete1.Text = rm.GetString("btn_Delete",ci);
            Delete1.ToolTip = rm.GetString("lblEditgrouprights", ci);

            Label lbldashboard = (Label)e.Row.Cells[0].FindControl("lblDashboard");
            lbldashboard.Text = rm.GetString("lblDashboardRights",ci);
            lbldashboard.ToolTip = rm.GetString("lblEditgrouprights", ci);
        }
    }
    protected void grdViewUserGroup_RowCreated(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Called once per data row. A result of 0 hides the dashboard link and its slash, and
            // the null checks allow templates without those labels.
            dashboard = objcommon.CheckPageExistsInLicense(179);
            if (dashboard == 0)
            {
                Label lblDashBoard = (Label)e.Row.FindControl("lblDashboard");
                Label lblForwardSlash = (Label)e.Row.FindControl("lblslash");
                if (lblDashBoard != null)
                    lblDashBoard.Visible = false;
                if (lblForwardSlash != null)
                    lblForwardSlash.Visible = false;
            }
        }
    }
}
