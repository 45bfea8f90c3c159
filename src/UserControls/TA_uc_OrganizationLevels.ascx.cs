/// <summary>
/// Renders one labelled drop-down list per organization level inside pnlLevel and makes them
/// cascade, so each list offers only the children of the item chosen in the list above it.
/// Page_Load rebuilds the lists on every request from dsLevels but binds only the first list, to
/// rows with ParentId 0. A selection change posts back to OnSelectedIndexChanged, which calls
/// LoadDropDown to fill the next list, reset all deeper lists to the placeholder and record the
/// current parent in Session["parentLevelId"]. On a first load from the Email or SMSTemplate
/// source, Page_Load sends stored level ids through the same handler so the chain is preselected
/// level by level.
/// </summary>
public class UserControls_TA_uc_OrganizationLevels : System.Web.UI.UserControl {
    protected System.Web.UI.WebControls.Panel pnlLevel;
    /// <summary>
    /// Backing delegate for ehClick, updated only through the compare-exchange loops below.
    /// </summary>
    private System.EventHandler ehClickHandler;
    private System.Resources.ResourceManager rm;
    private System.Globalization.CultureInfo ci;
    private cls_Common objCommon = new cls_Common();
    private cls_master_levels objLevel = new cls_master_levels();
    private System.Data.DataSet dsLevels = new System.Data.DataSet();
    private System.Data.DataTable dsEmailLevels = new System.Data.DataTable();
    /// <summary>
    /// Number of levels, which sets the drop-down IDs "1" to "TotalLevelCount"; it stays 0 when the
    /// parent-level query returns no rows, and then no lists are built.
    /// </summary>
    private int TotalLevelCount = 0;
    private int EmailParentId = 0;
    /// <summary>
    /// Set when a stored email level matches an item, so the scan of that level's items stops; it
    /// is cleared before breaking so the next level starts unset.
    /// </summary>
    private bool isBreak = false;

