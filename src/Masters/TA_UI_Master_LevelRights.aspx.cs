/*
 * Builds a checkbox tree of organisation levels for one user group and saves the checked levels as
 * that group's level rights. On the first request Page_Load reads the group id from the query
 * string, shows the group name and keeps the id in session. It then calls getNodes, which adds
 * every root level and fills each one through getChildNodes, checking the levels already saved for
 * the group. On save, but_Click checks the ancestors of every checked node, replaces the group's
 * saved rows with the checked set, refreshes the level data cached in session and sends the
 * browser back to the group list. Labels and alerts come from the resource set named by the
 * session language.
 */
using System;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using System.Text;
using ReportsBLL;
using System.Resources;
using System.Globalization;
using System.Threading;

public partial class Masters_TA_UI_Master_LevelRights : Base.BasePage
{
    /// <summary>
    /// Read by selectparentnode and SelectParentNodes as a comma-separated list of node values they
    /// must not check. A node whose value appears in it is left as it is.
    /// </summary>
    StringBuilder sb = new StringBuilder();
    /// <summary>
    /// Set from the query string only on the first request and keeps its default of 0 otherwise.
    /// Code that runs on a postback, such as InsertLevels, reads the group id from Session["gid"]
    /// instead.
    /// </summary>
    int gid = 0;
    /// <summary>
    /// Data access for group names and level rights, shared by Page_Load, getChildNodes and
    /// InsertLevels.
    /// </summary>
    userRightsEventData objClass = new userRightsEventData();
    cls_Common objCommon = new cls_Common();
    /// <summary>
    /// Set afresh in Page_Load on every request, before LoadStrings and the button handlers use
    /// them.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;

    /// <summary>
    /// Handles the Page_Load event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected override void Page_Load(object sender, EventArgs e)
    {
        int emp_Code = 0;
        base.Page_Load(sender, e);

        //Get data from session
        string strLang = Convert.ToString(Session["Session_ActiveLanguage"]);
        // Throws if Session["EmpAutoID"] is missing or not numeric, so the page needs an existing
        // login session.
        emp_Code = int.Parse(Session["EmpAutoID"].ToString());
        //Add resource file
        rm = new ResourceManager(strLang, System.Reflection.Assembly.Load("App_GlobalResources"));

        //Get culture info
        ci = Thread.CurrentThread.CurrentCulture;

        //Sitemapprovider from session
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        // With the Arabic resource set, the tree's connector lines are drawn from the
        // right-to-left image folder.
        if (strLang == "Resources.Resource_AR")
        {
            tvLevel.LineImagesFolder = "../dist/img/TreeLineImage_RTL";
        }
        //Load Resource strings
        LoadStrings(ci);
        //Set Resource strings via javascript.

        string strScript = "";
        // Sits outside the IsPostBack check, so the localized save confirmation is handed to the
        // client-side SetAlertMessages on every request.
        strScript = "<script language='javascript'>";

        strScript = strScript + "SetAlertMessages('" + rm.GetString("Alert_Are_you_sure_to_Save", ci) + "');";
        strScript = strScript + "</script>";
        Page.RegisterStartupScript("SetAlertMessages", strScript);
        // The tree is built only once. On postbacks view state restores the nodes and their check
        // states, and InsertLevels reads those states.
        if (!Page.IsPostBack)
        {
            if (Request.QueryString["gid"] != null)
            {

                // Convert.ToInt16 throws on a non-numeric id or on one above 32767.
                gid = Convert.ToInt16(Request.QueryString["gid"]);
                DataSet data = new DataSet();
                data = objClass.getUserGroupNameById(gid);
                // The label stays empty unless the first table returns at least one row.
                if (data != null)
                {
                    if (data.Tables.Count > 0)
                    {
                        if (data.Tables[0].Rows.Count > 0)
                        {
                            lblGroupName.Text = Convert.ToString(data.Tables[0].Rows[0]["groupName"]);
                        }
                    }
                }
                // Kept in session because gid is not restored on the save postback.
                Session["gid"] = gid;
            }
            // Also runs without a gid in the query string, and then loads rights for group 0.
            getNodes();
            objCommon.menu("Previlege", "21");
        }
    }

