/*
 * Lets a user edit or delete one CC mail group, identified by the CCGroupId query string value,
 * which ties a company and designation to the user groups copied on four kinds of mail (planned,
 * unplanned, others, OD approval). On first load, Page_Load checks rights, reads the group's
 * stored record and the lists of companies and user groups, binds the drop-downs and checkbox
 * lists, then ticks the stored selections and sets the two second-level radio pairs. The level and
 * designation ids are kept in ViewState because fields are reset on every request. Modify updates
 * the parent record, then replaces each category's child rows through a delete followed by a bulk
 * insert.
 */
using System;
using System.Globalization;
using System.Resources;
using System.Reflection;
using System.Threading;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Organization_Settings_Organization_CCMailGroupModify : Base.BasePage
{
    #region Declcarations
    ShiftEvenData objShift = new ShiftEvenData();
    cls_Common objClassCommon = new cls_Common();
    CCGroupEventData_Angler objCCGroup = new CCGroupEventData_Angler();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    /// <summary>
    /// Rights rows returned by checkRights; only the first row of table 0 is read.
    /// </summary>
    DataSet ds_Checkuser = new DataSet();
    /// <summary>
    /// Table 0 feeds the organization drop-down (CompanyName/CompanyId) and table 1 feeds all four
    /// checkbox lists (UserGroupName/UserGroupId).
    /// </summary>
    DataSet dsCCGroupDetails = new DataSet();
    /// <summary>
    /// Table 0 holds the group's header row (LevelID, DesignationID, the two MailTo_SecondLevel
    /// flags); tables 1 to 4 hold the stored user group ids for the Planned, UnPlanned, Others and
    /// ODApproval lists, in that order.
    /// </summary>
    DataSet dsCCGroupById = new DataSet();

    string gstrUserGroupName = string.Empty;
    ResourceManager rm;
    /// <summary>
    /// These three ids live only for one request; the level and designation are copied into
    /// ViewState so the Modify click can still read them.
    /// </summary>
    int intLevelId;
    int intDesignationId;
    int intCCGroupId;
    #endregion
    #region Page Load
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        String lan = Session["Session_ActiveLanguage"].ToString();
        // The active language string from session is used as the resource base name, looked up in
        // the App_GlobalResources assembly.
        rm = new ResourceManager(lan, Assembly.Load("App_GlobalResources"));
        CultureInfo ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);
        UserRights();

        gstrUserGroupName = Session["UserGroupName"].ToString();
        // Read on every request, before the postback check, because the Modify and Delete handlers
        // use this id and the field starts at zero on each new page instance; a missing or
        // non-numeric query value throws here.
        intCCGroupId = Convert.ToInt32(Request.QueryString["CCGroupId"].ToString());
        if (!IsPostBack)
        {
            dsCCGroupById = objCCGroup.GetCCGroupById(intCCGroupId);

            if (dsCCGroupById.Tables[0] != null)
            {
                if (dsCCGroupById.Tables[0].Rows.Count > 0)
                {
                    // Convert.ToInt16 throws OverflowException for values outside -32768 to 32767,
                    // although the result is stored in an int.
                    intLevelId = Convert.ToInt16(dsCCGroupById.Tables[0].Rows[0]["LevelID"].ToString());
                    this.ViewState["LevelID"] = intLevelId;
                    intDesignationId = Convert.ToInt16(dsCCGroupById.Tables[0].Rows[0]["DesignationID"].ToString());
                    this.ViewState["DesignationId"] = intDesignationId;
                }
            }
             
            // Both lists must be bound before any SelectedValue is set or CheckUserGroups runs,
            // since those steps look items up by value among the bound items.
            dsCCGroupDetails = objCCGroup.GetCCGroupDetails(gstrUserGroupName, Session["LevelRights"].ToString());     

            ddlOrganization.Focus();
            OrganizationBinding();
            UserGroupBinding();
           
            // The same handler is attached to all four lists, so it runs once per list; each run
            // writes the same title values again, so the output is unchanged.
            cblPlanned.PreRender += new EventHandler(LB_PreRender);
            cblUnPlanned.PreRender += new EventHandler(LB_PreRender);
            cblOthers.PreRender += new EventHandler(LB_PreRender);
            cblODApproval.PreRender += new EventHandler(LB_PreRender);
            // The designation list is filled for the stored level before its stored designation is
            // selected; setting SelectedValue to a value absent from the list throws.
            DesignationBinding(intLevelId);
            ddlOrganization.SelectedValue = Convert.ToString(intLevelId);
            ddlDesination.SelectedValue = Convert.ToString(intDesignationId);

            lblOrganizationData.Text = ddlOrganization.SelectedItem.Text;
            lblDesignationData.Text = ddlDesination.SelectedItem.Text;

            // Ticks the stored user groups; this must follow UserGroupBinding so the items exist.
            CheckUserGroups();

            // A stored flag of 1 checks Yes; any other value, such as 0, checks No, so one button
            // of the pair is always set.
            if (Convert.ToInt16(dsCCGroupById.Tables[0].Rows[0]["MailTo_SecondLevel_Planned"]) == 1)
            {
                rbYes_Planned.Checked = true;
                rbNo_Planned.Checked = false;
            }
            else
            {
                rbNo_Planned.Checked = true;
                rbYes_Planned.Checked = false;
            }

            if (Convert.ToInt16(dsCCGroupById.Tables[0].Rows[0]["MailTo_SecondLevel_UnPlanned"]) == 1)
            {
                rbYes_UnPlanned.Checked = true;
                rbNo_UnPlanned.Checked = false;
            }
            else
            {
                rbNo_UnPlanned.Checked = true;
                rbYes_UnPlanned.Checked = false;
            }
        }
    }

    /// <summary>
    /// Ticks every item whose value matches a stored id. Ids with no matching item, such as a user
    /// group no longer returned by GetCCGroupDetails, are skipped without error, and a duplicate id
    /// just ticks the same item again.
    /// </summary>
    private void CheckUserGroups()
    {
        if (dsCCGroupById.Tables[1] != null)
        {
            if (dsCCGroupById.Tables[1].Rows.Count > 0)
            {
                foreach (DataRow dr in dsCCGroupById.Tables[1].Rows)
                {
                    ListItem item = cblPlanned.Items.FindByValue(dr["CC_Planned"].ToString());
                    if (item != null) item.Selected = true;
                }
            }
        }
        if (dsCCGroupById.Tables[2] != null)
        {
            if (dsCCGroupById.Tables[2].Rows.Count > 0)
            {
                foreach (DataRow dr in dsCCGroupById.Tables[2].Rows)
                {
                    ListItem item = cblUnPlanned.Items.FindByValue(dr["CC_UnPlanned"].ToString());
                    if (item != null) item.Selected = true;
                }
            }
        }
        if (dsCCGroupById.Tables[3] != null)
        {
            if (dsCCGroupById.Tables[3].Rows.Count > 0)
            {
                foreach (DataRow dr in dsCCGroupById.Tables[3].Rows)
                {
                    ListItem item = cblOthers.Items.FindByValue(dr["CC_Others"].ToString());
                    if (item != null) item.Selected = true;
                }
            }
        }
        if (dsCCGroupById.Tables[4] != null)
        {
            if (dsCCGroupById.Tables[4].Rows.Count > 0)
            {
                foreach (DataRow dr in dsCCGroupById.Tables[4].Rows)
                {
                    ListItem item = cblODApproval.Items.FindByValue(dr["CC_ODApproval"].ToString());
                    if (item != null) item.Selected = true;
                }
            }
        }
    }

    private void OrganizationBinding()
    {
        if (dsCCGroupDetails != null)
        {
            // When table 0 has no rows the drop-down keeps whatever items it already had.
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
    /// Rebuilds the designation list for the given level. If GetCCGroupDesignation returns no rows,
    /// the list holds only the "-Select-" placeholder.
    /// </summary>
    private void DesignationBinding(int LevelId)
    {
        ddlDesination.Items.Clear();
        ddlDesination.Items.Insert(0,"-Select-");
        DataSet dsCCGroupDesignation = new DataSet();
        dsCCGroupDesignation = objCCGroup.GetCCGroupDesignation(LevelId);
        if (dsCCGroupDesignation != null)
        {
            if (dsCCGroupDesignation.Tables[0].Rows.Count > 0)
            {
                ddlDesination.DataSource = dsCCGroupDesignation.Tables[0];
                ddlDesination.DataTextField = "DesignationName";
                ddlDesination.DataValueField = "DesignationId";
                ddlDesination.DataBind();
            }
        }
    }
    private void UserGroupBinding()
    {
        if (dsCCGroupDetails != null)
        {
            // All four lists share table 1, so they always offer the same user groups in the same
            // order.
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
    #endregion
    #region load strings
    private void LoadStrings(CultureInfo ci)
    {
    }
    #endregion
    #region User Rights Checking
    /// <summary>
    /// Reads rights for the current user group from session. A viewPrv of 0 sends the user to the
    /// landing page, while a null viewPrv does not; btnModify is shown only when addPrv is exactly
    /// 1, so null or 0 hides it. No rights row at all also redirects.
    /// </summary>
    public void UserRights()
    {
        // Any exception raised while reading rights is caught and ignored, and the page continues
        // loading.
        try
        {
            ds_Checkuser = objCheckUser.checkRights(115, Convert.ToInt32(Session["userGroup_Id"]), "");

            if (ds_Checkuser.Tables[0].Rows.Count > 0)
            {
                if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 0)//view
                {
                    Response.Redirect("OrganizationLandingPage.aspx");
                }
                if (ds_Checkuser.Tables[0].Rows[0]["addPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["addPrv"]) == 1)//insert
                {
                    btnModify.Visible = true;
                }
                else
                {
                    btnModify.Visible = false;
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
    #endregion
    protected void btnModify_Click(object sender, EventArgs e)
    {
        // Both flags start at 0, so if neither radio button of a pair is checked the value saved
        // is 0.
        int bitPlanned = 0;
        int bitUnPlanned=0;
        int intCcId;
        if (rbYes_Planned.Checked == true)
        {
            bitPlanned = 1;
        }
        else if (rbNo_Planned.Checked == true)
        {
            bitPlanned = 0;
        }
        if (rbYes_UnPlanned.Checked == true)
        {
            bitUnPlanned = 1;
        }
        else if (rbNo_UnPlanned.Checked == true)
        {
            bitUnPlanned = 0;
        }
        // The ViewState entries are written only on first load when the header row exists; without
        // them the parent record is not updated, but the child lists below are still replaced.
        if (this.ViewState["LevelID"] != null && this.ViewState["DesignationId"] != null)
        {
            intCcId = objCCGroup.InsertUpdateDelete_CCGroup(Convert.ToInt16(this.ViewState["LevelID"]), Convert.ToInt16(this.ViewState["DesignationId"]), bitPlanned, bitUnPlanned, "U");
        }
        // Each call clears one category and writes the currently ticked items, so these four steps
        // fully replace the group's stored selections.
        InsertPlannedCC(intCCGroupId);
        InsertUnPlannedCC(intCCGroupId);
        InsertOthersCC(intCCGroupId);
        InsertODApprovalCC(intCCGroupId);

        MessageWithRedirect("Modified succesfully", "Organization_CCMailGroup.aspx");
    }
    /// <summary>
    /// Builds a two-column table with one row per ticked Planned item. For example, with group 7
    /// and items valued 3 and 5 ticked, the rows are (7, 3) and (7, 5). The string item value is
    /// converted to Int32 when the row is set, so a non-numeric value throws.
    /// </summary>
    public void InsertPlannedCC(int intCcGroupId)
    {
        DataTable table = new DataTable("TA_Tbl_CCGroup_Planned");
        DataColumn column;
        DataRow row;

        // Create new DataColumn, set DataType, ColumnName and add to DataTable.
        column = new DataColumn("CCGroupID", System.Type.GetType("System.Int32"));

        // Add the Column to the DataColumnCollection.
        table.Columns.Add(column);

        // Create second column.
        column = new DataColumn("CC_Planned", System.Type.GetType("System.Int32"));

        // Add the Column to the DataColumnCollection.
        table.Columns.Add(column);

        foreach (ListItem item in cblPlanned.Items)
        {
            if (item.Selected == true)
            {
                row = table.NewRow();
                row.BeginEdit();
                row["CCGroupID"] = intCcGroupId;
                row["CC_Planned"] = item.Value;
                row.EndEdit();
                table.Rows.Add(row);
            }
        }
        // Clearing comes before inserting so the stored set becomes exactly the ticked items
        // instead of being added to; with nothing ticked, the table passed on has no rows.
        objCCGroup.delete_CCGroupsInChildTables(Convert.ToString(intCCGroupId), "P");
        objCCGroup.InsertInto_TA_Tbl_CCGroup_Planned(table);
    }
    public void InsertUnPlannedCC(int intCcGroupId)
    {
        DataTable table = new DataTable("TA_Tbl_CCGroup_UnPlanned");
        DataColumn column;
        DataRow row;

        // Create new DataColumn, set DataType, ColumnName and add to DataTable.
        column = new DataColumn("CCGroupID", System.Type.GetType("System.Int32"));

        // Add the Column to the DataColumnCollection.
        table.Columns.Add(column);

        // Create second column.
        column = new DataColumn("CC_UnPlanned", System.Type.GetType("System.Int32"));

        // Add the Column to the DataColumnCollection.
        table.Columns.Add(column);

        foreach (ListItem item in cblUnPlanned.Items)
        {
            if (item.Selected == true)
            {
                row = table.NewRow();
                row.BeginEdit();
                row["CCGroupID"] = intCcGroupId;
                row["CC_UnPlanned"] = item.Value;
                row.EndEdit();
                table.Rows.Add(row);
            }
        }
        // Same delete-then-insert order as the Planned list, using the "U" code for this category.
        objCCGroup.delete_CCGroupsInChildTables(Convert.ToString(intCCGroupId), "U");
        objCCGroup.InsertInto_TA_Tbl_CCGroup_UnPlanned(table);
    }
    public void InsertOthersCC(int intCcGroupId)
    {
        DataTable table = new DataTable("TA_Tbl_CCGroup_Others");
        DataColumn column;
        DataRow row;

        // Create new DataColumn, set DataType, ColumnName and add to DataTable.
        column = new DataColumn("CCGroupId", System.Type.GetType("System.Int32"));

        // Add the Column to the DataColumnCollection.
        table.Columns.Add(column);

        // Create second column.
        column = new DataColumn("CC_Others", System.Type.GetType("System.Int32"));

        // Add the Column to the DataColumnCollection.
        table.Columns.Add(column);

        foreach (ListItem item in cblOthers.Items)
        {
            if (item.Selected == true)
            {
                row = table.NewRow();
                row.BeginEdit();
                row["CCGroupID"] = intCcGroupId;
                row["CC_Others"] = item.Value;
                row.EndEdit();
                table.Rows.Add(row);
            }
        }
        // Same delete-then-insert order as the Planned list, using the "O" code for this category.
        objCCGroup.delete_CCGroupsInChildTables(Convert.ToString(intCCGroupId), "O");
        objCCGroup.InsertInto_TA_Tbl_CCGroup_Others(table);
    }
    public void InsertODApprovalCC(int intCcGroupId)
    {
        DataTable table = new DataTable("TA_Tbl_CCGroup_ODApproval");
        DataColumn column;
        DataRow row;

        // Create new DataColumn, set DataType, ColumnName and add to DataTable.
        column = new DataColumn("CCGroupId", System.Type.GetType("System.Int32"));

        // Add the Column to the DataColumnCollection.
        table.Columns.Add(column);

        // Create second column.
        column = new DataColumn("CC_ODApproval", System.Type.GetType("System.Int32"));

        // Add the Column to the DataColumnCollection.
        table.Columns.Add(column);

        foreach (ListItem item in cblODApproval.Items)
        {
            if (item.Selected == true)
            {
                row = table.NewRow();
                row.BeginEdit();
                row["CCGroupID"] = intCcGroupId;
                row["CC_ODApproval"] = item.Value;
                row.EndEdit();
                table.Rows.Add(row);
            }
        }
        // Same delete-then-insert order as the Planned list, using the "OD" code for this
        // category.
        objCCGroup.delete_CCGroupsInChildTables(Convert.ToString(intCCGroupId), "OD");
        objCCGroup.InsertInto_TA_Tbl_CCGroup_ODApproval(table);
    }   
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // Uses the same child-table delete as the per-category clears, passing the "A" code.
        objCCGroup.delete_CCGroupsInChildTables(Convert.ToString(intCCGroupId), "A");

        MessageWithRedirect("Deleted succesfully", "Organization_CCMailGroup.aspx");
    }
    protected void btnBack_Click(object sender, EventArgs e)
    {
        Response.Redirect("Organization_CCMailGroup.aspx");
    }
    /// <summary>
    /// Changing the company rebuilds the designation list for the chosen company id; the "-Select-"
    /// value cannot be converted and throws.
    /// </summary>
    protected void ddlOrganization_SelectedIndexChanged(object sender, EventArgs e)
    {
        DesignationBinding(Convert.ToInt16(ddlOrganization.SelectedValue));
    }
    /// <summary>
    /// Sets each checkbox item's title attribute to its text so the browser shows the full user
    /// group name as a tooltip.
    /// </summary>
    private void LB_PreRender(object sender, EventArgs e)
    {
        foreach (ListItem item in cblPlanned.Items)
        {
            item.Attributes.Add("title", item.Text);
        }
        foreach (ListItem item in cblUnPlanned.Items)
        {
            item.Attributes.Add("title", item.Text);
        }
        foreach (ListItem item in cblOthers.Items)
        {
            item.Attributes.Add("title", item.Text);
        }
        foreach (ListItem item in cblODApproval.Items)
        {
            item.Attributes.Add("title", item.Text);
        }


    }
}
