/*
 * Creates a CC mail group for one organization and designation pair and records which user groups
 * are copied on planned, unplanned, other and OD approval mails. Every request reads the active
 * language and user group from session and rechecks rights, redirecting away when viewing is not
 * allowed. On first load one dataset feeds both the organization list (table 0) and all four
 * checkbox lists (table 1). Choosing an organization rebinds the designation list. Saving rejects
 * a duplicate pair, inserts the group header to get its id, then writes one detail table per
 * checkbox list keyed by that id.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Resources;
using System.Globalization;
using System.Threading;
using System.Data;

using System.Web.UI.HtmlControls;
using System.Xml.Xsl;

using System.Web.Security;
using System.Security.Principal;
using DataAccessLayer;
using Microsoft.SqlServer.Server;
using System.Data.SqlClient;
using BusinessAccessLayer;
public partial class Organization_Settings_Organization_CCMailGroupAdd : Base.BasePage
{
    ShiftEvenData objShift = new ShiftEvenData();
    cls_Common objClassCommon = new cls_Common();
    CCGroupEventData_Angler objCCGroup = new CCGroupEventData_Angler();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    /// <summary>
    /// Filled only on the first request; on postbacks it stays an empty DataSet, which is why the
    /// binding methods that index its tables are called only inside the first-load branch.
    /// </summary>
    DataSet dsCCGroupDetails = new DataSet();
    /// <summary>
    /// Read from session on every load and passed to GetCCGroupDetails to scope what the lists
    /// offer.
    /// </summary>
    private string gstrUserGroupName = string.Empty;
    private System.Resources.ResourceManager rm;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        CultureInfo ci;
        string lang;
        // Requires Session_ActiveLanguage and, below, UserGroupName to be set, since ToString on a
        // missing session value throws before the page can render.
        lang = Session["Session_ActiveLanguage"].ToString();
        rm = new System.Resources.ResourceManager(lang, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);
        gstrUserGroupName = Session["UserGroupName"].ToString();
        // Runs on postbacks too and before any click handler, so the save button's visibility and
        // the view redirect are decided again on every request.
        UserRights();
        if (!IsPostBack)
        {
            dsCCGroupDetails = objCCGroup.GetCCGroupDetails(gstrUserGroupName, Session["LevelRights"].ToString());
            ddlOrganization.Focus();
            OrganizationBinding();
            UserGroupBinding();
            // Each subscription runs the whole of LB_PreRender, which titles every list, so one
            // firing would be enough. Handlers are attached only on this request or when
            // DesignationBinding runs.
            ddlOrganization.PreRender += new EventHandler(LB_PreRender);
            cblPlanned.PreRender += new EventHandler(LB_PreRender);
            cblUnPlanned.PreRender += new EventHandler(LB_PreRender);
            cblOthers.PreRender += new EventHandler(LB_PreRender);
            cblODApproval.PreRender += new EventHandler(LB_PreRender);
        }
        // Once both lists hold real choices (not the "0" placeholder), focus moves to the
        // designation list instead of the organization list.
        if (ddlOrganization.SelectedValue != "0" && ddlDesination.SelectedValue != "0")
        {
            ddlDesination.Focus();
        }
    }
    /// <summary>
    /// Binds only when table 0 has rows; with no rows the list is left as it is.
    /// </summary>
    private void OrganizationBinding()
    {
        if (dsCCGroupDetails != null)
        {
            if (dsCCGroupDetails.Tables[0].Rows.Count > 0)
            {
                ddlOrganization.DataSource = dsCCGroupDetails.Tables[0];
                ddlOrganization.DataTextField = "CompanyName";
                ddlOrganization.DataValueField = "CompanyId";
                ddlOrganization.DataBind();
            }
        }
    }
    /// <summary>
    /// Rebuilds the designation list for the given organization id, with a "-Select-" entry whose
    /// value is "0" at index 0. When no designations come back, that placeholder is the only
    /// choice.
    /// </summary>
    private void DesignationBinding(int LevelId)
    {
        ddlDesination.Items.Clear();
        ddlDesination.Items.Insert(0, "-Select-");
        // The value "0" is what Page_Load and the selection handler test for to tell that nothing
        // is chosen.
        ddlDesination.Items.FindByText("-Select-").Value = "0";
        DataSet dsDesignation = new DataSet();
        dsDesignation = objCCGroup.GetCCGroupDesignation(LevelId);
        if (dsDesignation != null)
        {
            if (dsDesignation.Tables[0].Rows.Count > 0)
            {
                ddlDesination.DataSource = dsDesignation.Tables[0];
                ddlDesination.DataTextField = "DesignationName";
                ddlDesination.DataValueField = "DesignationId";
                ddlDesination.DataBind();
            }
        }
        ddlDesination.PreRender += new EventHandler(LB_PreRender);
    }
    /// <summary>
    /// All four lists share table 1, so each offers the same user groups while their checked items
    /// stay independent.
    /// </summary>
    private void UserGroupBinding()
    {
        if (dsCCGroupDetails != null)
        {
            if (dsCCGroupDetails.Tables[1].Rows.Count > 0)
            {
                cblPlanned.DataSource = dsCCGroupDetails.Tables[1];
                cblUnPlanned.DataSource = dsCCGroupDetails.Tables[1];
                cblOthers.DataSource = dsCCGroupDetails.Tables[1];
                cblODApproval.DataSource = dsCCGroupDetails.Tables[1];
                cblPlanned.DataTextField = "UserGroupName";
                cblPlanned.DataValueField = "UserGroupId";
                cblUnPlanned.DataTextField = "UserGroupName";
                cblUnPlanned.DataValueField = "UserGroupId";
                cblOthers.DataTextField = "UserGroupName";
                cblOthers.DataValueField = "UserGroupId";
                cblODApproval.DataTextField = "UserGroupName";
                cblODApproval.DataValueField = "UserGroupId";
                cblPlanned.DataBind();
                cblUnPlanned.DataBind();
                cblOthers.DataBind();
                cblODApproval.DataBind();
            }
        }
    }
    private void LoadStrings(CultureInfo ci)
    {

    }
    /// <summary>
    /// Reads the first rights row for screen 115 and the session user group. viewPrv equal to 0
    /// redirects, as does getting no row at all. A null viewPrv lets the page show. btnSave is
    /// visible only when addPrv is exactly 1, so a null addPrv hides it.
    /// </summary>
    public void UserRights()
    {
        // Response.Redirect ends the request by aborting the thread. That abort is rethrown after
        // the empty catch, so redirects still happen, but any other error here is swallowed and
        // the page renders with btnSave as the markup left it.
        try
        {
            ds_Checkuser = objCheckUser.checkRights(115, Convert.ToInt32(Session["userGroup_Id"]), "");
            if (ds_Checkuser.Tables[0].Rows.Count > 0)
            {
                if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 0)
                {
                    Response.Redirect("OrganizationLandingPage.aspx");
                }
                if (ds_Checkuser.Tables[0].Rows[0]["addPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["addPrv"]) == 1)
                {
                    btnSave.Visible = true;
                }
                else
                {
                    btnSave.Visible = false;
                }
            }
            else
            {
                Response.Redirect("OrganizationLandingPage.aspx");
            }
        }
        catch
        {
        }
    }
    /// <summary>
    /// Builds an in-memory table with one row per checked planned item and passes it to the data
    /// layer in one call. For example, group id 12 with items "3" and "7" checked gives rows (12,3)
    /// and (12,7). With nothing checked, an empty table is still passed.
    /// </summary>
    public void InsertPlannedCC(int intCcGroupId)
    {
        DataTable TA_Tbl_CCGroup_Planned = new DataTable("TA_Tbl_CCGroup_Planned");
        DataColumn myDataColumnCCGroupId = new DataColumn("CCGroupID", System.Type.GetType("System.Int32"));
        DataColumn myDataColumnCcPlanned = new DataColumn("CC_Planned", System.Type.GetType("System.Int32"));
        TA_Tbl_CCGroup_Planned.Columns.Add(myDataColumnCCGroupId);
        TA_Tbl_CCGroup_Planned.Columns.Add(myDataColumnCcPlanned);

        DataRow myDataRow;
        foreach (ListItem item in cblPlanned.Items)
        {
            if (item.Selected == true)
            {
                myDataRow = TA_Tbl_CCGroup_Planned.NewRow();
                myDataRow.BeginEdit();
                myDataRow["CCGroupID"] = intCcGroupId;
                // The column is typed Int32, so the string item value is converted when it is
                // assigned.
                myDataRow["CC_Planned"] = item.Value;
                myDataRow.EndEdit();
                TA_Tbl_CCGroup_Planned.Rows.Add(myDataRow);
            }
        }
        objCCGroup.InsertInto_TA_Tbl_CCGroup_Planned(TA_Tbl_CCGroup_Planned);
    }
    /// <summary>
    /// Same row-building pattern as InsertPlannedCC, for the unplanned list and the CC_UnPlanned
    /// column.
    /// </summary>
    public void InsertUnPlannedCC(int intCcGroupId)
    {
        DataTable TA_Tbl_CCGroup_UnPlanned = new DataTable("TA_Tbl_CCGroup_UnPlanned");
        DataColumn myDataColumnCCGroupId = new DataColumn("CCGroupID", System.Type.GetType("System.Int32"));
        DataColumn myDataColumnCcUnPlanned = new DataColumn("CC_UnPlanned", System.Type.GetType("System.Int32"));
        TA_Tbl_CCGroup_UnPlanned.Columns.Add(myDataColumnCCGroupId);
        TA_Tbl_CCGroup_UnPlanned.Columns.Add(myDataColumnCcUnPlanned);

        DataRow myDataRow;
        foreach (ListItem item in cblUnPlanned.Items)
        {
            if (item.Selected == true)
            {
                myDataRow = TA_Tbl_CCGroup_UnPlanned.NewRow();
                myDataRow.BeginEdit();
                myDataRow["CCGroupID"] = intCcGroupId;
                myDataRow["CC_UnPlanned"] = item.Value;
                myDataRow.EndEdit();
                TA_Tbl_CCGroup_UnPlanned.Rows.Add(myDataRow);
            }
        }
        objCCGroup.InsertInto_TA_Tbl_CCGroup_UnPlanned(TA_Tbl_CCGroup_UnPlanned);
    }
    /// <summary>
    /// Same pattern for the others list, with the CC_Others column.
    /// </summary>
    public void InsertOthersCC(int intCcGroupId)
    {
        DataTable TA_Tbl_CCGroup_Others = new DataTable("TA_Tbl_CCGroup_Others");
        DataColumn myDataColumnCCGroupId = new DataColumn("CCGroupId", System.Type.GetType("System.Int32"));
        DataColumn myDataColumnCcOthers = new DataColumn("CC_Others", System.Type.GetType("System.Int32"));
        TA_Tbl_CCGroup_Others.Columns.Add(myDataColumnCCGroupId);
        TA_Tbl_CCGroup_Others.Columns.Add(myDataColumnCcOthers);

        DataRow myDataRow;
        foreach (ListItem item in cblOthers.Items)
        {
            if (item.Selected == true)
            {
                myDataRow = TA_Tbl_CCGroup_Others.NewRow();
                myDataRow.BeginEdit();
                // The column was created as "CCGroupId". DataRow lookup by name falls back to a
                // case-insensitive match, so "CCGroupID" reaches the same column.
                myDataRow["CCGroupID"] = intCcGroupId;
                myDataRow["CC_Others"] = item.Value;
                myDataRow.EndEdit();
                TA_Tbl_CCGroup_Others.Rows.Add(myDataRow);
            }
        }
        objCCGroup.InsertInto_TA_Tbl_CCGroup_Others(TA_Tbl_CCGroup_Others);
    }
    /// <summary>
    /// Same pattern for the OD approval list, with the CC_ODApproval column. As above, "CCGroupID"
    /// resolves to "CCGroupId" by case-insensitive lookup.
    /// </summary>
    public void InsertODApprovalCC(int intCcGroupId)
    {
        DataTable TA_Tbl_CCGroup_ODApproval = new DataTable("TA_Tbl_CCGroup_ODApproval");
        DataColumn myDataColumnCCGroupId = new DataColumn("CCGroupId", System.Type.GetType("System.Int32"));
        DataColumn myDataColumnCcODApproval = new DataColumn("CC_ODApproval", System.Type.GetType("System.Int32"));
        TA_Tbl_CCGroup_ODApproval.Columns.Add(myDataColumnCCGroupId);
        TA_Tbl_CCGroup_ODApproval.Columns.Add(myDataColumnCcODApproval);

        DataRow myDataRow;
        foreach (ListItem item in cblODApproval.Items)
        {
            if (item.Selected == true)
            {
                myDataRow = TA_Tbl_CCGroup_ODApproval.NewRow();
                myDataRow.BeginEdit();
                myDataRow["CCGroupID"] = intCcGroupId;
                myDataRow["CC_ODApproval"] = item.Value;
                myDataRow.EndEdit();
                TA_Tbl_CCGroup_ODApproval.Rows.Add(myDataRow);
            }
        }
        objCCGroup.InsertInto_TA_Tbl_CCGroup_ODApproval(TA_Tbl_CCGroup_ODApproval);
    }
    protected void ddlOrganization_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Selecting the "0" placeholder still rebinds, calling DesignationBinding(0), which leaves
        // whatever the data layer returns for id 0.
        DesignationBinding(Convert.ToInt16(ddlOrganization.SelectedValue));
        if (ddlOrganization.SelectedValue != "0")
        {
            ddlDesination.Focus();
        }
        else
        {
            ddlOrganization.Focus();
        }
    }
    /// <summary>
    /// Copies each item's text into its HTML title attribute so browsers show the full name as a
    /// tooltip, which helps when names are cut off by the list width.
    /// </summary>
    void LB_PreRender(object sender, EventArgs e)
    {
        foreach (ListItem itm in ddlOrganization.Items)
        {
            itm.Attributes.Add("title", itm.Text);
        }
        foreach (ListItem itm in ddlDesination.Items)
        {
            itm.Attributes.Add("title", itm.Text);
        }
        foreach (ListItem itm in cblPlanned.Items)
        {
            itm.Attributes.Add("title", itm.Text);
        }
        foreach (ListItem itm in cblUnPlanned.Items)
        {
            itm.Attributes.Add("title", itm.Text);
        }
        foreach (ListItem itm in cblOthers.Items)
        {
            itm.Attributes.Add("title", itm.Text);
        }
        foreach (ListItem itm in cblODApproval.Items)
        {
            itm.Attributes.Add("title", itm.Text);
        }
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("Organization_CCMailGroup.aspx");
    }
    /// <summary>
    /// The order matters: the duplicate check comes first, then the header insert, which returns
    /// the new group id that every detail row needs, then the four detail inserts, then the success
    /// message and redirect.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        int intCount = objCCGroup.CheckCcGroupExists(Convert.ToInt32(ddlOrganization.SelectedValue), Convert.ToInt32(ddlDesination.SelectedValue));
        // Any nonzero count for this organization and designation stops the save before anything
        // is written.
        if (intCount != 0)
        {
            Message("CC group already exists");
            return;
        }
        int intGroupId;
        int intCCPlanned;
        int intCCUnPlanned;
        intGroupId = 0;
        intCCPlanned = 0;
        intCCUnPlanned = 0;
        // If neither radio button in a pair is checked, the flag keeps its initial 0, the same as
        // "No".
        if (rbYes_Planned.Checked == true)
        {
            intCCPlanned = 1;
        }
        else if (rbNo_Planned.Checked == true)
        {
            intCCPlanned = 0;
        }
        if (rbYes_UnPlanned.Checked == true)
        {
            intCCUnPlanned = 1;
        }
        else if (rbNo_UnPlanned.Checked == true)
        {
            intCCUnPlanned = 0;
        }
        // The "I" mode inserts the header. Its return value becomes the CCGroupID for all four
        // detail tables, so the detail inserts must run after this call.
        intGroupId = objCCGroup.InsertUpdateDelete_CCGroup(Convert.ToInt32(ddlOrganization.SelectedValue), Convert.ToInt32(ddlDesination.SelectedValue), intCCPlanned, intCCUnPlanned, "I");
        InsertPlannedCC(intGroupId);
        InsertUnPlannedCC(intGroupId);
        InsertOthersCC(intGroupId);
        InsertODApprovalCC(intGroupId);
        MessageWithRedirect("CC group saved succesfully", "Organization_CCMailGroup.aspx");
    }
}
