/*
 * Builds a cascading set of dropdowns, one for each organization level, with a label per level,
 * laid out two levels to a row. Page_Load rebuilds the whole set on every request, including
 * postbacks. The first dropdown is filled with the top-level entries of the shared dsLevels table.
 * Choosing an entry in any dropdown triggers a postback. OnSelectedIndexChanged and LoadDropDown
 * then fill the next dropdown with that entry's children and reset every deeper dropdown. They
 * also record the deepest chosen level id in Session["parentLevelId"].
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

public class UserControls_TA_uc_OrganizationLevels_Mandatory : System.Web.UI.UserControl
{
    protected Panel pnlLevel;

    cls_Common objCommon = new cls_Common();
	cls_master_levels class1 = new cls_master_levels();
    /// <summary>
    /// Filled once per request in Page_Load and shared by CreateDropDownList and LoadDropDown,
    /// which narrow it to one parent's children through DefaultView.RowFilter.
    /// </summary>
    DataSet dsLevels = new DataSet();
    /// <summary>
    /// The number of levels, and so of dropdowns; it stays 0 when no parent-level rows come back,
    /// and then the panel is left empty.
    /// </summary>
    int TotalLevelCount = 0;

    #region Page Events
    /// <summary>
    /// Page_Load
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        int MaxLevel = 0;
        DataSet dsParentLevels = new DataSet();
        if (Session["UserGroupName"] != null)
        {
            // Without a UserGroupName in the session, dsLevels stays empty, and CreateDropDownList
            // leaves level 1 with only the placeholder.
            dsLevels = class1.getOrgLevelUpdated(0, Convert.ToString(Session["LevelRights"]), 0, Convert.ToString(Session["UserGroupName"]));
        }

        // The highest level is passed to GetParentLevels_FromLevelID before GetParentLevels reads
        // the rows, so these two calls must keep this order; each returned row supplies one
        // level's label.
        MaxLevel = class1.getMaxLevel();

        dsParentLevels = new DataSet();
        objCommon.GetParentLevels_FromLevelID(MaxLevel);
        dsParentLevels = objCommon.GetParentLevels();
        if (dsParentLevels.Tables[0].Rows.Count > 0)
        {
            TotalLevelCount = dsParentLevels.Tables[0].Rows.Count;
        }
        // Rebuilding from an empty panel keeps the same level-number IDs on every request, which
        // is what lets the change event and FindControl reach these dropdowns after a postback.
        pnlLevel.Controls.Clear();
        for (int i = 1; i <= TotalLevelCount; i++)
        {
            #region "Create Div And Label"
            HtmlGenericControl divcol3 = new HtmlGenericControl("div");
            divcol3.Attributes.Add("class", "col-md-2");
            Label lblLevel = new Label();
            lblLevel.Text = dsParentLevels.Tables[0].Rows[i - 1]["LevelName"].ToString();
            divcol3.Controls.Add(lblLevel);
            pnlLevel.Controls.Add(divcol3);
            #endregion
            // The dropdown ID is the level number as text, so LoadDropDown finds neighbouring
            // levels by adding to or subtracting from it.
            CreateDropDownList(Convert.ToString(i), i);
           
            pnlLevel.Controls.Add(new LiteralControl("<div class='col-md-1'></div>"));
            // Two levels share a row: after levels 2, 4, 6 and so on a clearfix div starts a new
            // line.
            if (i % 2 == 0)
            {
                pnlLevel.Controls.Add(new LiteralControl("<div class='clearfix form-group'></div>"));
            }
        }
    }
    #endregion

    #region methods
    /// <summary>
    /// CreateDropDownlist
    /// </summary>
    /// <param name="ID"></param>
    /// <param name="Count"></param>
    private void CreateDropDownList(string ID, int Count)
    {
        //Div for Dropdownlist
        HtmlGenericControl divcol3 = new HtmlGenericControl("div");        
        divcol3.Attributes.Add("class", "col-md-3");

        //add DropDownList and its event and add Css Class
        DropDownList ddl = new DropDownList();
        ddl.ID = ID;
        if (Count == 1)
        {
            if (dsLevels.Tables.Count > 0)
            {
                DataTable dt = new DataTable();
                // Only entries whose ParentId is 0 belong in the first dropdown; deeper dropdowns
                // start with just the placeholder until a parent is chosen.
                dsLevels.Tables[0].DefaultView.RowFilter = "ParentId = 0";
                dt = dsLevels.Tables[0].DefaultView.ToTable();
                ddl.DataSource = dt;
                ddl.DataValueField = "id";
                ddl.DataTextField = "name";
                ddl.DataBind();
            }
            // Only the first level gets the extra Man-dat class.
            ddl.CssClass = "form-control select2 Man-dat";
        }
        else
        {
            ddl.CssClass = "form-control select2";          
        }

        //add inserot item into drop down list
        ddl.Items.Insert(0, "-Select-");
        ddl.AutoPostBack = true;
        ddl.SelectedIndexChanged += new EventHandler(OnSelectedIndexChanged);
        divcol3.Controls.Add(ddl);
        pnlLevel.Controls.Add(divcol3);
        // Each option gets its own text as a tooltip, so long names can still be read in full.
        foreach (ListItem item in ddl.Items)
        {
            item.Attributes.Add("title", item.Text);
        }
    }
    /// <summary>
    /// OnSelectedIndexChanged
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void OnSelectedIndexChanged(object sender, EventArgs e)
    {
        DropDownList ddl = (DropDownList)sender;
        string DropDownId = ddl.ID;
        // Choosing the placeholder is passed on as -1, which LoadDropDown takes as a cleared
        // level.
        if (ddl.SelectedIndex != 0)
        {
            int SelectedLevel = Convert.ToInt32(ddl.SelectedValue);
            Session["parentLevelId"] = SelectedLevel;
            LoadDropDown(Convert.ToInt32(DropDownId), SelectedLevel);
        }
        else
        {
            LoadDropDown(Convert.ToInt32(DropDownId), -1);
        }

        // Asks the client to rerun LoadDropdownScript after the postback, since the dropdowns are
        // re-rendered.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "LoadDropdownScript();", true);
    }
    /// <summary>
    /// LoadDropDown
    /// </summary>
    /// <param name="DropDownId"></param>
    /// <param name="SelectedLevel"></param>
    private void LoadDropDown(int DropDownId, int SelectedLevel)
    {
        DropDownList ddl;
        if (SelectedLevel != -1)
        {
            // For example, with four levels, choosing id 15 in dropdown "2" fills dropdown "3"
            // with the rows whose ParentId is 15, then the loop below resets dropdown "4".
            ddl = (DropDownList)pnlLevel.FindControl(Convert.ToString(DropDownId + 1));
            if (ddl != null)
            {
                ddl.Items.Clear();
                DataTable dt = new DataTable();
                dsLevels.Tables[0].DefaultView.RowFilter = "ParentId = " + SelectedLevel;
                dt = dsLevels.Tables[0].DefaultView.ToTable();
                ddl.DataSource = dt;
                ddl.DataTextField = "name";
                ddl.DataValueField = "id";
                ddl.DataBind();
                ddl.Items.Insert(0, "-Select-");
                foreach (ListItem item in ddl.Items)
                {
                    item.Attributes.Add("title", item.Text);
                }
            }
            int k = 0;
            for (k = DropDownId + 2; k <= TotalLevelCount; k++)
            {
                DropDownList ddlDySelection;
                ddlDySelection = (DropDownList)pnlLevel.FindControl(Convert.ToString(k));
                if (ddlDySelection != null)
                {
                    ddlDySelection.Items.Clear();
                    ddlDySelection.Items.Insert(0, "-Select-");
                }
            }
        }
        else
        {
            int k = 0;
            // Clearing dropdown "2" in a four-level set resets "3" and "4" to the placeholder
            // alone.
            for (k = DropDownId + 1; k <= TotalLevelCount; k++)
            {
                ddl = (DropDownList)pnlLevel.FindControl(Convert.ToString(k));
                if (ddl != null)
                {
                    ddl.Items.Clear();
                    ddl.Items.Insert(0, "-Select-");
                }
            }
            DropDownList ddlSelectedLevelID;
            // The parent selection falls back to the level above; for level 1 there is no dropdown
            // "0", so the value becomes 0.
            ddlSelectedLevelID = (DropDownList)pnlLevel.FindControl(Convert.ToString(DropDownId - 1));
            if (ddlSelectedLevelID != null)
            {
                Session["parentLevelId"] = ddlSelectedLevelID.SelectedValue;
            }
            else
            {
                Session["parentLevelId"] = 0;
            }
        }

    }
    #endregion
}
