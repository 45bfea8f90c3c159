/*
 * Backs a page that creates or edits a temporary weekday: a from/to date range, a closing time, a
 * reason, a set of organization levels checked in a tree, and the shifts that are valid at that
 * closing time. On first load it rebuilds the level tree and, when the query string carries
 * TempWeekDayId, fills the fields, checked levels and shifts from the stored record. The Load
 * Shift button filters the shifts of the checked levels by closing time. Save validates the date
 * order, the active year, holiday overlaps and duplicates before it inserts or updates through the
 * same data object. Results are reported as localized JavaScript alerts.
 */
#region "NameSpaces"

using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Resources;
using System.Data;
using System.IO;
using System.Data.OleDb;
using ESS.SHIFT.BLOGS;
using ESS.SHIFT;
using ESS.UTILITIES;
using ESS.PERSONAL;
using COCKPIT;
using System.Threading;
using ESS.DATA;


#endregion

public partial class Organization_Settings_Organization_TemporaryWeekday : Base.BasePage
{


    #region "Class objects"

    /// <summary>
    /// Data object for user rights; none of the methods here call it.
    /// </summary>
    userRightsEventData objClass = new userRightsEventData();

    /// <summary>
    /// Data-access object for temporary weekdays, shared by every method. It loads the stored
    /// record, its levels and shifts, checks conflicts and saves.
    /// </summary>
    TempWeekdayEvendata obj = new TempWeekdayEvendata();
    /// <summary>
    /// Shared helper used for date conversion with the session date format and for reading the
    /// active year setting.
    /// </summary>
    cls_Common objcls_Common = new cls_Common();

    #endregion

    #region variable declaration

    /// <summary>
    /// Resource manager for the session's language, created on every Page_Load. LoadStrings and all
    /// alert texts depend on it being set first.
    /// </summary>
    private System.Resources.ResourceManager rm;
    /// <summary>
    /// Culture of the current request thread, passed to every resource lookup.
    /// </summary>
    private System.Globalization.CultureInfo ci;
    /// <summary>
    /// Holds the session date format at the moment of conversion; set again in both CompareDate and
    /// btn_Save_Click.
    /// </summary>
    private string gstrDateFormat;
    private string strFromdate;
    private string strTodate;

    /// <summary>
    /// Number of holidays that overlap the range, as returned by the holiday check in
    /// btn_Save_Click; any positive value stops the save.
    /// </summary>
    int gintHolidayCount = 0;
    /// <summary>
    /// Instance field, so it starts at 0 on each request and holds the query-string id only during
    /// the first load that reads it; getNodes, getChildNodes and btn_Save_Click branch on whether
    /// it is nonzero.
    /// </summary>
    int TempWeekId = 0;

    #endregion

    /// <summary>
    /// Receives the result set of InsertWeekday; row 0, column 0 carries the status text that
    /// btn_Save_Click checks.
    /// </summary>
    private DataSet ds = new DataSet();


    /// <summary>
    /// Runs on every request, postbacks included, so the resources, labels and client alert script
    /// are rebuilt each time before any button handler runs.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // The session value is used as the resource base name, for example
        // "Resources.Resource_AR", which the Arabic test below compares against.
        string gstrLangCulture = Convert.ToString(Session["Session_ActiveLanguage"]);

