/*
 * Builds the tvLevel tree from level rows on the first request only. Rows with parentid 0 become
 * roots, and getChildNodes then attaches, depth first and in row order, every row whose parentId
 * equals a node's id. Each getChildNodes call fetches the level details again.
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
using System.Web.UI;



using BusinessAccessLayer;
public class Reports_Report_OrgSettings : System.Web.UI.Page
{
    protected TreeView tvLevel;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs only on the initial request, not on postbacks.
        if (!Page.IsPostBack)
        {
            getNodes();
        }
    }
    public void getNodes()
    {
        try
        {
            GetReports objGetReports = new GetReports();
            DataSet dsl = new DataSet();
            dsl = objGetReports.SelectLevelDetails();
            for (Int32 count = 0; count <= dsl.Tables[0].Rows.Count - 1; count++)
            {
                TreeNode tn = new TreeNode();
                // Roots are rows with parentid 0. Convert.ToInt16 throws on DBNull or on values
                // outside the short range, and the catch below handles that.
                if (Convert.ToInt16(dsl.Tables[0].Rows[count]["parentid"]) == 0)
                {
                    DropDownList ddl = new DropDownList();
                    ddl.DataTextField = Convert.ToString(dsl.Tables[0].Rows[count]["Name"]);
                    ddl.DataBind();
                    tn.Text = Convert.ToString(dsl.Tables[0].Rows[count]["Name"]);
                    tn.Value = Convert.ToString(dsl.Tables[0].Rows[count]["id"]);
                    // The whole subtree is filled before the root joins tvLevel.
                    getChildNodes(tn, Convert.ToInt16(dsl.Tables[0].Rows[count]["id"]));
                    tvLevel.Nodes.Add(tn);
                }
            }
            dsl.Dispose();
        }
        catch (Exception e)
        {
            // Any failure, including one from the recursive calls, writes the exception to the
            // response instead of propagating, and roots added earlier stay in the tree.
            Response.Write(e);

        }
    }
    public void getChildNodes(TreeNode parent, short menuNo)
    {
        Int32 check = 0;
        GetReports objGetReports = new GetReports();
        DataSet dsl = new DataSet();
        dsl = objGetReports.SelectLevelDetails();
        TreeNode chid;
        for (Int32 count = 0; count <= dsl.Tables[0].Rows.Count - 1; count++)
        {
            if (Convert.ToInt16(dsl.Tables[0].Rows[count]["parentId"]) == menuNo)
            {
                check++;

            }
        }
        // When no row names menuNo as parent, recursion stops. Example: row 2 with parentId 1 is
        // added under node 1, then getChildNodes(node2, 2) finds no match and returns.
        if (check != 0)
        {
            for (Int32 childcount = 0; childcount <= dsl.Tables[0].Rows.Count - 1; childcount++)
            {
                if (Convert.ToInt16(dsl.Tables[0].Rows[childcount]["parentId"]) == menuNo)
                {
                    chid = new TreeNode();
                    chid.Text = Convert.ToString(dsl.Tables[0].Rows[childcount]["Name"]);
                    chid.Value = Convert.ToString(dsl.Tables[0].Rows[childcount]["Id"]);
                    parent.ChildNodes.Add(chid);
                    getChildNodes(chid, Convert.ToInt16(dsl.Tables[0].Rows[childcount]["id"]));

                }
            }
        }
        dsl.Dispose();
    }
}
