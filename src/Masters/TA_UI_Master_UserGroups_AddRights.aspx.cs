/*
 * Builds an editor for one user group's page rights. On first load it reads the group id from the
 * gid query string, shows the group name, loads the module list and lays out one table per module
 * with Add, View, Modify and Delete checkboxes for each child page, then ticks boxes from the
 * group's saved rights. The module list is kept in Session["Modules"] so that Page_Init can
 * rebuild the same tables, with the same control IDs, on postbacks before posted checkbox values
 * are applied. Saving walks those tables in the same order, reads each row's boxes and hidden page
 * and group id labels by ID, and calls insertUserRights once per row for the group kept in
 * Session["gid"]. Control IDs pair the table index with the data row index, so generateControls,
 * getRights and btn_save_Click must build and read them the same way.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Globalization;
using System.Resources;
using BusinessAccessLayer;

using Base;

public partial class Masters_TA_UI_Master_UserGroups_AddRights : BasePage,System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Serves every data call on the page: the group name, the module list, the child pages, the
    /// saved rights and the rights write.
    /// </summary>
    userRightsEventData objUserRight = new userRightsEventData();
    cls_Common objCommon = new cls_Common();
    /// <summary>
    /// Set to true at the end of generateControls and carried through view state by SaveViewState
    /// and LoadViewState.
    /// </summary>
    private bool shouldCreateControl = false;

    /// <summary>
    /// Resource set named by the session's active language. Page_Load, GenerateMenu and
    /// generateControls each build a fresh one, and every label, menu text and the save alert come
    /// from it.
    /// </summary>
    private System.Resources.ResourceManager rm;
    private System.Globalization.CultureInfo ci;

    /// <summary>
    /// Module list whose first table drives generateControls. Column 0 is the page id, column 1 the
    /// resource key of its name and column 3 its page group id. On first load Page_Load fetches it;
    /// on postbacks Page_Init takes it from Session["Modules"].
    /// </summary>
    DataSet ds = new DataSet();
    TableHeaderRow headerRow = new TableHeaderRow();
    Table configuration = new Table();
    /// <summary>
    /// Read from Session["EmpAutoID"] in Page_Load and passed as the last argument of every
    /// insertUserRights call in btn_save_Click.
    /// </summary>
    Int32 employeeId = 0;
    Boolean isReportsExists = false;
    TableCell tcHeader = new TableCell();

    /// <summary>
    /// The dynamic tables must exist before posted form values are applied, so on postbacks they
    /// are rebuilt here. Without this, btn_save_Click would find no MenuTable controls, because
    /// nothing else creates them on a postback.
    /// </summary>
    protected void Page_Init(object sender, EventArgs e)
    {
        if (IsPostBack)
        {
            if (Session["Modules"] != null)
            {
                // This is the module list stored on first load, so the tables are rebuilt from the
                // same rows in the same order and get the same IDs.
                ds = (DataSet)Session["Modules"];
            }
            // The module list is only kept in this session when the tables were built on the
            // first load, so a postback only rebuilds tables that were built before.
            if (Session["Modules"] != null)
            {
                // recreate the dynamic controls
                generateControls();
            }
           
            objCommon.menu("Previlege", "21");
        }
    }
    /// <summary>
    /// Wraps the base view state in a two-slot array with shouldCreateControl in slot 1.
    /// LoadViewState must unpack the same layout.
    /// </summary>
    protected override object SaveViewState()
    {
        object[] allStates = new object[2];
        allStates[0] = base.SaveViewState();
        allStates[1] = shouldCreateControl;
        return allStates;
    }

    /// <summary>
    /// Reverses SaveViewState: slot 0 goes back to the base class and slot 1 is cast back to bool.
    /// A change to one layout must be made in the other.
    /// </summary>
    protected override void LoadViewState(object savedState)
    {
        if (savedState != null)
        {
            object[] myState = (object[])savedState;
            base.LoadViewState(myState[0]);
            shouldCreateControl = (bool)myState[1];
        }
    }

   

    /// <summary>
    /// Runs on every request. It sets up the language resources, the signed-in employee id and the
    /// static texts before the first-load branch builds the tables.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        String ActiveLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        // Requires Session["EmpAutoID"] to hold an integer string; Int32.Parse throws otherwise,
        // and a null session value fails on ToString.
        employeeId = Int32.Parse(Session["EmpAutoID"].ToString());
        // The resource set's base name is the active language value itself, looked up in the
        // App_GlobalResources assembly.
        rm = new System.Resources.ResourceManager(ActiveLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);

        if (!IsPostBack)
        {
            // Clearing the session copy first means a fresh visit starts without an earlier module
            // list. If gid is absent it stays null, so Page_Init builds nothing on later
            // postbacks.
            Session["Modules"] = null;
            if (Request.QueryString["gid"] != null)
            {
                // Convert.ToInt16 throws for non-numeric text or for values outside -32768 to
                // 32767. The id is kept in Session["gid"] for btn_save_Click.
                int val = Convert.ToInt16(Request.QueryString["gid"]);
                Session["gid"] = val;
                DataSet dsGroup = new DataSet();

                dsGroup = objUserRight.getUserGroupNameById(val);
                // The group name label is set only when the lookup returns a table with at least
                // one row; otherwise it is left as it was.
                if (dsGroup != null)
                {
                    if (dsGroup.Tables.Count > 0)
                    {
                        if (dsGroup.Tables[0].Rows.Count > 0)
                        {
                            lblGroupName.Text = Convert.ToString(dsGroup.Tables[0].Rows[0]["groupName"]);

                        }
                    }
                }


                // Demo is "Standard" only when Session["Demo"] is exactly that string, and empty
                // otherwise. GenerateMenu uses the same rule to pick its menu set.
                String Demo = string.Empty;
                if (Session["Demo"] != null)
                {
                    if (Session["Demo"].ToString() == "Standard")
                    {
                        Demo = "Standard";

                    }
                }
                // GetPageName returns the module list for the chosen Demo value. generateControls
                // reads it from the ds field, and the same list goes into session for postbacks.
                ds = objUserRight.GetPageName(Demo);

                // Always true here, because Session["Modules"] was set to null earlier in this
                // branch. The stored list is what Page_Init reuses.
                if (Session["Modules"] == null)
                {
                    Session["Modules"] = ds;
                }


                // The tables must exist before getRights runs, because it finds the checkboxes by
                // ID in order to tick them.
                generateControls();
                getRights(val);
            }
        }
    }


    /// <summary>
    /// Rebuilds the six menu HTML strings in session for the group in Session["userGroup_Id"], not
    /// the edited group in Session["gid"]. Each section calls getUserMenu with a section number
    /// from 0 to 5 and appends one link per row.
    /// </summary>
    protected void GenerateMenu()
    {

        Session["TopMenu"] = "";
        Session["MasterLeftMenu"] = "";
        Session["OrgLeftMenu"] = "";
        Session["ReportLeftMenu"] = "";
        Session["SystemLeftMenu"] = "";
        Session["TransLeftMenu"] = "";


        System.Globalization.CultureInfo ci;
        String ActiveLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new System.Resources.ResourceManager(ActiveLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        cls_Common obj = new cls_Common();
        String Demo = string.Empty;
        if (Session["Demo"] != null)
        {
            if (Session["Demo"].ToString() == "Standard")
            {
                Demo = "Standard";

            }
        }
        cls_Common obj1 = new cls_Common();
        DataSet DS = new DataSet();
        // The top menu is a one-row table of links prefixed with ../. Links are added only when
        // the group id is nonzero; with group 0 the row holds only the leading spacer cell.
        Session["TopMenu"] = "<table border='0' cellpadding=0 cellspacing=0><tr><td width'10'>&nbsp;</td>";
        if (Convert.ToInt16(Session["userGroup_Id"]) != 0)
        {
            DS = obj1.getUserMenu(0, Convert.ToInt16(Session["userGroup_Id"]), Demo);
            // Each row supplies displayName, a resource key whose localized value is used as both
            // link title and link text, and path for the href.
            for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
            {
                String ModuleObj = DS.Tables[0].Rows[i]["displayName"].ToString();


                Session["TopMenu"] = Session["TopMenu"] + "<td align='center'><a href='../" + DS.Tables[0].Rows[i]["path"] + "' title='" + rm.GetString(ModuleObj, ci) + " '>" + rm.GetString(ModuleObj, ci) + " </a></td>";
                // A separator cell goes between links but not after the last, so three rows give
                // link, bar, link, bar, link.
                if (i != DS.Tables[0].Rows.Count - 1)
                {

                    Session["TopMenu"] = Session["TopMenu"] + "<td width='15' align='center'><span style='color:#888888'>|</span></td>";
                }
            }

        }
        Session["TopMenu"] = Session["TopMenu"] + "</tr></table>";
        DS.Clear();
        DS.Dispose();



        // Sections 1 to 5 are built for any group id, including 0. Each starts with a localized
        // header span, and its links use the stored path as is, without the ../ prefix.
        DS = obj1.getUserMenu(1, Convert.ToInt16(Session["userGroup_Id"]), Demo);
        Session["MasterLeftMenu"] = "<span class='LeftMenuHeader'>&nbsp;" + rm.GetString("Menu_Masters", ci) + "</span>";
        for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
        {
            String ModuleObj = DS.Tables[0].Rows[i]["displayName"].ToString();
            Session["MasterLeftMenu"] = Session["MasterLeftMenu"] + "<a class='leftMenu' href='" + DS.Tables[0].Rows[i]["path"] + "' title='" + rm.GetString(ModuleObj, ci) + " '>" + rm.GetString(ModuleObj, ci) + " </a>";
        }
        DS.Clear();
        DS.Dispose();

        DS = obj1.getUserMenu(2, Convert.ToInt16(Session["userGroup_Id"]), Demo);
       
        Session["TransLeftMenu"] = "<span class='LeftMenuHeader'>&nbsp;" + rm.GetString("Menu_Transactions", ci) + "</span>";
        for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
        {
            String ModuleObj = DS.Tables[0].Rows[i]["displayName"].ToString();

            Session["TransLeftMenu"] = Session["TransLeftMenu"] + "<a class='leftMenu' href='" + DS.Tables[0].Rows[i]["path"] + "' title='" + rm.GetString(ModuleObj, ci) + " '>" + rm.GetString(ModuleObj, ci) + " </a>";

        }
        DS.Clear();
        DS.Dispose();

        DS = obj1.getUserMenu(3, Convert.ToInt16(Session["userGroup_Id"]), Demo);
        Session["ReportLeftMenu"] = "<span class='LeftMenuHeader'>&nbsp;" + rm.GetString("Menu_Reports", ci) + "</span>";
        for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
        {
            String ModuleObj = DS.Tables[0].Rows[i]["displayName"].ToString();

            Session["ReportLeftMenu"] = Session["ReportLeftMenu"] + "<a class='leftMenu' href='" + DS.Tables[0].Rows[i]["path"] + "' title='" + rm.GetString(ModuleObj, ci) + " '>" + rm.GetString(ModuleObj, ci) + " </a>";

        }
        DS.Clear();
        DS.Dispose();


        DS = obj1.getUserMenu(4, Convert.ToInt16(Session["userGroup_Id"]), Demo);

        // Unlike the other section headers, this one has no leading non-breaking space.
        Session["OrgLeftMenu"] = "<span class='LeftMenuHeader'>" + rm.GetString("Menu_Org_Settings", ci) + "</span>";
        for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
        {
            String ModuleObj = DS.Tables[0].Rows[i]["displayName"].ToString();

            Session["OrgLeftMenu"] = Session["OrgLeftMenu"] + "<a class='leftMenu' href='" + DS.Tables[0].Rows[i]["path"] + "' title='" + rm.GetString(ModuleObj, ci) + " '>" + rm.GetString(ModuleObj, ci) + " </a>";

        }
        DS.Clear();
        DS.Dispose();


        DS = obj1.getUserMenu(5, Convert.ToInt16(Session["userGroup_Id"]), Demo);
        Session["SystemLeftMenu"] = "<span class='LeftMenuHeader'>&nbsp;" + rm.GetString("Menu_System_Settings", ci) + "</span>";
        for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
        {
            String ModuleObj = DS.Tables[0].Rows[i]["displayName"].ToString();

            Session["SystemLeftMenu"] = Session["SystemLeftMenu"] + "<a class='leftMenu' href='" + DS.Tables[0].Rows[i]["path"] + "' title='" + rm.GetString(ModuleObj, ci) + " '>" + rm.GetString(ModuleObj, ci) + " </a>";

        }
        DS.Clear();
        DS.Dispose();

    }






    /// <summary>
    /// Ticks the child checkboxes from the group's saved rights. When the group has no saved rights
    /// rows at all, nothing is touched and every box stays unticked. A child page without a saved
    /// rights row has its boxes left unticked.
    /// </summary>
    protected void getRights(int val)
    {
        DataSet ds = new DataSet();
        // Only the first table of the result is read. Its pageId column is matched against the
        // hidden page id labels that generateControls placed in each row.
        ds = objUserRight.getUserRights(val);
       
        if (ds.Tables[0].Rows.Count > 0)
        {
          

            // The bound is one less than Panel1's control count. btn_save_Click uses the same
            // bound, which keeps the tables that are loaded and the tables that are saved in step.
            for (int j = 0; j < Panel1.Controls.Count-1; j++)
            {
                // Called only from Page_Load right after generateControls, so each table looked up
                // here was just built with the same index numbering.
                Table t = (Table)Panel1.FindControl("MenuTable" + j);
                int pageid = 0;
                int child = 0;

              
                for (int r = 0; r < t.Rows.Count; r++)
                {
                    // Row 0 is the header row from generateControls. Its IDs carry only the table
                    // index, with no row suffix.
                    if (r == 0)
                    {
                        Label l = (Label)t.FindControl("lblHeaderPageid" + j);
                        if (l != null)
                        {
                            if (l.Text != "")
                            {
                                pageid = Convert.ToInt32(l.Text);
                            }
                        }
                        // A missing or empty label leaves pageid at its earlier value: 0 for the
                        // header, or the previous row's id for a child row.
                        ds.Tables[0].DefaultView.RowFilter = "pageId = '" + pageid + "'";

                        // When the module's own id has a saved row, the header boxes are left as
                        // they are; only the absence of a saved row clears them.
                        if (ds.Tables[0].DefaultView.Count > 0)
                        {

                        }
                        else
                        {

                            CheckBox chbAdd = (CheckBox)t.FindControl("chbHeaderadd" + j);
                            if (chbAdd != null)
                            {
                                chbAdd.Checked = false;
                            }

                            CheckBox chbView = (CheckBox)t.FindControl("chbHeaderView" + j);
                            if (chbView != null)
                            {
                                chbView.Checked = false;
                            }

                            CheckBox chbModify = (CheckBox)t.FindControl("chbHeaderModify" + j);
                            if (chbModify != null)
                            {
                                chbModify.Checked = false;
                            }

                            CheckBox chbDelete = (CheckBox)t.FindControl("chbHeaderDelete" + j);
                            if (chbDelete != null)
                            {
                                chbDelete.Checked = false;
                            }
                        }
                        // child restarts at 0 for the first data row, so row r of the table uses
                        // suffix r - 1; for example, row 1 of table 2 reads lblPageid2_0.
                        child = 0;
                    }
                    else
                    {
                        // Child control IDs are the table index and the row index joined by an underscore,
                        // so table 1, row 2 gives "lblPageid1_2". These must match the IDs built in
                        // generateControls and read in btn_save_Click.
                        Label l = (Label)t.FindControl("lblPageid" + j + "_" + child);
                        if (l != null)
                        {
                            if (l.Text != "")
                            {
                                pageid = Convert.ToInt32(l.Text);
                            }
                        }


                        ds.Tables[0].DefaultView.RowFilter = "pageId = '" + pageid + "'";

                        if (ds.Tables[0].DefaultView.Count > 0)
                        {
                            // A box is ticked when the stored value's text contains "True", which
                            // is what a bool true gives. A found row holding False leaves the box
                            // as it was, which on first load is unticked.
                            if (ds.Tables[0].DefaultView[0]["addPrv"].ToString().Contains("True"))
                            {
                                CheckBox chbconfigAdd = (CheckBox)t.FindControl("chbconfigAdd" + j + "_" + child);
                                if (chbconfigAdd != null)
                                {
                                    chbconfigAdd.Checked = true;
                                }
                            }



                            if (ds.Tables[0].DefaultView[0]["viewPrv"].ToString().Contains("True"))
                            {
                                CheckBox chbconfigView = (CheckBox)t.FindControl("chbconfigView" + j + "_" + child);
                                if (chbconfigView != null)
                                {
                                    chbconfigView.Checked = true;
                                }
                            }



                            if (ds.Tables[0].DefaultView[0]["modifyPrv"].ToString().Contains("True"))
                            {
                                CheckBox chbconfigModify = (CheckBox)t.FindControl("chbconfigModify" + j + "_" + child);
                                if (chbconfigModify != null)
                                {
                                    chbconfigModify.Checked = true;
                                }
                            }

                            if (ds.Tables[0].DefaultView[0]["deletePrv"].ToString().Contains("True"))
                            {
                                CheckBox chbconfigDelete = (CheckBox)t.FindControl("chbconfigDelete" + j + "_" + child);
                                if (chbconfigDelete != null)
                                {
                                    chbconfigDelete.Checked = true;
                                }
                            }
                        }
                        else
                        {
                            CheckBox chbconfigAdd = (CheckBox)t.FindControl("chbconfigAdd" + j + "_" + child);
                            if (chbconfigAdd != null)
                            {
                                chbconfigAdd.Checked = false;
                            }


                            CheckBox chbconfigView = (CheckBox)t.FindControl("chbconfigView" + j + "_" + child);
                            if (chbconfigView != null)
                            {
                                chbconfigView.Checked = false;
                            }

                            CheckBox chbconfigModify = (CheckBox)t.FindControl("chbconfigModify" + j + "_" + child);
                            if (chbconfigModify != null)
                            {
                                chbconfigModify.Checked = false;
                            }


                            CheckBox chbconfigDelete = (CheckBox)t.FindControl("chbconfigDelete" + j + "_" + child);
                            if (chbconfigDelete != null)
                            {
                                chbconfigDelete.Checked = false;
                            }
                        }
                        child++;

                    }

                }

            }

        }
    }

    /// <summary>
    /// Needs rm to be set first, so Page_Load builds the resource manager before calling this.
    /// DDL_Program must already hold at least five items, and their order decides which section
    /// name each item gets.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_HeaderUserGroups.Text = rm.GetString("Menu_Masters_UserGroups", ci);

        lbl_UserGroup.Text = rm.GetString("UserGroups_UserGroupName", ci) + " :";

        lbl_Program.Text = rm.GetString("UserGroups_Program", ci);

        btn_save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);

        btn_cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);

        DDL_Program.Items[0].Text = rm.GetString("Menu_Masters", ci);
        DDL_Program.Items[1].Text = rm.GetString("Menu_Transactions", ci);
        DDL_Program.Items[2].Text = rm.GetString("Menu_Reports", ci);
        DDL_Program.Items[3].Text = rm.GetString("Menu_Org_Settings", ci);
        DDL_Program.Items[4].Text = rm.GetString("Menu_System_Settings", ci);

        lblLoading.Text = rm.GetString("ProgressBarText", ci);
        lblModuleRights.Text = rm.GetString("ModuleRights", ci);

    }




    /// <summary>
    /// Builds one Table per row of ds, names it MenuTable plus the row index and appends it to
    /// Panel1. It runs from Page_Load on first load and from Page_Init on postbacks, so both runs
    /// must produce the same IDs in the same order for posted values and getRights to line up.
    /// </summary>
    private void generateControls()
    {
        // Response.Redirect with a single argument ends the response, so no tables are built
        // without an active language.
        if (Session["Session_ActiveLanguage"] == null)
        {
            Response.Redirect("../index.aspx");
        }
        String ActiveLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        // rm is built again here because on postbacks this runs from Page_Init, before Page_Load
        // sets the field.
        rm = new System.Resources.ResourceManager(ActiveLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));
        System.Globalization.CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;

       
            ds.Tables[0].DefaultView.RowFilter = "";
           
            // Each module row yields one table; an empty module list adds nothing to Panel1.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                DataSet childData = new DataSet();
                int pageId = 0;
                pageId = Convert.ToInt32(ds.Tables[0].Rows[i][0]);
                // The child rows are read below through their pageid, parentid, displayName and
                // ReportMenus columns.
                childData = objUserRight.GetChildMenus(Convert.ToInt32(ds.Tables[0].Rows[i][0]));
                int count = 0;
                count = childData.Tables[0].Rows.Count;
                // count is the number of data rows this table will get: the child count, or 1 for
                // the single fallback row built when there are no children. It is passed with the
                // table index to the header checkboxes' client-side handlers; for example, table 2
                // with three children gives CheckAdd(this,3,2).
                count = count == 0 ? 1 : count;
                int t = 0;
                Table T = new Table();
                T.CssClass = "table table-bordered user-table";
                T.Style.Add("margin", "10px");
                T.Style.Add("border", "1px solid #c5dffc");
                T.Style.Add("width", "95%");
                // getRights and btn_save_Click look tables up with FindControl using this ID
                // pattern.
                T.ID = "MenuTable" + i;
                
                TableHeaderRow thr = new TableHeaderRow();
                TableCell tcHeaderModule = new TableCell();
                tcHeader.CssClass="table-her";
              
                Label lblCFieldName1 = new Label();
                lblCFieldName1.ID = "tcHeaderModule" + i;
                // Column 1 is a resource key. The shown text is its localized value, or null when
                // the resource set has no such key.
                lblCFieldName1.Text = rm.GetString(Convert.ToString(ds.Tables[0].Rows[i][1]), ci);
                tcHeaderModule.Style.Add("text-align", "center");

                tcHeaderModule.CssClass = "col-md-4  table-her minwithUser";
                tcHeaderModule.Style.Add("width", "30%");

                tcHeaderModule.Controls.Add(lblCFieldName1);
                thr.Cells.Add(tcHeaderModule);

                TableCell tcHeaderadd = new TableCell();
                CheckBox chbHeaderadd = new CheckBox();
                chbHeaderadd.ID = "chbHeaderadd" + i;
                chbHeaderadd.Text = "&nbsp;&nbsp;" +rm.GetString("btn_Add", ci);
                chbHeaderadd.Attributes.Add("onClick", "CheckAdd(this," + count + "," + Convert.ToInt16(i) + ");");

                tcHeaderadd.CssClass = "col-md-2 table-her";
              
                tcHeaderadd.Style.Add("width", "15%");
                tcHeaderadd.Style.Add("text-align", "center");
                tcHeaderadd.Controls.Add(chbHeaderadd);

                thr.Cells.Add(tcHeaderadd);

                TableCell tcHeaderView = new TableCell();
                tcHeaderView.CssClass = "table-her";
                CheckBox chbHeaderView = new CheckBox();
                chbHeaderView.ID = "chbHeaderView" + i;
                chbHeaderView.Text = "&nbsp;&nbsp;" +rm.GetString("btn_View", ci);
                chbHeaderView.Attributes.Add("onClick", "CheckView(this," + count + "," + Convert.ToInt16(i) + ");");

                tcHeaderView.CssClass = "col-md-2 table-her";
                tcHeaderView.Style.Add("width", "15%");
                tcHeaderView.Style.Add("text-align", "center");
                tcHeaderView.Controls.Add(chbHeaderView);

                thr.Cells.Add(tcHeaderView);

                TableCell tcHeaderModify = new TableCell();
                tcHeaderModify.CssClass = "col-md-2 table-her";
                tcHeaderModify.Style.Add("width", "15%");
                tcHeaderModify.Style.Add("text-align", "center");
                CheckBox chbHeaderModify = new CheckBox();
                chbHeaderModify.ID = "chbHeaderModify" + i;
                chbHeaderModify.Text = "&nbsp;&nbsp;" +rm.GetString("btn_Modify", ci);
                chbHeaderModify.Attributes.Add("onClick", "CheckModify(this," + count + "," + Convert.ToInt16(i) + ");");

                tcHeaderModify.Controls.Add(chbHeaderModify);

                thr.Cells.Add(tcHeaderModify);

                TableCell tcHeaderDelete = new TableCell();

                tcHeaderDelete.CssClass = "col-md-2 table-her";
                tcHeaderDelete.Style.Add("width", "15%");

                tcHeaderDelete.Style.Add("text-align", "center");

                CheckBox chbHeaderDelete = new CheckBox();
                chbHeaderDelete.ID = "chbHeaderDelete" + i;
                chbHeaderDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
                chbHeaderDelete.Attributes.Add("onClick", "CheckDelete(this," + count + "," + Convert.ToInt16(i) + ");");
                tcHeaderDelete.Controls.Add(chbHeaderDelete);

                thr.Cells.Add(tcHeaderDelete);


                // PageIds
                TableCell tcHeaderPageIds = new TableCell();
                // The hidden header cells hold the module's page id (column 0) and page group id
                // (column 3); getRights reads the page id label to decide whether the header boxes
                // are cleared.
                tcHeaderPageIds.Style.Add("display", "none");
                Label lblHeaderPageid = new Label();
                lblHeaderPageid.ID = "lblHeaderPageid" + i;
                lblHeaderPageid.Text = Convert.ToString(ds.Tables[0].Rows[i][0]);
                tcHeaderPageIds.Controls.Add(lblHeaderPageid);
                thr.Cells.Add(tcHeaderPageIds);

                TableCell tcHeaderPagegroupIds = new TableCell();
                Label lblHeaderPagegroupid = new Label();
                tcHeaderPagegroupIds.Style.Add("display", "none");
                lblHeaderPagegroupid.ID = "lblHeaderPagegroupid" + i;
                lblHeaderPagegroupid.Text = Convert.ToString(ds.Tables[0].Rows[i][3]);
                tcHeaderPagegroupIds.Controls.Add(lblHeaderPagegroupid);
                thr.Cells.Add(tcHeaderPagegroupIds);

                T.Controls.Add(thr);
                int val = 0;
                int y = 0;
                if (childData.Tables.Count > 0)
                {
                    // A module with no child pages gets one data row for itself with suffix _0.
                    // That row holds the module's own page id and group id, so its rights are
                    // saved under the module page.
                    if (childData.Tables[0].Rows.Count == 0)
                    {
                        TableRow trr = new TableRow();

                        TableCell tc1 = new TableCell();
                        tc1.CssClass = "col-md-4";
                        tc1.Style.Add("width", "30%");
                        Label lblModuleName = new Label();
                        lblModuleName.ID = "lblconfigModuleName" + i + "_" + t;
                        string modD = rm.GetString(Convert.ToString(ds.Tables[0].Rows[i][1]), ci);
                        lblModuleName.Text = modD;
                        tc1.Controls.Add(lblModuleName);
                        trr.Cells.Add(tc1);                       

                        TableCell tcAdd = new TableCell();
                        tcAdd.CssClass = "col-md-2";
                        tcAdd.Style.Add("width", "15%");
                        tcAdd.Style.Add("text-align", "center");
                        CheckBox chbconfigAdd = new CheckBox();
                        chbconfigAdd.ID = "chbconfigAdd" + i + "_" + t;
                        chbconfigAdd.Text = " ";
                        tcAdd.Controls.Add(chbconfigAdd);
                        trr.Cells.Add(tcAdd);

                        TableCell tcView = new TableCell();
                        CheckBox chbconfigView = new CheckBox();
                        chbconfigView.Text = " ";
                        chbconfigView.ID = "chbconfigView" + i + "_" + t;
                        tcView.CssClass = "col-md-2";
                        tcView.Style.Add("width", "15%");
                        tcView.Style.Add("text-align", "center");
                        tcView.Controls.Add(chbconfigView);
                        trr.Cells.Add(tcView);

                        TableCell tcModify = new TableCell();
                        CheckBox chbconfigModify = new CheckBox();
                        chbconfigModify.ID = "chbconfigModify" + i + "_" + t;
                        chbconfigModify.Text = " ";                       
                        tcModify.CssClass = "col-md-2";
                        tcModify.Style.Add("width", "15%");
                        tcModify.Style.Add("text-align", "center");
                        tcModify.Controls.Add(chbconfigModify);
                        trr.Cells.Add(tcModify);

                        TableCell tcDelete = new TableCell();
                        CheckBox chbconfigDelete = new CheckBox();
                        chbconfigDelete.Text = " ";
                        chbconfigDelete.ID = "chbconfigDelete" + i + "_" + t;

                        tcDelete.CssClass = "col-md-2";
                        tcDelete.Style.Add("width", "15%");
                        tcDelete.Style.Add("text-align", "center");
                        tcDelete.Controls.Add(chbconfigDelete);
                        trr.Cells.Add(tcDelete);



                        TableCell tcPageids = new TableCell();
                        tcPageids.Style.Add("display", "none");
                        Label lblPageid = new Label();
                        lblPageid.ID = "lblPageid" + i + "_" + t;
                        lblPageid.Text = Convert.ToString(ds.Tables[0].Rows[i][0]);
                        tcPageids.Controls.Add(lblPageid);
                        trr.Cells.Add(tcPageids);

                        TableCell tcPagegroupids = new TableCell();
                        tcPagegroupids.Style.Add("display", "none");
                        Label lblPagegroupid = new Label();
                        lblPagegroupid.ID = "lblPagegroupid" + i + "_" + t;
                        lblPagegroupid.Text = Convert.ToString(ds.Tables[0].Rows[i][3]);
                        tcPagegroupids.Controls.Add(lblPagegroupid);
                        trr.Cells.Add(tcPagegroupids);

                        T.Rows.Add(trr);

                    }
                }
                // Rows are read by position through DefaultView using val, which moves in step
                // with the loop. t and val each rise by one per row, so the first child gets
                // suffix _0, the second _1, and so on.
                foreach (DataRow dr in childData.Tables[0].Rows)
                {
                    // A ReportMenus value of 1 disables Modify and Delete, and also disables Add
                    // except for page ids 103 and 116.
                    y = Convert.ToInt16(childData.Tables[0].DefaultView[val]["ReportMenus"]);
                    TableRow tr = new TableRow();

                    TableCell tc1 = new TableCell();
                    Label lblModuleName = new Label();
                    lblModuleName.ID = "lblconfigModuleName" + i + "_" + t;
                    string mod = childData.Tables[0].DefaultView[val]["displayName"].ToString();
                    lblModuleName.Text = rm.GetString(mod, ci);
                    tc1.CssClass = "col-md-4";
                    tc1.Style.Add("width", "30%");
                    tc1.Controls.Add(lblModuleName);
                    tr.Cells.Add(tc1);                   

                    TableCell tcAdd = new TableCell();
                    CheckBox chbconfigAdd = new CheckBox();
                    chbconfigAdd.ID = "chbconfigAdd" + i + "_" + t;
                    chbconfigAdd.Text = " ";

                    if (y == 1 && (Convert.ToString(childData.Tables[0].DefaultView[val]["pageid"]) != "103" && Convert.ToString(childData.Tables[0].DefaultView[val]["pageid"]) != "116"))
                        chbconfigAdd.Enabled = false;

                    tcAdd.CssClass = "col-md-2";
                    tcAdd.Style.Add("width", "15%");
                    tcAdd.Style.Add("text-align", "center");
                    tcAdd.Controls.Add(chbconfigAdd);                   
                    tr.Cells.Add(tcAdd);

                    TableCell tcView = new TableCell();
                    CheckBox chbconfigView = new CheckBox();
                    chbconfigView.Text = " ";

                    // && binds tighter than ||, so View is disabled for page 116 whatever y is,
                    // and for page 103 only when y is 1.
                    if (y == 1 && Convert.ToString(childData.Tables[0].DefaultView[val]["pageid"]) == "103" || Convert.ToString(childData.Tables[0].DefaultView[val]["pageid"]) == "116")
                        chbconfigView.Enabled = false;

                    chbconfigView.ID = "chbconfigView" + i + "_" + t;
                    tcView.CssClass = "col-md-2";
                    tcView.Style.Add("width", "15%");
                    tcView.Style.Add("text-align", "center");
                    tcView.Controls.Add(chbconfigView);                   
                    tr.Cells.Add(tcView);

                    TableCell tcModify = new TableCell();
                    CheckBox chbconfigModify = new CheckBox();
                    chbconfigModify.ID = "chbconfigModify" + i + "_" + t;
                    chbconfigModify.Text = " ";
                    if (y == 1)
                        chbconfigModify.Enabled = false;
                    tcModify.CssClass = "col-md-2";
                    tcModify.Style.Add("width", "15%");
                    tcModify.Style.Add("text-align", "center");
                    tcModify.Controls.Add(chbconfigModify);                   
                    tr.Cells.Add(tcModify);

                    TableCell tcDelete = new TableCell();
                    CheckBox chbconfigDelete = new CheckBox();
                    chbconfigDelete.Text = " ";
                    chbconfigDelete.ID = "chbconfigDelete" + i + "_" + t;

                    if (y == 1)
                        chbconfigDelete.Enabled = false;

                    tcDelete.CssClass = "col-md-2";
                    tcDelete.Style.Add("width", "15%");
                    tcDelete.Style.Add("text-align", "center");
                    tcDelete.Controls.Add(chbconfigDelete);                   
                    tr.Cells.Add(tcDelete);



                    TableCell tcPageids = new TableCell();
                    tcPageids.Style.Add("display", "none");
                    Label lblPageid = new Label();
                    lblPageid.ID = "lblPageid" + i + "_" + t;
                    // Child rows take their page id from pageid and their group id from parentid.
                    // The fallback row instead uses the module's columns 0 and 3.
                    lblPageid.Text = Convert.ToString(childData.Tables[0].DefaultView[val]["pageid"]);
                    tcPageids.Controls.Add(lblPageid);
                    tr.Cells.Add(tcPageids);

                    TableCell tcPagegroupids = new TableCell();
                    tcPagegroupids.Style.Add("display", "none");
                    Label lblPagegroupid = new Label();
                    lblPagegroupid.ID = "lblPagegroupid" + i + "_" + t;
                    lblPagegroupid.Text = Convert.ToString(childData.Tables[0].DefaultView[val]["parentid"]);
                    tcPagegroupids.Controls.Add(lblPagegroupid);
                    tr.Cells.Add(tcPagegroupids);

                    T.Rows.Add(tr);

                    t++;

                    val++;

                }

                // Tables are appended after whatever Panel1 already holds, in module order.
                Panel1.Controls.Add(T);
            }

            // Set after building and kept in view state with the page.
            shouldCreateControl = true;      
    }

   
    protected void chkAllAddM_CheckedChanged(object sender, EventArgs e)
    {

    }

    protected void chkAllViewM_CheckedChanged(object sender, EventArgs e)
    {

    }

    protected void chkAllModifyM_CheckedChanged(object sender, EventArgs e)
    {

    }

   

    protected void chkAllDeleteM_CheckedChanged(object sender, EventArgs e)
    {

    }

    protected void chkAllAddT_CheckedChanged(object sender, EventArgs e)
    {

    }

    protected void chkAllViewT_CheckedChanged(object sender, EventArgs e)
    {

    }

    protected void chkAllModifyT_CheckedChanged(object sender, EventArgs e)
    {

    }

    protected void chkAllDeleteT_CheckedChanged(object sender, EventArgs e)
    {
    }

    protected void chkAllAddR_CheckedChanged(object sender, EventArgs e)
    {

    }

    protected void chkAllViewR_CheckedChanged(object sender, EventArgs e)
    {

    }

    protected void chkAllModifyR_CheckedChanged(object sender, EventArgs e)
    {

    }

    protected void chkAllDeleteR_CheckedChanged(object sender, EventArgs e)
    {

    }

    protected void chkAllAddOS_CheckedChanged(object sender, EventArgs e)
    {

    }

    protected void chkAllViewOS_CheckedChanged(object sender, EventArgs e)
    {

    }

    protected void chkAllModifyOS_CheckedChanged(object sender, EventArgs e)
    {

    }

    protected void chkAllDeleteOS_CheckedChanged(object sender, EventArgs e)
    {

    }

    protected void chkAllAddSS_CheckedChanged(object sender, EventArgs e)
    {

    }

    protected void chkAllViewSS_CheckedChanged(object sender, EventArgs e)
    {

    }

    protected void chkAllModifySS_CheckedChanged(object sender, EventArgs e)
    {

    }

    protected void chkAllDeleteSS_CheckedChanged(object sender, EventArgs e)
    {

    }


    /// <summary>
    /// Returns to the group list without saving anything in the tables.
    /// </summary>
    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_groupView.aspx");
    }

    /// <summary>
    /// Click events run after Page_Init has rebuilt the tables and posted values have been applied,
    /// so each checkbox's Checked value matches the browser's state.
    /// </summary>
    protected void btn_save_Click(object sender, EventArgs e)
    {
        int m = 0;
        // Same bound as getRights: one less than Panel1's control count.
        while (m < Panel1.Controls.Count - 1)
        {
            // Tables are looked up by the index pattern used in generateControls.
            Table t = (Table)Panel1.FindControl("MenuTable" + m);
            int val = 0;

            // val rises with k from 0 and supplies the ID suffix. A control that is not found
            // leaves its flag at 0, and a missing or empty label leaves its id at 0.
            for (int k = 0; k < t.Rows.Count; k++)
            {
                int addm=0; int viewm=0;int modifym=0;int deletem=0;

                int pageid = 0, pagegrp = 0;

                CheckBox chbconfigAdd, chbconfigView, chbconfigModify, chbconfigDelete;
                Label lblpageid, lblpagegroup;

                chbconfigAdd = (CheckBox)t.FindControl("chbconfigAdd" + m + "_" + val);

                if (chbconfigAdd != null)
                {
                    if (chbconfigAdd.Checked == true)
                    {
                        addm = 1;
                    }
                }
                chbconfigView = (CheckBox)t.FindControl("chbconfigView" + m + "_" + val);

                if (chbconfigView != null)
                {
                    if (chbconfigView.Checked == true)
                    {
                        viewm = 1;
                    }
                }

                chbconfigModify = (CheckBox)t.FindControl("chbconfigModify" + m + "_" + val);

                if (chbconfigModify != null)
                {
                    if (chbconfigModify.Checked == true)
                    {
                        modifym = 1;
                    }
                }

                chbconfigDelete = (CheckBox)t.FindControl("chbconfigDelete" + m + "_" + val);

                if (chbconfigDelete != null)
                {
                    if (chbconfigDelete.Checked == true)
                    {
                        deletem = 1;
                    }
                }

                lblpageid = (Label)t.FindControl("lblPageid" + m + "_" + val);
                if (lblpageid != null)
                {
                    if (lblpageid.Text != "")
                    {
                        pageid = Convert.ToInt32(lblpageid.Text);
                    }
                }

                lblpagegroup = (Label)t.FindControl("lblPagegroupid" + m + "_" + val);
                if (lblpagegroup != null)
                {
                    if (lblpagegroup.Text != "")
                    {
                        pagegrp = Convert.ToInt32(lblpagegroup.Text);
                    }
                }

                // Called once for every table row. The argument order is add, modify, delete,
                // view, which differs from the order the boxes are read above. The group id comes
                // from Session["gid"], and Convert.ToInt16 turns a null session value into 0.
                objUserRight.insertUserRights(Convert.ToInt16(Session["gid"]), pageid, pagegrp,addm,modifym,deletem, viewm, employeeId);

                val++;
            }
            m++;
        }
        // Refreshes the signed-in user's session menu strings before leaving the page.
        GenerateMenu();
        string strScript = "";
        strScript += "<script language='javascript'>";
        // The localized message is placed inside a single-quoted script string. location.replace
        // then swaps the current history entry for the group list, so Back does not return to this
        // form.
        strScript += "alert('"+ rm.GetString("Aler_Modulerightswillbereflectednexttimeyoulogon", ci) + "');";
        strScript += "location.replace('TA_UI_Master_groupView.aspx');";
        strScript += "</script>";
        // addScriptTags is false because strScript already carries its own script tags.
        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strScript,false);

    }
}