        // The global resources are loaded from the App_GlobalResources assembly by name; a missing
        // base name makes later GetString calls throw.
        rm = new System.Resources.ResourceManager(gstrLangCulture, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // Only the Arabic resource set switches the tree to right-to-left line images; every other
        // language keeps the default folder.
        bool islanguageArabic = gstrLangCulture == "Resources.Resource_AR" ? true : false;
        if (islanguageArabic == true)
        {
            this.tvLevel.LineImagesFolder = "../dist/img/TreeLineImage_RTL";
        }

        // Labels must be localized after rm and ci are assigned above, since LoadStrings reads
        // both.
        LoadStrings(ci);
        System.Text.StringBuilder stbrAlert = new System.Text.StringBuilder();
        stbrAlert.Append("<script language='javascript'>");

        //Get the strings for the Maximun length error for the textbox                
        stbrAlert.Append("MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');");

        // Passes eight localized messages to the client-side SetAlertMessages function as
        // single-quoted arguments, in a fixed order that the client function must match.
        stbrAlert.Append("SetAlertMessages('" + rm.GetString("Alert_FillWeekdayFromDate", ci) + "','"
            + rm.GetString("Alert_FillWeekdayToDate", ci) + "','"
            + rm.GetString("Alert_FillClosingTime", ci) + "','"
            + rm.GetString("Alert_FillReasons", ci) + "','"
            + rm.GetString("Alert_Are_you_sure_to_Save", ci) + "','"
            + rm.GetString("Alert_SelectShift_TempWeekDay", ci) + "','"
            + rm.GetString("Alert_NotValidShiftForLevels_TempWeekDay", ci) + "','"
            + rm.GetString("Alert_ClickLoadShift", ci) + "');");

        // Sends the date and time validation messages to the client-side SetAlertCheckDate; the
        // same key appears more than once, so the argument position and not the text decides which
        // check uses it.
        stbrAlert.Append("SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','"
                                    + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','"
                                    + rm.GetString("Alert_Invalidyearentry", ci) + "','"
                                    + rm.GetString("Alert_Invalidmonthentry", ci) + "','"
                                    + rm.GetString("Alert_Invaliddateentry", ci) + "','"
                                    + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','"
                                    + rm.GetString("Alert_Entertime", ci) + "','"
                                    + rm.GetString("Alert_Invalidvalueforhours", ci) + "','"
                                    + rm.GetString("Alert_Invalidvalueforminites", ci) + "','"
                                    + rm.GetString("Alert_Invalidtimeformat1", ci) + "','"
                                    + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','"
                                    + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "','"
                                    + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "','"
                                    + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','"
                                    + rm.GetString("Alert_Invalidvalueforhours", ci) + "','"
                                    + rm.GetString("Alert_Invalidvalueforminites", ci) + "');");




        // Closes the script block; the whole block is registered as a startup script under the key
        // SetAlertMessages.
        stbrAlert.Append("</script>");

        //End Get the strings for the Maximun length error for the textbox
        Page.RegisterStartupScript("SetAlertMessages", stbrAlert.ToString());

        // Loading the record and building the tree happen only on the first request; on postbacks
        // the tree, fields and shift list come back from view state.
        if (!Page.IsPostBack)
        {
            if (Request.QueryString["TempWeekDayId"] != null)
            {
                // Convert.ToInt32 throws on a non-numeric id; a missing parameter simply leaves
                // TempWeekId at 0, which means a new record.
                TempWeekId = Convert.ToInt32(Request.QueryString["TempWeekDayId"].ToString());
                getShiftByWeekDayId(TempWeekId);
            }
            // Rebuilds the tree for the current TempWeekId, so the fields and checked levels match
            // the record that was read, or stay empty for a new entry.
            getNodes();
            Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
            Hidden2.Value = Convert.ToString(Session["ITimeFormat"]);

            // When an existing record is opened, the Save button is hidden and the page only shows
            // the stored settings.
            if (TempWeekId != 0)
            {
                btn_Save.Visible = false;
            }

        }

    }
    /// <summary>
    /// Restores an existing record: getNodes fills the dates, closing time, reason and checked
    /// levels, then LoadShift lists the shifts valid for those levels at that time. After that,
    /// each stored ShiftId is ticked in the list. The order matters, because LoadShift reads the
    /// checked tree nodes and the closing time text box.
    /// </summary>
    public void getShiftByWeekDayId(Int32 Id)
    {
        getNodes();
        LoadShift();
        DataSet ds = obj.GetShiftByWeekDayId(Id);
        if (ds != null)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Shifts stored for the record that are no longer in the filtered list are
                    // skipped silently.
                    ListItem item = cklstShift.Items.FindByValue(Convert.ToString(ds.Tables[0].Rows[i]["ShiftId"]));
                    if (item != null) item.Selected = true;

                }
                // The All box is ticked only when the stored row count equals the list size, for
                // example 3 stored shifts against 3 listed shifts.
                if (ds.Tables[0].Rows.Count == cklstShift.Items.Count)
                {
                    cbAll.Checked = true;
                }

            }


        }

    }

    /// <summary>
    /// Sets every visible label and button caption from the resource set; button captions get two
    /// leading non-breaking spaces.
    /// </summary>
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        lblMandatory.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lbl_Header.Text = rm.GetString("OrganizationSettings_TemporaryWeekDay_TemporaryWeekDaySetting", ci);
        lblShift.Text = rm.GetString("Menu_Reports_Shift", ci);
        lbl_TempWeekFromDate.Text = rm.GetString("Reports_Date", ci);
        lbl_TempWeekToDate.Text = rm.GetString("OnDuty_OutDate", ci);
        lbl_Reason.Text = rm.GetString("email_Reason", ci);
        lbl_ClosingTime.Text = rm.GetString("TemporaryWeekDaySetting_ClosingTime", ci);
        btn_Save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        cus_ComDate.ErrorMessage = rm.GetString("Msg_GrearterThanFrmDate", ci);
        lblLoading.Text = rm.GetString("ProgressBarText", ci);
        btnLoadShift.Text = "&nbsp;&nbsp;" + rm.GetString("lbl_LoadShift", ci);


    }
    /// <summary>
    /// Lists in cklstShift the shifts that belong to the checked levels and cover the entered
    /// closing time. When a step finds nothing, it clears the list, hides the trShiftLoad row,
    /// shows the matching alert and returns.
    /// </summary>
    public void LoadShift()
    {
        string strAlert = "";

        // Set before any branch runs, so the hidden field reads 1 even when no shift is found.
        hdfLoadShift.Value = "1";
        this.cklstShift.DataSource = null;
        cbAll.Checked = false;
        string strLevelId = "";

        TreeNodeCollection tr = this.tvLevel.CheckedNodes;
        if (tr.Count > 0)
        {
            TreeNode[] arlNodes = new TreeNode[tr.Count];
            tr.CopyTo(arlNodes, 0);
            foreach (TreeNode node in arlNodes)
            {
                // Builds a comma-separated id list; checked nodes with values 3 and 7 give "3,7".
                if (strLevelId == string.Empty) strLevelId = node.Value; else strLevelId = strLevelId + "," + node.Value;
            }


            DataSet dsLevelShift = new DataSet();
            dsLevelShift = obj.LoadShiftByLevels(strLevelId);
            if (dsLevelShift.Tables[0].Rows.Count > 0)
            {

                DataView dv = new DataView();
                dv = dsLevelShift.Tables[0].DefaultView;

                string strDate = "1900-01-01";
                DateTime dt;
                // The closing time is pinned to 1900-01-01 so it compares with the shift start and
                // end columns as a time of day; text that DateTime.Parse cannot read throws here.
                dt = DateTime.Parse(strDate + " " + txt_closingtime.Text.Trim());
                int nHour = dt.Hour % 12 + 12; ;
                // An AM closing time is treated as falling after midnight and is moved to the next
                // day. For example, "01:00 AM" becomes 1900-01-02 01:00, so it matches shifts
                // whose end time lies on the following day.
                if (txt_closingtime.Text.Trim().Contains("AM"))
                {
                    strDate = "1900-01-02";
                    dt = dt.AddDays(1);

                }
                // Keeps shifts whose start is at or before the closing moment and whose end is at
                // or after it; both bounds are inclusive. The DateTime is written into the filter
                // using the thread culture's default string form.
                dv.RowFilter = "Shift_StartTime<= '" + dt + "' and Shift_EndTime>='" + dt + "'";
                DataTable d1 = dv.ToTable();
                if (d1.Rows.Count > 0)
                {
                    // Shift_Id becomes the item value that getShiftByWeekDayId and
                    // getSelectedShift use, and Shift_ShortName becomes the caption.
                    this.cklstShift.DataSource = d1;
                    cklstShift.DataValueField = "Shift_Id";
                    cklstShift.DataTextField = "Shift_ShortName";
                    this.cklstShift.DataBind();
                    trShiftLoad.Attributes.Add("style", "display:''");
                }
                else
                {

                    cklstShift.Items.Clear();
                    cklstShift.DataSource = null;
                    cklstShift.DataBind();
                    trShiftLoad.Attributes.Add("style", "display:none");
                    strAlert = rm.GetString("Alert_NoShiftForThsClosingTime_TempWeekday", ci);
                    // Every alert here uses the key "Alert" with the page type, and ScriptManager
                    // registers a given type and key only once per request, so at most one such
                    // alert reaches the browser.
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + strAlert + "');", true);
                    txt_closingtime.Focus();
                }

            }
            else
            {
                cklstShift.Items.Clear();
                cklstShift.DataSource = null;
                cklstShift.DataBind();
                trShiftLoad.Attributes.Add("style", "display:none");
                strAlert = rm.GetString("Alert_NotValidShiftForLevels_TempWeekDay", ci);
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + strAlert + "');", true);
            }



        }
        else
        {
            cklstShift.Items.Clear();
            cklstShift.DataSource = null;
            cklstShift.DataBind();
            trShiftLoad.Attributes.Add("style", "display:none");
            strAlert = rm.GetString("Alert_SelectLevels_TempWeekday", ci);
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + strAlert + "');", true);
            // Nothing is checked in the tree, so focus goes back to the tree.
            tvLevel.Focus();
        }
    }
    /// <summary>
    /// getNodes() method to Populate the All Nodes 
    /// </summary>
    public void getNodes()
    {

        try
        {
            DataSet ds1 = new DataSet();
            this.tvLevel.Nodes.Clear();

            ds1 = obj.GetTemporaryWeekdayLevels(TempWeekId);
            string strLevelID = "";
            if (ds1 != null)
            {
                if (ds1.Tables.Count > 0)
                {
                    if (ds1.Tables[0].Rows.Count > 0)
                    {

                        // The record's columns are read by position: 0 from date, 1 to date, 2
                        // closing time, 3 reason and 4 level ids.
                        txtWeekFromDate.Text = ds1.Tables[0].Rows[0][0].ToString();
                        txtWeekToDate.Text = ds1.Tables[0].Rows[0][1].ToString();
                        txt_closingtime.Text = ds1.Tables[0].Rows[0][2].ToString();
                        txt_Reason.Text = ds1.Tables[0].Rows[0][3].ToString();
                        if (ds1.Tables[0].Rows[0][4] != DBNull.Value)
                        {
                            strLevelID = Convert.ToString(ds1.Tables[0].Rows[0][4]);
                        }
                    }


                }
            }

            string[] arrCoaches = strLevelID.Split(',');
            GetReports ws = new GetReports();
            DataSet levelInfo = new DataSet();
            levelInfo = ws.SelectLevelDetails();
            for (int i = 0; i <= levelInfo.Tables[0].Rows.Count - 1; i++)
            {

                TreeNode a = new TreeNode();
                // Only rows with parentid 0 become root nodes; getChildNodes then attaches every
                // descendant beneath them.
                if (Convert.ToInt16(levelInfo.Tables[0].Rows[i]["parentid"]) == 0)
                {
                    DropDownList ddl_tree = new DropDownList();
                    ddl_tree.DataTextField = Convert.ToString(levelInfo.Tables[0].Rows[i]["Name"]);
                    ddl_tree.DataBind();
                    a.Text = Convert.ToString(levelInfo.Tables[0].Rows[i]["Name"]);
                    a.Value = Convert.ToString(levelInfo.Tables[0].Rows[i]["id"]);
                    a.Expanded = true;
                    a.SelectAction = TreeNodeSelectAction.SelectExpand;

                    getChildNodes(a, Convert.ToInt16(levelInfo.Tables[0].Rows[i]["id"]), strLevelID);

                    // A node is checked when any row of the stored record has a LevelId equal to
                    // its value, so a record with levels 3 and 7 checks exactly those two nodes.
                    if (TempWeekId != 0)
                    {
                        foreach (DataRow dr in ds1.Tables[0].Rows)
                        {
                            if (dr["LevelId"].ToString() == a.Value)
                            {
                                a.Checked = true;
                            }
                        }
                    }

                    // Nodes are added expanded, with SelectExpand as their select action, and with
                    // FrameCon as their target.
                    a.Target = "FrameCon";
                    tvLevel.Nodes.Add(a);
                }
            }

            levelInfo.Dispose();

        }
        catch (Exception ex)
        {
            Response.Write(ex);
        }

    }
    /// <summary>
    /// getChildNodes() method to Populate the child Nodes of a level
    /// </summary>
    public void getChildNodes(TreeNode parent, Int16 menuNo, string strLevelID)
    {

        DataSet ds1 = new DataSet();

        ds1 = obj.GetTemporaryWeekdayLevels(TempWeekId);

        string strLevel = string.Empty;
        if (ds1 != null)
        {
            if (ds1.Tables.Count > 0)
            {
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    if (ds1.Tables[0].Rows[0]["LevelId"] != DBNull.Value)
                    {
                        strLevel = Convert.ToString(ds1.Tables[0].Rows[0]["LevelId"]);
                    }
                    // Splits the stored level list, and only when the record has a row; the
                    // resulting array is not read afterwards.
                    string[] arrCoaches = strLevel.Split(',');
                }
            }
        }

        GetReports ws = new GetReports();
        DataSet levelInfo = new DataSet();
        levelInfo = ws.SelectLevelDetails();
        int intChildeCount = 0;

        for (int i = 0; i <= levelInfo.Tables[0].Rows.Count - 1; i++)
        {

            if (Convert.ToInt16(levelInfo.Tables[0].Rows[i]["parentId"]) == menuNo)
            {
                // Children are counted in a first pass, and the second pass runs only when at
                // least one child exists.
                intChildeCount = intChildeCount + 1;

            }

        }

        if (intChildeCount != 0)
        {
            for (int i = 0; i <= levelInfo.Tables[0].Rows.Count - 1; i++)
            {

                if (Convert.ToInt16(levelInfo.Tables[0].Rows[i]["parentId"]) == menuNo)
                {


                    TreeNode child = new TreeNode();

                    child.Text = Convert.ToString(levelInfo.Tables[0].Rows[i]["Name"]);
                    child.Value = Convert.ToString(levelInfo.Tables[0].Rows[i]["Id"]);
                    child.Expanded = true;
                    child.SelectAction = TreeNodeSelectAction.SelectExpand;
                    // Uses the same rule as the root nodes: the child is checked when any stored
                    // row has a LevelId equal to its Id.
                    if (TempWeekId != 0)
                    {
                        foreach (DataRow dr in ds1.Tables[0].Rows)
                        {
                            if (dr["LevelId"].ToString() == child.Value)
                            {
                                child.Checked = true;
                            }
                        }
                    }

                    child.Target = "FrameCon";
                    parent.ChildNodes.Add(child);

                    // Convert.ToInt16 throws OverflowException for ids outside -32768 to 32767;
                    // the exception rises to the catch in getNodes.
                    getChildNodes(child, Convert.ToInt16(levelInfo.Tables[0].Rows[i]["id"]), strLevel); //Recursive Method

                }

            }
        }
        levelInfo.Dispose();

    }

    /// <summary>
    /// Server-side validator check: both text boxes are converted with the session's MDateFormat
    /// and parsed. The check passes when the to date is on or after the from date, so a one-day
    /// range such as 5 to 5 gives diff 0 and is valid.
    /// </summary>
    public void CompareDate(object s, ServerValidateEventArgs e)
    {
        try
        {

            strFromdate = txtWeekFromDate.Text;
            strTodate = txtWeekToDate.Text;

            // Throws when MDateFormat is missing from the session; the empty catch then leaves
            // e.IsValid as the caller set it.
            gstrDateFormat = Session["MDateFormat"].ToString();
            strTodate = objcls_Common.DateConvertion(gstrDateFormat, strTodate);
            strFromdate = objcls_Common.DateConvertion(gstrDateFormat, strFromdate);

            DateTime TransferToDate = System.DateTime.Parse(strTodate);
            DateTime TransferFromDate = System.DateTime.Parse(strFromdate);

            TimeSpan ts = TransferToDate.Subtract(TransferFromDate);
            int diff = ts.Days;

            if (diff >= 0)
            {
                e.IsValid = true;
            }
            else
            {
                e.IsValid = false;
            }
        }
        catch
        {
        }
    }
    /// <summary>
    /// Returns the values of the ticked shifts joined by commas, for example "4,9". It returns an
    /// empty string when no shift is ticked or the list is empty.
    /// </summary>
    public string getSelectedShift()
    {
        string strShiftId = "";
        if (cklstShift != null)
        {
            if (cklstShift.Items.Count > 0)
            {
                for (int i = 0; i < cklstShift.Items.Count; i++)
                {
                    if (cklstShift.Items[i].Selected)
                    {
                        if (strShiftId == string.Empty)
                            strShiftId = cklstShift.Items[i].Value;
                        else
                            strShiftId = strShiftId + "," + cklstShift.Items[i].Value;
                    }
                }
            }
        }
        return strShiftId;
    }
    /// <summary>
    /// Saves the form once every check has passed. It builds the level XML and id list, checks the
    /// active year, checks for overlapping holidays and an existing entry, then calls
    /// InsertWeekday. The call updates when TempWeekId is nonzero and inserts otherwise. Each
    /// failed check shows an alert and stops, and any exception is written to the response.
    /// </summary>
    protected void btn_Save_Click(object sender, EventArgs e)
    {


        #region Code for TreeView Level

        string strAlert = "";
        string strShiftId = "";
        string strLevelId = string.Empty;
        StringWriter strXmlLevel = new StringWriter();

        // Page.IsValid includes the CompareDate result; a to date before the from date falls to
        // the else branch below.
        if (Page.IsValid == true)
        {
            try
            {
                TreeNodeCollection tr = this.tvLevel.CheckedNodes;
                if (tr.Count > 0)
                {
                    TreeNode[] arlNodes = new TreeNode[tr.Count];
                    tr.CopyTo(arlNodes, 0);
                    // The table name and the LevelId column decide the element names that WriteXml
                    // produces, so they must stay as the save and check procedures read them.
                    DataTable dtXml = new DataTable("Ta_Tbl_Temporary_WeeklyOff_Levels");
                    DataColumn prcLevel = new DataColumn("LevelId", System.Type.GetType("System.Int32"));
                    dtXml.Columns.Add(prcLevel);
                    foreach (TreeNode node in arlNodes)
                    {
                        DataRow dr = dtXml.NewRow();
                        dr.BeginEdit();
                        // The node's string value is converted to the Int32 column; a non-numeric
                        // value throws and ends in the catch.
                        dr["LevelId"] = node.Value;
                        dr.EndEdit();
                        dtXml.Rows.Add(dr);
                        if (strLevelId == string.Empty) strLevelId = node.Value; else strLevelId = strLevelId + "," + node.Value;
                    }
                    if (dtXml.Rows.Count > 0)
                    {
                        // Serializes the levels, one row per checked node, into strXmlLevel, which
                        // is passed as a string to the existence check and to InsertWeekday.
                        dtXml.WriteXml(strXmlLevel);
                    }


                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_Organizationdetailscannotbeempty", ci) + "');", true);
                    return;
                }
                // An empty string is passed on when no shift is ticked.
                strShiftId = getSelectedShift();

                int empID = Convert.ToInt32(Session["EmpAutoID"]);
                gstrDateFormat = Session["MDateFormat"].ToString();
                string strFromDate = "";
                strFromDate = objcls_Common.DateConvertion(gstrDateFormat, txtWeekFromDate.Text);
                string strToDate = "";
                strToDate = objcls_Common.DateConvertion(gstrDateFormat, txtWeekToDate.Text);



                // code to get the year details for active year validation
                DataSet dsdate = new DataSet();
                // Both bounds stay at DateTime.MinValue when the year setting has no row or a null
                // value; a missing ToDate then makes every range fail the check below.
                DateTime objFromDate = new DateTime();
                DateTime objTodate = new DateTime();
                dsdate = objcls_Common.GetYearsetting();
                if (dsdate != null)
                {
                    if (dsdate.Tables[0].Rows.Count > 0)
                    {
                        if (dsdate.Tables[0].Rows[0]["FromDate"] != DBNull.Value)
                        {
                            objFromDate = DateTime.Parse(dsdate.Tables[0].Rows[0]["FromDate"].ToString());
                        }
                        if (dsdate.Tables[0].Rows[0]["ToDate"] != DBNull.Value)
                        {
                            objTodate = DateTime.Parse(dsdate.Tables[0].Rows[0]["ToDate"].ToString());
                        }
                    }
                }
                DateTime objCurrentDate = DateTime.Now.Date;


                DateTime objStartDateCompare = System.Convert.ToDateTime(strFromDate);
                DateTime objEndDateCompare = System.Convert.ToDateTime(strToDate);



                // Both the start and end dates must lie inside the active year, bounds included.
                // For example, with a year of 1 Jan to 31 Dec, a range of 30 Dec to 2 Jan is
                // rejected.
                if (!(objFromDate <= objStartDateCompare && objStartDateCompare <= objTodate && objFromDate <= objEndDateCompare && objEndDateCompare <= objTodate))
                {
                    strAlert = rm.GetString("TemporaryWeekDaySetting_ActiveYear", ci);
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("TemporaryWeekDaySetting_ActiveYear", ci) + "');", true);
                    txtWeekFromDate.Focus();
                    return;
                }

                //code to check if Holidays are inserted        
                gintHolidayCount = obj.CheckTempWeekDayHoliday_Insert(0, strFromDate, strToDate, "I", strLevelId);
                if (gintHolidayCount > 0)
                {
                    strAlert = rm.GetString("TemporaryWeekDaySetting_HolidayExists", ci);
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("TemporaryWeekDaySetting_HolidayExists", ci) + "');", true);
                    return;
                }


                // Zero means no conflicting temporary weekday exists for these dates, levels,
                // closing time and shifts; any other value is reported as already existing.
                int intTempWeekDayOffExists = obj.CheckTempWeekDay_Insert(strFromDate, strToDate, strXmlLevel.ToString(), txt_closingtime.Text.Trim(), strShiftId);

                //code to check if TempWeekDay Exists
                if (intTempWeekDayOffExists == 0)
                {

                    if (TempWeekId != 0)
                    {
                        // For an update, the closing time is normalized to "hh:mm tt", so "7:05
                        // PM" becomes "07:05 PM", and single quotes in the reason are doubled. An
                        // update succeeds only when row 0 returns the text "updated".
                        ds = obj.InsertWeekday(strFromDate, strToDate, Convert.ToDateTime(txt_closingtime.Text).ToString("hh:mm tt"), txt_Reason.Text.Replace("'", "''"), empID, strXmlLevel.ToString(), TempWeekId, strShiftId);

                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            if (ds.Tables[0].Rows[0][0].ToString() == "updated")
                            {
                                // On success, the alert is followed by location.replace to the
                                // list page, so the browser leaves this form once the user closes
                                // the alert.
                                strAlert = "alert('" + rm.GetString("Alert_SelectedTemporaryWeekDaymodifiedSuccessfully", ci) + "');location.replace('Organization_Tempweekdaylist.aspx?');";
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strAlert, true);
                            }
                            else
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_TemporaryWeekDaycannotbeModified", ci) + "');", true);
                                return;
                            }
                        }
                    }

                    else
                    {
                        // An insert passes id 0 and succeeds only when row 0 returns "1"; any
                        // other value shows the cannot-be-added alert.
                        ds = obj.InsertWeekday(strFromDate, strToDate, Convert.ToDateTime(txt_closingtime.Text).ToString("hh:mm tt"), txt_Reason.Text.Replace("'", "''"), empID, strXmlLevel.ToString(), 0, strShiftId);

                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            if (ds.Tables[0].Rows[0][0].ToString() == "1")
                            {
                                strAlert = "alert('" + rm.GetString("Alert_TemporaryWeekdaySavedSuccessfully", ci) + "');location.replace('Organization_Tempweekdaylist.aspx?');";
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strAlert, true);
                            }
                            else
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_TemporaryWeekDaycannotbeadded", ci) + "');", true);
                                return;
                            }
                        }
                    }

                }
                else   //if exixts
                {
                    strAlert = rm.GetString("TemporaryWeekDaySetting_Already_Exists", ci);
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("TemporaryWeekDaySetting_Already_Exists", ci) + "');", true);
                }

            }
            catch (Exception ex)
            {
                Response.Write(ex);
            }

        }
        else
        {
            // Reached only when a validator failed, which CompareDate reports when the to date is
            // earlier than the from date.
            strAlert = rm.GetString("Msg_GrearterThanFrmDate", ci);
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_GrearterThanFrmDate", ci) + "');", true);
            txtWeekFromDate.Focus();
        }

        #endregion



    }
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        // Goes back to the list page without saving.
        Response.Redirect("Organization_Tempweekdaylist.aspx");
    }
    protected void btnLoadShift_Click(object sender, EventArgs e)
    {
        // The Load Shift button re-runs the filter with the levels currently checked and the
        // closing time currently entered.
        LoadShift();
    }
}
