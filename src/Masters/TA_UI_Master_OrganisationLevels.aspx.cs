/*
 * Builds the organisation-level tree and labels the page in the language set held in session.
 * Page_Load loads the resource set named by Session_ActiveLanguage, sets the header through
 * LoadStrings, and fills the tree only on the first request. getNodes turns rows whose parent id
 * is 0 into root nodes, and getChildNodes then attaches each row under the node whose id matches
 * its parent id, recursively. Every node links to the level details page, passing its level id as
 * tid.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.Sql ;
using System.Resources;
using System.Reflection;
using System.Threading;
using System.Globalization;

public partial class Masters_TA_UI_Master_OrganisationLevels : Base.BasePage
{
    /// <summary>
    /// Built anew on every request from the session's resource set name. LoadStrings reads it, so
    /// it must be set before that call.
    /// </summary>
    private ResourceManager rm;
    cls_Common objCommon = new cls_Common();
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        String str;
        CultureInfo ci;
        str = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(str, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        // Only the Resource_AR set switches the tree to the RTL line images.
        if (str == "Resources.Resource_AR")
        {
            tvLevel.LineImagesFolder = "../dist/img/TreeLineImage_RTL";
        }

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);
        // Nodes are added only on the first request. On postbacks the tree is not rebuilt here.
        if (!Page.IsPostBack)
        {
            getNodes();
            base.CheckPages(6);
            objCommon.menu("OrgSettings", "6");
        }
    }
    public void getNodes()
    {

        try
        {
            org_levelsEventData objOL = new org_levelsEventData();
            DataSet dsLevels = new DataSet();

            dsLevels = objOL.selectLevels();
            for (int i = 0; i < dsLevels.Tables[0].Rows.Count; i++)
            {
                TreeNode childNode = new TreeNode();
                // A parent id of 0 marks a root level. A value outside the Int16 range throws, and
                // the catch below handles it.
                if (Convert.ToInt16(dsLevels.Tables[0].Rows[i]["parentlevelid"]) == 0)
                {
                    DropDownList drpdwn = new DropDownList();
                    drpdwn.DataTextField = Convert.ToString(dsLevels.Tables[0].Rows[i]["levelName"]);
                    drpdwn.DataBind();
                    childNode.Text = Convert.ToString(dsLevels.Tables[0].Rows[i]["levelName"]);
                    childNode.Value = Convert.ToString(dsLevels.Tables[0].Rows[i]["levelid"]);
                    childNode.NavigateUrl = "TA_UI_Master_LevelDetails.aspx?tid=" + Convert.ToString(dsLevels.Tables[0].Rows[i]["levelid"]);
                    // Descendants are attached before the root is added to the tree.
                    getChildNodes(childNode, Convert.ToInt16(dsLevels.Tables[0].Rows[i]["levelid"]));
                    tvLevel.Nodes.Add(childNode);
                }
            }
            dsLevels.Dispose();
        }
        catch (Exception ax)
        {
            // The exception text is written into the response, and roots added before the failure
            // stay in the tree.
            Response.Write(ax);
        }

    }
    /// <summary>
    /// Each call fetches the full level list again. The recursion ends only if the parent ids form
    /// a tree with no cycles.
    /// </summary>
    public void getChildNodes(TreeNode parent, short menuNo)
    {
        org_levelsEventData objol = new org_levelsEventData();
        DataSet dsJob = new DataSet();
        dsJob = objol.selectLevels();

        int count = 0;
        for (int j = 0; j <= dsJob.Tables[0].Rows.Count - 1; j++)
        {
            if (Convert.ToInt16(dsJob.Tables[0].Rows[j]["parentLevelId"]) == menuNo)
            {
                count++;
            }
        }
        // Example: level 1 has parent 0, and levels 2 and 3 have parent 1. Then
        // getChildNodes(node1, 1) counts 2 and adds both nodes, and each recursive call finds no
        // children.
        if (count != 0)
        {

            for (int j = 0; j <= dsJob.Tables[0].Rows.Count - 1; j++)
            {
                if (Convert.ToInt16(dsJob.Tables[0].Rows[j]["parentLevelId"]) == menuNo)
                {
                    TreeNode childNode = new TreeNode();
                    childNode.Text = Convert.ToString(dsJob.Tables[0].Rows[j]["levelName"]);
                    childNode.Value = Convert.ToString(dsJob.Tables[0].Rows[j]["levelid"]);
                    childNode.NavigateUrl = "TA_UI_Master_LevelDetails.aspx?tid=" + Convert.ToString(dsJob.Tables[0].Rows[j]["levelid"]);
                    parent.ChildNodes.Add(childNode);
                    getChildNodes(childNode, Convert.ToInt16(dsJob.Tables[0].Rows[j]["levelid"]));

                }
            }
        }

        dsJob.Dispose();
    }
    protected void tvLevel_TreeNodePopulate(object sender, TreeNodeEventArgs e)
    {

    }


    /// <summary>
    /// LoadStrings() method sets the values for all the labels on the page based on the current culture.
    /// </summary>


    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        //populate label fields
        this.lbl_Header.Text = rm.GetString("Menu_Masters_OrgLevels", ci);
    }
  
   
  
}