    protected System.Web.Profile.DefaultProfile Profile
    {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    public event System.EventHandler ehClick	{
        // Lock-free add: reads the current delegate, builds the combined one, and swaps it in only
        // if the field still holds what was read; otherwise it retries with the value another
        // thread stored.
        add {
            System.EventHandler handler2;
            System.EventHandler e = ehClickHandler;
            do {
                handler2 = e;
                System.EventHandler handler3 = (System.EventHandler) System.Delegate.Combine(handler2, value);
                e = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref ehClickHandler, handler3, handler2);
            }
            while (e != handler2);
        }
        // Same retry loop as add, removing the handler instead.
        remove {
            System.EventHandler handler2;
            System.EventHandler e = ehClickHandler;
            do {
                handler2 = e;
                System.EventHandler handler3 = (System.EventHandler) System.Delegate.Remove(handler2, value);
                e = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref ehClickHandler, handler3, handler2);
            }
            while (e != handler2);
        }
    }

    protected void Page_Load(object sender, System.EventArgs e) {
        // Without a user group in session, dsLevels stays an empty DataSet with no tables, so the
        // level loop below is skipped and no lists exist.
        if (Session["UserGroupName"] != null) {
            this.dsLevels = objLevel.getOrgLevelUpdated(0, System.Convert.ToString(Session["LevelRights"]), 0, System.Convert.ToString(Session["UserGroupName"]));
        }
        string culture = System.Convert.ToString(Session["Session_ActiveLanguage"]);
        // Supplies the localized "Select" placeholder; the resource base name comes from the
        // session language value.
        this.rm = new System.Resources.ResourceManager(culture, System.Reflection.Assembly.Load("App_GlobalResources"));
        this.ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        int DefaultMaxLevelId = 0;
        DefaultMaxLevelId = objLevel.getMaxLevel();
        System.Data.DataSet lstOrganizations = new System.Data.DataSet();
        objCommon.GetParentLevels_FromLevelID(DefaultMaxLevelId);
        lstOrganizations = objCommon.GetParentLevels();
        // When the first table has no rows, TotalLevelCount keeps 0.
        if (lstOrganizations.Tables[0].Rows.Count > 0) {
            this.TotalLevelCount = lstOrganizations.Tables[0].Rows.Count;
        }
        // The lists are rebuilt on every request, postbacks included, so FindControl can locate
        // them by level number and their SelectedIndexChanged handlers are attached again.
        this.pnlLevel.Controls.Clear();
        if (this.dsLevels.Tables.Count > 0) {
            int i = 1;
            while (i <= this.TotalLevelCount) {
                System.Web.UI.HtmlControls.HtmlGenericControl parentDiv = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
                parentDiv.Attributes.Add("class", "col-md-2");
                System.Web.UI.WebControls.Label lbl = new System.Web.UI.WebControls.Label();
                // Levels are numbered from 1 and rows from 0, so level i takes its name from row i
                // - 1.
                lbl.Text = lstOrganizations.Tables[0].Rows[(i - 1)]["LevelName"].ToString();
                parentDiv.Controls.Add(lbl);
                this.pnlLevel.Controls.Add(parentDiv);
                this.CreateDropDownList(System.Convert.ToString(i), i, sender, e);
                this.pnlLevel.Controls.Add(new System.Web.UI.LiteralControl("<div class=\'col-md-1\'></div>"));
                // A clearfix row follows every second level; with 5 levels it comes after levels 2
                // and 4, leaving level 5 alone on its line.
                if ((i % 2) == 0) {
                    this.pnlLevel.Controls.Add(new System.Web.UI.LiteralControl("<div class=\'clearfix form-group\'></div>"));
                }
                i++;
            }
        }
        int j = 0;
        if (!this.IsPostBack) {
            if ((System.Convert.ToString(Request.QueryString["Source"]) != null)) {
                if (((System.Convert.ToString(Request.QueryString["Source"]) == "Email") || (System.Convert.ToString(Request.QueryString["Source"]) == "SMSTemplate"))) {
                    if ((System.Convert.ToString(Session["EMailParentId"]) != string.Empty)) {
                        this.EmailParentId = System.Convert.ToInt32(Session["EMailParentId"]);
                        this.dsEmailLevels = this.objCommon.GetParentLevelIdsForEmailScheduler(this.EmailParentId);
                        if ((this.dsEmailLevels.Rows.Count > 0)) {
                            int inc = 1;
                            // Levels are walked in order, so a match in level n fills level n + 1
                            // through OnSelectedIndexChanged before level n + 1 is searched.
                            // Example: stored ids 3 and 17; level 1 matches 3, level 2 is filled
                            // with the children of 3, and 17 is then found there.
                            while (inc <= this.TotalLevelCount) {
                                // j is 0, so the control ID is just the level number inc.
                                System.Web.UI.WebControls.DropDownList ddlEmailorg = ((System.Web.UI.WebControls.DropDownList)(this.pnlLevel.FindControl(System.Convert.ToString((j + inc)))));
                                foreach (System.Web.UI.WebControls.ListItem item in ddlEmailorg.Items) {
                                    // Skips the localized placeholder item; every other value
                                    // is parsed as an int.
                                    if ((item.Value != this.rm.GetString("Select", this.ci))) {
                                        for (int k = 0; (k < this.dsEmailLevels.Rows.Count); k++) {
                                            if ((System.Convert.ToInt32(this.dsEmailLevels.Rows[k][0]) == System.Convert.ToInt32(item.Value))) {
                                                ddlEmailorg.SelectedValue = System.Convert.ToString(this.dsEmailLevels.Rows[k][0]);
                                                // Passing null EventArgs works because the handler
                                                // never reads e.
                                                this.OnSelectedIndexChanged(ddlEmailorg, null);
                                                this.isBreak = true;
                                                break;
                                            }
                                        }

                                    }

                                    // After a match, no further items of this level are scanned.
                                    if (this.isBreak) {
                                        this.isBreak = false;
                                        break;
                                    }
                                }

                                inc++;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// ID is the level number as a string; Count decides whether the list is bound here.
    /// </summary>
    private void CreateDropDownList(string ID, int Count, object sender, System.EventArgs e) {
        System.Web.UI.HtmlControls.HtmlGenericControl DropdownContainer = new System.Web.UI.HtmlControls.HtmlGenericControl("div");
        DropdownContainer.Attributes.Add("class", "col-md-3");
        System.Web.UI.WebControls.DropDownList ddl = new System.Web.UI.WebControls.DropDownList();
        ddl.ID = ID;
        // Only level 1 is bound here; deeper lists start with the placeholder alone and are filled
        // by LoadDropDown.
        if ((Count == 1)) {
            System.Data.DataTable dt = new System.Data.DataTable();
            // The filter is set on the table's shared DefaultView; ToTable copies the filtered
            // rows into a new table, so later filters set in LoadDropDown do not change this
            // list's data.
            this.dsLevels.Tables[0].DefaultView.RowFilter = "ParentId = 0";
            dt = this.dsLevels.Tables[0].DefaultView.ToTable();
            this.ViewState["EmailLevelIdsFirstLevel"] = dt;
            ddl.DataSource = dt;
            ddl.DataValueField = "id";
            ddl.DataTextField = "name";
            ddl.DataBind();
        }

        // The inserted item has the localized "Select" string as both text and value;
        // OnSelectedIndexChanged treats index 0 as no selection, and Page_Load skips this item by
        // value.
        ddl.Items.Insert(0, this.rm.GetString("Select", this.ci));
        ddl.CssClass = "form-control select2";
        ddl.Style.Add("width", "100% !important");
        // Each change posts back so the next level can be filled on the server.
        ddl.AutoPostBack = true;
        ddl.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
        DropdownContainer.Controls.Add(ddl);
        this.pnlLevel.Controls.Add(DropdownContainer);
    }

    protected void OnSelectedIndexChanged(object sender, System.EventArgs e) {
        System.Web.UI.WebControls.DropDownList ddl = ((System.Web.UI.WebControls.DropDownList)(sender));
        string ID = ddl.ID;
        // Index 0 is the placeholder; any other value is parsed as an integer level id.
        if ((ddl.SelectedIndex != 0)) {
            int selectevalue = System.Convert.ToInt32(ddl.SelectedValue);
            Session["parentLevelId"] = selectevalue;
            this.LoadDropDown(System.Convert.ToInt32(ID), selectevalue);
        }
        else {
            // -1 tells LoadDropDown that the selection was cleared.
            this.LoadDropDown(System.Convert.ToInt32(ID), -1);
        }
        // The type and key stay the same, so when the preselection cascade calls this handler for
        // several levels in one request, the script is still registered once.
        System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "LoadDropdownScript()", true);
    }

    /// <summary>
    /// DropDownId is the level that changed; SelectedLevel is the chosen id, or -1 when the
    /// placeholder was chosen.
    /// </summary>
    private void LoadDropDown(int DropDownId, int SelectedLevel)
    {
        if (SelectedLevel != -1)
        {
            System.Web.UI.WebControls.DropDownList childddl = (System.Web.UI.WebControls.DropDownList)(this.pnlLevel.FindControl(System.Convert.ToString(DropDownId + 1)));
            if ((childddl != null))
            {
                childddl.Items.Clear();
                System.Data.DataTable dt = new System.Data.DataTable();
                // Example: choosing 15 in level 2 fills level 3 with rows whose ParentId is 15,
                // and levels 4 and up are reset.
                this.dsLevels.Tables[0].DefaultView.RowFilter = ("ParentId = " + SelectedLevel);
                dt = this.dsLevels.Tables[0].DefaultView.ToTable();
                childddl.DataSource = dt;
                childddl.DataTextField = "name";
                childddl.DataValueField = "id";
                childddl.DataBind();
                childddl.Items.Insert(0, this.rm.GetString("Select", this.ci));
            }

            int i = 0;
            // Starts two levels down because the immediate child was just refilled.
            i = (DropDownId + 2);
            while (i <= this.TotalLevelCount)
            {
                System.Web.UI.WebControls.DropDownList childddl2 = (System.Web.UI.WebControls.DropDownList)(this.pnlLevel.FindControl(System.Convert.ToString(i)));
                if ((childddl2 != null))
                {
                    childddl2.Items.Clear();
                    childddl2.Items.Insert(0, this.rm.GetString("Select", this.ci));
                }

                i++;
            }
        }
        else
        {
            int i = 0;
            // On a cleared selection, every level below is reset, the immediate child included.
            i = (DropDownId + 1);
            while (i <= this.TotalLevelCount)
            {
                System.Web.UI.WebControls.DropDownList childddl2 = (System.Web.UI.WebControls.DropDownList)(this.pnlLevel.FindControl(System.Convert.ToString(i)));
                if ((childddl2 != null))
                {
                    childddl2.Items.Clear();
                    childddl2.Items.Insert(0, this.rm.GetString("Select", this.ci));
                }

                i++;
            }

            // The current parent falls back to the level above's selected value, stored as a
            // string, or to 0 when level 1 was cleared, since no control "0" exists.
            System.Web.UI.WebControls.DropDownList preDDl = ((System.Web.UI.WebControls.DropDownList)(this.pnlLevel.FindControl(System.Convert.ToString((DropDownId - 1)))));
            if ((preDDl != null))
            {
                Session["parentLevelId"] = preDDl.SelectedValue;
            }
            else
            {
                Session["parentLevelId"] = 0;
            }
        }
    }
}
