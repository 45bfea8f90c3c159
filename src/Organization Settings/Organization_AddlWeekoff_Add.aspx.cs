/*
 * Adds or shows an additional weekly-off rule, made of a day, a week of the month and a set of
 * organization levels picked in a checkbox tree. On the first request, Page_Load reads an optional
 * record id from the query string and calls GetNodes. GetNodes builds the root levels and calls
 * getChildNodes recursively for each subtree; when an id is given it also preselects the stored
 * day, week and levels. On every request the page localizes its texts and lets UserRights redirect
 * users who lack the add privilege. Save runs InsertNodes, which sends the checked level ids as
 * XML to the data layer and shows an alert based on the returned status.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Resources;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusinessAccessLayer.Organization_Settings;
using System.Threading;
using System.Collections.Generic;

public partial class Organization_Settings_Organization_AddlWeekoff_Add : Base.BasePage
{
    /// <summary>
    /// Built in Page_Load from the session language on every request, before any button handler
    /// runs, so LoadStrings and the alerts in InsertNodes can use it.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
    private int auditEmpId;

    AddlWeekOffEventData objAddlWeekOff = new AddlWeekOffEventData();
    userRightsEventData objClass = new userRightsEventData();
    /// <summary>
    /// Comma-separated list of node values already handled by SelectParentNodes and
    /// selectparentnode, shared between them so a value is appended only once per request.
    /// </summary>
    StringBuilder sb = new StringBuilder();
    /// <summary>
    /// Zero means a new rule; a nonzero value taken from the query string switches GetNodes and
    /// getChildNodes into showing the stored record and is passed on as the id when saving.
    /// </summary>
    int AddWeekOffId = 0;
	Cls_CheckUser objCheckUser= new Cls_CheckUser();
	DataSet ds_Checkuser = new DataSet();

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        GC.Collect();
        if (Request.QueryString["AddlWeekoff_Id"] != null)
        {
            AddWeekOffId = Convert.ToInt32(Request.QueryString["AddlWeekoff_Id"]);
        }
        // The tree and the dropdown selections are built only on the first request; on postback
        // the TreeView restores its nodes and checkboxes from view state, so the user's ticks
        // survive until Save.
        if (!Page.IsPostBack)
        {
            CheckPages(Convert.ToInt16("0"));
            ddl_Day.Focus();
            GetNodes();
        }
        // The session language value is used directly as the resource base name, for example
        // "Resources.Resource_AR" as tested below.
        string culturename = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(culturename, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        string scriptText = "";
        scriptText += "<script language='javascript'>";
        // Hands two localized messages to the client-side SetAlertMessages function; they are
        // concatenated into a single-quoted JavaScript string.
        scriptText += "SetAlertMessages('" + rm.GetString("Alert_SelectWeeklyoffDay", ci) + "','" + rm.GetString("ReqField_SelectWeek", ci) + "');";
        scriptText += "</script>";
        Page.RegisterStartupScript("SetAlertMessages", scriptText);
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // For the Arabic resource set the tree uses the right-to-left connector images.
        if (culturename == "Resources.Resource_AR")
        {
            //RTL
            tvAdditionalWeeklyOff.LineImagesFolder = "../dist/img/TreeLineImage_RTL";
        }
        // Runs on postbacks too; it indexes dropdown items 0 to 7 and 0 to 5, so the markup must
        // define at least that many items.
        LoadStrings(ci);

        auditEmpId = Convert.ToInt32(Session["EmpAutoID"]);
        // Runs last, after rendering setup; a redirect from it ends the request.
        UserRights();
    }
    /// <summary>
    /// Builds one tree node for each level row whose parentid is 0, fills its subtree through
    /// getChildNodes, and checks it when any stored row's LevelId equals its id; any exception is
    /// written into the response instead of failing the page.
    /// </summary>
    public void GetNodes()
    {
        try
        {
            userRightsEventData objsun = new userRightsEventData();
            DataSet ds = new DataSet();
            string Levels = string.Empty;

            // With a record id the Save button is hidden and the stored day, week and levels are
            // loaded; the first row alone supplies the day and week.
            if (AddWeekOffId != 0)
            {
                btn_Save.Visible = false;
                ds = objAddlWeekOff.SelectAdditionalWeekOffLevelRights(AddWeekOffId);

                if (ds != null)
                {
                    if (ds.Tables.Count > 0)
                    {
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            // The stored values must equal item values defined in the markup for
                            // these selections to take.
                            ddl_Day.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["Addl_WeekOff_Day"]);
                            ddl_Week.SelectedValue = Convert.ToString(ds.Tables[0].Rows[0]["Addl_WeekOff_Week"]);

                            if (ds.Tables[0].Rows[0]["LevelId"] != DBNull.Value)
                            {
                                Levels = Convert.ToString(ds.Tables[0].Rows[0]["LevelId"]);
                            }
                        }
                    }
                }
            }
            else
            {
                btn_Save.Visible = true;
            }

            string[] splitLevels = Levels.Split(','); //all Org levels PTA Levels 

            DataSet dsLevel = new DataSet();

            // code for getting org levels name, as org chart settings may change later on
            if (Session["OrgLevels"] != null)
                dsLevel = (DataSet)Session["OrgLevels"];

            GetReports getReports = new GetReports();
            DataSet levelDS = new DataSet();
            levelDS = getReports.SelectLevelDetails();

            for (int i = 0; i <= levelDS.Tables[0].Rows.Count - 1; i++)
            {
                TreeNode tnode = new TreeNode();
                if (Convert.ToInt16(levelDS.Tables[0].Rows[i]["parentid"]) == 0)
                {
                    DropDownList ddl_Level_Name = new DropDownList();

                    ddl_Level_Name.DataTextField = Convert.ToString(levelDS.Tables[0].Rows[i]["Name"]);
                    ddl_Level_Name.DataBind();

                    tnode.Text = Convert.ToString(levelDS.Tables[0].Rows[i]["Name"]);
                    tnode.Value = Convert.ToString(levelDS.Tables[0].Rows[i]["id"]);

                    tnode.NavigateUrl = "";

                    // childnodes
                    getChildNodes(tnode, Convert.ToInt16(levelDS.Tables[0].Rows[i]["id"]), Levels);

                    // ds is loaded only in this same case, so the loop reads the stored rows; for
                    // rows with LevelId "3" and "7", the node whose Value is "7" is checked.
                    if (AddWeekOffId != 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            if (dr["LevelId"].ToString() == tnode.Value)
                            {
                                tnode.Checked = true;
                            }
                        }
                    }

                    tvAdditionalWeeklyOff.Nodes.Add(tnode);

                    // dsLevel is a new empty DataSet when Session["OrgLevels"] is missing; the
                    // lookup then finds no rows.
                    DataRow[] drLevel = dsLevel.Tables.Count > 0 ? dsLevel.Tables[0].Select("id='" + Convert.ToString(levelDS.Tables[0].Rows[i]["Id"]) + "'") : new DataRow[0];
                    // A level whose id is missing from Session["OrgLevels"] gets SelectAction
                    // None; InsertNodes treats a checked node with that action as not allowed and
                    // cancels the save.
                    if (drLevel.Length > 0)
                    {
                        if (Convert.ToString(drLevel[0].ItemArray[0]) != string.Empty)
                        {
                        }
                    }
                    else
                    {
                        tnode.SelectAction = TreeNodeSelectAction.None;
                    }
                }
            }
            levelDS.Dispose();
        }
        catch (Exception ex)
        {
            // The exception text is written straight into the page output.
            Response.Write(ex);
        }
    }
    /// <summary>
    /// Adds every level row whose parentId equals menuNo as a child of parent, then recurses with
    /// that row's id. The tree therefore reaches full depth, and recursion stops only at a level
    /// with no children, so the level data must not contain a cycle. Each call re-queries
    /// SelectLevelDetails and, for an existing record, the stored levels, so the number of queries
    /// grows with the number of nodes.
    /// </summary>
    public void getChildNodes(TreeNode parent, short menuNo, string strstrLevelID)
    {
        DataSet dsAdditionweeklyOff = new DataSet();
        string Levels = string.Empty;

        if (AddWeekOffId != 0)
        {
            dsAdditionweeklyOff = objAddlWeekOff.SelectAdditionalWeekOffLevelRights(AddWeekOffId);

            if (dsAdditionweeklyOff != null)
            {
                if (dsAdditionweeklyOff.Tables.Count > 0)
                {
                    if (dsAdditionweeklyOff.Tables[0].Rows.Count > 0)
                    {
                        if (dsAdditionweeklyOff.Tables[0].Rows[0]["LevelId"] != DBNull.Value)
                        {
                            Levels = Convert.ToString(dsAdditionweeklyOff.Tables[0].Rows[0]["LevelId"]);
                        }

                        string[] splitAdW_Level = Levels.Split(','); //all Org levels PTA Levels 
                    }
                }
            }
        }

        DataSet dsLevel = new DataSet();

        // code for getting org levels name, as org chart settings may change later on
        if (Session["OrgLevels"] != null)
            dsLevel = (DataSet)Session["OrgLevels"];

        GetReports getReports = new GetReports();
        DataSet levelDS = new DataSet();
        levelDS = getReports.SelectLevelDetails();

        // The counting pass only decides whether the build loop runs; a count of zero ends the
        // recursion for this branch.
        int level_count = 0;
        for (int i = 0; i <= levelDS.Tables[0].Rows.Count - 1; i++)
        {
            // Ids and parent ids are converted to Int16, so values above 32767 make
            // Convert.ToInt16 throw an OverflowException.
            if (Convert.ToInt16(levelDS.Tables[0].Rows[i]["parentId"]) == menuNo)
            {
                level_count = level_count + 1;
            }
        }
        if (level_count != 0)
        {
            for (int i = 0; i <= levelDS.Tables[0].Rows.Count - 1; i++)
            {
                if (Convert.ToInt16(levelDS.Tables[0].Rows[i]["parentId"]) == menuNo)
                {
                    TreeNode tnode = new TreeNode();
                    tnode.Text = Convert.ToString(levelDS.Tables[0].Rows[i]["Name"]);
                    tnode.Value = Convert.ToString(levelDS.Tables[0].Rows[i]["Id"]);
                    tnode.NavigateUrl = "";

                    // Same preselection rule as for root nodes: checked when any stored row's
                    // LevelId string equals this node's id.
                    if(AddWeekOffId != 0)
                    {
                        foreach (DataRow dr in dsAdditionweeklyOff.Tables[0].Rows)
                        {
                            if (dr["LevelId"].ToString() == tnode.Value)
                            {
                                tnode.Checked = true;
                            }
                        }
                    }

                    parent.ChildNodes.Add(tnode);

                    // Same permission marking as for root nodes; dsLevel is empty when the session
                    // entry is missing, so every child then becomes non-selectable.
                    DataRow[] drLevel = dsLevel.Tables.Count > 0 ? dsLevel.Tables[0].Select("id='" + Convert.ToString(levelDS.Tables[0].Rows[i]["Id"]) + "'") : new DataRow[0];
                    if (drLevel.Length > 0)
                    {
                        if (Convert.ToString(drLevel[0].ItemArray[0]) != string.Empty)
                        {
                        }
                    }
                    else
                    {
                        tnode.SelectAction = TreeNodeSelectAction.None;
                    }
                    getChildNodes(tnode, Convert.ToInt16(levelDS.Tables[0].Rows[i]["id"]), Levels);
                }
            }
        }
        levelDS.Dispose();
    }

    /// <summary>
    /// Turns the checked tree nodes into a one-column DataTable of level ids, serializes it to XML
    /// and passes it to InsertAddWeeklyOff. The day, the week, the session employee id and the
    /// record id go along with it.
    /// </summary>
    public void InsertNodes()
    {
        // CheckedNodes reflects the checkboxes posted back by the client, restored from view
        // state.
        TreeNodeCollection nodes = tvAdditionalWeeklyOff.CheckedNodes;
        if (nodes.Count > 0)
        {
            TreeNode[] arrNode = new TreeNode[nodes.Count];
            nodes.CopyTo(arrNode, 0);

            DataTable dtLeave = new DataTable("TA_Tbl_Additional_WeeklyOff_Levels");

            DataColumn dcePTALevelId = new DataColumn("Addl_WeeklyOff_Id", System.Type.GetType("System.Int32"));
            dtLeave.Columns.Add(dcePTALevelId);

            foreach (TreeNode tNode in arrNode)
            {
                // A single checked level that lacks a permission entry aborts the whole save
                // before anything reaches the data layer.
                if (tNode.SelectAction == TreeNodeSelectAction.None)
                {
                    string scriptinsertalert = "alert('" + rm.GetString("Additonal_WeeklyOff_Rights", ci) + "');";
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", scriptinsertalert, true);
                    return;
                }

                DataRow dr = dtLeave.NewRow();
                dr.BeginEdit();
                dr["Addl_WeeklyOff_Id"] = Convert.ToInt32(tNode.Value);
                dr.EndEdit();
                dtLeave.Rows.Add(dr);
            }

            if (dtLeave.Rows.Count > 0)
            {
                StringWriter writer = new StringWriter(); // Important: please use System.IO.StringWriter (not the free implementation StringWriter class!)
                // Without a DataSet, WriteXml wraps the rows in a DocumentElement root, with one
                // element per row named after the table and holding an Addl_WeeklyOff_Id child.
                dtLeave.WriteXml(writer);

                DataSet ds = new DataSet();

                // Both branches make the same call; only the last argument differs, and 0 stands
                // for a new rule.
                if (AddWeekOffId != 0)
                {
                    ds = objClass.InsertAddWeeklyOff(ddl_Day.SelectedValue, ddl_Week.SelectedValue,
                        Convert.ToInt32(Session["EmpAutoID"]), writer.ToString(), AddWeekOffId);
                }
                else
                {
                    ds = objClass.InsertAddWeeklyOff(ddl_Day.SelectedValue, ddl_Week.SelectedValue,
                        Convert.ToInt32(Session["EmpAutoID"]), writer.ToString(), 0);
                }

                // The first cell of the first result row is a status: "1" alerts success and
                // replaces the location with the list page; "0" and "Exists" show two different
                // already-exists messages; any other value shows nothing.
                if (ds.Tables[0].Rows[0][0].ToString() == "1")
                {
                    string script = "alert('" + rm.GetString("Additional_WeekOff_AddedSuccess", ci) + "');location.replace('Organization_AddlWeekoff.aspx?');";
                    // Resets the parent level kept in the session before leaving for the list
                    // page.
                    Session["parentLevelId"] = 0;
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", script, true);
                }
                else if (ds.Tables[0].Rows[0][0].ToString() == "0")
                {
                    string script = "alert('" + rm.GetString("AdditionalWeeklyOff_Already_Exists", ci) + "');";
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", script, true);
                }
                else if (ds.Tables[0].Rows[0][0].ToString() == "Exists")
                {
                    string script = "alert('" + rm.GetString("Additional_WeekOff_AlreadyExists", ci) + "')";
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", script, true);
                }
            }
        }
        else
        {
            // Nothing was ticked, so the user is told to pick at least one level.
            string scriptinsertalert = "alert('" + rm.GetString("Additional_WeekOff_EmptySelection", ci) + "');";
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", scriptinsertalert, true);
        }
    }

    private void LoadStrings(CultureInfo ci)
    {
        lbl_selectedweek.Text = rm.GetString("AdditionalWeeklyOff_SelectedWeek", ci);
        lbl_Weekof.Text = rm.GetString("AdditionalWeeklyOff_WeeklyOffDay", ci);
        lbl_Header.Text = rm.GetString("Org_Additional_Weeklyoff", ci);

        btn_Save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);

        ddl_Day.Items[0].Text = rm.GetString("Select", ci);
        ddl_Day.Items[1].Text = rm.GetString("Sunday", ci);
        ddl_Day.Items[2].Text = rm.GetString("Monday", ci);
        ddl_Day.Items[3].Text = rm.GetString("Tuesday", ci);
        ddl_Day.Items[4].Text = rm.GetString("Wednesday", ci);
        ddl_Day.Items[5].Text = rm.GetString("Thursday", ci);
        ddl_Day.Items[6].Text = rm.GetString("Friday", ci);
        ddl_Day.Items[7].Text = rm.GetString("Saturday", ci);

        ddl_Week.Items[0].Text = rm.GetString("Select", ci);
        ddl_Week.Items[1].Text = rm.GetString("FirstWeek", ci);
        ddl_Week.Items[2].Text = rm.GetString("SecondWeek", ci);
        ddl_Week.Items[3].Text = rm.GetString("ThirdWeek", ci);
        ddl_Week.Items[4].Text = rm.GetString("FourthWeek", ci);
        ddl_Week.Items[5].Text = rm.GetString("FifthWeek", ci);

        lblLoading.Text = rm.GetString("ProgressBarText", ci);
    }
    /// <summary>
    /// Redirects to the organization landing page when the rights query returns no row, when addPrv
    /// is null or 0, or when any exception occurs.
    /// </summary>
    public void UserRights()
    {
        try
		{
		ds_Checkuser=objCheckUser.checkRights(49,Convert.ToInt32(Session["userGroup_Id"]),"");
		  if(ds_Checkuser.Tables[0].Rows.Count>0)
           {
              if(ds_Checkuser.Tables[0].Rows[0]["addPrv"]==DBNull.Value
                 || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["addPrv"])==0)
                 {
                     Response.Redirect("OrganizationLandingPage.aspx");
                 }
           }
           else
                Response.Redirect("OrganizationLandingPage.aspx");
		}
		catch (ThreadAbortException)
		{
			throw;
		}
		catch
		{
			Response.Redirect("OrganizationLandingPage.aspx");
		}
    }

    /// <summary>
    /// For every checked node, records its value in sb, checks it, and then walks up through
    /// selectparentnode so that each ancestor of a checked node also ends up checked.
    /// </summary>
    private void SelectParentNodes()
    {
        TreeNodeCollection nodes = tvAdditionalWeeklyOff.CheckedNodes;
        TreeNode[] arrNode = new TreeNode[nodes.Count];
        nodes.CopyTo(arrNode, 0);

        foreach (TreeNode tnode in arrNode)
        {
            string strstring = sb.ToString();
            // Splitting "3,7," yields "3", "7" and an empty entry, so an already recorded value is
            // found and not appended twice.
            string[] arrstring = strstring.Split(',');
            int isexist = 0;
            foreach (string xvalue in arrstring)
            {
                if (xvalue == tnode.Value)
                {
                    isexist = 1;
                }
            }
            if (isexist == 0)
            {
                sb.Append(tnode.Value + ",");
                tnode.Checked = true;
            }

            if (tnode != null)
            {
                selectparentnode(tnode.Parent);
            }
        }
    }

    /// <summary>
    /// Recursive upward walk: checks and records tnode if it is not yet in sb, then continues with
    /// its parent until the root, whose Parent is null, ends the chain.
    /// </summary>
    private void selectparentnode(TreeNode tnode)
    {
        if (tnode != null)
        {
            string strstring = sb.ToString();
            string[] arrstring = strstring.Split(',');
            int isexist = 0;
            foreach (string xvalue in arrstring)
            {
                if (xvalue == tnode.Value)
                {
                    isexist = 1;
                }
            }
            if (isexist == 0)
            {
                sb.Append(tnode.Value + ",");
                tnode.Checked = true;
            }

            if (tnode.Parent != null)
            {
                selectparentnode(tnode.Parent);
            }
            else
                return;
        }
        else
            return;
    }

    /// <summary>
    /// Exceptions from InsertNodes are written into the page instead of reaching the error handler.
    /// </summary>
    protected void btn_Save_Click(object sender, EventArgs e)
    {
        try
        {
            InsertNodes();
        }
        catch (Exception ex)
        {
            Response.Write(ex);
        }
    }
    /// <summary>
    /// Returns to the weekly-off list page without saving anything.
    /// </summary>
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
		Response.Redirect("Organization_AddlWeekoff.aspx");
    }
}
