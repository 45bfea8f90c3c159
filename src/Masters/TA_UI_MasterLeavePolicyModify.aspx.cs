/*
 * Edits one saved leave policy, chosen by the Policy_Id query value. The form has a header with
 * the name, permission limits, comp-off settings and employee filters, and a grid of dynamically
 * built controls with one row of settings per leave type. On the first request Table_Creation and
 * LoadPolicy build the grid for the policy's own filters, fill it from the saved details and cache
 * the leave-type set in Session. Later postbacks rebuild the same rows from that cache in
 * Page_Load, so posted values land in controls with matching IDs. btn_View_Click swaps in a
 * freshly filtered set. btn_save_Click runs LeavePolicy to validate and update the header, then
 * LeavePolicyDetails writes the ticked rows, and save or cancel clears the cached sets.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Resources;
using System.Threading;
using System.Globalization;
using System.Reflection;

public partial class Master_TA_UI_MasterLeavePolicyModify : Base.BasePage
{
    /// <summary>
    /// Filter ids read from the saved policy by LoadPolicy. They are set only on a first request,
    /// where Page_Load copies them into Session. On postbacks they stay null, and every later
    /// reader uses the Session copies instead.
    /// </summary>
    string ddlEmpCategory;
    string ddlEmpType;
    string ddlReligion;
    /// <summary>
    /// Read from the query string at the start of each Page_Load. Click handlers run after
    /// Page_Load, so they always work with the id of the policy named in the URL.
    /// </summary>
    int intPolicyID;
    /// <summary>
    /// Taken from Session on each load, and Convert.ToInt32 turns a missing entry into 0. The value
    /// is passed to UpdateLeavePolicy and to every InsertLeavePolicyDetails call.
    /// </summary>
    int EmployeeID;
    /// <summary>
    /// A field rather than a local because btn_save_Click sets it before calling LeavePolicy and
    /// reads it again after the details are written. LeavePolicy changes it row by row while it
    /// validates.
    /// </summary>
    bool checkApplicableDaysExist;
    /// <summary>
    /// Set for each row by both LeavePolicy and LeavePolicyDetails from that row's Applicable box.
    /// In LeavePolicyDetails it decides whether the row is inserted at all.
    /// </summary>
    bool blApplicable;
    /// <summary>
    /// These flags describe only the ticked row being checked at that moment. Each row overwrites
    /// them, and LeavePolicy tests them before moving on, so they never summarise several rows.
    /// </summary>
    bool checkMaxDaysSpellExist;
    bool checkMinDaysSpellExist;
    bool checkSpellPerYearExist;
    bool checkCalcFactorExists;
    bool checkMinWorkedDaysExists;
    /// <summary>
    /// Fields start empty on every request, so rm and ci are rebuilt in Page_Init, Page_Load and
    /// Table_Creation before any GetString call. rm looks up the resource set named by the session
    /// language inside the App_GlobalResources assembly.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// Filled from Session in Page_Load and passed to SelectLeavePolicyByID together with the
    /// policy id.
    /// </summary>
    string gstrUserGroupName = string.Empty;
    cls_Common objCommon = new cls_Common();
    LeaveEventData objLeave = new LeaveEventData();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    EmployeeEventData objEmployeeEventData = new EmployeeEventData();
    /// <summary>
    /// A new Table is created for every request, so nothing in it survives a postback on its own.
    /// The builders must recreate the header and rows each time, and LeavePolicy and
    /// LeavePolicyDetails read whatever rows it holds when the click handler runs.
    /// </summary>
    Table tbl_LeavePolicy = new Table();
    /// <summary>
    /// These start as empty sets and are replaced by Session copies in Page_Init or by fresh
    /// queries in Page_Load. ds_LeaveType decides which rows the grid gets, and
    /// ds_leavePolicyDetails supplies the saved values LoadPolicy copies into matching rows.
    /// </summary>
    DataSet ds_LeaveType = new DataSet();
    DataSet ds_LeavePolicy = new DataSet();
    DataSet ds_leavePolicyDetails = new DataSet();
    /// <summary>
    /// Holds 0 until Page_Load calls CheckPageExistsInLicense. Anything that builds headers or rows
    /// before then, such as the prebuild in Page_Init, leaves out the per-month column.
    /// </summary>
    int payrollConfig = 0;
    /// <summary>
    /// Static, so a single value is shared by all requests and all users in the application domain
    /// rather than kept per page. LoadPolicy sets it, a successful save clears it, and it also
    /// travels through SaveViewState and LoadViewState.
    /// </summary>
    static bool shouldCreateControl = false;
    
    #region events

    /// <summary>
    /// On the first request this takes any leave-type, policy and detail sets already cached in
    /// Session. If the table has been built before, it is rebuilt straight away, before Page_Load
    /// runs.
    /// </summary>
    protected void Page_Init(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Resources are needed here only on a first request, because the optional prebuild
            // below is the only code in this method that reads captions through rm.
            string strCultureName = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(strCultureName, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;
            // Each cached set is used only when present; otherwise the empty field value stays
            // until Page_Load reloads it. The sets stay in Session across visits until a save or
            // cancel sets them to null.
            if (Session["LeaveType"] != null)
            {
                ds_LeaveType = (DataSet)Session["LeaveType"];
            }
            if (Session["LeavePolicy"] != null)
            {
                ds_LeavePolicy = (DataSet)Session["LeavePolicy"];
            }
            if (Session["LeavePolicyDetails"] != null)
            {
                ds_leavePolicyDetails = (DataSet)Session["LeavePolicyDetails"];
            }
        }
        // Set on every request, postbacks included, from the provider name kept in Session.
        // Convert.ToString gives an empty name when the entry is missing.
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        if (!IsPostBack)
        {
            // shouldCreateControl is only set to true at the end of LoadPolicy and set to false
            // after a successful save.
            if (shouldCreateControl)
            {
                // payrollConfig is still 0 this early, so this prebuild has no per-month column.
                // Page_Load clears the rows and builds them again later in the same request, once
                // payrollConfig is known, so the rendered grid comes from that second build.
                tbl_LeavePolicy.Rows.Clear();
                Table_Creation();
                LoadPolicy();
            }
            // The "NotModifyInCategory" flag decides whether Page_Load builds the leave-type grid.
            // btn_View sets it to false when the chosen filters return no leave types.
            ViewState["NotModifyInCategory"] = true;
            // Passes the same screen number, 196, that UserRights checks for modify rights.
            objCommon.menu("LeaveMasters", "196");
        }

    }
    /// <summary>
    /// The grid of dynamic controls is rebuilt on every request, postbacks included. Posted values
    /// can only be read back later if controls with the same IDs exist, so the ID scheme
    /// "&lt;prefix&gt;&lt;row number&gt;" must stay identical across every builder on this page.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        // The base page's own load step runs before any of this page's work.
        base.Page_Load(sender, e);

        // The resource manager and culture are rebuilt here because Page_Init only sets them on a
        // first request. LoadStrings then sets the fixed captions through them.
        string strCultureName = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strCultureName, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);
        // Convert.ToInt32 turns a missing EmpAutoID into 0, which is then passed on as the
        // employee id for the save calls.
        EmployeeID = Convert.ToInt32(Session["EmpAutoID"]);
        UserRights();
        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        // Puts the cursor in the policy name box on every request, postbacks included.
        txt_PolicyName.Focus();
        // A missing or non-numeric Policy_Id behaves differently per case. Missing gives 0,
        // because Convert.ToInt32 turns null into 0. Non-numeric text throws FormatException.
        intPolicyID = Convert.ToInt32(Request.QueryString["Policy_Id"]);
        // hdfFilter starts each request as the policy id. btn_View_Click may replace it with -1
        // later in the same request when its filter finds nothing.
        hdfFilter.Value = Convert.ToString(intPolicyID);
        // Once any leave application uses this policy, saving is switched off both on the server
        // and in the client confirm handler.
        int EmployeeInLeaveApplication = objLeave.CheckLeavePolicy(intPolicyID);
        if (EmployeeInLeaveApplication > 0)
        {
            btn_save.Enabled = false;
            btn_save.OnClientClick = null;
        }

        // The policy and its details are read fresh from the database on every request. The
        // Session copies are only filled when they are empty.
        ds_LeavePolicy = objLeave.SelectLeavePolicyByID(intPolicyID, gstrUserGroupName);
        // The one-argument SelectLeavePolicyDetails returns the policy's saved detail rows.
        // LoadPolicy matches these to grid rows by LeaveType_Id.
        ds_leavePolicyDetails = objLeave.SelectLeavePolicyDetails(intPolicyID);
        // This full list becomes the grid source only when Session holds no leave-type set yet. In
        // that case the else branch below also stores it for later requests.
        ds_LeaveType = objLeave.SelectLeaveTypeDetails("");
        // A leave-type set already in Session, for example one written by btn_View or LoadPolicy,
        // wins over the full list just loaded. The grid therefore reflects the last chosen filter.
        if (Session["LeaveType"] != null)
        {
            // The as cast gives null rather than throwing when the Session value is not a DataSet.
            ds_LeaveType = Session["LeaveType"] as DataSet;
        }
        else
        {
            Session["LeaveType"] = ds_LeaveType;
        }
        // The fields were just refreshed from the database, so LoadPolicy works with fresh copies.
        // The Session entries are written only when empty and otherwise keep an earlier copy.
        if (Session["LeavePolicy"] == null)
        {
            Session["LeavePolicy"] = ds_LeavePolicy;
        }
        if (Session["LeavePolicyDetails"] == null)
        {
            Session["LeavePolicyDetails"] = ds_leavePolicyDetails;
        }
        // A non-zero result adds the extra "max days per month" column. Every header builder and
        // every row builder must test this same value, or the cells shift under the wrong
        // headings.
        payrollConfig = objCommon.CheckPageExistsInLicense(185);
        // The header is started from scratch on every request. Its cells, 17 headings or 18 with
        // the per-month column, must follow the order in which each row builder adds its visible
        // cells. The trailing cell that holds the hidden count-factor field has no heading.
        tbl_LeavePolicy.CssClass = "td";
        TableHeaderRow RowTitle = new TableHeaderRow();

        // The first heading sits over the Applicable checkbox, the first cell every row builder
        // adds.
        TableHeaderCell ColumnTitle11 = new TableHeaderCell();
        ColumnTitle11.Width = Unit.Percentage(1);
        ColumnTitle11.CssClass = "lvepo-tblhdr";
        ColumnTitle11.VerticalAlign = VerticalAlign.Top;
        ColumnTitle11.Text = rm.GetString("LeavePolicy_Applicable", ci);
        RowTitle.Cells.Add(ColumnTitle11);

        TableHeaderCell ColumnTitle1 = new TableHeaderCell();
        ColumnTitle1.VerticalAlign = VerticalAlign.Top;
        ColumnTitle1.Width = Unit.Percentage(1);
        ColumnTitle1.CssClass = "lvepo-tblhdr";
        ColumnTitle1.Text = rm.GetString("lbl_leavetype", ci);
        RowTitle.Cells.Add(ColumnTitle1);

        TableHeaderCell ColumnTitle2 = new TableHeaderCell();
        ColumnTitle2.VerticalAlign = VerticalAlign.Top;
        ColumnTitle2.Width = Unit.Percentage(1);
        ColumnTitle2.CssClass = "lvepo-tblhdr lve-tblwid1";
        ColumnTitle2.Text = rm.GetString("LeavePolicy_AppDays", ci);
        RowTitle.Cells.Add(ColumnTitle2);

        // This is the optional column. The matching row cell is added only under the same
        // condition further down.
        if (payrollConfig != 0)
        {
            TableHeaderCell ColumnTitle21 = new TableHeaderCell();
            ColumnTitle21.VerticalAlign = VerticalAlign.Top;
            ColumnTitle21.Width = Unit.Percentage(1);
            ColumnTitle21.CssClass = "lvepo-tblhdr lve-tblwid1";
            ColumnTitle21.Text = rm.GetString("LeavePolicy_MaxDaysPerMon", ci);
            RowTitle.Cells.Add(ColumnTitle21);
        }

        TableHeaderCell ColumnTitle3 = new TableHeaderCell();
        ColumnTitle3.VerticalAlign = VerticalAlign.Top;
        ColumnTitle3.Width = Unit.Percentage(1);
        ColumnTitle3.CssClass = "lvepo-tblhdr lve-tblwid1";
        ColumnTitle3.Text = rm.GetString("LeavePolicy_MaxDaysPerSpell", ci);
        RowTitle.Cells.Add(ColumnTitle3);

        TableHeaderCell ColumnTitle4 = new TableHeaderCell();
        ColumnTitle4.VerticalAlign = VerticalAlign.Top;
        ColumnTitle4.Width = Unit.Percentage(1);
        ColumnTitle4.CssClass = "lvepo-tblhdr lve-tblwid1";
        ColumnTitle4.Text = rm.GetString("LeavePolicy_MinDaysPerSpell", ci);
        ColumnTitle4.Width = Unit.Percentage(1);
        RowTitle.Cells.Add(ColumnTitle4);

        TableHeaderCell ColumnTitle5 = new TableHeaderCell();
        ColumnTitle5.VerticalAlign = VerticalAlign.Top;
        ColumnTitle5.Width = Unit.Percentage(1);
        ColumnTitle5.CssClass = "lvepo-tblhdr";
        ColumnTitle5.Text = rm.GetString("LeavePlicy_SpellsPeryear", ci);
        RowTitle.Cells.Add(ColumnTitle5);

        TableHeaderCell ColumnTitle6 = new TableHeaderCell();
        ColumnTitle6.VerticalAlign = VerticalAlign.Top;
        ColumnTitle6.Width = Unit.Percentage(1);
        ColumnTitle6.CssClass = "lvepo-tblhdr";
        ColumnTitle6.Text = rm.GetString("lbl_LOP", ci);
        RowTitle.Cells.Add(ColumnTitle6);

        TableHeaderCell ColumnTitle7 = new TableHeaderCell();
        ColumnTitle7.VerticalAlign = VerticalAlign.Top;
        ColumnTitle7.Width = Unit.Percentage(1);
        ColumnTitle7.CssClass = "lvepo-tblhdr";
        ColumnTitle7.Text = rm.GetString("LeavePolicy_MaxLOP", ci);
        RowTitle.Cells.Add(ColumnTitle7);

        TableHeaderCell ColumnTitle8 = new TableHeaderCell();
        ColumnTitle8.VerticalAlign = VerticalAlign.Top;
        ColumnTitle8.HorizontalAlign = HorizontalAlign.Center;
        ColumnTitle8.CssClass = "lvepo-tblhdr lve-tblwid2";
        ColumnTitle8.Text = rm.GetString("LeavePolicy_CountWeekoff", ci);
        RowTitle.Cells.Add(ColumnTitle8);

        TableHeaderCell ColumnTitle9 = new TableHeaderCell();
        ColumnTitle9.VerticalAlign = VerticalAlign.Top;
        ColumnTitle9.Width = Unit.Percentage(1);
        ColumnTitle9.CssClass = "lvepo-tblhdr";
        ColumnTitle9.Text = rm.GetString("LeavePlocy_Borrow", ci);
        RowTitle.Cells.Add(ColumnTitle9);

        TableHeaderCell ColumnTitle10 = new TableHeaderCell();
        ColumnTitle10.VerticalAlign = VerticalAlign.Top;
        ColumnTitle10.Width = Unit.Percentage(1);
        ColumnTitle10.CssClass = "lvepo-tblhdr";
        ColumnTitle10.Text = rm.GetString("LeavePolicy_CarryOver", ci);
        RowTitle.Cells.Add(ColumnTitle10);

        TableHeaderCell ColumnTitle11a = new TableHeaderCell();
        ColumnTitle11a.VerticalAlign = VerticalAlign.Top;
        ColumnTitle11a.Width = Unit.Percentage(1);
        ColumnTitle11a.CssClass = "lvepo-tblhdr";
        ColumnTitle11a.Text = rm.GetString("LeavePolicy_MaxAccDays", ci);
        RowTitle.Cells.Add(ColumnTitle11a);

        TableHeaderCell ColumnTitle12 = new TableHeaderCell();
        ColumnTitle12.VerticalAlign = VerticalAlign.Top;
        ColumnTitle12.Width = Unit.Percentage(1);
        ColumnTitle12.CssClass = "lvepo-tblhdr";
        ColumnTitle12.Text = rm.GetString("LeavePolicy_Encash", ci);
        RowTitle.Cells.Add(ColumnTitle12);

        TableHeaderCell ColumnTitle13 = new TableHeaderCell();
        ColumnTitle13.VerticalAlign = VerticalAlign.Top;
        ColumnTitle13.Width = Unit.Percentage(1);
        ColumnTitle13.CssClass = "lvepo-tblhdr lve-tblwid1";
        ColumnTitle13.Text = rm.GetString("LeavePolicy_ApplAfterDays", ci);
        RowTitle.Cells.Add(ColumnTitle13);

        TableHeaderCell ColumnTitle14 = new TableHeaderCell();
        ColumnTitle14.VerticalAlign = VerticalAlign.Top;
        ColumnTitle14.Visible = true;
        ColumnTitle14.CssClass = "lvepo-tblhdr";
        ColumnTitle14.Width = Unit.Percentage(1);
        ColumnTitle14.Text = rm.GetString("LeavePolicy_CalcFactor", ci);
        RowTitle.Cells.Add(ColumnTitle14);

        TableHeaderCell ColumnTitle15 = new TableHeaderCell();
        ColumnTitle15.VerticalAlign = VerticalAlign.Top;
        ColumnTitle15.Width = Unit.Percentage(1);
        ColumnTitle15.CssClass = "lvepo-tblhdr";
        ColumnTitle15.Text = rm.GetString("LeavePolicy_MinWorkDays", ci);
        RowTitle.Cells.Add(ColumnTitle15);

        TableHeaderCell ColumnTitle16 = new TableHeaderCell();
        ColumnTitle16.VerticalAlign = VerticalAlign.Top;
        ColumnTitle16.Visible = true;
        ColumnTitle15.Width = Unit.Percentage(1);
        ColumnTitle16.CssClass = "lvepo-tblhdr";
        ColumnTitle16.Text = rm.GetString("lblCountFactor", ci);
        RowTitle.Cells.Add(ColumnTitle16);

        // The header is always added, even when the rows below are skipped. The table therefore
        // has at least one row, and the LeavePolicy loops, which start at index 1, then do
        // nothing.
        tbl_LeavePolicy.Rows.Add(RowTitle);
        // Adding the table to PH_DynmCtrl puts it in the control tree. The rows added next then
        // catch up with the page life cycle and can receive posted values.
        PH_DynmCtrl.Controls.Add(tbl_LeavePolicy);

        // Row numbers start at 1 because row 0 of tbl_LeavePolicy is the header. LeavePolicy and
        // LeavePolicyDetails rely on row index i holding controls suffixed with i.
        int intUD = 1;

        // Convert.ToBoolean returns false for a missing entry, so without a stored flag no rows
        // are built. Rows built here during Page_Load still get what the user posted, because
        // ASP.NET runs a second post-data pass after Page_Load and before click handlers. This
        // pass is how btn_save_Click sees the typed values.
        if (Convert.ToBoolean(ViewState["NotModifyInCategory"]) == true)
        {
            // One row per leave type, in set order. If a postback's set differed in order or size
            // from the rendered grid, the numbered IDs would pair posted values with the wrong
            // leave types.
            foreach (DataRow dr in ds_LeaveType.Tables[0].Rows)
            {
                TableRow Row = new TableRow();
                TableCell CellAppl = new TableCell();
                CellAppl.HorizontalAlign = HorizontalAlign.Center;
                CheckBox chkAppl = new CheckBox();
                // For example, the third leave type gets Applicable3, total3, Max3 and so on.
                // LeavePolicy and LeavePolicyDetails search table row 3 for exactly these names.
                chkAppl.ID = "Applicable" + Convert.ToString(intUD);
                chkAppl.CssClass = "checkboxLeave checkboxLeave-primary";
                chkAppl.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;padding-top:10px;min-height: 17px;");
                CellAppl.Controls.Add(chkAppl);
                Row.CssClass = "lve-text lve-potablebg";
                Row.Cells.Add(CellAppl);
                TableCell Cell1 = new TableCell();
                // The leave type name is plain cell text, not an input. It is not posted back and
                // is set again on every build.
                Cell1.Text = Convert.ToString(dr["LeaveType"]);
                Cell1.CssClass = "lve-clsl";
                Row.Cells.Add(Cell1);

                TableCell Cell2 = new TableCell();
                Cell2.HorizontalAlign = HorizontalAlign.Center;
                TextBox txt1 = new TextBox();
                txt1.ID = "total" + Convert.ToString(intUD);
                // The keypress handler names a page script function. Blocking paste and drop
                // leaves typing as the only way to put text into the box.
                txt1.Attributes.Add("onkeypress", "return number_only(event,this);");
                txt1.Attributes.Add("onpaste", "return false;");
                txt1.Attributes.Add("ondrop", "return false;");
                // Three characters allow up to 999 on the client. The server-side limit comes
                // later, when LeavePolicy caps the applicable days plus maximum LOP days of all
                // ticked rows at 365.
                txt1.MaxLength = 3;
                txt1.CssClass = "form-control lve-form1";
                // When a leave type counts by factor, its days come from the calculation factor,
                // so the fixed applicable-days box is locked.
                if (Convert.ToString(dr["CountFactor"]) == "True")
                {
                    txt1.Enabled = false;
                }

                Cell2.Controls.Add(txt1);
                Row.Cells.Add(Cell2);

                // The cell and box are created for every row but attached only when payrollConfig
                // is non-zero. Otherwise they are dropped, and no MaxDaysPerMonth control exists
                // for FindControl to return.
                TableCell CellMaxDaysPerMon = new TableCell();
                TextBox txtMaxDaysPerMon = new TextBox();
                if (payrollConfig != 0)
                {
                    CellMaxDaysPerMon.HorizontalAlign = HorizontalAlign.Center;
                    txtMaxDaysPerMon.ID = "MaxDaysPerMonth" + Convert.ToString(intUD);
                    txtMaxDaysPerMon.Attributes.Add("onkeypress", "return number_dot(event,this);");
                    txtMaxDaysPerMon.Attributes.Add("onpaste", "return false;");
                    txtMaxDaysPerMon.Attributes.Add("ondrop", "return false;");
                    // Five characters fit values such as 365.5 or 12.25.
                    txtMaxDaysPerMon.MaxLength = 5;
                    txtMaxDaysPerMon.CssClass = "form-control lve-form1";
                    CellMaxDaysPerMon.Controls.Add(txtMaxDaysPerMon);
                    Row.Cells.Add(CellMaxDaysPerMon);
                }

                TableCell Cell3 = new TableCell();
                Cell3.HorizontalAlign = HorizontalAlign.Center;
                TextBox txt2 = new TextBox();
                // Maximum days per spell. When the row is ticked and the type counts by factor,
                // LeavePolicy requires this to be non-zero.
                txt2.ID = "Max" + Convert.ToString(intUD);
                txt2.Attributes.Add("onkeypress", "return number_dot(event,this);");
                txt2.Attributes.Add("onpaste", "return false;");
                txt2.Attributes.Add("ondrop", "return false;");
                txt2.MaxLength = 5;
                txt2.CssClass = "form-control lve-form1";
                Cell3.Controls.Add(txt2);
                Row.Cells.Add(Cell3);

                TableCell Cell4 = new TableCell();
                Cell4.HorizontalAlign = HorizontalAlign.Center;
                TextBox txt3 = new TextBox();
                // Minimum days per spell. This is also required to be non-zero for ticked
                // factor-counted rows.
                txt3.ID = "Min" + Convert.ToString(intUD);
                txt3.Attributes.Add("onkeypress", "return number_dot(event,this);");
                // On leaving the minimum-days box, a client script is called with this row's
                // number.
                txt3.Attributes.Add("onblur", "return SpellsPerYear_fn(this," + intUD + ");");
                txt3.Attributes.Add("onpaste", "return false;");
                txt3.Attributes.Add("ondrop", "return false;");
                txt3.MaxLength = 5;
                txt3.CssClass = "form-control lve-form1";
                Cell4.Controls.Add(txt3);
                Row.Cells.Add(Cell4);

                TableCell Cell5 = new TableCell();
                Cell5.HorizontalAlign = HorizontalAlign.Center;
                TextBox txt4 = new TextBox();
                // Spells per year, which LeavePolicyDetails converts with Convert.ToInt32, so a
                // decimal point here would make the save throw. It is required to be non-zero for
                // ticked factor-counted rows.
                txt4.ID = "Spell" + Convert.ToString(intUD);
                txt4.Attributes.Add("onkeypress", "return number_only(event,this);");
                txt4.Attributes.Add("onpaste", "return false;");
                txt4.Attributes.Add("ondrop", "return false;");
                txt4.MaxLength = 2;
                txt4.CssClass = "form-control lve-form1";
                Cell5.Controls.Add(txt4);
                Row.Cells.Add(Cell5);

                TableCell Cell6 = new TableCell();
                RadioButtonList optLoss = new RadioButtonList();
                // LeavePolicyDetails reads this list's Text, which for a list control is the
                // selected item's value. "1" or "0" here therefore decides the saved loss-of-pay
                // flag.
                optLoss.ID = "Loss" + Convert.ToString(intUD);
                Cell6.Style.Add("padding-left", "20px");
                ListItem li1 = new ListItem();
                li1.Text = rm.GetString("ShiftSetting_Yes", ci);
                li1.Value = "1";
                // The row number and the chosen value go to the page script chkRadiobut, which
                // then knows which row changed and to which option.
                li1.Attributes.Add("onclick", "return chkRadiobut(" + intUD + ",'1');");
                ListItem li2 = new ListItem();
                // Loss of pay defaults to "No". The max-LOP box below therefore starts disabled
                // until the client script enables it.
                li2.Selected = true;
                li2.Text = rm.GetString("ShiftSetting_No", ci); 
                li2.Value = "0";
                optLoss.Items.Add(li1);
                optLoss.Items.Add(li2);
                optLoss.CssClass = "radioPolicy radioPolicy-primary";
                optLoss.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;padding-right:0px");
                li2.Attributes.Add("onclick", "return chkRadiobut(" + intUD + ",'0');");
                Cell6.Controls.Add(optLoss);
                Row.Cells.Add(Cell6);

                TableCell Cell7 = new TableCell();
                Cell7.HorizontalAlign = HorizontalAlign.Center;
                TextBox txt6 = new TextBox();
                // Maximum loss-of-pay days. LeavePolicyDetails keeps this value only when the
                // row's loss-of-pay choice is "1".
                txt6.ID = "MaxLOP" + Convert.ToString(intUD);
                txt6.Attributes.Add("onkeypress", "return number_dot(event,this);");
                txt6.Attributes.Add("onpaste", "return false;");
                txt6.Attributes.Add("ondrop", "return false;");
                txt6.MaxLength = 5;
                txt6.CssClass = "form-control lve-form1";
                // Browsers do not post disabled inputs, so a box that stays disabled on the client
                // sends no value back.
                txt6.Enabled = false;
                Cell7.Controls.Add(txt6);
                Row.Cells.Add(Cell7);

                TableCell Cell8 = new TableCell();
                CheckBox chk1 = new CheckBox();
                // The before, after and intervening boxes are saved in the row's
                // Count_BeforeWeeklyOff, Count_AfterWeeklyOff and Count_Intervening columns, the
                // same columns LoadPolicy reads back.
                chk1.ID = "chkBefore" + Convert.ToString(intUD);
                chk1.CssClass = "checkbox checkbox-primary holiday-chkbox";
                chk1.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;min-height:17px");
                chk1.Text = rm.GetString("LeavePolicy_Before", ci); 
                chk1.Width = 100;
                CheckBox chk2 = new CheckBox();
                chk2.ID = "chkAfter" + Convert.ToString(intUD);
                chk2.CssClass = "checkbox checkbox-primary holiday-chkbox";
                chk2.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;min-height:17px");
                chk2.Text = rm.GetString("LeavePolicy_After", ci); 
                chk2.Width = 100;
                CheckBox chk3 = new CheckBox();
                chk3.ID = "chkInter" + Convert.ToString(intUD);
                chk3.CssClass = "checkbox checkbox-primary holiday-chkbox";
                chk3.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;min-height:17px");
                chk3.Text = rm.GetString("LeavePolicy_Intervening", ci);
                chk3.Width = 100;
                Cell8.Controls.Add(chk1);
                Cell8.Controls.Add(chk2);
                Cell8.Controls.Add(chk3);
                Row.Cells.Add(Cell8);

                TableCell Cell9 = new TableCell();
                Cell9.HorizontalAlign = HorizontalAlign.Center;
                CheckBox chk4 = new CheckBox();
                // Saved as Borrow_FromNextYear when the row is ticked.
                chk4.ID = "Borrow" + Convert.ToString(intUD);
                chk4.Text = " ";
                chk4.CssClass = "checkboxLeave checkboxLeave-primary LeavePolicyCheckbox";
                Cell9.Controls.Add(chk4);
                Row.Cells.Add(Cell9);

                TableCell Cell10 = new TableCell();
                Cell10.HorizontalAlign = HorizontalAlign.Center;
                CheckBox chk5 = new CheckBox();
                // Saved as Carry_ToNextYear when the row is ticked.
                chk5.ID = "Carry" + Convert.ToString(intUD);
                chk5.Text = " ";
                chk5.CssClass = "checkboxLeave checkboxLeave-primary LeavePolicyCheckbox";
                Cell10.Controls.Add(chk5);
                Row.Cells.Add(Cell10);

                TableCell Cell10a = new TableCell();
                Cell10a.HorizontalAlign = HorizontalAlign.Center;
                TextBox txt10a = new TextBox();
                // Maximum accumulated days, saved as MaxDays_Acc. An empty box is stored as 0.
                txt10a.ID = "Acc" + Convert.ToString(intUD);
                txt10a.Attributes.Add("onkeypress", "return number_dot(event,this);");
                txt10a.Attributes.Add("onpaste", "return false;");
                txt10a.Attributes.Add("ondrop", "return false;");
                txt10a.MaxLength = 5;
                txt10a.CssClass = "form-control  lve-form1";
                Cell10a.Controls.Add(txt10a);
                Row.Cells.Add(Cell10a);

                TableCell Cell11 = new TableCell();
                Cell11.HorizontalAlign = HorizontalAlign.Center;
                CheckBox chkEncash = new CheckBox();
                // Saved as Encashment when the row is ticked.
                chkEncash.ID = "Encash" + Convert.ToString(intUD);
                chkEncash.Text = " ";
                chkEncash.CssClass = "checkboxLeave checkboxLeave-primary LeavePolicyCheckbox";
                Cell11.Controls.Add(chkEncash);
                Row.Cells.Add(Cell11);

                TableCell Cell12a = new TableCell();
                Cell12a.HorizontalAlign = HorizontalAlign.Center;
                TextBox txt12a = new TextBox();
                // Applicable-after days, saved as ApplicableAfterDays. An empty box is stored as
                // 0.
                txt12a.ID = "AppAfter" + Convert.ToString(intUD);
                txt12a.Attributes.Add("onkeypress", "return number_dot(event,this);");
                txt12a.Attributes.Add("onpaste", "return false;");
                txt12a.Attributes.Add("ondrop", "return false;");
                txt12a.MaxLength = 5;
                txt12a.CssClass = "form-control  lve-form1";
                Cell12a.Controls.Add(txt12a);
                Row.Cells.Add(Cell12a);

                TableCell Cell13 = new TableCell();
                Cell13.Visible = true;
                Cell13.HorizontalAlign = HorizontalAlign.Center;
                TextBox txt5 = new TextBox();
                // Saved as Calc_Factor. For ticked factor-counted rows LeavePolicy requires it to
                // be non-zero and no greater than the minimum worked days.
                txt5.ID = "calcFactor" + Convert.ToString(intUD);
                txt5.Attributes.Add("onkeypress", "return number_dot(event,this);");
                txt5.Attributes.Add("onpaste", "return false;");
                txt5.Attributes.Add("ondrop", "return false;");
                txt5.MaxLength = 5;
                txt5.CssClass = "form-control  lve-form1";
                // The calculation factor and minimum worked days apply only to factor-counted
                // leave types. For other types they stay disabled and read as 0 on save.
                if (Convert.ToString(dr["CountFactor"]) == "False")
                {
                    txt5.Enabled = false;
                }
                Cell13.Controls.Add(txt5);
                Row.Cells.Add(Cell13);

                TableCell Cell14 = new TableCell();
                Cell14.Visible = true;
                Cell14.HorizontalAlign = HorizontalAlign.Center;
                TextBox txt7 = new TextBox();
                // Saved as MinWorkDays, the upper bound LeavePolicy applies to the calculation
                // factor.
                txt7.ID = "MinWorkedDays" + Convert.ToString(intUD);
                txt7.Attributes.Add("onkeypress", "return number_dot(event,this);");
                txt7.Attributes.Add("onpaste", "return false;");
                txt7.Attributes.Add("ondrop", "return false;");
                txt7.MaxLength = 5;
                txt7.CssClass = "textbox_short";
                if (Convert.ToString(dr["CountFactor"]) == "False")
                {
                    txt7.Enabled = false;
                }
                Cell14.Controls.Add(txt7);
                Row.Cells.Add(Cell14);

                TableCell Cell15 = new TableCell();
                Cell15.Visible = true;
                CheckBox chkWeekDays = new CheckBox();
                // The four boxes in this cell are saved as WeekDays, WeekOff, Leave and Holidays.
                chkWeekDays.ID = "chkWeekDays" + Convert.ToString(intUD);
                chkWeekDays.CssClass = "checkbox checkbox-primary holiday-chkbox";
                chkWeekDays.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;min-height:17px");
                chkWeekDays.Text = rm.GetString("LeavePolicy_WkDay", ci);
                chkWeekDays.Width = 100;
                CheckBox chkWeekOff = new CheckBox();
                chkWeekOff.ID = "chkWeekOff" + Convert.ToString(intUD);
                chkWeekOff.Text = rm.GetString("LeavePolicy_WkOff", ci); 
                chkWeekOff.CssClass = "checkbox checkbox-primary holiday-chkbox";
                chkWeekOff.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;min-height:17px");
                chkWeekOff.Width = 100;
                CheckBox chkLeave = new CheckBox();
                chkLeave.ID = "chkLeave" + Convert.ToString(intUD);
                chkLeave.CssClass = "checkbox checkbox-primary holiday-chkbox";
                chkLeave.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;min-height:17px");
                chkLeave.Text = rm.GetString("LeaveApplication_Leave", ci);
                chkLeave.Width = 100;
                CheckBox chkHolidays = new CheckBox();
                chkHolidays.ID = "chkHolidays" + Convert.ToString(intUD);
                chkHolidays.Text = rm.GetString("Menu_Masters_Holidays", ci); 
                chkHolidays.CssClass = "checkbox checkbox-primary holiday-chkbox";
                chkHolidays.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;min-height:17px");
                chkHolidays.Width = 100;
                // Non-factor types get all four options locked and unticked. Factor types get week
                // days ticked and locked, and the other three are left for the user.
                if (Convert.ToString(dr["CountFactor"]) == "False")
                {
                    chkWeekDays.Enabled = false;
                    chkWeekOff.Enabled = false;
                    chkLeave.Enabled = false;
                    chkHolidays.Enabled = false;
                }
                else
                {
                    chkWeekDays.Checked = true;
                    chkWeekDays.Enabled = false;
                }
                Cell15.Controls.Add(chkWeekDays);
                Cell15.Controls.Add(chkWeekOff);
                Cell15.Controls.Add(chkLeave);
                Cell15.Controls.Add(chkHolidays);
                Row.Cells.Add(Cell15);

                TableCell CellID = new TableCell();
                Label lblIDs = new Label();
                // This hidden label carries the leave type id that LeavePolicyDetails saves. It
                // uses the first column of the data row, so that column's position matters here.
                lblIDs.ID = "Type_ID" + Convert.ToString(intUD);
                lblIDs.Text = Convert.ToString(dr[0]);
                CellID.Controls.Add(lblIDs);
                Row.Cells.Add(CellID);
                CellID.Visible = false;

                TableCell cltxt5 = new TableCell();
                // Save-time validation reads this flag to choose which fields are mandatory for
                // the row. Only the exact text "True" counts as true.
                HiddenField hdnCountFactor = new HiddenField();
                hdnCountFactor.ID = "hdnCountFactor" + Convert.ToString(intUD);
                if (Convert.ToString(dr["CountFactor"]) == "True")
                {
                    hdnCountFactor.Value = "True";
                }
                else
                {
                    hdnCountFactor.Value = "False";
                }
                cltxt5.Controls.Add(hdnCountFactor);
                Row.Cells.Add(cltxt5);

                tbl_LeavePolicy.Rows.Add(Row);
                // After the loop this holds the number of leave-type rows. It is 0 when the grid
                // is hidden.
                hdnLeaveCount.Value = Convert.ToString(intUD);
                intUD++;
            }
            // The grid is shown and the flag rewritten here, during load, when ViewState changes
            // are tracked and saved. The value Page_Init writes before tracking starts is not kept
            // for the next request on its own.
            tbl_LeavePolicy.EnableViewState = true;
            PH_DynmCtrl.Visible = true;
            ViewState["NotModifyInCategory"] = true;
        }
        else
        {
            // With the grid skipped only the header row exists. On save, once the name check
            // passes, LeavePolicy then counts no ticked rows and shows the alert asking to apply a
            // leave type.
            PH_DynmCtrl.Visible = false;
            hdnLeaveCount.Value = "0";
        }

        // The first request replaces the default grid built above with one filtered by the
        // policy's own category, type, gender and religion, and fills it with the saved values.
        if (!IsPostBack)
        {
            // Drops the header and rows just built from the cached set. Table_Creation then adds a
            // new header, so that LoadPolicy can add rows filtered by the policy's own settings.
            tbl_LeavePolicy.Rows.Clear();
            Table_Creation();
            LoadPolicy();
            // The saved filters are kept in Session because LeavePolicy writes them back with the
            // policy on save.
            Session["ddlEmployeeCategory"] = Convert.ToString(ddlEmpCategory);
            Session["ddlEmployeeType"] = Convert.ToString(ddlEmpType);
            // Gender has no separate id, so the label text itself is stored as the filter value.
            Session["ddlGender"] = lblSelectedGender.Text;
            Session["ddlReligion"] = Convert.ToString(ddlReligion);

            // The localized alert texts are handed to client validation by position. The order of
            // the arguments must match the parameter order of SetAlertMessages in the page script.
            string Script1345 = "";
            // chkPermission and MaxLengthh each receive one message, and SetAlertMessages receives
            // all the rest in one call.
            Script1345 += "<script language='javascript'>";
            Script1345 += "chkPermission('" + rm.GetString("Alert_Enterinhhmmformat", ci) + "');";
            Script1345 += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
            // These GetString calls pass no culture, so ResourceManager uses the thread's current
            // UI culture, which can differ from the ci used elsewhere on the page.
            Script1345 += "SetAlertMessages('" + rm.GetString("Alert_SelectOvertimetype") + "','" + rm.GetString("Alert_EnterMinimumOTHours")
        + "','" + rm.GetString("Alert_EnterPolicyName") + "','" + rm.GetString("Alert_ConfirmSave") + "','" + rm.GetString("Alert_SpellYearNotEmpty") + "','" + rm.GetString("Alert_ApplyLeaveForLeavePolicy") + "',";
            Script1345 += "'" + rm.GetString("Alert_AppDaysNotEmpty") + "','" + rm.GetString("Alert_MaxDaysPerSpellNotEmpty") + "','" + rm.GetString("Alert_EnterPermissionHours") + "','" + rm.GetString("Alert_CalcFactor") + "','" + rm.GetString("Alert_EnterPermissionHours") + "','" + rm.GetString("Alert_EnterMaximunPermissionHrs") + "',";
            Script1345 += "'" + rm.GetString("Alert_EnterMaximunNoOfInstance") + "','" + rm.GetString("Alert_EnterMaximunPermissionHrsPerInstance") + "','" + rm.GetString("Alert_EntervalidTime") + "','" + rm.GetString("Alert_AppDaysNotZero") + "','" + rm.GetString("Alert_InvalidAppDays") + "','" + rm.GetString("Alert_MaxValue_AppDays_365") + "',";
            Script1345 += "'" + rm.GetString("Alert_MaxDaysPerSpellNotZero") + "','" + rm.GetString("Alert_InvalidMaxDaysPerSpell") + "','" + rm.GetString("Alert_MaxValue_MaxDaysPerSpell_365") + "','" + rm.GetString("Alert_MinDaysPerSpellNotZero") + "','" + rm.GetString("Alert_InvalidMinDaysPerSpell")
                + "','" + rm.GetString("Alert_MaxValue_MinDaysPerSpell_365") + "',";
            Script1345 += "'" + rm.GetString("Alert_MinDaysPerSpellNotEmpty") + "','" + rm.GetString("ALert_MaxDaysLesserThanAppDays") + "','" + rm.GetString("Alert_MinDaysLesserThanAppDays") + "','" + rm.GetString("Alert_SpellsPerYearLesserThanAppDays") + "','" + rm.GetString("Alert_MinDaysLesserThanMaxDays") + "','" + rm.GetString("Alert_MaxLOPNotZero")
                + "',";
            Script1345 += "'" + rm.GetString("ALert_InvalidMaxLOP") + "','" + rm.GetString("ALert_MaxValue_MaxLOP_365") + "','" + rm.GetString("ALert_MaxLOPNotEmpty") + "','" + rm.GetString("Alert_MaxAccDaysNotZero") + "','" + rm.GetString("Alert_InvalidMaxAccDays") + "','" + rm.GetString("Alert_MaxValue_MaxAccDays_365") + "',";
            Script1345 += "'" + rm.GetString("Alert_AppAfterDaysNotZero") + "','" + rm.GetString("Alert_InvalidAppAfterDays") + "','" + rm.GetString("Alert_MaxValue_AppAfterDays_365") + "','" + rm.GetString("Alert_CalcFactorNotZero") + "','" + rm.GetString("Alert_InvalidCalcFactor") + "','" + rm.GetString("Alert_MaxValue_CalcFactor_365")
                + "',";
            Script1345 += "'" + rm.GetString("Alert_CalcFactorNotEmpty") + "','" + rm.GetString("Alert_MinWorkDaysNotZero") + "','" + rm.GetString("ALert_InvalidMinWorkDays") + "','" + rm.GetString("Alert_MaxValue_WorkDay_365") + "','" + rm.GetString("Alert_MinWorkDaysNotEmpty")
                + "','" + rm.GetString("Alert_Enter_HalfDayComoff", ci) + "','" + rm.GetString("Alert_Enter_FullDayComoff", ci) + "', '" + rm.GetString("Alert_Enter_ValidsDays", ci) +
                "', '" + rm.GetString("Alert_Vaild_HalfDayComoff", ci) +
                "', '" + rm.GetString("Alert_ClickViewButton", ci) +
                "', '" + rm.GetString("Alert_SelectValidOptionThenClickSave", ci) +
                "', '" + rm.GetString("Alert_EnterValidPermissionHours", ci) + "');";
            Script1345 += "</script>";
            // Registered only on a first request, so postbacks do not emit the block again. A
            // second registration under the same key is ignored.
            Page.RegisterStartupScript("SetAlertMessages", Script1345);
        }

    }

    /// <summary>
    /// Save flow: validate and update the header first. LeavePolicy returns 1 when it has already
    /// shown an alert and nothing should be saved, and 0 otherwise. The details are then replaced
    /// as a whole: all rows are deleted and the checked ones re-inserted.
    /// </summary>
    protected void btn_save_Click(object sender, EventArgs e)
    {
        // The field starts false on every request, so it is set true here before LeavePolicy can
        // lower it.
        checkApplicableDaysExist = true;
        int iReturn = LeavePolicy();
        if (iReturn != 1)
        {
            // Deleting before re-inserting means unchecked leave types drop out of the policy. If
            // an insert fails part-way, the policy is left with only the rows inserted so far.
            objLeave.PermanentDeleteLeavePolicyDetails(intPolicyID);
            // intPolicyID becomes the parent id of every inserted detail row. The value
            // LeavePolicy returns is only a status code.
            LeavePolicyDetails(intPolicyID);
            if (checkApplicableDaysExist == false)
            {
                // A true last argument makes ScriptManager wrap the alert text in script tags
                // itself.
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_ApplicableDaysShouldNotBeZero", ci) + "');", true);
            }
            else
            {
                // Clearing the cached sets forces the next visit to load fresh data.
                Session["LeaveType"] = null;
                Session["LeavePolicy"] = null;
                Session["LeavePolicyDetails"] = null;
                // The flag is static, so this reset is seen by all later requests, and the next
                // first request's Page_Init skips the prebuild.
                shouldCreateControl = false;

                String Strredirect = "TA_UI_MasterLeavePolicyView.aspx?Policy_Id=" + Convert.ToString(intPolicyID);
                string Script1 = "";
                Script1 += "<script language='javascript'>";
                Script1 += "alert('" + rm.GetString("Alert_LeavePolicymodifiedsuccessfully", ci) + "');";
                // location.replace swaps the current history entry, so the browser's Back button
                // does not return to this form with its posted state.
                Script1 += "location.replace('TA_UI_MasterLeavePolicyList.aspx');";
                Script1 += "</script>";
                // addScriptTags is false here because Script1 already carries its own script tags.
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", Script1, false);
            }
        }
    }

    /// <summary>
    /// Clearing the cached sets stops the next edit from picking up this session's stale leave
    /// types.
    /// </summary>
    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        Session["LeaveType"] = null;
        Session["LeavePolicy"] = null;
        Session["LeavePolicyDetails"] = null;
        // Response.Redirect with one argument ends the response, so nothing after it runs.
        Response.Redirect("TA_UI_MasterLeavePolicyList.aspx");
    }

    /// <summary>
    /// Rebuilds the grid for the leave types matching the selected category, type, gender and
    /// religion. The filter values are stored in Session for the later save.
    /// </summary>
    protected void btn_View_Click(object sender, EventArgs e)
    {
        // This local variable hides the field of the same name. The field keeps the set Page_Load
        // chose for this request, while this handler works only with the newly filtered one.
        DataSet ds_LeaveType = new DataSet();
        // The category, type and religion ids come from Session, where the first request stored
        // the policy's own values. Gender comes from its label. The five-argument call returns
        // leave-type rows, read here by LeaveType, CountFactor and their first column.
        ds_LeaveType = objLeave.SelectLeavePolicyDetails("", Convert.ToString(Session["ddlEmployeeCategory"]), Convert.ToString(Session["ddlEmployeeType"]), Convert.ToString(lblSelectedGender.Text), Convert.ToString(Session["ddlReligion"]));
        // The next Page_Load rebuilds the grid from this set, which keeps row numbers and IDs in
        // step with the rows rendered now.
        Session["LeaveType"] = ds_LeaveType;

        // The category, type and religion labels hold descriptions, so their ids are taken
        // from the Session values stored when the policy was loaded.
        Session["ddlEmployeeCategory"] = Convert.ToString(Session["ddlEmployeeCategory"]);
        // LeavePolicy later converts the type and religion values with Convert.ToInt16, so those
        // ids must lie between −32768 and 32767 or the save throws OverflowException. The category
        // goes through Convert.ToInt32.
        Session["ddlEmployeeType"] = Convert.ToString(Session["ddlEmployeeType"]);
        Session["ddlGender"] = Convert.ToString(lblSelectedGender.Text);
        Session["ddlReligion"] = Convert.ToString(Session["ddlReligion"]);
        // Page_Load already built rows from the previous set in this request. Clearing the table
        // lets this handler replace them with rows for the new set.
        tbl_LeavePolicy.Rows.Clear();
        tbl_LeavePolicy.Rows.Clear();
        tbl_LeavePolicy.CssClass = "table table-bordered";
        TableHeaderRow RowTitle = new TableHeaderRow();

        TableHeaderCell ColumnTitle11 = new TableHeaderCell();
        ColumnTitle11.Width = Unit.Percentage(1);
        ColumnTitle11.CssClass = "lvepo-tblhdr";
        ColumnTitle11.Text = rm.GetString("LeavePolicy_Applicable", ci);
        RowTitle.Cells.Add(ColumnTitle11);

        TableHeaderCell ColumnTitle1 = new TableHeaderCell();
        ColumnTitle1.Width = Unit.Percentage(1);
        ColumnTitle1.CssClass = "lvepo-tblhdr";
        ColumnTitle1.Text = rm.GetString("lbl_leavetype", ci);
        RowTitle.Cells.Add(ColumnTitle1);

        TableHeaderCell ColumnTitle2 = new TableHeaderCell();
        ColumnTitle2.Width = Unit.Percentage(1);
        ColumnTitle2.CssClass = "lvepo-tblhdr lve-tblwid1";
        ColumnTitle2.Text = rm.GetString("LeavePolicy_AppDays", ci);
        RowTitle.Cells.Add(ColumnTitle2);

        // Click handlers run after Page_Load, so payrollConfig is already set here. This header
        // therefore matches the rows below and those Page_Load builds from the same set next time.
        if (payrollConfig != 0)
        {
            TableHeaderCell ColumnTitle21 = new TableHeaderCell();
            ColumnTitle21.VerticalAlign = VerticalAlign.Top;
            ColumnTitle21.Width = Unit.Percentage(1);
            ColumnTitle21.CssClass = "lvepo-tblhdr lve-tblwid1";
            ColumnTitle21.Text = rm.GetString("LeavePolicy_MaxDaysPerMon", ci);
            RowTitle.Cells.Add(ColumnTitle21);
        }

        TableHeaderCell ColumnTitle3 = new TableHeaderCell();
        ColumnTitle3.Width = Unit.Percentage(1);
        ColumnTitle3.CssClass = "lvepo-tblhdr lve-tblwid1";
        ColumnTitle3.Text = rm.GetString("LeavePolicy_MaxDaysPerSpell", ci);
        RowTitle.Cells.Add(ColumnTitle3);

        TableHeaderCell ColumnTitle4 = new TableHeaderCell();
        ColumnTitle4.Width = Unit.Percentage(1);
        ColumnTitle4.CssClass = "lvepo-tblhdr lve-tblwid1";
        ColumnTitle4.Text = rm.GetString("LeavePolicy_MinDaysPerSpell", ci);
        RowTitle.Cells.Add(ColumnTitle4);

        TableHeaderCell ColumnTitle5 = new TableHeaderCell();
        ColumnTitle5.Width = Unit.Percentage(1);
        ColumnTitle5.CssClass = "lvepo-tblhdr";
        ColumnTitle5.Text = rm.GetString("LeavePlicy_SpellsPeryear", ci);
        RowTitle.Cells.Add(ColumnTitle5);

        TableHeaderCell ColumnTitle6 = new TableHeaderCell();
        ColumnTitle6.Width = Unit.Percentage(1);
        ColumnTitle6.CssClass = "lvepo-tblhdr";
        ColumnTitle6.Text = rm.GetString("lbl_LOP", ci);
        RowTitle.Cells.Add(ColumnTitle6);

        TableHeaderCell ColumnTitle7 = new TableHeaderCell();
        ColumnTitle7.Width = Unit.Percentage(1);
        ColumnTitle7.CssClass = "lvepo-tblhdr";
        ColumnTitle7.Text = rm.GetString("LeavePolicy_MaxLOP", ci);
        RowTitle.Cells.Add(ColumnTitle7);

        TableHeaderCell ColumnTitle8 = new TableHeaderCell();
        ColumnTitle8.HorizontalAlign = HorizontalAlign.Center;
        ColumnTitle8.CssClass = "lvepo-tblhdr lve-tblwid2";
        ColumnTitle8.Text = rm.GetString("LeavePolicy_CountWeekoff", ci);
        RowTitle.Cells.Add(ColumnTitle8);

        TableHeaderCell ColumnTitle9 = new TableHeaderCell();
        ColumnTitle9.Width = Unit.Percentage(1);
        ColumnTitle9.CssClass = "lvepo-tblhdr";
        ColumnTitle9.Text = rm.GetString("LeavePlocy_Borrow", ci);
        RowTitle.Cells.Add(ColumnTitle9);

        TableHeaderCell ColumnTitle10 = new TableHeaderCell();
        ColumnTitle10.Width = Unit.Percentage(1);
        ColumnTitle10.CssClass = "lvepo-tblhdr";
        ColumnTitle10.Text = rm.GetString("LeavePolicy_CarryOver", ci);
        RowTitle.Cells.Add(ColumnTitle10);

        TableHeaderCell ColumnTitle11a = new TableHeaderCell();
        ColumnTitle11a.Width = Unit.Percentage(1);
        ColumnTitle11a.CssClass = "lvepo-tblhdr";
        ColumnTitle11a.Text = rm.GetString("LeavePolicy_MaxAccDays", ci); 
        RowTitle.Cells.Add(ColumnTitle11a);

        TableHeaderCell ColumnTitle12 = new TableHeaderCell();
        ColumnTitle12.Width = Unit.Percentage(1);
        ColumnTitle12.CssClass = "lvepo-tblhdr";
        ColumnTitle12.Text = rm.GetString("LeavePolicy_Encash", ci); 
        RowTitle.Cells.Add(ColumnTitle12);

        TableHeaderCell ColumnTitle13 = new TableHeaderCell();
        ColumnTitle13.Width = Unit.Percentage(1);
        ColumnTitle13.CssClass = "lvepo-tblhdr lve-tblwid1";
        ColumnTitle13.Text = rm.GetString("LeavePolicy_ApplAfterDays", ci); 
        RowTitle.Cells.Add(ColumnTitle13);

        TableHeaderCell ColumnTitle14 = new TableHeaderCell();
        ColumnTitle14.Visible = true;
        ColumnTitle14.CssClass = "lvepo-tblhdr";
        ColumnTitle14.Width = Unit.Percentage(1);
        ColumnTitle14.Text = rm.GetString("LeavePolicy_CalcFactor", ci); 
        RowTitle.Cells.Add(ColumnTitle14);

        TableHeaderCell ColumnTitle15 = new TableHeaderCell();
        ColumnTitle15.Width = Unit.Percentage(1);
        ColumnTitle15.CssClass = "lvepo-tblhdr";
        ColumnTitle15.Text = rm.GetString("LeavePolicy_MinWorkDays", ci); 
        RowTitle.Cells.Add(ColumnTitle15);

        TableHeaderCell ColumnTitle16 = new TableHeaderCell();
        ColumnTitle16.Visible = true;
        ColumnTitle16.CssClass = "lvepo-tblhdr";
        ColumnTitle16.Text = rm.GetString("lblCountFactor", ci);
        RowTitle.Cells.Add(ColumnTitle16);

        tbl_LeavePolicy.Rows.Add(RowTitle);
        PH_DynmCtrl.Controls.Add(tbl_LeavePolicy);

        // Numbering restarts at 1 for the new set. This matches the IDs Page_Load will give the
        // same set on the next postback.
        int intUD = 1;

        // A query that returns no tables leaves the grid with only its header and shows no alert.
        if (ds_LeaveType.Tables.Count > 0)
        {
            // With no matching leave types the grid is hidden and the next Page_Load skips
            // building it, because "NotModifyInCategory" becomes false.
            if (ds_LeaveType != null & ds_LeaveType.Tables[0].Rows.Count > 0)
            {

                foreach (DataRow dr in ds_LeaveType.Tables[0].Rows)
                {
                    // Written on every pass with the same total, so five leave types give five
                    // writes of the value 5.
                    ViewState["RowCount"] = ds_LeaveType.Tables[0].Rows.Count;

                    TableRow Row = new TableRow();

                    TableCell CellAppl = new TableCell();
                    CellAppl.HorizontalAlign = HorizontalAlign.Center;
                    CheckBox chkAppl = new CheckBox();
                    // Same ID scheme as the builder in Page_Load. On the next postback its rebuilt
                    // controls pick up the values posted from these.
                    chkAppl.ID = "Applicable" + Convert.ToString(intUD);
                    chkAppl.CssClass = "checkboxLeave checkboxLeave-primary";
                    chkAppl.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;padding-top:10px;min-height: 17px;");
                    CellAppl.Controls.Add(chkAppl);
                    Row.Cells.Add(CellAppl);

                    TableCell Cell1 = new TableCell();
                    Cell1.Text = Convert.ToString(dr["LeaveType"]);
                    Row.Cells.Add(Cell1);

                    TableCell Cell2 = new TableCell();
                    Cell2.HorizontalAlign = HorizontalAlign.Center;
                    TextBox txt1 = new TextBox();
                    txt1.ID = "total" + Convert.ToString(intUD);
                    txt1.Attributes.Add("onkeypress", "return number_only(event,this);");
                    txt1.Attributes.Add("onpaste", "return false;");
                    txt1.Attributes.Add("ondrop", "return false;");
                    txt1.MaxLength = 3;
                    txt1.CssClass = "form-control";
                    // As in the other builders, a factor-counted type cannot take fixed applicable
                    // days.
                    if (Convert.ToString(dr["CountFactor"]) == "True")
                    {
                        txt1.Enabled = false;
                    }
                    Cell2.Controls.Add(txt1);
                    Row.Cells.Add(Cell2);

                    // Created for every row but attached only when the per-month column exists.
                    TableCell CellMaxDaysPerMon = new TableCell();
                    TextBox txtMaxDaysPerMon = new TextBox();
                    if (payrollConfig != 0)
                    {
                        CellMaxDaysPerMon.HorizontalAlign = HorizontalAlign.Center;
                        txtMaxDaysPerMon.ID = "MaxDaysPerMonth" + Convert.ToString(intUD);
                        txtMaxDaysPerMon.Attributes.Add("onkeypress", "return number_dot(event,this);");
                        txtMaxDaysPerMon.Attributes.Add("onpaste", "return false;");
                        txtMaxDaysPerMon.Attributes.Add("ondrop", "return false;");
                        txtMaxDaysPerMon.MaxLength = 5;
                        txtMaxDaysPerMon.CssClass = "form-control lve-form1";
                        CellMaxDaysPerMon.Controls.Add(txtMaxDaysPerMon);
                        Row.Cells.Add(CellMaxDaysPerMon);
                    }

                    TableCell Cell3 = new TableCell();
                    Cell3.HorizontalAlign = HorizontalAlign.Center;
                    TextBox txt2 = new TextBox();
                    txt2.ID = "Max" + Convert.ToString(intUD);
                    txt2.Attributes.Add("onkeypress", "return number_dot(event,this);");
                    txt2.Attributes.Add("onpaste", "return false;");
                    txt2.Attributes.Add("ondrop", "return false;");
                    txt2.MaxLength = 5;
                    txt2.CssClass = "form-control lve-form1";
                    Cell3.Controls.Add(txt2);
                    Row.Cells.Add(Cell3);


                    TableCell Cell4 = new TableCell();
                    Cell4.HorizontalAlign = HorizontalAlign.Center;
                    TextBox txt3 = new TextBox();
                    txt3.ID = "Min" + Convert.ToString(intUD);
                    txt3.Attributes.Add("onkeypress", "return number_dot(event,this);");
                    // The blur handler receives this row's number, so the script can work on the
                    // fields of this row.
                    txt3.Attributes.Add("onblur", "return SpellsPerYear_fn(this," + intUD + ");");
                    txt3.Attributes.Add("onpaste", "return false;");
                    txt3.Attributes.Add("ondrop", "return false;");
                    txt3.MaxLength = 5;
                    txt3.CssClass = "form-control lve-form1";
                    Cell4.Controls.Add(txt3);
                    Row.Cells.Add(Cell4);

                    TableCell Cell5 = new TableCell();
                    Cell5.HorizontalAlign = HorizontalAlign.Center;
                    TextBox txt4 = new TextBox();
                    txt4.ID = "Spell" + Convert.ToString(intUD);
                    txt4.Attributes.Add("onkeypress", "return number_only(event,this);");
                    txt4.Attributes.Add("onpaste", "return false;");
                    txt4.Attributes.Add("ondrop", "return false;");
                    txt4.MaxLength = 2;
                    txt4.CssClass = "form-control lve-form1";
                    Cell5.Controls.Add(txt4);
                    Row.Cells.Add(Cell5);

                    TableCell Cell6 = new TableCell();
                    RadioButtonList optLoss = new RadioButtonList();
                    optLoss.ID = "Loss" + Convert.ToString(intUD);
                    Cell6.Style.Add("padding-left", "20px");
                    optLoss.Width = 50;
                    ListItem li1 = new ListItem();
                    li1.Text = rm.GetString("ShiftSetting_Yes", ci);
                    li1.Value = "1";
                    li1.Attributes.Add("onclick", "return chkRadiobut(" + intUD + ",'1');");
                    ListItem li2 = new ListItem();
                    // No is preselected, so a fresh row starts without loss of pay and with its
                    // max-LOP box disabled.
                    li2.Selected = true;
                    li2.Text = rm.GetString("ShiftSetting_No", ci);
                    li2.Value = "0";
                    optLoss.Items.Add(li1);
                    optLoss.Items.Add(li2);
                    optLoss.CssClass = "radioPolicy radioPolicy-primary";
                    optLoss.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;padding-right:0px");
                    li2.Attributes.Add("onclick", "return chkRadiobut(" + intUD + ",'0');");
                    Cell6.Controls.Add(optLoss);
                    Row.Cells.Add(Cell6);

                    TableCell Cell7 = new TableCell();
                    Cell7.HorizontalAlign = HorizontalAlign.Center;
                    TextBox txt6 = new TextBox();
                    txt6.ID = "MaxLOP" + Convert.ToString(intUD);
                    txt6.Attributes.Add("onkeypress", "return number_dot(event,this);");
                    txt6.Attributes.Add("onpaste", "return false;");
                    txt6.Attributes.Add("ondrop", "return false;");
                    txt6.MaxLength = 5;
                    txt6.CssClass = "form-control lve-form1";
                    txt6.Enabled = false;
                    Cell7.Controls.Add(txt6);
                    Row.Cells.Add(Cell7);

                    TableCell Cell8 = new TableCell();

                    CheckBox chk1 = new CheckBox();
                    chk1.ID = "chkBefore" + Convert.ToString(intUD);
                    chk1.CssClass = "checkbox checkbox-primary holiday-chkbox";
                    chk1.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;min-height:17px");
                    chk1.Text = rm.GetString("LeavePolicy_Before", ci); 
                    chk1.Width = 100;
                    CheckBox chk2 = new CheckBox();
                    chk2.ID = "chkAfter" + Convert.ToString(intUD);
                    chk2.Text = rm.GetString("LeavePolicy_After", ci); 
                    chk2.CssClass = "checkbox checkbox-primary holiday-chkbox";
                    chk2.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;min-height:17px");
                    chk2.Width = 100;
                    CheckBox chk3 = new CheckBox();
                    chk3.ID = "chkInter" + Convert.ToString(intUD);
                    chk3.CssClass = "checkbox checkbox-primary holiday-chkbox";
                    chk3.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;min-height:17px");
                    chk3.Text = rm.GetString("LeavePolicy_Intervening", ci); 
                    chk3.Width = 100;
                    Cell8.Controls.Add(chk1);
                    Cell8.Controls.Add(chk2);
                    Cell8.Controls.Add(chk3);
                    Row.Cells.Add(Cell8);

                    TableCell Cell9 = new TableCell();
                    Cell9.HorizontalAlign = HorizontalAlign.Center;
                    CheckBox chk4 = new CheckBox();
                    chk4.ID = "Borrow" + Convert.ToString(intUD);
                    chk4.Text = " ";
                    chk4.CssClass = "checkboxLeave checkboxLeave-primary LeavePolicyCheckbox";
                    Cell9.Controls.Add(chk4);
                    Row.Cells.Add(Cell9);

                    TableCell Cell10 = new TableCell();
                    Cell10.HorizontalAlign = HorizontalAlign.Center;
                    CheckBox chk5 = new CheckBox();
                    chk5.ID = "Carry" + Convert.ToString(intUD);
                    chk5.Text = " ";
                    chk5.CssClass = "checkboxLeave checkboxLeave-primary LeavePolicyCheckbox";
                    Cell10.Controls.Add(chk5);
                    Row.Cells.Add(Cell10);

                    TableCell Cell10a = new TableCell();
                    Cell10a.HorizontalAlign = HorizontalAlign.Center;
                    TextBox txt10a = new TextBox();
                    txt10a.ID = "Acc" + Convert.ToString(intUD);
                    txt10a.Attributes.Add("onkeypress", "return number_dot(event,this);");
                    txt10a.Attributes.Add("onpaste", "return false;");
                    txt10a.Attributes.Add("ondrop", "return false;");
                    txt10a.MaxLength = 5;
                    txt10a.CssClass = "form-control";
                    Cell10a.Controls.Add(txt10a);
                    Row.Cells.Add(Cell10a);

                    TableCell Cell11 = new TableCell();
                    Cell11.HorizontalAlign = HorizontalAlign.Center;
                    CheckBox chkEncash = new CheckBox();
                    chkEncash.ID = "Encash" + Convert.ToString(intUD);
                    chkEncash.Text = " ";
                    chkEncash.CssClass = "checkboxLeave checkboxLeave-primary LeavePolicyCheckbox";
                    Cell11.Controls.Add(chkEncash);
                    Row.Cells.Add(Cell11);

                    TableCell Cell12a = new TableCell();
                    Cell12a.HorizontalAlign = HorizontalAlign.Center;
                    TextBox txt12a = new TextBox();
                    txt12a.ID = "AppAfter" + Convert.ToString(intUD);
                    txt12a.Attributes.Add("onkeypress", "return number_dot(event,this);");
                    txt12a.Attributes.Add("onpaste", "return false;");
                    txt12a.Attributes.Add("ondrop", "return false;");
                    txt12a.MaxLength = 5;
                    txt12a.CssClass = "form-control  lve-form1";
                    Cell12a.Controls.Add(txt12a);
                    Row.Cells.Add(Cell12a);

                    TableCell Cell13 = new TableCell();
                    Cell13.Visible = true;
                    Cell13.HorizontalAlign = HorizontalAlign.Center;
                    TextBox txt5 = new TextBox();
                    txt5.ID = "calcFactor" + Convert.ToString(intUD);
                    txt5.Attributes.Add("onkeypress", "return number_dot(event,this);");
                    txt5.Attributes.Add("onpaste", "return false;");
                    txt5.Attributes.Add("ondrop", "return false;");
                    txt5.MaxLength = 5;
                    txt5.CssClass = "form-control  lve-form1";
                    // Calculation factor and minimum worked days stay locked for types that do not
                    // count by factor.
                    if (Convert.ToString(dr["CountFactor"]) == "False")
                    {
                        txt5.Enabled = false;
                    }
                    Cell13.Controls.Add(txt5);
                    Row.Cells.Add(Cell13);

                    TableCell Cell14 = new TableCell();
                    Cell14.Visible = true;
                    Cell14.HorizontalAlign = HorizontalAlign.Center;
                    TextBox txt7 = new TextBox();
                    txt7.ID = "MinWorkedDays" + Convert.ToString(intUD);
                    txt7.Attributes.Add("onkeypress", "return number_dot(event,this);");
                    txt7.Attributes.Add("onpaste", "return false;");
                    txt7.Attributes.Add("ondrop", "return false;");
                    txt7.MaxLength = 5;
                    txt7.CssClass = "form-control  lve-form1";
                    if (Convert.ToString(dr["CountFactor"]) == "False")
                    {
                        txt7.Enabled = false;
                    }
                    Cell14.Controls.Add(txt7);
                    Row.Cells.Add(Cell14);

                    TableCell Cell15 = new TableCell();
                    Cell15.Visible = true;
                    CheckBox chkWeekDays = new CheckBox();
                    chkWeekDays.ID = "chkWeekDays" + Convert.ToString(intUD);
                    chkWeekDays.CssClass = "checkbox checkbox-primary holiday-chkbox";
                    chkWeekDays.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;min-height:17px");
                    chkWeekDays.Text = rm.GetString("LeavePolicy_WkDay", ci);
                    chkWeekDays.Width = 100;
                    CheckBox chkWeekOff = new CheckBox();
                    chkWeekOff.ID = "chkWeekOff" + Convert.ToString(intUD);
                    chkWeekOff.CssClass = "checkbox checkbox-primary holiday-chkbox";
                    chkWeekOff.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;min-height:17px");
                    chkWeekOff.Text = rm.GetString("LeavePolicy_WkOff", ci);
                    chkWeekOff.Width = 100;
                    CheckBox chkLeave = new CheckBox();
                    chkLeave.ID = "chkLeave" + Convert.ToString(intUD);
                    chkLeave.Text = rm.GetString("LeaveApplication_Leave", ci);
                    chkLeave.CssClass = "checkbox checkbox-primary holiday-chkbox";
                    chkLeave.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;min-height:17px");
                    chkLeave.Width = 100;
                    CheckBox chkHolidays = new CheckBox();
                    chkHolidays.ID = "chkHolidays" + Convert.ToString(intUD);
                    chkHolidays.Text = rm.GetString("Menu_Masters_Holidays", ci);
                    chkHolidays.CssClass = "checkbox checkbox-primary holiday-chkbox";
                    chkHolidays.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;min-height:17px");
                    // Same rule as the other builders: all four options are locked for non-factor
                    // types, and week days is ticked and locked for factor types.
                    if (Convert.ToString(dr["CountFactor"]) == "False")
                    {
                        chkWeekDays.Enabled = false;
                        chkWeekOff.Enabled = false;
                        chkLeave.Enabled = false;
                        chkHolidays.Enabled = false;
                    }
                    else
                    {
                        chkWeekDays.Checked = true;
                        chkWeekDays.Enabled = false;
                    }
                    Cell15.Controls.Add(chkWeekDays);
                    Cell15.Controls.Add(chkWeekOff);
                    Cell15.Controls.Add(chkLeave);
                    Cell15.Controls.Add(chkHolidays);
                    Row.Cells.Add(Cell15);

                    TableCell CellID = new TableCell();
                    Label lblIDs = new Label();
                    // The id comes from the first column of the filtered row, so the five-argument
                    // query must keep the leave type id first for rows to save under the right
                    // type.
                    lblIDs.ID = "Type_ID" + Convert.ToString(intUD);
                    lblIDs.Text = Convert.ToString(dr[0]);
                    CellID.Controls.Add(lblIDs);
                    Row.Cells.Add(CellID);
                    CellID.Visible = false;

                    TableCell cltxt5 = new TableCell();
                    HiddenField hdnCountFactor = new HiddenField();
                    // Save-time validation reads this value to decide which fields are required
                    // for the row.
                    hdnCountFactor.ID = "hdnCountFactor" + Convert.ToString(intUD);
                    if (Convert.ToString(dr["CountFactor"]) == "True")
                    {
                        hdnCountFactor.Value = "True";
                    }
                    else
                    {
                        hdnCountFactor.Value = "False";
                    }
                    cltxt5.Controls.Add(hdnCountFactor);
                    Row.Cells.Add(cltxt5);

                    tbl_LeavePolicy.Rows.Add(Row);
                    // After the loop this holds the number of rows built. For seven leave types it
                    // ends as 7.
                    hdnLeaveCount.Value = Convert.ToString(intUD);
                    intUD++;
                }

                tbl_LeavePolicy.EnableViewState = true;
                PH_DynmCtrl.Visible = true;
                // Keeps the grid switched on for the next Page_Load, which then rebuilds these
                // same rows from Session.
                ViewState["NotModifyInCategory"] = true;
            }
            else
            {
                // An empty result shows an alert and hides the grid. Session now holds the empty
                // set stored above, so later requests build no rows either until another query
                // returns some.
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_ThereIsNoRecordInThisCategory", ci) + "');", true);
                PH_DynmCtrl.Visible = false;
                hdnLeaveCount.Value = "0";
                ViewState["NotModifyInCategory"] = false;
                // -1 tells the client that no valid filter result is loaded.
                hdfFilter.Value = "-1";
            }
        }
        tbl_LeavePolicy.EnableViewState = true;
    }
    #endregion events


    /// <summary>
    /// Restores the pair written by SaveViewState. Slot 0 is the base page state and slot 1 is
    /// shouldCreateControl, so both methods must keep the same order and length.
    /// </summary>
    protected override void LoadViewState(object savedState)
    {
        // When no state is passed, the static flag keeps whatever value it already had.
        if (savedState != null)
        {
            // The cast expects the two-slot array that SaveViewState returns.
            object[] mystate = (object[])savedState;
            base.LoadViewState(mystate[0]);
            // Restoring into a static field changes the value for every request. The last postback
            // to load state therefore decides what the next first request's Page_Init does.
            shouldCreateControl = (Boolean)mystate[1];
        }
    }

    /// <summary>
    /// Packs the base view state together with shouldCreateControl, so the flag comes back through
    /// LoadViewState on the next postback. Keep the slot order in step with LoadViewState.
    /// </summary>
    protected override Object SaveViewState()
    {
        // Slot 0 holds whatever the base page saves and slot 1 holds the flag. The page's state
        // formatter serialises the array along with the rest of the view state.
        object[] allStates = new object[2];
        allStates[0] = base.SaveViewState();
        allStates[1] = shouldCreateControl;
        return allStates;
    }

    #region Methods


    private void BindingEmployeeCategoryandType()
    {
        DataSet ds = new DataSet();
        if (ds != null)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
            }
            ds.Dispose();
        }

        DataSet ds1 = new DataSet();
        ds1 = objEmployeeEventData.SelectTypeDetailsEmployee("");
        if (ds1 != null)
        {
            if (ds1.Tables[0].Rows.Count > 0)
            {
            }
            ds1.Dispose();
        }
        DataSet ds2 = new DataSet();
        ds2 = objEmployeeEventData.SelectReligion();
        if (ds2 != null)
        {
            if (ds2.Tables[0].Rows.Count > 0)
            {
            }
            ds2.Dispose();
        }
    }

    /// <summary>
    /// Builds only the header row of the grid. Its optional column follows the same payrollConfig
    /// test as the rows LoadPolicy adds.
    /// </summary>
    private void Table_Creation()
    {
        // Reloads resources and captions itself, so the heading texts are right whether Page_Init
        // or Page_Load called it.
        string strCultureName = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strCultureName, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);
        // This header uses different table classes from the one in Page_Load. Only the order of
        // the cells has to agree with the rows.
        tbl_LeavePolicy.CssClass = "table table-bordered";
        TableHeaderRow RowTitle = new TableHeaderRow();
        TableHeaderCell ColumnTitle11 = new TableHeaderCell();
        ColumnTitle11.VerticalAlign = VerticalAlign.Top;
        ColumnTitle11.Width = Unit.Percentage(1);
        ColumnTitle11.CssClass = "lvepo-tblhdr";
        ColumnTitle11.VerticalAlign = VerticalAlign.Top;
        ColumnTitle11.Text = rm.GetString("LeavePolicy_Applicable", ci);
        RowTitle.Cells.Add(ColumnTitle11);

        TableHeaderCell ColumnTitle1 = new TableHeaderCell();
        ColumnTitle1.VerticalAlign = VerticalAlign.Top;
        ColumnTitle1.Width = Unit.Percentage(1);
        ColumnTitle1.CssClass = "lvepo-tblhdr";
        ColumnTitle1.Text = rm.GetString("lbl_leavetype", ci);
        RowTitle.Cells.Add(ColumnTitle1);

        TableHeaderCell ColumnTitle2 = new TableHeaderCell();
        ColumnTitle2.VerticalAlign = VerticalAlign.Top;
        ColumnTitle2.Width = Unit.Percentage(1);
        ColumnTitle2.CssClass = "lvepo-tblhdr lve-tblwid1";
        ColumnTitle2.Text = rm.GetString("LeavePolicy_AppDays", ci);
        RowTitle.Cells.Add(ColumnTitle2);
        // When called from Page_Init, payrollConfig is still 0, so this heading is left out there.
        if (payrollConfig != 0)
        {
            TableHeaderCell ColumnTitle21 = new TableHeaderCell();
            ColumnTitle21.VerticalAlign = VerticalAlign.Top;
            ColumnTitle21.CssClass = "lvepo-tblhdr lve-tblwid1";
            ColumnTitle21.Width = Unit.Percentage(1);
            ColumnTitle21.Text = rm.GetString("LeavePolicy_MaxDaysPerMon", ci);
            RowTitle.Cells.Add(ColumnTitle21);
        }

        TableHeaderCell ColumnTitle3 = new TableHeaderCell();
        ColumnTitle3.VerticalAlign = VerticalAlign.Top;
        ColumnTitle3.Width = Unit.Percentage(1);
        ColumnTitle3.CssClass = "lvepo-tblhdr lve-tblwid1";
        ColumnTitle3.Text = rm.GetString("LeavePolicy_MaxDaysPerSpell", ci);
        RowTitle.Cells.Add(ColumnTitle3);

        TableHeaderCell ColumnTitle4 = new TableHeaderCell();
        ColumnTitle4.VerticalAlign = VerticalAlign.Top;
        ColumnTitle4.Width = Unit.Percentage(1);
        ColumnTitle4.CssClass = "lvepo-tblhdr lve-tblwid1";
        ColumnTitle4.Text = rm.GetString("LeavePolicy_MinDaysPerSpell", ci);
        ColumnTitle4.Width = Unit.Percentage(1);
        RowTitle.Cells.Add(ColumnTitle4);

        TableHeaderCell ColumnTitle5 = new TableHeaderCell();
        ColumnTitle5.VerticalAlign = VerticalAlign.Top;
        ColumnTitle5.Width = Unit.Percentage(1);
        ColumnTitle5.CssClass = "lvepo-tblhdr";
        ColumnTitle5.Text = rm.GetString("LeavePlicy_SpellsPeryear", ci);
        RowTitle.Cells.Add(ColumnTitle5);

        TableHeaderCell ColumnTitle6 = new TableHeaderCell();
        ColumnTitle6.VerticalAlign = VerticalAlign.Top;
        ColumnTitle6.Width = Unit.Percentage(1);
        ColumnTitle6.CssClass = "lvepo-tblhdr";
        ColumnTitle6.Text = rm.GetString("lbl_LOP", ci);
        RowTitle.Cells.Add(ColumnTitle6);

        TableHeaderCell ColumnTitle7 = new TableHeaderCell();
        ColumnTitle7.VerticalAlign = VerticalAlign.Top;
        ColumnTitle7.Width = Unit.Percentage(1);
        ColumnTitle7.CssClass = "lvepo-tblhdr";
        ColumnTitle7.Text = rm.GetString("LeavePolicy_MaxLOP", ci);
        RowTitle.Cells.Add(ColumnTitle7);

        TableHeaderCell ColumnTitle8 = new TableHeaderCell();
        ColumnTitle8.VerticalAlign = VerticalAlign.Top;
        ColumnTitle8.CssClass = "lvepo-tblhdr lve-tblwid2";
        ColumnTitle8.HorizontalAlign = HorizontalAlign.Center;
        ColumnTitle8.Width = Unit.Percentage(1);
        ColumnTitle8.Text = rm.GetString("LeavePolicy_CountWeekoff", ci); 
        RowTitle.Cells.Add(ColumnTitle8);

        TableHeaderCell ColumnTitle9 = new TableHeaderCell();
        ColumnTitle9.VerticalAlign = VerticalAlign.Top;
        ColumnTitle9.Width = Unit.Percentage(1);
        ColumnTitle9.CssClass = "lvepo-tblhdr";
        ColumnTitle9.Text = rm.GetString("LeavePlocy_Borrow", ci);
        RowTitle.Cells.Add(ColumnTitle9);

        TableHeaderCell ColumnTitle10 = new TableHeaderCell();
        ColumnTitle10.VerticalAlign = VerticalAlign.Top;
        ColumnTitle10.Width = Unit.Percentage(1);
        ColumnTitle10.CssClass = "lvepo-tblhdr";
        ColumnTitle10.Text = rm.GetString("LeavePolicy_CarryOver", ci); 
        RowTitle.Cells.Add(ColumnTitle10);

        TableHeaderCell ColumnTitle11a = new TableHeaderCell();
        ColumnTitle11a.VerticalAlign = VerticalAlign.Top;
        ColumnTitle11a.Width = Unit.Percentage(1);
        ColumnTitle11a.CssClass = "lvepo-tblhdr";
        ColumnTitle11a.Text = rm.GetString("LeavePolicy_MaxAccDays", ci); 
        RowTitle.Cells.Add(ColumnTitle11a);

        TableHeaderCell ColumnTitle12 = new TableHeaderCell();
        ColumnTitle12.VerticalAlign = VerticalAlign.Top;
        ColumnTitle12.Width = Unit.Percentage(1);
        ColumnTitle12.CssClass = "lvepo-tblhdr";
        ColumnTitle12.Text = rm.GetString("LeavePolicy_Encash", ci); 
        RowTitle.Cells.Add(ColumnTitle12);

        TableHeaderCell ColumnTitle13 = new TableHeaderCell();
        ColumnTitle13.VerticalAlign = VerticalAlign.Top;
        ColumnTitle13.Width = Unit.Percentage(1);
        ColumnTitle13.CssClass = "lvepo-tblhdr lve-tblwid1";
        ColumnTitle13.Text = rm.GetString("LeavePolicy_ApplAfterDays", ci);
        RowTitle.Cells.Add(ColumnTitle13);

        TableHeaderCell ColumnTitle14 = new TableHeaderCell();
        ColumnTitle14.VerticalAlign = VerticalAlign.Top;
        ColumnTitle14.Visible = true;
        ColumnTitle14.CssClass = "lvepo-tblhdr";
        ColumnTitle14.Width = Unit.Percentage(1);
        ColumnTitle14.Text = rm.GetString("LeavePolicy_CalcFactor", ci); 
        RowTitle.Cells.Add(ColumnTitle14);

        TableHeaderCell ColumnTitle15 = new TableHeaderCell();
        ColumnTitle15.VerticalAlign = VerticalAlign.Top;
        ColumnTitle15.Width = Unit.Percentage(1);
        ColumnTitle15.CssClass = "lvepo-tblhdr";
        ColumnTitle15.Text = rm.GetString("LeavePolicy_MinWorkDays", ci);
        RowTitle.Cells.Add(ColumnTitle15);

        TableHeaderCell ColumnTitle16 = new TableHeaderCell();
        ColumnTitle16.VerticalAlign = VerticalAlign.Top;
        ColumnTitle15.Width = Unit.Percentage(1);
        ColumnTitle16.CssClass = "lvepo-tblhdr";
        ColumnTitle16.Visible = true;
        ColumnTitle16.Width = Unit.Percentage(1);
        ColumnTitle16.Text = rm.GetString("lblCountFactor", ci);
        RowTitle.Cells.Add(ColumnTitle16);

        // Only the header is added. The table is not placed in PH_DynmCtrl here; LoadPolicy does
        // that after adding its rows.
        tbl_LeavePolicy.Rows.Add(RowTitle);
    }

    /// <summary>
    /// Validates the whole form and updates the policy header. It returns 1 after showing an alert
    /// on any failure and 0 on success. The leave-type details are saved separately by
    /// LeavePolicyDetails.
    /// </summary>
    private int LeavePolicy()
    {
        int LPolicyId = 0;
        int iPermissionBeforeLev = 0;
        int iPermissionAfterLev = 0;
        int OTHourType = 0;
        int OTDayType = 0;
        int iValidsDays = 0;
        string strFullDayComoff;
        string strHalfDayComoff;
        // The name is taken as typed, without trimming, and its uniqueness is checked below.
        string strPolName = txt_PolicyName.Text;
        CheckBox chkApplicable = new CheckBox();
        string strMaxHrsMonth = txt_MaxHrsMonth.Text.Trim();
        int iMaxInstancesMonth;
        // The per-instance hours come from the hidden field, which LoadPolicy fills with the saved
        // value.
        string strMaxHrsInstance = txt_MaxHrsInstanceHdn.Value.Trim();
        // An empty instance count means 0, so no limit is stored. Non-numeric text throws.
        if (txt_MaxInstances.Text.Trim() == "")
        {
            iMaxInstancesMonth = 0;
        }
        else
        {
            iMaxInstancesMonth = Convert.ToInt32(txt_MaxInstances.Text.Trim());
        }
        // The before and after flags become 1 or 0 for UpdateLeavePolicy. The permission switch
        // below can still force both to 0.
        if (chkBeforeLeave.Checked == true)
        {
            iPermissionBeforeLev = 1;
        }
        else
        {
            iPermissionBeforeLev = 0;
        }
        if (chkAfterLeave.Checked == true)
        {
            iPermissionAfterLev = 1;
        }
        else
        {
            iPermissionAfterLev = 0;
        }
        // With permission switched off, every permission field is blanked or zeroed, whatever the
        // boxes still contain.
        if (chkPermission.Checked == false)
        {
            strMaxHrsMonth = String.Empty;
            strMaxHrsInstance = String.Empty;
            iMaxInstancesMonth = 0;
            iPermissionBeforeLev = 0;
            iPermissionAfterLev = 0;
        }

        // With comp-off switched off, all comp-off values are zeroed.
        if (chkOverTimeType.Checked == false)
        {
            OTHourType = 0;
            OTDayType = 0;
            iValidsDays = 0;
            strFullDayComoff = String.Empty;
            strHalfDayComoff = String.Empty;
        }
        else
        {
            // Only the exact text "1" in each hidden field selects hour-wise or day-wise comp-off.
            // The radio buttons LoadPolicy sets are not read here.
            if (hdfOTHourType.Value == "1")
            {
                OTHourType = 1;
            }
            else
            {
                OTHourType = 0;
            }
            if (hdfOTDayType.Value == "1")
            {
                OTDayType = 1;
            }
            else
            {
                OTDayType = 0;
            }
            // When comp-off is on, the validity days box must hold a whole number. Convert.ToInt32
            // throws FormatException on empty or decimal text.
            iValidsDays = Convert.ToInt32(txtValidsDays.Text);
            // Full-day and half-day comp-off values are kept as trimmed text and passed to
            // UpdateLeavePolicy without conversion.
            strFullDayComoff = Convert.ToString(txtFullDayComoff.Text).Trim();
            strHalfDayComoff = Convert.ToString(txtHalfDayComoff.Text).Trim();
        }

        // A result of 0 means no other policy has this name. The current policy id is passed in,
        // so that the policy can keep its own name.
        if (objLeave.CheckPolicyName(intPolicyID, strPolName) == 0)
        {
            HiddenField hdnCountFactor = new HiddenField();
            int intCount = 0;
            // Starts at 1 to skip the header row. FindControl depends on the row numbering used
            // when the grid was built.
            for (int i = 1; i < tbl_LeavePolicy.Rows.Count; i++)
            {
                chkApplicable = (CheckBox)tbl_LeavePolicy.Rows[i].FindControl("Applicable" + i);
                if (chkApplicable.Checked == true)
                {
                    // Counts ticked rows only. Three ticked out of eight rows gives 3, and any
                    // count above 0 lets validation continue.
                    intCount++;
                }
            }
            // At least one leave type must be ticked before anything is saved.
            if (intCount > 0)
            {
                TextBox txtTotalDays = new TextBox();
                TextBox txtMax = new TextBox();
                TextBox txtMin = new TextBox();
                TextBox txtSpell = new TextBox();
                TextBox txtMaxLOP = new TextBox();
                TextBox txtCalcFactor = new TextBox();
                TextBox txtMinWorkDays = new TextBox();
                // Running totals across ticked rows, compared with 365 once the loop ends.
                float TotalDays = 0;
                float TotalLOPDays = 0;
                float TotalLeaveDays = 0;
                float CalcFactor = 0;
                float MinWorkDays = 0;
                float ApplicableDays;
                float MaxDays;
                float MinDays;
                float SpellsPerYear;
                float MaxLOPDays;
                // This second pass reads and checks each row in order. It stops with an alert at
                // the first ticked row that fails.
                for (int i = 1; i < tbl_LeavePolicy.Rows.Count; i++)
                {
                    chkApplicable = (CheckBox)tbl_LeavePolicy.Rows[i].FindControl("Applicable" + i);
                    // The builder set this value from the leave type's CountFactor, and it comes
                    // back with the postback.
                    hdnCountFactor = (HiddenField)tbl_LeavePolicy.Rows[i].FindControl("hdnCountFactor" + i);
                    if (chkApplicable.Checked == true)
                    {
                        blApplicable = true;
                    }
                    else
                    {
                        blApplicable = false;
                    }
                    // Every numeric box follows the same rule: empty means 0, and anything else
                    // goes through Convert.ToSingle. Text that Convert.ToSingle cannot parse
                    // throws FormatException instead of showing an alert.
                    txtTotalDays = (TextBox)tbl_LeavePolicy.Rows[i].FindControl("total" + i);
                    if (txtTotalDays.Text.Trim() == "")
                    {
                        ApplicableDays = 0.0f;
                    }
                    else
                    {
                        // Convert.ToSingle parses with the current thread culture. In a culture
                        // that uses a comma as decimal mark, "1.5" will not read as one and a
                        // half.
                        ApplicableDays = Convert.ToSingle(txtTotalDays.Text.Trim());
                    }
                    txtMax = (TextBox)tbl_LeavePolicy.Rows[i].FindControl("Max" + i);
                    if (txtMax.Text.Trim() == "")
                    {
                        MaxDays = 0.0f;
                    }
                    else
                    {
                        MaxDays = Convert.ToSingle(txtMax.Text.Trim());
                    }
                    txtMin = (TextBox)tbl_LeavePolicy.Rows[i].FindControl("Min" + i);
                    if (txtMin.Text.Trim() == "")
                    {
                        MinDays = 0.0f;
                    }
                    else
                    {
                        MinDays = Convert.ToSingle(txtMin.Text.Trim());
                    }
                    txtSpell = (TextBox)tbl_LeavePolicy.Rows[i].FindControl("Spell" + i);
                    if (txtSpell.Text.Trim() == "")
                    {
                        SpellsPerYear = 0.0f;
                    }
                    else
                    {
                        SpellsPerYear = Convert.ToSingle(txtSpell.Text.Trim());
                    }
                    txtMaxLOP = (TextBox)tbl_LeavePolicy.Rows[i].FindControl("MaxLOP" + i);
                    if (txtMaxLOP.Text.Trim() == "")
                    {
                        MaxLOPDays = 0.0f;
                    }
                    else
                    {
                        MaxLOPDays = Convert.ToSingle(txtMaxLOP.Text.Trim());
                    }
                    txtCalcFactor = (TextBox)tbl_LeavePolicy.Rows[i].FindControl("calcFactor" + i);
                    if (txtCalcFactor.Text.Trim() == "")
                    {
                        CalcFactor = 0.0f;
                    }
                    else
                    {
                        CalcFactor = Convert.ToSingle(txtCalcFactor.Text.Trim());
                    }
                    txtMinWorkDays = (TextBox)tbl_LeavePolicy.Rows[i].FindControl("MinWorkedDays" + i);
                    if (txtMinWorkDays.Text.Trim() == "")
                    {
                        MinWorkDays = 0.0f;
                    }
                    else
                    {
                        MinWorkDays = Convert.ToSingle(txtMinWorkDays.Text.Trim());
                    }
                    // Only ticked rows are validated and totalled. Values typed into unticked rows
                    // are ignored.
                    if (chkApplicable.Checked == true)
                    {
                        // Comparing to both 0.0 and 0 tests the same value twice, because the
                        // float is promoted to double for the 0.0 comparison.
                        if (ApplicableDays == 0.0 || ApplicableDays == 0)
                        {
                            // A zero or empty applicable-days value is an error only for leave
                            // types that do not count by factor. For factor-counted types it is
                            // left as 0.
                            if (hdnCountFactor.Value == "False")
                            {
                                checkApplicableDaysExist = false;
                            }
                        }
                        else
                        {
                            // For example, ticked rows with 12, 0 on a factor type, and 15 give
                            // TotalDays 27.
                            checkApplicableDaysExist = true;
                            TotalDays = TotalDays + ApplicableDays;
                        }

                        // The LOP total reads the box directly, without looking at the row's yes
                        // or no choice.
                        if (!(MaxLOPDays == 0.0 || MaxLOPDays == 0))
                        {
                            TotalLOPDays = TotalLOPDays + MaxLOPDays;
                        }

                        // This and the following flags hold only the current row's result and are
                        // tested before the next row overwrites them.
                        if (MaxDays == 0.0 || MaxDays == 0)
                        {
                            checkMaxDaysSpellExist = false;
                        }
                        else
                        {
                            checkMaxDaysSpellExist = true;
                        }

                        if (MinDays == 0.0 || MinDays == 0)
                        {
                            checkMinDaysSpellExist = false;
                        }
                        else
                        {
                            checkMinDaysSpellExist = true;
                        }

                        if (SpellsPerYear == 0.0 || SpellsPerYear == 0)
                        {
                            checkSpellPerYearExist = false;
                        }
                        else
                        {
                            checkSpellPerYearExist = true;
                        }

                        if (CalcFactor == 0.0 || CalcFactor == 0)
                        {
                            checkCalcFactorExists = false;
                        }
                        else
                        {
                            checkCalcFactorExists = true;
                        }
                        if (MinWorkDays == 0.0 || MinWorkDays == 0)
                        {
                            checkMinWorkedDaysExists = false;
                        }
                        else
                        {
                            checkMinWorkedDaysExists = true;
                        }

                        // The mandatory fields depend on the type. Non-factor types need
                        // applicable days. Factor types need max and min days per spell and spells
                        // per year, then a calculation factor and minimum worked days.
                        if (hdnCountFactor.Value == "False")
                        {
                            // For a non-factor row this flag was just set from the same row. The
                            // first such row without applicable days therefore stops the save.
                            if (checkApplicableDaysExist == false)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_ApplicableDaysShouldNotBeEmptyorZero", ci) + "');", true);
                                return 1;
                            }
                        }
                        else
                        {
                            // Any hidden value other than "False" gets these spell checks. The
                            // factor checks below run only for the exact text "True".
                            if (checkMaxDaysSpellExist == false)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_MaxDaysPerSpellShouldNotBeEmptyorZero", ci) + "');", true);
                                return 1;
                            }

                            if (checkMinDaysSpellExist == false)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_MinDaysPerSpellShouldNotBeEmptyorZero", ci) + "');", true);
                                return 1;
                            }

                            if (checkSpellPerYearExist == false)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_SpellPerYearShouldNotBeEmptyorZero", ci) + "');", true);
                                return 1;
                            }
                        }

                        if (hdnCountFactor.Value == "True")
                        {
                            if (checkCalcFactorExists == false)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_CalculationFactorShouldNotBeEmptyorZero", ci) + "');", true);
                                return 1;
                            }
                            if (checkMinWorkedDaysExists == false)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_MinimumWorkedDaysShouldNotBeEmptyorZero", ci) + "');", true);
                                return 1;
                            }
                            // The factor may not exceed the minimum worked days. For example,
                            // factor 20 with minimum 15 is rejected, while factor 10 with minimum
                            // 20 passes.
                            if (MinWorkDays > 0 && CalcFactor > 0)
                            {
                                if (CalcFactor > MinWorkDays)
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_CalcfactorshouldbelesserthanMinimumworkeddays", ci) + "');", true);
                                    return 1;
                                }
                            }
                        }
                    }
                }
                // The applicable days and maximum LOP days of all ticked rows must together stay
                // within 365. For example, 300 + 70 = 370 is rejected, while 300 + 60 = 360 is
                // allowed.
                TotalLeaveDays = TotalDays + TotalLOPDays;
                // The test is on a float, so even a fractional excess such as 365.5 is rejected.
                if (TotalLeaveDays > 365)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_Totalleavedaysshouldnotbegreaterthan365", ci) + "');", true);
                    return 1;
                }

                // The category, type, gender and religion come from Session and were set by the
                // first load or by btn_View. If they were never set, Convert turns null into 0, or
                // into an empty string for gender.
                objLeave.UpdateLeavePolicy(intPolicyID, strPolName, strMaxHrsMonth, iMaxInstancesMonth, strMaxHrsInstance, EmployeeID, iPermissionBeforeLev,
                                                    iPermissionAfterLev, OTHourType, OTDayType, strFullDayComoff,
                                                    Convert.ToInt32(Session["ddlEmployeeCategory"]), Convert.ToInt16(Session["ddlEmployeeType"]),
                                                    Convert.ToString(Session["ddlGender"]), Convert.ToInt16(Session["ddlReligion"]), strHalfDayComoff, iValidsDays);
            }
            else
            {
                // Reached when the name is free but no leave type is ticked. Nothing is written.
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_ApplyLeaveForLeavePolicy", ci) + "');", true);
                return 1;
            }
        }
        else
        {
            // Another policy already uses this name. Nothing is written.
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_PolicyNameAlreadyExists", ci) + "');", true);
            return 1;
        }
        // LPolicyId is never reassigned, so success always returns 0.
        return LPolicyId;
    }

    /// <summary>
    /// Writes one detail row for each ticked leave type under policy LPID. It reads the same
    /// controls LeavePolicy validated, so it must run after that validation has passed.
    /// </summary>
    private void LeavePolicyDetails(int LPID)
    {
        int intCount = 1;

        // Runs from 1 up to the last row, skipping the header at index 0.
        while (intCount <= tbl_LeavePolicy.Rows.Count - 1)
        {
            CheckBox chkApplicable = new CheckBox();
            HiddenField hdnCountFactor = new HiddenField();
            // Reads the same controls LeavePolicy validated earlier in this request, using the
            // same row-number scheme.
            chkApplicable = (CheckBox)tbl_LeavePolicy.Rows[intCount].FindControl("Applicable" + intCount);
            hdnCountFactor = (HiddenField)tbl_LeavePolicy.Rows[intCount].FindControl("hdnCountFactor" + intCount);
            if (chkApplicable.Checked == true)
            {
                blApplicable = true;
            }
            else
            {
                blApplicable = false;
            }
            // Every row is parsed before the ticked test at the end, so text in an unticked row is
            // still converted. LeavePolicy parses most of these boxes first, so text it cannot
            // parse stops the save there.
            TextBox txtTotalDays = new TextBox();
            txtTotalDays = (TextBox)tbl_LeavePolicy.Rows[intCount].FindControl("total" + intCount);
            float ApplicableDays;
            if (txtTotalDays.Text.Trim() == "")
            {
                ApplicableDays = 0.0f;
            }
            else
            {
                ApplicableDays = Convert.ToSingle(txtTotalDays.Text.Trim());
            }
            // Defaults to 0, so each insert gets a value even when the per-month column does not
            // exist.
            float maxdayspermon = 0.0f;
            // The per-month box exists only when payrollConfig is non-zero. Otherwise 0 is stored.
            if (payrollConfig != 0)
            {
                TextBox txtMaxDaysPerMon = new TextBox();
                txtMaxDaysPerMon = (TextBox)tbl_LeavePolicy.Rows[intCount].FindControl("MaxDaysPerMonth" + intCount);
                if (txtMaxDaysPerMon.Text.Trim() == "")
                {
                    maxdayspermon = 0.0f;
                }
                else
                {
                    maxdayspermon = Convert.ToSingle(txtMaxDaysPerMon.Text.Trim());
                }
            }
            TextBox txtMax = new TextBox();
            txtMax = (TextBox)tbl_LeavePolicy.Rows[intCount].FindControl("Max" + intCount);
            float MaxDatAvail;
            if (txtMax.Text.Trim() == "")
            {
                MaxDatAvail = 0.0f;
            }
            else
            {
                MaxDatAvail = Convert.ToSingle(txtMax.Text.Trim());
            }
            TextBox txtMin = new TextBox();
            txtMin = (TextBox)tbl_LeavePolicy.Rows[intCount].FindControl("Min" + intCount);
            float MinDaysAvail;
            if (txtMin.Text.Trim() == "")
            {
                MinDaysAvail = 0.0f;
            }
            else
            {
                MinDaysAvail = Convert.ToSingle(txtMin.Text.Trim());
            }
            TextBox txtSpell = new TextBox();
            txtSpell = (TextBox)tbl_LeavePolicy.Rows[intCount].FindControl("Spell" + intCount);
            int TotalSpells;
            if (txtSpell.Text.Trim() == "")
            {
                TotalSpells = 0;
            }
            else
            {
                // Spells must be a whole number here. MaxLength 2 and number_only limit the box to
                // 0–99 on the client.
                TotalSpells = Convert.ToInt32(txtSpell.Text.Trim());
            }

            TextBox txtMaxAcc = new TextBox();
            txtMaxAcc = (TextBox)tbl_LeavePolicy.Rows[intCount].FindControl("Acc" + intCount);
            float maxDaysAcc;
            if (txtMaxAcc.Text.Trim() == "")
            {
                maxDaysAcc = 0.0f;
            }
            else
            {
                maxDaysAcc = Convert.ToSingle(txtMaxAcc.Text.Trim());
            }
            RadioButtonList optLOP = new RadioButtonList();
            // Found by the same row number as the other controls of this row.
            optLOP = (RadioButtonList)tbl_LeavePolicy.Rows[intCount].FindControl("Loss" + intCount);
            // The selected value is "1" for Yes. Anything else, including no selection, counts as
            // no loss of pay.
            string sLOP = optLOP.Text;
            bool blLOP;
            if (sLOP == "1")
                blLOP = true;
            else
                blLOP = false;
            TextBox txtMaxLop = new TextBox();
            txtMaxLop = (TextBox)tbl_LeavePolicy.Rows[intCount].FindControl("MaxLOP" + intCount);
            float MaxLossOfPayDays;
            if (txtMaxLop.Text.Trim() == "")
            {
                MaxLossOfPayDays = 0.0f;
            }
            else
            {
                // A max-LOP value is kept only when loss of pay is Yes. Otherwise 0 is stored even
                // if the box still holds text.
                if (blLOP)
                {
                    MaxLossOfPayDays = Convert.ToSingle(txtMaxLop.Text.Trim());
                }
                else
                {
                    MaxLossOfPayDays = 0.0f;
                }
            }

            // Each option box is stored as its checked state, whatever the row's factor type.
            CheckBox chkBefore = new CheckBox();
            chkBefore = (CheckBox)tbl_LeavePolicy.Rows[intCount].FindControl("chkBefore" + intCount);
            bool blCountBeforeWO;
            if (chkBefore.Checked)
            {
                blCountBeforeWO = true;
            }
            else
            {
                blCountBeforeWO = false;
            }
            CheckBox chkAfter = new CheckBox();
            chkAfter = (CheckBox)tbl_LeavePolicy.Rows[intCount].FindControl("chkAfter" + intCount);
            bool blCountAfterWO;
            if (chkAfter.Checked)
            {
                blCountAfterWO = true;
            }
            else
            {
                blCountAfterWO = false;
            }
            CheckBox chkInter = new CheckBox();
            chkInter = (CheckBox)tbl_LeavePolicy.Rows[intCount].FindControl("chkInter" + intCount);
            bool blCountIntervening;
            if (chkInter.Checked)
            {
                blCountIntervening = true;
            }
            else
            {
                blCountIntervening = false;
            }

            CheckBox chkBorrow = new CheckBox();
            chkBorrow = (CheckBox)tbl_LeavePolicy.Rows[intCount].FindControl("Borrow" + intCount);
            bool blBorrowNextYear;
            if (chkBorrow.Checked)
            {
                blBorrowNextYear = true;
            }
            else
            {
                blBorrowNextYear = false;
            }
            CheckBox chkCarry = new CheckBox();
            chkCarry = (CheckBox)tbl_LeavePolicy.Rows[intCount].FindControl("Carry" + intCount);
            bool blCarryNextYear;
            if (chkCarry.Checked)
            {
                blCarryNextYear = true;
            }
            else
            {
                blCarryNextYear = false;
            }
            CheckBox chkEncash = new CheckBox();
            chkEncash = (CheckBox)tbl_LeavePolicy.Rows[intCount].FindControl("Encash" + intCount);
            bool blEncash;
            if (chkEncash.Checked)
            {
                blEncash = true;
            }
            else
            {
                blEncash = false;
            }
            TextBox txtappafter = new TextBox();
            txtappafter = (TextBox)tbl_LeavePolicy.Rows[intCount].FindControl("AppAfter" + intCount);


            float ApplicableAfter;
            if (txtappafter.Text.Trim() == "")
            {
                ApplicableAfter = 0.0f;
            }
            else
            {
                ApplicableAfter = Convert.ToSingle(txtappafter.Text.Trim());
            }



            TextBox txtCalcFactor = new TextBox();
            txtCalcFactor = (TextBox)tbl_LeavePolicy.Rows[intCount].FindControl("calcFactor" + intCount);
            float CalcFactor;
            if (txtCalcFactor.Text.Trim() == "")
            {
                CalcFactor = 0.0f;
            }
            else
            {
                CalcFactor = Convert.ToSingle(txtCalcFactor.Text.Trim());
            }

            TextBox txtMinWorkDays = new TextBox();
            txtMinWorkDays = (TextBox)tbl_LeavePolicy.Rows[intCount].FindControl("MinWorkedDays" + intCount);
            float MinWorkDays;
            if (txtMinWorkDays.Text.Trim() == "")
            {
                MinWorkDays = 0.0f;
            }
            else
            {
                MinWorkDays = Convert.ToSingle(txtMinWorkDays.Text.Trim());
            }
            //Weekdays
            CheckBox chkweekdays = new CheckBox();
            // The four day-type boxes go to the insert call in the order week days, week off,
            // leave, holidays, right after the minimum worked days.
            chkweekdays = (CheckBox)tbl_LeavePolicy.Rows[intCount].FindControl("chkWeekDays" + intCount);
            bool blWeekDays;
            if (chkweekdays.Checked)
            {
                blWeekDays = true;
            }
            else
            {
                blWeekDays = false;
            }

            //weekoff
            CheckBox chkweekoff = new CheckBox();
            chkweekoff = (CheckBox)tbl_LeavePolicy.Rows[intCount].FindControl("chkWeekOff" + intCount);
            bool blWeekOff;
            if (chkweekoff.Checked)
            {
                blWeekOff = true;
            }
            else
            {
                blWeekOff = false;
            }

            //leave
            CheckBox chkleave = new CheckBox();
            chkleave = (CheckBox)tbl_LeavePolicy.Rows[intCount].FindControl("chkLeave" + intCount);
            bool blLeave;
            if (chkleave.Checked)
            {
                blLeave = true;
            }
            else
            {
                blLeave = false;
            }

            //holidays
            CheckBox chkholidays = new CheckBox();
            chkholidays = (CheckBox)tbl_LeavePolicy.Rows[intCount].FindControl("chkHolidays" + intCount);
            bool blholidays;
            if (chkholidays.Checked)
            {
                blholidays = true;
            }
            else
            {
                blholidays = false;
            }
            Label lblType_ID = new Label();
            lblType_ID = (Label)tbl_LeavePolicy.Rows[intCount].FindControl("Type_ID" + intCount);
            // Throws if the hidden label is empty or not numeric, so every grid row needs a leave
            // type id.
            int intLType_ID = Convert.ToInt32(lblType_ID.Text);
            // Only ticked rows are written. The caller deleted all detail rows before this call,
            // so an unticked leave type is left out of the policy.
            if (blApplicable == true)
            {
                // The arguments are positional and many share a type, so swapping two float or
                // bool arguments would still compile and store values in the wrong columns.
                objLeave.InsertLeavePolicyDetails(LPID, intLType_ID, ApplicableDays, maxdayspermon,
                     MaxDatAvail, MinDaysAvail, TotalSpells, maxDaysAcc,
                     blLOP, MaxLossOfPayDays, blCountBeforeWO, blCountAfterWO, blCountIntervening,
                     blBorrowNextYear, blCarryNextYear, blEncash, CalcFactor, MinWorkDays,
                     blWeekDays, blWeekOff, blLeave, blholidays,
                     ApplicableAfter,
                     EmployeeID);
            }
            intCount++;
        }
    }

    /// <summary>
    /// Fills the header controls from the saved policy, then builds one grid row per leave type
    /// that matches the policy's filters. Rows whose leave type appears in the saved details are
    /// ticked and filled. Finally it attaches the table and sets shouldCreateControl.
    /// </summary>
    private void LoadPolicy()
    {
        int intCount = 0;
        // With no table or no row, no header fields or rows are filled, but the table is still
        // attached and shouldCreateControl is still set at the end.
        if (ds_LeavePolicy.Tables.Count > 0)
        {
            if (ds_LeavePolicy != null & ds_LeavePolicy.Tables[0].Rows.Count > 0)
            {
                // Only the first row of the policy set is read.
                txt_PolicyName.Text = Convert.ToString(ds_LeavePolicy.Tables[0].Rows[0]["PolicyName"]);
                // The id columns EmployeeCategory, EmployeeType and Religion feed the filters. The
                // similarly named plural columns only supply texts for the labels.
                ddlEmpCategory = Convert.ToString(ds_LeavePolicy.Tables[0].Rows[0]["EmployeeCategory"]);
                // An empty description label falls back to "All". Convert.ToString already turns
                // DBNull into an empty string.
                if ((Convert.ToString(ds_LeavePolicy.Tables[0].Rows[0]["EmployeeCategorys"]) != string.Empty) && ds_LeavePolicy.Tables[0].Rows[0]["EmployeeCategorys"] != null)
                {
                    lblSelectedCategory.Text = Convert.ToString(ds_LeavePolicy.Tables[0].Rows[0]["EmployeeCategorys"]);
                }
                else
                {
                    lblSelectedCategory.Text = "All";
                }

                ddlEmpType = Convert.ToString(ds_LeavePolicy.Tables[0].Rows[0]["EmployeeType"]);
                if ((Convert.ToString(ds_LeavePolicy.Tables[0].Rows[0]["EmployeeTypes"]) != string.Empty) && ds_LeavePolicy.Tables[0].Rows[0]["EmployeeTypes"] != null)
                {
                    lblSelectedType.Text = Convert.ToString(ds_LeavePolicy.Tables[0].Rows[0]["EmployeeTypes"]);
                }
                else
                {
                    lblSelectedType.Text = "All";
                }

                // Gender has no description column. The label keeps the raw value, which
                // btn_View_Click and LeavePolicy use as both filter and saved value.
                lblSelectedGender.Text = Convert.ToString(ds_LeavePolicy.Tables[0].Rows[0]["Gender"]);

                ddlReligion = Convert.ToString(ds_LeavePolicy.Tables[0].Rows[0]["Religion"]);
                if ((Convert.ToString(ds_LeavePolicy.Tables[0].Rows[0]["Religions"]) != string.Empty) && ds_LeavePolicy.Tables[0].Rows[0]["Religions"] != null)
                {
                    lblSelectedReligion.Text = Convert.ToString(ds_LeavePolicy.Tables[0].Rows[0]["Religions"]);
                }
                else
                {
                    lblSelectedReligion.Text = "All";
                }

                // The monthly hours are shown as stored text. An empty value also decides, below,
                // that permission is off.
                txt_MaxHrsMonth.Text = Convert.ToString(ds_LeavePolicy.Tables[0].Rows[0]["Permission_MaxHrs_Month"]);
                // A stored count of 0 means no instance limit and is shown as an empty box.
                if (Convert.ToString(ds_LeavePolicy.Tables[0].Rows[0]["Permission_MaxInstances_Month"]) == "0")
                {
                    txt_MaxInstances.Text = "";
                }
                else
                {
                    txt_MaxInstances.Text = Convert.ToString(ds_LeavePolicy.Tables[0].Rows[0]["Permission_MaxInstances_Month"]);
                }
                txt_MaxHrsInstance.Text = Convert.ToString(ds_LeavePolicy.Tables[0].Rows[0]["Permission_MaxHrs_Instance"]);
                // Save reads the per-instance hours from this hidden field, not from the visible
                // box, so both start with the same value.
                txt_MaxHrsInstanceHdn.Value = txt_MaxHrsInstance.Text;
                // A non-empty monthly-hours value is what marks permission as switched on for this
                // policy.
                if (Convert.ToString(ds_LeavePolicy.Tables[0].Rows[0]["Permission_MaxHrs_Month"]) != String.Empty)
                {
                    chkPermission.Checked = true;
                    // With permission on, the hours and instance boxes are enabled, and the before
                    // and after boxes are disabled but set from the saved flags. With permission
                    // off, the enabled states are reversed.
                    chkBeforeLeave.Enabled = false;
                    chkAfterLeave.Enabled = false;
                    txt_MaxHrsMonth.Enabled = true;
                    txt_MaxInstances.Enabled = true;
                    // Only the text "True" ticks a box. Any other value, DBNull included, leaves
                    // it clear.
                    if (Convert.ToString(ds_LeavePolicy.Tables[0].Rows[0]["PermissionAfterLeave"]) == "True")
                    {
                        chkAfterLeave.Checked = true;
                    }
                    else
                    {
                        chkAfterLeave.Checked = false;
                    }
                    if (Convert.ToString(ds_LeavePolicy.Tables[0].Rows[0]["PermissionBeforeLeave"]) == "True")
                    {
                        chkBeforeLeave.Checked = true;
                    }
                    else
                    {
                        chkBeforeLeave.Checked = false;
                    }
                }
                else
                {
                    chkPermission.Checked = false;
                    chkBeforeLeave.Enabled = true;
                    chkAfterLeave.Enabled = true;
                    txt_MaxHrsMonth.Enabled = false;
                    txt_MaxInstances.Enabled = false;
                }
                // A non-empty half-day comp-off value is what marks comp-off as switched on.
                if (Convert.ToString(ds_LeavePolicy.Tables[0].Rows[0]["OtMinHrs"]) != String.Empty)
                {
                    chkOverTimeType.Checked = true;
                    // With comp-off on, the hour-wise and day-wise radio buttons are disabled and
                    // set from the saved flags, and the three comp-off boxes are enabled and
                    // filled.
                    rbt_HourWise.Enabled = false;
                    rbt_DayWise.Enabled = false;

                    txtHalfDayComoff.Enabled = true;
                    txtFullDayComoff.Enabled = true;
                    txtValidsDays.Enabled = true;
                    // OtMinHrs goes to the half-day box, FullDayOTMinHrs to the full-day box and
                    // CompOffValidDays to the validity box. LeavePolicy reads all three back on
                    // save.
                    txtHalfDayComoff.Text = Convert.ToString(ds_LeavePolicy.Tables[0].Rows[0]["OtMinHrs"]);
                    txtFullDayComoff.Text = Convert.ToString(ds_LeavePolicy.Tables[0].Rows[0]["FullDayOTMinHrs"]);
                    txtValidsDays.Text = Convert.ToString(ds_LeavePolicy.Tables[0].Rows[0]["CompOffValidDays"]);
                    // These radio buttons only show the saved choice. LeavePolicy takes the
                    // hour-wise and day-wise values from hdfOTHourType and hdfOTDayType.
                    if (Convert.ToString(ds_LeavePolicy.Tables[0].Rows[0]["OtHourWise"]) == "True")
                    {
                        rbt_HourWise.Checked = true;
                    }
                    else
                    {
                        rbt_HourWise.Checked = false;
                    }
                    if (Convert.ToString(ds_LeavePolicy.Tables[0].Rows[0]["OtDayWise"]) == "True")
                    {
                        rbt_DayWise.Checked = true;
                    }
                    else
                    {
                        rbt_DayWise.Checked = false;
                    }

                }
                else
                {
                    chkOverTimeType.Checked = false;
                    // With comp-off off, only the radio buttons are touched here. The comp-off
                    // boxes keep the state they already had.
                    rbt_HourWise.Enabled = true;
                    rbt_DayWise.Enabled = true;
                }


                // Row numbers start at 1, matching the header at row 0 and the numbering used by
                // the builder in Page_Load.
                int intUD = 1;
                // Reloads the leave types with the policy's own filters and caches them in
                // Session. Later requests then rebuild the same rows in the same order, which
                // keeps the control IDs stable.
                ds_LeaveType = objLeave.SelectLeavePolicyDetails("", Convert.ToString(ddlEmpCategory), Convert.ToString(ddlEmpType), Convert.ToString(lblSelectedGender.Text),
                                                                            Convert.ToString(ddlReligion));
                Session["LeaveType"] = ds_LeaveType;


                // Builds the same cells as the builder in Page_Load, in the same order. Each row
                // is then filled from any saved detail with the same leave type id.
                foreach (DataRow dr in ds_LeaveType.Tables[0].Rows)
                {

                    TableRow Row = new TableRow();

                    TableCell CellAppl = new TableCell();
                    CellAppl.HorizontalAlign = HorizontalAlign.Center;
                    CheckBox chkAppl = new CheckBox();
                    chkAppl.ID = "Applicable" + intUD;
                    chkAppl.Text = " ";
                    chkAppl.CssClass = "checkboxLeave checkboxLeave-primary";
                    chkAppl.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;padding-top:10px;min-height: 17px;");
                    Row.CssClass = "lve-text lve-potablebg";
                    chkAppl.EnableViewState = true;
                    CellAppl.Controls.Add(chkAppl);
                    Row.Cells.Add(CellAppl);

                    TableCell Cell1 = new TableCell();
                    Cell1.Text = Convert.ToString(dr["LeaveType"]);
                    Row.Cells.Add(Cell1);

                    TableCell Cell2 = new TableCell();
                    Cell2.HorizontalAlign = HorizontalAlign.Center;
                    TextBox txt1 = new TextBox();
                    txt1.ID = "total" + intUD;
                    txt1.Attributes.Add("onkeypress", "return number_only(event,this);");
                    txt1.Attributes.Add("onpaste", "return false;");
                    txt1.Attributes.Add("ondrop", "return false;");
                    txt1.MaxLength = 3;
                    txt1.CssClass = "form-control lve-form1";
                    if (Convert.ToString(dr["CountFactor"]) == "True")
                    {
                        txt1.Enabled = false;
                    }
                    txt1.EnableViewState = true;
                    Cell2.Controls.Add(txt1);
                    Row.Cells.Add(Cell2);

                    TableCell CellMaxDaysPerMon = new TableCell();
                    TextBox txtMaxDaysPerMon = new TextBox();
                    // When called from Page_Init, payrollConfig is still 0, so these rows carry no
                    // per-month box. The rows Page_Load builds later in the same request do carry
                    // one.
                    if (payrollConfig != 0)
                    {
                        CellMaxDaysPerMon.HorizontalAlign = HorizontalAlign.Center;
                        txtMaxDaysPerMon.ID = "MaxDaysPerMonth" + Convert.ToString(intUD);
                        txtMaxDaysPerMon.Attributes.Add("onkeypress", "return number_dot(event,this);");
                        txtMaxDaysPerMon.Attributes.Add("onpaste", "return false;");
                        txtMaxDaysPerMon.Attributes.Add("ondrop", "return false;");
                        txtMaxDaysPerMon.MaxLength = 5;
                        txtMaxDaysPerMon.CssClass = "form-control lve-form1";
                        CellMaxDaysPerMon.Controls.Add(txtMaxDaysPerMon);
                        Row.Cells.Add(CellMaxDaysPerMon);
                    }

                    TableCell Cell3 = new TableCell();
                    Cell3.HorizontalAlign = HorizontalAlign.Center;
                    TextBox txt2 = new TextBox();
                    txt2.ID = "Max" + intUD;
                    txt2.Attributes.Add("onkeypress", "return number_dot(event,this);");
                    txt2.Attributes.Add("onpaste", "return false;");
                    txt2.Attributes.Add("ondrop", "return false;");
                    txt2.MaxLength = 5;
                    txt2.CssClass = "form-control lve-form1";
                    Cell3.Controls.Add(txt2);
                    Row.Cells.Add(Cell3);


                    TableCell Cell4 = new TableCell();
                    Cell4.HorizontalAlign = HorizontalAlign.Center;
                    TextBox txt3 = new TextBox();
                    txt3.ID = "Min" + intUD;
                    txt3.Attributes.Add("onkeypress", "return number_dot(event,this);");
                    txt3.Attributes.Add("onblur", "return SpellsPerYear_fn(this," + intUD + ");");
                    txt3.Attributes.Add("onpaste", "return false;");
                    txt3.Attributes.Add("ondrop", "return false;");
                    txt3.MaxLength = 5;
                    txt3.CssClass = "form-control lve-form1";
                    Cell4.Controls.Add(txt3);
                    Row.Cells.Add(Cell4);

                    TableCell Cell5 = new TableCell();
                    Cell5.HorizontalAlign = HorizontalAlign.Center;
                    TextBox txt4 = new TextBox();
                    txt4.ID = "Spell" + intUD;
                    txt4.Attributes.Add("onkeypress", "return number_only(event,this);");
                    txt4.Attributes.Add("onpaste", "return false;");
                    txt4.Attributes.Add("ondrop", "return false;");
                    txt4.MaxLength = 2;
                    txt4.CssClass = "form-control lve-form1";
                    Cell5.Controls.Add(txt4);
                    Row.Cells.Add(Cell5);

                    TableCell Cell6 = new TableCell();
                    Cell6.HorizontalAlign = HorizontalAlign.Center;
                    RadioButtonList optLoss = new RadioButtonList();
                    optLoss.ID = "Loss" + intUD;
                    Cell6.Style.Add("padding-left", "20px");
                    ListItem li1 = new ListItem();
                    li1.Text = rm.GetString("ShiftSetting_Yes", ci); 
                    li1.Value = "1";
                    li1.Attributes.Add("onclick", "return chkRadiobut(" + intUD + ",'1');");
                    ListItem li2 = new ListItem();
                    li2.Text = rm.GetString("ShiftSetting_No", ci); 
                    li2.Value = "0";
                    li2.Attributes.Add("onclick", "return chkRadiobut(" + intUD + ",'0');");
                    optLoss.Items.Add(li1);
                    optLoss.Items.Add(li2);
                    optLoss.CssClass = "radioPolicy radioPolicy-primary";
                    optLoss.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;padding-right:0px");
                    optLoss.EnableViewState = true;
                    // No is preselected. A saved loss-of-pay value of "True" switches the row to
                    // Yes further down.
                    li2.Selected = true;
                    Cell6.Controls.Add(optLoss);
                    Row.Cells.Add(Cell6);

                    TableCell Cell7 = new TableCell();
                    Cell7.HorizontalAlign = HorizontalAlign.Center;
                    TextBox txt6 = new TextBox();
                    txt6.ID = "MaxLOP" + intUD;
                    txt6.Attributes.Add("onkeypress", "return number_dot(event,this);");
                    txt6.Attributes.Add("onpaste", "return false;");
                    txt6.Attributes.Add("ondrop", "return false;");
                    txt6.MaxLength = 5;
                    txt6.CssClass = "form-control lve-form1";
                    txt6.EnableViewState = true;
                    // Starts disabled. Only a saved loss-of-pay value of "True" enables it below.
                    txt6.Enabled = false;
                    Cell7.Controls.Add(txt6);
                    Row.Cells.Add(Cell7);

                    TableCell Cell8 = new TableCell();
                    CheckBox chk1 = new CheckBox();
                    chk1.ID = "chkBefore" + intUD;
                    chk1.Text = rm.GetString("LeavePolicy_Before", ci); 
                    chk1.CssClass = "checkbox checkbox-primary holiday-chkbox";
                    chk1.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;min-height:17px");
                    chk1.EnableViewState = true;
                    CheckBox chk2 = new CheckBox();
                    chk2.ID = "chkAfter" + intUD;
                    chk2.Text = rm.GetString("LeavePolicy_After", ci); 
                    chk2.CssClass = "checkbox checkbox-primary holiday-chkbox";
                    chk2.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;min-height:17px");
                    chk2.EnableViewState = true;
                    CheckBox chk3 = new CheckBox();
                    chk3.ID = "chkInter" + intUD;
                    chk3.Text = rm.GetString("LeavePolicy_Intervening", ci);
                    chk3.CssClass = "checkbox checkbox-primary holiday-chkbox";
                    chk3.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;min-height:17px");
                    chk3.EnableViewState = true;

                    Cell8.Controls.Add(chk1);
                    Cell8.Controls.Add(chk2);
                    Cell8.Controls.Add(chk3);
                    Row.Cells.Add(Cell8);

                    TableCell Cell9 = new TableCell();
                    Cell9.HorizontalAlign = HorizontalAlign.Center;
                    CheckBox chk4 = new CheckBox();
                    chk4.ID = "Borrow" + intUD;
                    chk4.Text = " ";
                    chk4.CssClass = "checkboxLeave checkboxLeave-primary LeavePolicyCheckbox";
                    chk4.EnableViewState = true;
                    Cell9.Controls.Add(chk4);
                    Row.Cells.Add(Cell9);

                    TableCell Cell10 = new TableCell();
                    Cell10.HorizontalAlign = HorizontalAlign.Center;
                    CheckBox chk5 = new CheckBox();
                    chk5.ID = "Carry" + intUD;
                    chk5.Text = " ";
                    chk5.CssClass = "checkboxLeave checkboxLeave-primary LeavePolicyCheckbox";
                    chk5.EnableViewState = true;
                    Cell10.Controls.Add(chk5);
                    Row.Cells.Add(Cell10);

                    TableCell Cell10a = new TableCell();
                    Cell10a.HorizontalAlign = HorizontalAlign.Center;
                    TextBox txt10a = new TextBox();
                    txt10a.ID = "Acc" + intUD;
                    txt10a.Attributes.Add("onkeypress", "return number_dot(event,this);");
                    txt10a.Attributes.Add("onpaste", "return false;");
                    txt10a.Attributes.Add("ondrop", "return false;");
                    txt10a.MaxLength = 5;
                    txt10a.CssClass = "form-control  lve-form1";
                    Cell10a.Controls.Add(txt10a);
                    Row.Cells.Add(Cell10a);

                    TableCell Cell11 = new TableCell();
                    Cell11.HorizontalAlign = HorizontalAlign.Center;
                    CheckBox chkEncash = new CheckBox();
                    chkEncash.ID = "Encash" + intUD;
                    chkEncash.Text = " ";
                    chkEncash.CssClass = "checkboxLeave checkboxLeave-primary LeavePolicyCheckbox";
                    chkEncash.EnableViewState = true;
                    Cell11.Controls.Add(chkEncash);
                    Row.Cells.Add(Cell11);

                    TableCell Cell12a = new TableCell();
                    Cell12a.HorizontalAlign = HorizontalAlign.Center;
                    TextBox txt12a = new TextBox();
                    txt12a.ID = "AppAfter" + intUD;
                    txt12a.Attributes.Add("onkeypress", "return number_dot(event,this);");
                    txt12a.Attributes.Add("onpaste", "return false;");
                    txt12a.Attributes.Add("ondrop", "return false;");
                    txt12a.MaxLength = 5;
                    txt12a.CssClass = "form-control lve-form1";
                    txt12a.EnableViewState = true;
                    Cell12a.Controls.Add(txt12a);
                    Row.Cells.Add(Cell12a);


                    TableCell Cell13 = new TableCell();
                    Cell13.Visible = true;
                    Cell13.HorizontalAlign = HorizontalAlign.Center;
                    TextBox txt5 = new TextBox();
                    txt5.ID = "calcFactor" + intUD;
                    txt5.Attributes.Add("onkeypress", "return number_dot(event,this);");
                    txt5.Attributes.Add("onpaste", "return false;");
                    txt5.Attributes.Add("ondrop", "return false;");
                    txt5.MaxLength = 5;
                    txt5.CssClass = "form-control  lve-form1";
                    if (Convert.ToString(dr["CountFactor"]) == "False")
                    {
                        txt5.Enabled = false;
                    }
                    txt5.EnableViewState = true;
                    Cell13.Controls.Add(txt5);
                    Row.Cells.Add(Cell13);

                    TableCell Cell14 = new TableCell();
                    Cell14.Visible = true;
                    Cell14.HorizontalAlign = HorizontalAlign.Center;
                    TextBox txt7 = new TextBox();
                    txt7.ID = "MinWorkedDays" + intUD;
                    txt7.Attributes.Add("onkeypress", "return number_dot(event,this);");
                    txt7.Attributes.Add("onpaste", "return false;");
                    txt7.Attributes.Add("ondrop", "return false;");
                    txt7.MaxLength = 5;
                    txt7.CssClass = "form-control  lve-form1";
                    if (Convert.ToString(dr["CountFactor"]) == "False")
                    {
                        txt7.Enabled = false;
                    }
                    Cell14.Controls.Add(txt7);
                    Row.Cells.Add(Cell14);

                    TableCell Cell15 = new TableCell();
                    Cell15.Visible = true;
                    Cell15.Width = Unit.Pixel(1);
                    CheckBox chkWeekDays = new CheckBox();
                    chkWeekDays.ID = "chkWeekDays" + intUD;
                    chkWeekDays.CssClass = "checkbox checkbox-primary holiday-chkbox";
                    chkWeekDays.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;min-height:17px");
                    chkWeekDays.Text = rm.GetString("LeavePolicy_WkDay", ci);
                    CheckBox chkWeekOff = new CheckBox();
                    chkWeekOff.ID = "chkWeekOff" + intUD;
                    chkWeekOff.Text = rm.GetString("LeavePolicy_WkOff", ci); 
                    chkWeekOff.CssClass = "checkbox checkbox-primary holiday-chkbox";
                    chkWeekOff.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;min-height:17px");
                    CheckBox chkLeave = new CheckBox();
                    chkLeave.ID = "chkLeave" + intUD;
                    chkLeave.Text = rm.GetString("LeaveApplication_Leave", ci); 
                    chkLeave.CssClass = "checkbox checkbox-primary holiday-chkbox";
                    chkLeave.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;min-height:17px");
                    CheckBox chkHolidays = new CheckBox();
                    chkHolidays.ID = "chkHolidays" + intUD;
                    chkHolidays.Text = rm.GetString("Menu_Masters_Holidays", ci); 
                    chkHolidays.CssClass = "checkbox checkbox-primary holiday-chkbox";
                    chkHolidays.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;min-height:17px");
                    if (Convert.ToString(dr["CountFactor"]) == "False")
                    {
                        chkWeekDays.Enabled = false;
                        chkWeekOff.Enabled = false;
                        chkLeave.Enabled = false;
                        chkHolidays.Enabled = false;
                    }
                    else
                    {
                        chkWeekDays.Checked = true;
                        chkWeekDays.Enabled = false;
                    }
                    Cell15.Controls.Add(chkWeekDays);
                    Cell15.Controls.Add(chkWeekOff);
                    Cell15.Controls.Add(chkLeave);
                    Cell15.Controls.Add(chkHolidays);
                    Row.Cells.Add(Cell15);

                    TableCell CellID = new TableCell();
                    Label lblIDs = new Label();
                    lblIDs.ID = "Type_ID" + intUD;
                    // Here the id is read by column name, while Page_Load and btn_View_Click read
                    // the first column. Both must give the same value for rows to save under the
                    // right leave type.
                    lblIDs.Text = Convert.ToString(dr["LeaveType_Id"]);
                    CellID.Controls.Add(lblIDs);
                    Row.Cells.Add(CellID);
                    CellID.Visible = false;

                    TableCell cltxt5 = new TableCell();
                    HiddenField hdnCountFactor = new HiddenField();
                    hdnCountFactor.ID = "hdnCountFactor" + intUD;
                    if (Convert.ToString(dr["CountFactor"]) == "True")
                    {
                        hdnCountFactor.Value = "True";
                    }
                    else
                    {
                        hdnCountFactor.Value = "False";
                    }
                    cltxt5.Controls.Add(hdnCountFactor);
                    // The cell is hidden with CSS rather than with Visible = false, so the hidden
                    // field is still rendered and posted. CellID above is not rendered at all.
                    cltxt5.Style.Add("display", "none");
                    Row.Cells.Add(cltxt5);

                    tbl_LeavePolicy.Rows.Add(Row);
                    // Ends as the number of rows built from the policy's leave types.
                    hdnLeaveCount.Value = Convert.ToString(intUD);
                    intUD++;

                    // The same detail set is written to Session once per row.
                    Session["LeavePolicyDetails"] = ds_leavePolicyDetails;
                    // The saved details are matched to grid rows by leave type id, so their order
                    // in the detail set does not matter.
                    foreach (DataRow dr1 in ds_leavePolicyDetails.Tables[0].Rows)
                    {
                        // Each grid row scans the whole detail set, so 10 leave types and 4 saved
                        // details cost 40 comparisons. A leave type with no saved detail stays
                        // unticked with its default values.
                        if (lblIDs.Text == Convert.ToString(dr1["LeaveType_Id"]))
                        {
                            chkAppl.Checked = true;
                            // MaxDays_applicable fills the applicable-days box even when that box
                            // is disabled for a factor-counted type.
                            txt1.Text = Convert.ToString(dr1["MaxDays_applicable"]);
                            if (payrollConfig != 0)
                            {
                                // The per-month value is copied only when its box was built.
                                txtMaxDaysPerMon.Text = Convert.ToString(dr1["MaxDays_Month"]);
                            }
                            // MaxDays_avail and MinDays_avail fill the per-spell boxes, and Spells
                            // fills the spells-per-year box.
                            txt2.Text = Convert.ToString(dr1["MaxDays_avail"]);

                            txt3.Text = Convert.ToString(dr1["MinDays_avail"]);
                            txt4.Text = Convert.ToString(dr1["Spells"]);
                            // A stored 0.0 or empty value leaves the accrual box blank rather than
                            // showing zero.
                            if (Convert.ToString(dr1["MaxDays_Acc"]) == "0.0" || Convert.ToString(dr1["MaxDays_Acc"]) == "")
                            {
                            }
                            else
                            {
                                txt10a.Text = Convert.ToString(dr1["MaxDays_Acc"]);
                            }

                            // Only a stored "True" turns on loss of pay and unlocks the max-LOP
                            // box. The max-LOP value is copied in either case.
                            if (Convert.ToString(dr1["LossOfPay"]) == "True")
                            {
                                li1.Selected = true;
                                li2.Selected = false;
                                txt6.Enabled = true;
                            }
                            txt6.Text = Convert.ToString(dr1["Max_LOP_Days"]);
                            // As with the loss-of-pay test above, each stored flag counts only
                            // when its text is exactly "True".
                            if (Convert.ToString(dr1["Count_BeforeWeeklyOff"]) == "True")
                            {
                                chk1.Checked = true;
                            }
                            else
                            {
                                chk1.Checked = false;
                            }
                            if (Convert.ToString(dr1["Count_AfterWeeklyOff"]) == "True")
                            {
                                chk2.Checked = true;
                            }
                            else
                            {
                                chk2.Checked = false;
                            }
                            if (Convert.ToString(dr1["Count_Intervening"]) == "True")
                            {
                                chk3.Checked = true;
                            }
                            else
                            {
                                chk3.Checked = false;
                            }
                            if (Convert.ToString(dr1["Borrow_FromNextYear"]) == "True")
                            {
                                chk4.Checked = true;
                            }
                            else
                            {
                                chk4.Checked = false;
                            }
                            if (Convert.ToString(dr1["Carry_ToNextYear"]) == "True")
                            {
                                chk5.Checked = true;
                            }
                            else
                            {
                                chk5.Checked = false;
                            }
                            if (Convert.ToString(dr1["Encashment"]) == "True")
                            {
                                chkEncash.Checked = true;
                            }
                            else
                            {
                                chkEncash.Checked = false;
                            }
                            // A stored 0.0 or empty value leaves the applicable-after box blank.
                            if (Convert.ToString(dr1["ApplicableAfterDays"]) == "0.0" || Convert.ToString(dr1["ApplicableAfterDays"]) == "")
                            {

                            }
                            else
                            {
                                txt12a.Text = Convert.ToString(dr1["ApplicableAfterDays"]);
                            }
                            //days related to policy
                            txt5.Text = Convert.ToString(dr1["Calc_Factor"]);
                            txt7.Text = Convert.ToString(dr1["MinWorkDays"]);
                            // The stored WeekDays value overrides the tick the builder set. A
                            // factor row saved with WeekDays false therefore shows unticked while
                            // still locked.
                            if (Convert.ToString(dr1["WeekDays"]) == "True")
                            {
                                chkWeekDays.Checked = true;
                            }
                            else
                            {
                                chkWeekDays.Checked = false;
                            }

                            if (Convert.ToString(dr1["WeekOff"]) == "True")
                            {
                                chkWeekOff.Checked = true;
                            }
                            else
                            {
                                chkWeekOff.Checked = false;
                            }

                            if (Convert.ToString(dr1["Leave"]) == "True")
                            {
                                chkLeave.Checked = true;
                            }
                            else
                            {
                                chkLeave.Checked = false;
                            }

                            if (Convert.ToString(dr1["Holidays"]) == "True")
                            {
                                chkHolidays.Checked = true;
                            }
                            else
                            {
                                chkHolidays.Checked = false;
                            }
                        }
                    }
                }

                //Additional Policies

                if (ds_LeaveType.Tables[0].Rows.Count > intUD - 1)
                {
                    // i starts at the number of rows already built, and i + 1 continues the same
                    // one-based numbering for the IDs.
                    for (int i = intUD - 1; i < ds_LeaveType.Tables[0].Rows.Count; i++)
                    {
                        TableRow Row = new TableRow();

                        TableCell CellAppl = new TableCell();
                        CellAppl.HorizontalAlign = HorizontalAlign.Center;
                        CheckBox chkAppl = new CheckBox();
                        chkAppl.ID = "Applicable" + (i + 1);
                        chkAppl.EnableViewState = true;
                        CellAppl.Controls.Add(chkAppl);
                        Row.Cells.Add(CellAppl);

                        TableCell Cell1 = new TableCell();
                        Cell1.Text = Convert.ToString(ds_LeaveType.Tables[0].Rows[i]["LeaveType"]);
                        Row.Cells.Add(Cell1);

                        TableCell Cell2 = new TableCell();
                        Cell2.HorizontalAlign = HorizontalAlign.Center;
                        TextBox txt1 = new TextBox();
                        txt1.ID = "total" + (i + 1);
                        txt1.Attributes.Add("onkeypress", "return number_dot(event,this);");
                        txt1.Attributes.Add("onpaste", "return false;");
                        txt1.Attributes.Add("ondrop", "return false;");
                        txt1.MaxLength = 3;
                        txt1.CssClass = "form-control";
                        if (Convert.ToString(ds_LeaveType.Tables[0].Rows[i]["CountFactor"]) == "True")
                        {
                            txt1.Enabled = false;
                        }
                        Cell2.Controls.Add(txt1);
                        Row.Cells.Add(Cell2);

                        TableCell Cell3 = new TableCell();
                        Cell3.HorizontalAlign = HorizontalAlign.Center;
                        TextBox txt2 = new TextBox();
                        txt2.ID = "Max" + (i + 1);
                        txt2.Attributes.Add("onkeypress", "return number_dot(event,this);");
                        txt2.Attributes.Add("onpaste", "return false;");
                        txt2.Attributes.Add("ondrop", "return false;");
                        txt2.MaxLength = 5;
                        txt2.CssClass = "form-control";
                        Cell3.Controls.Add(txt2);
                        Row.Cells.Add(Cell3);

                        TableCell Cell4 = new TableCell();
                        Cell4.HorizontalAlign = HorizontalAlign.Center;
                        TextBox txt3 = new TextBox();
                        txt3.ID = "Min" + (i + 1);
                        txt3.Attributes.Add("onkeypress", "return number_dot(event,this);");
                        txt3.Attributes.Add("onblur", "return SpellsPerYear_fn(this," + intUD + ");");
                        txt3.Attributes.Add("onpaste", "return false;");
                        txt3.Attributes.Add("ondrop", "return false;");
                        txt3.MaxLength = 5;
                        txt3.CssClass = "form-control";
                        Cell4.Controls.Add(txt3);
                        Row.Cells.Add(Cell4);

                        TableCell Cell5 = new TableCell();
                        Cell5.HorizontalAlign = HorizontalAlign.Center;
                        TextBox txt4 = new TextBox();
                        txt4.ID = "Spell" + (i + 1);
                        txt4.Attributes.Add("onkeypress", "return number_only(event,this);");
                        txt4.Attributes.Add("onpaste", "return false;");
                        txt4.Attributes.Add("ondrop", "return false;");
                        txt4.MaxLength = 2;
                        txt4.CssClass = "form-control";
                        Cell5.Controls.Add(txt4);
                        Row.Cells.Add(Cell5);

                        TableCell Cell6 = new TableCell();
                        Cell6.HorizontalAlign = HorizontalAlign.Center;
                        RadioButtonList optLoss = new RadioButtonList();
                        optLoss.ID = "Loss" + (i + 1);
                        ListItem li1 = new ListItem();
                        li1.Text = rm.GetString("ShiftSetting_Yes", ci);
                        li1.Value = "1";
                        li1.Attributes.Add("onclick", "return chkRadiobut(" + (i + 1) + ",'1');");
                        ListItem li2 = new ListItem();
                        li2.Selected = true;
                        li1.Selected = false;
                        li2.Text = rm.GetString("ShiftSetting_No", ci);
                        li2.Value = "0";
                        li2.Attributes.Add("onclick", "return chkRadiobut(" + (i + 1) + ",'0');");
                        optLoss.Items.Add(li1);
                        optLoss.Items.Add(li2);
                        optLoss.CssClass = "td";
                       
                        Cell6.Controls.Add(optLoss);
                        Row.Cells.Add(Cell6);

                        TableCell Cell7 = new TableCell();
                        Cell7.HorizontalAlign = HorizontalAlign.Center;
                        TextBox txt6 = new TextBox();
                        txt6.ID = "MaxLOP" + (i + 1);
                        txt6.Attributes.Add("onkeypress", "return number_dot(event,this);");
                        txt6.Attributes.Add("onpaste", "return false;");
                        txt6.Attributes.Add("ondrop", "return false;");
                        txt6.MaxLength = 5;
                        txt6.CssClass = "form-control";
                        txt6.Enabled = false;
                        Cell7.Controls.Add(txt6);
                        Row.Cells.Add(Cell7);

                        TableCell Cell8 = new TableCell();
                        Cell8.Width = Unit.Pixel(15);
                        Cell8.HorizontalAlign = HorizontalAlign.Center;
                        CheckBox chk1 = new CheckBox();
                        chk1.ID = "chkBefore" + (i + 1);
                        chk1.Text = "Before";
                        CheckBox chk2 = new CheckBox();
                        chk2.ID = "chkAfter" + (i + 1);
                        chk2.Text = "After";
                        CheckBox chk3 = new CheckBox();
                        chk3.ID = "chkInter" + (i + 1);
                        chk3.Text = "Intervening";
                        Cell8.Controls.Add(chk1);
                        Cell8.Controls.Add(chk2);
                        Cell8.Controls.Add(chk3);
                        Row.Cells.Add(Cell8);

                        TableCell Cell9 = new TableCell();
                        Cell9.HorizontalAlign = HorizontalAlign.Center;
                        CheckBox chk4 = new CheckBox();
                        chk4.ID = "Borrow" + (i + 1);
                        Cell9.Controls.Add(chk4);
                        Row.Cells.Add(Cell9);

                        TableCell Cell10 = new TableCell();
                        Cell10.HorizontalAlign = HorizontalAlign.Center;
                        CheckBox chk5 = new CheckBox();
                        chk5.ID = "Carry" + (i + 1);
                        Cell10.Controls.Add(chk5);
                        Row.Cells.Add(Cell10);

                        TableCell Cell10a = new TableCell();
                        Cell10a.HorizontalAlign = HorizontalAlign.Center;
                        TextBox txt10a = new TextBox();
                        txt10a.ID = "Acc" + (i + 1);
                        txt10a.Attributes.Add("onkeypress", "return number_dot(event,this);");
                        txt10a.Attributes.Add("onpaste", "return false;");
                        txt10a.Attributes.Add("ondrop", "return false;");
                        txt10a.MaxLength = 5;
                        txt10a.CssClass = "form-control";
                        Cell10a.Controls.Add(txt10a);
                        Row.Cells.Add(Cell10a);

                        TableCell Cell11 = new TableCell();
                        Cell11.HorizontalAlign = HorizontalAlign.Center;
                        CheckBox chkEncash = new CheckBox();
                        chkEncash.ID = "Encash" + (i + 1);
                        chkEncash.EnableViewState = true;
                        Cell11.Controls.Add(chkEncash);
                        Row.Cells.Add(Cell11);

                        TableCell Cell12 = new TableCell();
                        Cell12.HorizontalAlign = HorizontalAlign.Center;
                        TextBox txt12 = new TextBox();
                        txt12.ID = "calcFactor" + (i + 1);
                        txt12.Attributes.Add("onkeypress", "return number_dot(event,this);");
                        txt12.Attributes.Add("onpaste", "return false;");
                        txt12.Attributes.Add("ondrop", "return false;");
                        txt12.MaxLength = 5;
                        txt12.CssClass = "form-control";
                        txt12.EnableViewState = true;
                        Cell12.Controls.Add(txt12);
                        Row.Cells.Add(Cell12);

                        TableCell Cell13 = new TableCell();
                        Cell13.Visible = true;
                        Cell13.HorizontalAlign = HorizontalAlign.Center;
                        TextBox txt5 = new TextBox();
                        txt5.ID = "calcFactor" + (i + 1);
                        txt5.Attributes.Add("onkeypress", "return number_dot(event,this);");
                        txt5.Attributes.Add("onpaste", "return false;");
                        txt5.Attributes.Add("ondrop", "return false;");
                        txt5.MaxLength = 5;
                        txt5.CssClass = "form-control";
                        if (Convert.ToString(ds_LeaveType.Tables[0].Rows[i]["CountFactor"]) == "False")
                        {
                            txt5.Enabled = false;
                        }
                        txt5.EnableViewState = true;
                        Cell13.Controls.Add(txt5);
                        Row.Cells.Add(Cell13);


                        TableCell Cell14 = new TableCell();
                        Cell14.Visible = false;
                        CheckBox chkWeekDays = new CheckBox();
                        chkWeekDays.ID = "chkWeekDays" + (i + 1);
                        chkWeekDays.Text = "Week Days ";
                        CheckBox chkWeekOff = new CheckBox();
                        chkWeekOff.ID = "chkWeekOff" + (i + 1);
                        chkWeekOff.Text = "Week Off ";
                        CheckBox chkLeave = new CheckBox();
                        chkLeave.ID = "chkLeave" + (i + 1);
                        chkLeave.Text = "Leave ";
                        CheckBox chkHolidays = new CheckBox();
                        chkHolidays.ID = "chkHolidays" + (i + 1);
                        chkHolidays.Text = "Holidays";
                        if (Convert.ToString(ds_LeaveType.Tables[0].Rows[i]["CountFactor"]) == "False")
                        {
                            chkWeekDays.Enabled = false;
                            chkWeekOff.Enabled = false;
                            chkLeave.Enabled = false;
                            chkHolidays.Enabled = false;
                        }
                        else
                        {
                            chkWeekDays.Checked = true;
                            chkWeekDays.Enabled = false;
                        }
                        Cell14.Controls.Add(chkWeekDays);
                        Cell14.Controls.Add(chkWeekOff);
                        Cell14.Controls.Add(chkLeave);
                        Cell14.Controls.Add(chkHolidays);
                        Row.Cells.Add(Cell14);

                        TableCell CellID = new TableCell();
                        Label lblIDs = new Label();
                        lblIDs.ID = "Type_ID" + (i + 1);
                        lblIDs.Text = Convert.ToString(ds_LeaveType.Tables[0].Rows[i]["LeaveType_Id"]);
                        CellID.Controls.Add(lblIDs);
                        Row.Cells.Add(CellID);
                        CellID.Visible = false;
                        tbl_LeavePolicy.Rows.Add(Row);
                    }
                }

            }
        }

        // The table goes into the placeholder even when no policy row was found.
        PH_DynmCtrl.Controls.Add(tbl_LeavePolicy);
        // From now on, a first request's Page_Init prebuilds the grid until a successful save
        // clears the flag.
        shouldCreateControl = true;
    }
    #endregion Methods

    #region StringLoading

    /// <summary>
    /// Sets every static label and button caption from the resource set of the session language,
    /// formatted with the thread culture.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        // ResourceManager.GetString returns null for a missing key, which leaves that caption
        // empty rather than throwing.
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lbl_MaxNoOfInstancesPerMonth.Text = rm.GetString("LeavePermissionPolicy_MaxNo_Of_Instances_Per_Month", ci);
        lbl_MaxPermissionHoursPerInstance.Text = rm.GetString("LeavePermissionPolicy_MaxPermission_Hr_Per_Instance", ci);
        lbl_MaxPermissionHoursPerMonth.Text = rm.GetString("LeavePermissionPolicy_MaxPermission_Hr_Per_Month", ci);
        lbl_PolicyName.Text = rm.GetString("LeavePermissionPolicy_PolicyName", ci);
        lbl_HeaderLeavePolicy.Text = rm.GetString("Masters_Leave_LeavePermissionPolicy", ci);
        chkAfterLeave.Text = rm.GetString("Permission_After_Leave", ci);
        chkBeforeLeave.Text = rm.GetString("Permission_Before_Leave", ci);
        chkOverTimeType.Text = rm.GetString("CompOff_Type", ci);
        lblGender.Text = rm.GetString("EmployeeMaster_Gender", ci);
        lblReligion.Text = rm.GetString("EmployeeMaster_Religion", ci);
        lblEmpCategory.Text = rm.GetString("Master_Category", ci);
        lblEmpType.Text = rm.GetString("Master_Type", ci);
        rbt_HourWise.Text = rm.GetString("rbtn_HourWise", ci);
        rbt_DayWise.Text = rm.GetString("rbtn_DayWise", ci);
        // The leading non-breaking spaces leave room before the caption text on the buttons.
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);
        btn_save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        chkPermission.Text = rm.GetString("UserGroups_Permission", ci);
        lblHalfDayComoff.Text = rm.GetString("Min_Hrs_HalfDay_Comoff", ci);
        lblFullDayComoff.Text = rm.GetString("Min_Hrs_FullDay_Comoff", ci);
        lblValidsDays.Text = rm.GetString("CompOff_Validity_Days", ci);
        lbl_LeaveConfi.Text = rm.GetString("Leave_LeaveConfiguration",ci);
    }
        #endregion


    #region Userrights
    /// <summary>
    /// Sends users without modify rights on screen 196 to the landing page. It runs on every
    /// request before any data is loaded.
    /// </summary>
    private void UserRights()
    {
        // A missing userGroup_Id converts to 0 before the rights query runs.
        ds_Checkuser = objCheckUser.checkRights(196, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv");
        // An empty first table means the group lacks the right. The check expects the query to
        // return at least one table.
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            // The one-argument Response.Redirect ends the response, so the rest of Page_Load does
            // not run for these users.
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
    #endregion

}