    /// <summary>
    /// Load resource strings
    /// </summary>
    /// <param name="ci"></param>
    private void LoadStrings(CultureInfo ci)
    {
        //Get resource strings
        lblHeading.Text = rm.GetString("Menu_Masters_UserGroups", ci);
        btn_save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        lbl_UserGroup.Text = rm.GetString("UserGroups_UserGroupName", ci) + " :";
        lblLevelRight.Text = rm.GetString("LevelWiseRights", ci);
    }

    public void getNodes()
    {
        try
        {
            userRightsEventData obj = new userRightsEventData();
            DataSet ds = new DataSet();
            ds = obj.SelectLevelRights(gid);

            // Only the first rights row's LevelId is read here. Null and empty results leave an
            // empty string.
            string LevelIDs = "";
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        if (ds.Tables[0].Rows[0]["LevelId"] != DBNull.Value)
                        {
                            LevelIDs = Convert.ToString(ds.Tables[0].Rows[0]["LevelId"]);
                        }
                    }
                }
            }

            string strLevelIDs = LevelIDs;
            char[] splitter = { ',' };
            String[] strarSelectLevelIDs = strLevelIDs.Split(splitter);
            GetReports objrpt = new GetReports();
            DataSet dsLevel = new DataSet();
            dsLevel = objrpt.SelectLevelDetails();
            // Every level row is scanned, but only rows with parentid 0 become root nodes. Each
            // root is then filled recursively.
            for (int k = 0; k <= dsLevel.Tables[0].Rows.Count - 1; k++)
            {
                tvLevel.Style.Add("Padding-top", "0px");
                TreeNode tn = new TreeNode();
                if (Convert.ToInt16(dsLevel.Tables[0].Rows[k]["parentid"]) == 0)
                {
                    DropDownList ddcountry = new DropDownList();
                    ddcountry.DataTextField = Convert.ToString(dsLevel.Tables[0].Rows[k]["Name"]);
                    ddcountry.DataBind();

                    tn.Text = "&nbsp;" + Convert.ToString(dsLevel.Tables[0].Rows[k]["Name"]);
                    tn.Value = Convert.ToString(dsLevel.Tables[0].Rows[k]["id"]);
                    getChildNodes(tn, Convert.ToInt16(dsLevel.Tables[0].Rows[k]["id"]), LevelIDs);
                    // A root is checked when any saved rights row has a LevelId whose text equals
                    // the node's id. For example, rows "3" and "7" check the roots with values 3
                    // and 7.
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        if (dr["LevelId"].ToString() == tn.Value)
                        {
                            tn.Checked = true;
                        }

                    }
                    tvLevel.Nodes.Add(tn);
                }
            }
            dsLevel.Dispose();
        }
        catch (Exception e)
        {
            // Any exception is written into the response instead of being rethrown, so the page
            // still renders with whatever nodes were added before the failure.
            Response.Write(e);
        }
    }

    /// <summary>
    /// Adds the children of level menuNo under parent, depth first. Each call reloads the group's
    /// rights and the full level list.
    /// </summary>
    public void getChildNodes(TreeNode parent, Int16 menuNo, string strLevelID)
    {
        DataSet dsRights = new DataSet();

        dsRights = objClass.SelectLevelRights(gid);

        string LevelIDs = strLevelID;
        char[] splitter = { ',' };
        String[] strarSelectLevelIDs = LevelIDs.Split(splitter);
        GetReports objrpt = new GetReports();
        DataSet dsLevel = new DataSet();
        dsLevel = objrpt.SelectLevelDetails();
        int count = 0;
        {
            int k = 0;
            // The first pass only tests whether menuNo has any child. The break keeps count at 0
            // or 1, and leaf levels skip the second pass.
            for (k = 0; k <= dsLevel.Tables[0].Rows.Count - 1; k++)
            {
                if (Convert.ToInt16(dsLevel.Tables[0].Rows[k]["parentId"]) == menuNo)
                {
                    count++;
                    break;
                }
            }
            if (count != 0)
            {
                // The level rows must form a tree. A row that leads back to its own ancestor would
                // recurse without end.
                for (k = 0; k <= dsLevel.Tables[0].Rows.Count - 1; k++)
                {
                    if (Convert.ToInt16(dsLevel.Tables[0].Rows[k]["parentId"]) == menuNo)
                    {
                        TreeNode childNode = new TreeNode();
                        childNode.Text = "&nbsp;" + Convert.ToString(dsLevel.Tables[0].Rows[k]["Name"]);
                        childNode.Value = Convert.ToString(dsLevel.Tables[0].Rows[k]["Id"]);
                        foreach (DataRow dr in dsRights.Tables[0].Rows)
                        {
                            // Matching works as it does for roots: each saved row whose LevelId
                            // text equals the child's id checks it.
                            if (dr["LevelId"].ToString() == childNode.Value)
                            {
                                childNode.Checked = true;
                            }

                        }
                        parent.ChildNodes.Add(childNode);
                        // Recursing with the child's id builds grandchildren before the next
                        // sibling is added.
                        getChildNodes(childNode, Convert.ToInt16(dsLevel.Tables[0].Rows[k]["id"]), strLevelID);
                    }
                }
            }
        }
        dsLevel.Dispose();

    }
    /// <summary>
    /// Reloads the organisation levels for the group named in Session["UserGroupName"] and caches
    /// them in Session["OrgLevels"]. When that name is missing, an empty DataSet is cached.
    /// </summary>
    private void LoadOrgnaisationLevel()
    {
        cls_master_levels objMaster = new cls_master_levels();
        DataSet dsLevels = new DataSet();
        if (Session["UserGroupName"] != null)
        {
            dsLevels = objMaster.getOrgLevelUpdated(0, Convert.ToString(Session["LevelRights"]), 0, Convert.ToString(Session["UserGroupName"]));
        }
        Session["OrgLevels"] = dsLevels;
    }
    private void InsertLevels()
    {

        // The checked nodes are copied into an array first, so the rows are built from a fixed
        // snapshot.
        TreeNodeCollection trc = tvLevel.CheckedNodes;
        TreeNode[] trcNodes = new TreeNode[trc.Count];
        trc.CopyTo(trcNodes, 0);


        // Builds one row per checked node, holding the group id from session, the node's level id
        // and the current employee id.
        DataTable dtLevelWise = new DataTable("Ta_Tbl_LevelRights");
        DataColumn dcGroupID = new DataColumn("GroupId", Type.GetType("System.Int32"));
        DataColumn LevelId = new DataColumn("LevelId", Type.GetType("System.String"));
        DataColumn emp_id = new DataColumn("emp_id", Type.GetType("System.String"));


        //Adding the Columns
        dtLevelWise.Columns.Add(dcGroupID);
        dtLevelWise.Columns.Add(LevelId);
        dtLevelWise.Columns.Add(emp_id);
        DataRow drRightsAssing;
        foreach (TreeNode tr in trcNodes)
        {
            drRightsAssing = dtLevelWise.NewRow();
            drRightsAssing.BeginEdit();

            drRightsAssing["GroupId"] = Convert.ToInt32(Session["gid"]);
            // Convert.ToInt32 throws if a node value is not numeric. The number is then stored in
            // the string column LevelId.
            drRightsAssing["LevelId"] = Convert.ToInt32(tr.Value);
            drRightsAssing["emp_id"] = Convert.ToString(Session["EmpAutoID"]);

            drRightsAssing.EndEdit();
            dtLevelWise.Rows.Add(drRightsAssing);

        }
        // The existing rights are deleted before the insert, so the save replaces the whole set.
        // When nothing is checked, an empty table is passed.
        objClass.DeleteLevelWiseRights(Convert.ToInt32(Session["gid"]));

        objClass.InsertInto_TATblLevelRights(dtLevelWise);
    }
    /// <summary>
    /// Walks from tnode up to the root, checking each node whose value is not listed in sb. For
    /// example, a node under level 5, which sits under level 1, leads to 5 and then 1 being
    /// checked.
    /// </summary>
    private void selectparentnode(TreeNode tnode)
    {
        if (tnode != null)
        {
            string resultstr = sb.ToString();
            char[] splitter = { ',' };
            String[] Values = resultstr.Split(splitter);
            int result = 0;
            foreach (string str in Values)
            {
                if (str == tnode.Value)
                {
                    result = 1;
                }
            }
            if (result == 0)
            {
                tnode.Checked = true;
            }
            if (tnode.Parent != null)
            {
                selectparentnode(tnode.Parent);
            }
            return;
        }
    }
    private void SelectParentNodes()
    {
        // The snapshot is taken before any ancestors are checked, so nodes checked during the loop
        // are not visited again as starting points.
        TreeNodeCollection trc = tvLevel.CheckedNodes;
        TreeNode[] trcNodes = new TreeNode[trc.Count];
        trc.CopyTo(trcNodes, 0);
        foreach (TreeNode trcNode in trcNodes)
        {
            string resultstr = sb.ToString();
            char[] splitter = { ',' };
            String[] Values = resultstr.Split(splitter);
            int result = 0;
            foreach (string str in Values)
            {
                if (str == trcNode.Value)
                {
                    result = 1;
                }
            }
            if (result == 0)
            {
                trcNode.Checked = true;
            }
            if (trcNode != null)
            {
                // For a root node the parent is null, and selectparentnode then does nothing.
                selectparentnode(trcNode.Parent);
            }
        }
    }
    /// <summary>
    /// Writes each checked child of trnode into orderedtrc at vLoop and descends into it. A checked
    /// node below an unchecked one is never reached.
    /// </summary>
    private void getSelectedChildNodes(TreeNode[] orderedtrc, int vLoop, TreeNode trnode)
    {
        foreach (TreeNode trcNode in trnode.ChildNodes)
        {
            if (trcNode.Checked == true)
            {
                orderedtrc[vLoop] = trcNode;
                vLoop++;
                getSelectedChildNodes(orderedtrc, vLoop, trcNode);
            }
        }
    }

    //method to check the top-level nodes listed in the saved level rights
    private void CheckBoxParent()
    {
        userRightsEventData objClass = new userRightsEventData();
        DataSet dsRights = new DataSet();
        // Only the first rights row is used. Its LevelId is split on commas, so "2,5" checks the
        // roots with values 2 and 5. Child nodes are not touched.
        dsRights = objClass.SelectLevelRights(gid);
        if (dsRights != null)
        {
            if (dsRights.Tables.Count > 0)
            {
                if (dsRights.Tables[0].Rows.Count > 0)
                {
                    if (dsRights.Tables[0].Rows[0]["LevelId"] != DBNull.Value)
                    {
                        String strLevelwise = Convert.ToString(dsRights.Tables[0].Rows[0]["LevelId"]);
                        TreeNodeCollection trc = tvLevel.Nodes;
                        TreeNode[] trcNodes = new TreeNode[trc.Count];
                        trc.CopyTo(trcNodes, 0);

                        foreach (TreeNode trcNode in trcNodes)
                        {
                            String strAvailableLevels = strLevelwise;
                            char[] splitter = { ',' };
                            String[] Values = strAvailableLevels.Split(splitter);
                            int count = 0;
                            foreach (string str in Values)
                            {
                                if (str == trcNode.Value)
                                {
                                    trcNode.Checked = true;
                                }
                            }
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Checks tnode when its value equals one of the comma-separated LevelIDs. A null node is
    /// ignored.
    /// </summary>
    private void CheckBoxNodes(TreeNode tnode, String LevelIDs)
    {
        if (tnode != null)
        {
            string resultstr = LevelIDs;
            char[] splitter = { ',' };
            String[] Values = resultstr.Split(splitter);
            int result = 0;
            foreach (string str in Values)
            {
                if (str == tnode.Value)
                {
                    tnode.Checked = true;
                }
            }
            return;
        }
    }
    protected void TreeView1_TreeNodeCheckChanged(object sender, TreeNodeEventArgs e)
    {
        Response.Write("test");
    }

    #region Button Events

    /// <summary>
    /// Handles the Click event of the but control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
    protected void but_Click(object sender, EventArgs e)
    {
        //Find the selected parent nodes
        SelectParentNodes();
        // Ancestors are checked first, so InsertLevels saves every checked node together with its
        // parent levels. The session cache is refreshed after the new rights are stored.
        InsertLevels();
        LoadOrgnaisationLevel();
        String strScript = "";
        strScript = "<script language='javascript'>";
        strScript = strScript + "alert('" + rm.GetString("Alert_LevelwiseRightssavedsuccessfully", ci) + "');";
        // location.replace swaps the history entry, so the browser's Back button does not return
        // to this form after saving.
        strScript = strScript + "location.replace('TA_UI_Master_groupView.aspx');";
        strScript = strScript + "</script>";
        // ScriptManager registration also emits the alert when the click arrives as a partial
        // postback.
        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strScript, false);
    }
    /// <summary>
    /// Handles the Click event of the btn_cancel control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        // Leaves without saving. Any check changes made on the page are discarded.
        Response.Redirect("TA_UI_Master_groupView.aspx");

    }
    #endregion
}
