/*
 * Builds and saves a leave policy. A policy has a header with permission and comp-off settings,
 * plus one detail row for each leave type checked in a grid generated in code. Page_Load rebuilds
 * the grid header on every request. Once btn_View_Click has filled the grid, Page_Load also
 * rebuilds its rows from the leave-type DataSet cached in Session["LeaveTypes"], so posted values
 * bind back before any click handler runs. btn_save_Click calls LeavePolicy to validate and insert
 * the header, then LeavePolicyDetails to insert each checked row under the highest policy ID.
 * Filter choices travel through Session keys, and whether the grid has rows travels through
 * ViewState["NotInCategory"].
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Globalization;
using System.Threading;
using System.Resources;
using System.Reflection;


/// <summary>
/// Add page for a leave policy. Access is checked against screen 196 with the add privilege. The
/// grid controls are created in code rather than declared, so they have to be recreated with the
/// same IDs on every request for their posted values to be read back.
/// </summary>
public class Master_TA_UI_MasterLeavePolicyAdd : Base.BasePage
{
    protected Label lbl_HeaderLeavePolicy;
    protected SiteMapPath site;
    protected Label lbl_IndicatesMandatoryFields;
    protected Label lbl_PolicyName;
    protected TextBox txt_PolicyName;
    protected Label lblEmpCategory;
    protected DropDownList ddlEmpCatagory;
    protected Label lblEmpType;
    protected DropDownList ddlEmpType;
    protected Label lblGender;
    protected DropDownList ddlGender;
    protected Label lblReligion;
    protected DropDownList ddlReligion;
    protected LinkButton btn_View;
    protected Label lbl_LeaveConfi;
    /// <summary>
    /// Host panel for tbl_LeavePolicy, which is added to it on every request. PH_DynmCtrlDiv is the
    /// wrapper whose Visible flag shows or hides the whole grid; Page_Load and btn_View_Click
    /// toggle it depending on whether a search returned leave types.
    /// </summary>
    protected Panel PH_DynmCtrl;
    protected HtmlGenericControl PH_DynmCtrlDiv;
    protected CheckBox chkPermission;
    protected Label lbl_MaxPermissionHoursPerMonth;
    protected TextBox txt_MaxHrsMonth;
    protected AjaxControlToolkit.MaskedEditExtender MaxHrsPerMonth;
    protected Label lbl_MaxNoOfInstancesPerMonth;
    protected TextBox txt_MaxInstances;
    /// <summary>
    /// LeavePolicy reads the per-instance permission hours from this hidden field, not from the
    /// visible txt_MaxHrsInstance box. Whatever fills it on the client is what gets saved.
    /// </summary>
    protected HiddenField txt_MaxHrsInstanceHdn;
    protected Label lbl_MaxPermissionHoursPerInstance;
    protected TextBox txt_MaxHrsInstance;
    protected CheckBox chkBeforeLeave;
    protected CheckBox chkAfterLeave;
    protected CheckBox chkOverTimeType;
    protected RadioButton rbt_HourWise;
    protected RadioButton rbt_DayWise;
    protected Label lblValidsDays;
    protected TextBox txtValidsDays;
    protected Label lblHalfDayComoff;
    protected TextBox txtHalfDayComoff;
    protected Label lblFullDayComoff;
    protected TextBox txtFullDayComoff;
    protected Label lblLoading;
    protected Panel pnlLoading;
    protected Panel pnlProgress;
    protected HiddenField hdnProgress;
    protected AjaxControlToolkit.ModalPopupExtender popupProgress;
    protected UpdatePanel upLeave;
    protected LinkButton btn_save;
    protected LinkButton btn_cancel;
    /// <summary>
    /// Holds the number of generated leave rows, which is the last row number j written by either
    /// builder. It is set to "0" whenever the grid is hidden.
    /// </summary>
    protected HiddenField hdnLeaveCount;
    /// <summary>
    /// LeavePolicy compares these two hidden values with "1" to set the hour-wise and day-wise
    /// comp-off flags. Any other value, including empty, counts as 0. Both are read only when
    /// chkOverTimeType is checked.
    /// </summary>
    protected HiddenField hdfOTHourType;
    protected HiddenField hdfOTDayType;
    /// <summary>
    /// Set to "1" when btn_View_Click runs a search, and to "-1" when that search returns a table
    /// with no leave types.
    /// </summary>
    protected HiddenField hdfFilter;

    /// <summary>
    /// Data object for leave policies. It supplies the leave-type rows for the grid, the
    /// duplicate-name check, the highest policy ID, and both the header and detail inserts.
    /// </summary>
    LeaveEventData objLeave = new LeaveEventData();
    cls_Common objCommon = new cls_Common();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    /// <summary>
    /// Filled by UserRights. An empty first table means the current user group has no add right on
    /// screen 196.
    /// </summary>
    DataSet ds_Checkuser = new DataSet();
    EmployeeEventData objEmployeeEventData = new EmployeeEventData();
    /// <summary>
    /// Read from Session["EmpAutoID"] on each load and passed to both inserts as the acting user.
    /// Convert.ToInt32 on a null session value gives 0.
    /// </summary>
    private int EmployeeID = 0;
    /// <summary>
    /// Non-zero when the license check for page 185 passes. It then adds the max-days-per-month
    /// column to both header and rows, and makes LeavePolicyDetails read that column. When it is 0
    /// the column is absent and 0 is saved for it.
    /// </summary>
    private int payrollConfig = 0;
    /// <summary>
    /// A new table on each request. Row 0 is the header, and row n holds controls whose IDs end in
    /// n. Both save loops depend on this pairing when they look up controls as name plus row index.
    /// </summary>
    Table tbl_LeavePolicy = new Table();


    /// <summary>
    /// Assigned at the start of Page_Load and used by every later method for localized text.
    /// LoadStrings and the click handlers therefore depend on Page_Load having run first in the
    /// same request.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// Typed view of the request's profile object, cast to the default profile class.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
    }
    /// <summary>
    /// Typed view of the running application instance, cast to the generated global class.
    /// </summary>
    protected ASP.global_asax ApplicationInstance
    {
        get { return ((ASP.global_asax)(this.Context.ApplicationInstance)); }
    }


    /// <summary>
    /// Runs on every request before the click handlers. It rebuilds the dynamic grid so that
    /// btn_save_Click can read posted values from it. The order is fixed: resources and culture
    /// first, then captions, then the rights check, which sends unauthorised users away before any
    /// grid is built.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        // Session_ActiveLanguage holds the base name of the resource set loaded from
        // App_GlobalResources. The culture comes from the current thread, so text follows both the
        // session language and the thread culture.
        string strPath = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strPath, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        // The site map provider name is taken from session, so the breadcrumb follows whatever
        // provider the session selected.
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);

        EmployeeID = Convert.ToInt32(Session["EmpAutoID"]);

        // Response.Redirect in UserRights ends the response when rights are missing, so none of
        // the grid building below runs for such users.
        UserRights();
        txt_PolicyName.Focus();

        DataSet ds_YearSetting = new DataSet();
        ds_YearSetting = objCommon.GetYearsetting();

        // The client FieldValidation function gets the localized empty-name message. When it
        // returns false the browser cancels the link's postback, and btn_save_Click never runs.
        btn_save.Attributes.Add("onclick", "return FieldValidation('" + rm.GetString("Alert_EnterPolicyName", ci) + "');");

        DataSet ds_AddLeaveType = new DataSet();
        // Reuses the leave types cached by btn_View_Click, so the rebuilt rows match the ones the
        // user filled in. With nothing cached, the unfiltered query with an empty name and null
        // filters is used instead.
        if (Session["LeaveTypes"] == null)
        {
            ds_AddLeaveType = objLeave.SelectLeavePolicyDetails("", null, null, null, null);
        }
        else
        {
            ds_AddLeaveType = Session["LeaveTypes"] as DataSet;
        }

        // Only a license lookup. Its result decides whether the max-days-per-month column appears,
        // here, in btn_View_Click and in LeavePolicyDetails.
        payrollConfig = objCommon.CheckPageExistsInLicense(185);

        // Header cells are added in the same order as the data cells of each row. The optional
        // payroll column is inserted at the same position in both, so columns stay aligned.
        TableHeaderRow Hrow = new TableHeaderRow();

        TableHeaderCell Hcell10 = new TableHeaderCell();
        Hcell10.VerticalAlign = VerticalAlign.Top;
        Hcell10.Width = Unit.Percentage(1);
        Hcell10.CssClass = "lvepo-tblhdr";
        Hcell10.Text = rm.GetString("LeavePolicy_Applicable", ci);
        Hrow.Cells.Add(Hcell10);

        TableHeaderCell Hcell = new TableHeaderCell();
        Hcell.VerticalAlign = VerticalAlign.Top;
        Hcell.Width = Unit.Percentage(1);
        Hcell.CssClass = "lvepo-tblhdr";
        Hcell.Text = rm.GetString("lbl_leavetype", ci);
        Hrow.Cells.Add(Hcell);

        TableHeaderCell Hcell5 = new TableHeaderCell();
        Hcell5.VerticalAlign = VerticalAlign.Top;
        Hcell5.Width = Unit.Percentage(1);
        Hcell5.CssClass = "lvepo-tblhdr lve-tblwid1";
        Hcell5.Text = rm.GetString("LeavePolicy_AppDays", ci);
        Hrow.Cells.Add(Hcell5);

        // Header for the optional monthly cap. It must be conditioned exactly like the matching
        // row cell, or every later header would sit one column off.
        if ((payrollConfig) != 0)
        {
            TableHeaderCell Hcell16 = new TableHeaderCell();
            Hcell16.VerticalAlign = VerticalAlign.Top;
            Hcell16.Width = Unit.Percentage(1);
            Hcell16.CssClass = "lvepo-tblhdr lve-tblwid1";
            Hcell16.Text = rm.GetString("LeavePolicy_MaxDaysPerMon", ci);
            Hrow.Cells.Add(Hcell16);
        }

        TableHeaderCell Hcell7 = new TableHeaderCell();
        Hcell7.VerticalAlign = VerticalAlign.Top;
        Hcell7.Width = Unit.Percentage(1);
        Hcell7.CssClass = "lvepo-tblhdr lve-tblwid1";
        Hcell7.Text = rm.GetString("LeavePolicy_MaxDaysPerSpell", ci);
        Hrow.Cells.Add(Hcell7);

        TableHeaderCell Hcell6 = new TableHeaderCell();
        Hcell6.VerticalAlign = VerticalAlign.Top;
        Hcell6.Width = Unit.Percentage(1);
        Hcell6.CssClass = "lvepo-tblhdr lve-tblwid1";
        Hcell6.Text = rm.GetString("LeavePolicy_MinDaysPerSpell", ci);
        Hrow.Cells.Add(Hcell6);

        TableHeaderCell Hcell8 = new TableHeaderCell();
        Hcell8.VerticalAlign = VerticalAlign.Top;
        Hcell8.Width = Unit.Percentage(1);
        Hcell8.CssClass = "lvepo-tblhdr";
        Hcell8.Text = rm.GetString("LeavePlicy_SpellsPeryear", ci);
        Hrow.Cells.Add(Hcell8);

        TableHeaderCell Hcell14 = new TableHeaderCell();
        Hcell14.VerticalAlign = VerticalAlign.Top;
        Hcell14.Width = Unit.Percentage(1);
        Hcell14.CssClass = "lvepo-tblhdr";
        Hcell14.Text = rm.GetString("lbl_LOP", ci);
        Hrow.Cells.Add(Hcell14);

        TableHeaderCell Hcell13 = new TableHeaderCell();
        Hcell13.VerticalAlign = VerticalAlign.Top;
        Hcell13.Width = Unit.Percentage(1);
        Hcell13.CssClass = "lvepo-tblhdr";
        Hcell13.Text = rm.GetString("LeavePolicy_MaxLOP", ci);
        Hrow.Cells.Add(Hcell13);

        TableHeaderCell Hcell4 = new TableHeaderCell();
        Hcell4.VerticalAlign = VerticalAlign.Top;
        Hcell4.Width = Unit.Percentage(1);
        Hcell4.HorizontalAlign = HorizontalAlign.Center;
        Hcell4.CssClass = "lvepo-tblhdr lve-tblwid2";
        Hcell4.Text = rm.GetString("LeavePolicy_CountWeekoff", ci);
        Hrow.Cells.Add(Hcell4);

        TableHeaderCell Hcell11 = new TableHeaderCell();
        Hcell11.VerticalAlign = VerticalAlign.Top;
        Hcell11.Width = Unit.Percentage(1);
        Hcell11.CssClass = "lvepo-tblhdr";
        Hcell11.Text = rm.GetString("LeavePlocy_Borrow", ci);
        Hrow.Cells.Add(Hcell11);

        TableHeaderCell Hcell12 = new TableHeaderCell();
        Hcell12.VerticalAlign = VerticalAlign.Top;
        Hcell12.Width = Unit.Percentage(1);
        Hcell12.CssClass = "lvepo-tblhdr";
        Hcell12.Text = rm.GetString("LeavePolicy_CarryOver", ci);
        Hrow.Cells.Add(Hcell12);

        TableHeaderCell Hcell15 = new TableHeaderCell();
        Hcell15.VerticalAlign = VerticalAlign.Top;
        Hcell15.Width = Unit.Percentage(1);
        Hcell15.CssClass = "lvepo-tblhdr";
        Hcell15.Text = rm.GetString("LeavePolicy_MaxAccDays", ci);
        Hrow.Cells.Add(Hcell15);

        TableHeaderCell Hcell10000 = new TableHeaderCell();
        Hcell10000.VerticalAlign = VerticalAlign.Top;
        Hcell10000.Width = Unit.Percentage(1);
        Hcell10000.CssClass = "lvepo-tblhdr";
        Hcell10000.Text = rm.GetString("LeavePolicy_Encash", ci);
        Hrow.Cells.Add(Hcell10000);

        TableHeaderCell Hcell18 = new TableHeaderCell();
        Hcell18.VerticalAlign = VerticalAlign.Top;
        Hcell18.Width = Unit.Percentage(1);
        Hcell18.CssClass = "lvepo-tblhdr lve-tblwid1";
        Hcell18.Text = rm.GetString("LeavePolicy_ApplAfterDays", ci);
        Hrow.Cells.Add(Hcell18);

        TableHeaderCell Hcell19 = new TableHeaderCell();
        Hcell19.VerticalAlign = VerticalAlign.Top;
        Hcell19.Width = Unit.Percentage(1);
        Hcell19.Visible = true;
        Hcell19.CssClass = "lvepo-tblhdr";
        Hcell19.Text = rm.GetString("LeavePolicy_CalcFactor", ci);
        Hrow.Cells.Add(Hcell19);

        TableHeaderCell Hcell2 = new TableHeaderCell();
        Hcell2.VerticalAlign = VerticalAlign.Top;
        Hcell2.Width = Unit.Percentage(1);
        Hcell2.CssClass = "lvepo-tblhdr";
        Hcell2.Text = rm.GetString("LeavePolicy_MinWorkDays", ci);
        Hrow.Cells.Add(Hcell2);

        TableHeaderCell Hcell3 = new TableHeaderCell();
        Hcell3.VerticalAlign = VerticalAlign.Top;
        Hcell3.Width = Unit.Percentage(1);
        Hcell3.Visible = true;
        Hcell3.CssClass = "lvepo-tblhdr";
        Hcell3.Text = rm.GetString("lblCountFactor", ci);
        Hrow.Cells.Add(Hcell3);

        // The header row goes in before any data row, which makes it index 0 and the first data
        // row index 1. The table is attached on every request because it is a new object each
        // time.
        tbl_LeavePolicy.Rows.Add(Hrow);
        PH_DynmCtrl.Controls.Add(tbl_LeavePolicy);

        // Rows are numbered from 1 so that each control ID suffix equals its row index in the
        // table, with the header at index 0.
        int j = 1;

        // True only after a View search found rows. On first load the ViewState entry is null and
        // Convert.ToBoolean gives false, so the grid stays empty and hidden.
        if (Convert.ToBoolean(ViewState["NotInCategory"]))
        {
            // Recreates every row with the same IDs btn_View_Click used. This lets ASP.NET restore
            // posted values into them before the save handler reads them, so the order of rows in
            // the cached DataSet must not change between requests.
            foreach (DataRow dr in ds_AddLeaveType.Tables[0].Rows)
            {
                // Written on every pass with the same total, the number of leave types in the
                // cached table.
                ViewState["RowCount"] = ds_AddLeaveType.Tables[0].Rows.Count;

                TableRow workCell1 = new TableRow();

                TableCell cell10 = new TableCell();
                cell10.HorizontalAlign = HorizontalAlign.Center;
                CheckBox Select = new CheckBox();
                // The Applicable checkbox decides whether a row is validated by LeavePolicy and
                // inserted by LeavePolicyDetails. Unchecked rows are read but discarded.
                Select.ID = "Applicable" + j;
                Select.Text = " ";
                Select.CssClass = "checkboxLeave checkboxLeave-primary";
                Select.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;padding-top:10px;min-height: 17px;");
                cell10.Controls.Add(Select);
                workCell1.Cells.Add(cell10);

                TableCell cell0 = new TableCell();
                cell0.Text = Convert.ToString(dr["LeaveType"]);
                cell0.CssClass = "lve-clsl";
                workCell1.Cells.Add(cell0);

                TableCell cell1 = new TableCell();
                cell1.HorizontalAlign = HorizontalAlign.Center;
                TextBox total = new TextBox();
                // Applicable days. The keypress handler filters typed characters, and paste and
                // drop are blocked so only typed input that passes the filter reaches the box.
                // This rebuild sets number_only and three characters.
                total.ID = "total" + j;
                total.Attributes.Add("onkeypress", "return number_only(event,this);");
                total.Attributes.Add("onpaste", "return false;");
                total.Attributes.Add("ondrop", "return false;");
                total.MaxLength = 3;
                total.CssClass = "form-control lve-form1";

                // CountFactor is a boolean column read as the text "True" or "False". For
                // count-factor types the applicable-days box is disabled and LeavePolicy does not
                // require it. Their calculation factor, minimum worked days and count options are
                // enabled instead.
                if (Convert.ToString(dr["CountFactor"]) == "True")
                {
                    total.Enabled = false;
                }

                cell1.Controls.Add(total);
                workCell1.Cells.Add(cell1);

                // Optional monthly cap cell, present only when payrollConfig is non-zero.
                // LeavePolicyDetails looks it up under the same condition, so the two checks must
                // stay in step or FindControl returns nothing.
                if ((payrollConfig) != 0)
                {
                    TableCell cell111 = new TableCell();
                    cell111.HorizontalAlign = HorizontalAlign.Center;
                    TextBox MaxDaysPerMonth = new TextBox();
                    MaxDaysPerMonth.ID = "MaxDaysPerMonth" + j;
                    MaxDaysPerMonth.Attributes.Add("onkeypress", "return number_dot(event,this);");
                    MaxDaysPerMonth.Attributes.Add("onpaste", "return false;");
                    MaxDaysPerMonth.Attributes.Add("ondrop", "return false;");
                    MaxDaysPerMonth.MaxLength = 5;
                    MaxDaysPerMonth.CssClass = "form-control lve-form1";
                    cell111.Controls.Add(MaxDaysPerMonth);
                    workCell1.Cells.Add(cell111);
                }

                TableCell cell2 = new TableCell();
                cell2.HorizontalAlign = HorizontalAlign.Center;
                TextBox Max = new TextBox();
                Max.ID = "Max" + j;
                Max.Attributes.Add("onkeypress", "return number_dot(event,this);");
                Max.Attributes.Add("onpaste", "return false;");
                Max.Attributes.Add("ondrop", "return false;");
                Max.MaxLength = 5;
                Max.CssClass = "form-control lve-form1";
                cell2.Controls.Add(Max);
                workCell1.Cells.Add(cell2);

                TableCell cell3 = new TableCell();
                cell3.HorizontalAlign = HorizontalAlign.Center;
                TextBox Min = new TextBox();
                Min.ID = "Min" + j;
                Min.Attributes.Add("onkeypress", "return number_dot(event,this);");
                Min.Attributes.Add("onpaste", "return false;");
                Min.Attributes.Add("ondrop", "return false;");
                Min.MaxLength = 5;
                Min.CssClass = "form-control lve-form1";
                cell3.Controls.Add(Min);
                workCell1.Cells.Add(cell3);

                TableCell cell4 = new TableCell();
                cell4.HorizontalAlign = HorizontalAlign.Center;
                TextBox Spell = new TextBox();
                // Spells per year are whole numbers. The client filter accepts digits only, and
                // LeavePolicyDetails parses the value with Convert.ToInt32 rather than as a float.
                Spell.ID = "Spell" + j;
                Spell.Attributes.Add("onkeypress", "return number_only(event,this);");
                Spell.Attributes.Add("onpaste", "return false;");
                Spell.Attributes.Add("ondrop", "return false;");
                Spell.MaxLength = 2;
                Spell.CssClass = "form-control lve-form1";
                cell4.Controls.Add(Spell);
                workCell1.Cells.Add(cell4);

                TableCell cell5 = new TableCell();
                cell5.HorizontalAlign = HorizontalAlign.Center;
                // Loss-of-pay choice, with Yes as "1" and No as "0", and No preselected.
                // LeavePolicyDetails reads Loss.Text, which is the selected value, and saves max
                // LOP only when that value is "1".
                RadioButtonList Loss = new RadioButtonList();
                Loss.ID = "Loss" + j;
                cell5.Style.Add("padding-left", "20px");
                ListItem li1 = new ListItem();
                li1.Text = rm.GetString("ShiftSetting_Yes", ci);
                li1.Value = "1";
                // Each option passes this row's number and its own value to the client chkRadiobut
                // function, so the script can act on the matching row's controls.
                li1.Attributes.Add("onclick", "return chkRadiobut(" + j + ",'1');");
                ListItem li2 = new ListItem();
                li2.Selected = true;
                li2.Text = rm.GetString("ShiftSetting_No", ci);
                li2.Value = "0";
                Loss.Items.Add(li1);
                Loss.Items.Add(li2);
                Loss.CssClass = "radioPolicy radioPolicy-primary";
                li2.Attributes.Add("onclick", "return chkRadiobut(" + j + ",'0');");
                cell5.Controls.Add(Loss);
                workCell1.Cells.Add(cell5);

                TableCell cell6 = new TableCell();
                cell6.HorizontalAlign = HorizontalAlign.Center;
                TextBox MaxLOP = new TextBox();
                MaxLOP.ID = "MaxLOP" + j;
                MaxLOP.Attributes.Add("onkeypress", "return number_dot(event,this);");
                MaxLOP.Attributes.Add("onpaste", "return false;");
                MaxLOP.Attributes.Add("ondrop", "return false;");
                MaxLOP.MaxLength = 5;
                MaxLOP.CssClass = "form-control lve-form1";
                // Max LOP starts disabled on the server. With Loss left at No, any value in it is
                // replaced by 0 when the row is saved.
                MaxLOP.Enabled = false;
                cell6.Controls.Add(MaxLOP);
                workCell1.Cells.Add(cell6);

                // Before, After and Intervening flags for the leave type. LeavePolicyDetails
                // stores each one as a separate boolean.
                TableCell cell7 = new TableCell();
                CheckBox HB = new CheckBox();
                HB.ID = "chkBefore" + j;
                HB.CssClass = "checkbox checkbox-primary holiday-chkbox";
                HB.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;min-height:17px");
                HB.Text = rm.GetString("LeavePolicy_Before", ci);

                CheckBox AB = new CheckBox();
                AB.ID = "chkAfter" + j;
                AB.CssClass = "checkbox checkbox-primary holiday-chkbox";
                AB.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;min-height:17px");
                AB.Text = rm.GetString("LeavePolicy_After", ci);

                CheckBox BB = new CheckBox();
                BB.ID = "chkInter" + j;
                BB.CssClass = "checkbox checkbox-primary holiday-chkbox";
                BB.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;min-height:17px");
                BB.Text = rm.GetString("LeavePolicy_Intervening", ci);

                cell7.Controls.Add(HB);
                cell7.Controls.Add(AB);
                cell7.Controls.Add(BB);
                workCell1.Cells.Add(cell7);

                TableCell cell8 = new TableCell();
                cell8.HorizontalAlign = HorizontalAlign.Center;
                // Borrow, Carry and Encash are single flags per leave type. Each is read by ID in
                // LeavePolicyDetails and saved as BorrowLeaves, CarryOverLeaves and EncashLeaves.
                CheckBox Borrow = new CheckBox();
                Borrow.ID = "Borrow" + j;
                Borrow.Text = " ";
                Borrow.CssClass = "checkboxLeave checkboxLeave-primary";
                Borrow.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;padding-left:10px;min-height: 17px;");
                cell8.Controls.Add(Borrow);
                workCell1.Cells.Add(cell8);

                TableCell cell9 = new TableCell();
                cell9.HorizontalAlign = HorizontalAlign.Left;
                CheckBox Carry = new CheckBox();
                Carry.ID = "Carry" + j;
                Carry.Text = " ";
                Carry.CssClass = "checkboxLeave checkboxLeave-primary";
                Carry.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;padding-left:10px;min-height: 17px;");
                cell9.Controls.Add(Carry);
                workCell1.Cells.Add(cell9);

                TableCell cell10000 = new TableCell();
                cell10000.HorizontalAlign = HorizontalAlign.Center;
                // Maximum accumulated days. LeavePolicyDetails saves it as CarryOverDays, and a
                // blank box is saved as 0.
                TextBox Acc = new TextBox();
                Acc.ID = "Acc" + j;
                Acc.MaxLength = 5;
                Acc.Attributes.Add("onkeypress", "return number_dot(event,this);");
                Acc.Attributes.Add("onpaste", "return false;");
                Acc.Attributes.Add("ondrop", "return false;");
                Acc.MaxLength = 5;
                Acc.CssClass = "form-control  lve-form1";
                cell10000.Controls.Add(Acc);
                workCell1.Cells.Add(cell10000);

                TableCell cell11 = new TableCell();
                cell11.HorizontalAlign = HorizontalAlign.Center;
                CheckBox Encash = new CheckBox();
                Encash.ID = "Encash" + j;
                Encash.Text = " ";
                Encash.CssClass = "checkboxLeave checkboxLeave-primary";
                Encash.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;padding-left:10px;min-height: 17px;");
                cell11.Controls.Add(Encash);
                workCell1.Cells.Add(cell11);

                TableCell cell12 = new TableCell();
                cell12.HorizontalAlign = HorizontalAlign.Center;
                // Applicable-after days, saved as AppAfterDays. A blank box becomes 0, and no rule
                // in LeavePolicy checks this field.
                TextBox AppAfter = new TextBox();
                AppAfter.ID = "AppAfter" + j;
                AppAfter.Attributes.Add("onkeypress", "return number_dot(event,this);");
                AppAfter.Attributes.Add("onpaste", "return false;");
                AppAfter.Attributes.Add("ondrop", "return false;");
                AppAfter.MaxLength = 5;
                AppAfter.CssClass = "form-control  lve-form1";
                cell12.Controls.Add(AppAfter);
                workCell1.Cells.Add(cell12);

                TableCell cell13 = new TableCell();
                cell13.Visible = true;
                cell13.HorizontalAlign = HorizontalAlign.Center;
                TextBox calcFactor = new TextBox();
                calcFactor.ID = "calcFactor" + j;
                calcFactor.Attributes.Add("onkeypress", "return number_dot(event,this);");
                calcFactor.Attributes.Add("onpaste", "return false;");
                calcFactor.Attributes.Add("ondrop", "return false;");
                calcFactor.MaxLength = 5;
                calcFactor.CssClass = "form-control  lve-form1";

                // The calculation factor and minimum worked days only apply to count-factor types.
                // For other types both boxes are disabled, and LeavePolicy skips their required
                // checks.
                if (Convert.ToString(dr["CountFactor"]) == "False")
                {
                    calcFactor.Enabled = false;
                }

                cell13.Controls.Add(calcFactor);
                workCell1.Cells.Add(cell13);

                TableCell cell14 = new TableCell();
                cell14.Visible = true;
                cell14.HorizontalAlign = HorizontalAlign.Center;
                TextBox MinWorkedDays = new TextBox();
                MinWorkedDays.ID = "MinWorkedDays" + j;
                MinWorkedDays.Attributes.Add("onkeypress", "return number_dot(event,this);");
                MinWorkedDays.Attributes.Add("onpaste", "return false;");
                MinWorkedDays.Attributes.Add("ondrop", "return false;");
                MinWorkedDays.MaxLength = 5;
                MinWorkedDays.CssClass = "form-control  lve-form1";

                if (Convert.ToString(dr["CountFactor"]) == "False")
                {
                    MinWorkedDays.Enabled = false;
                }

                cell14.Controls.Add(MinWorkedDays);
                workCell1.Cells.Add(cell14);

                // Which kinds of days are counted: week days, week offs, leave and holidays. For
                // non-count-factor types all four are locked off. For count-factor types week days
                // is checked and locked, and the other three stay optional.
                TableCell cell15 = new TableCell();
                cell15.Visible = true;
                CheckBox WeekDays = new CheckBox();
                WeekDays.ID = "chkWeekDays" + j;
                WeekDays.CssClass = "checkbox checkbox-primary holiday-chkbox";
                WeekDays.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;min-height:17px");
                WeekDays.Text = rm.GetString("LeavePolicy_WkDay", ci);

                CheckBox WeekOff = new CheckBox();
                WeekOff.ID = "chkWeekOff" + j;
                WeekOff.Text = rm.GetString("LeavePolicy_WkOff", ci);
                WeekOff.CssClass = "checkbox checkbox-primary holiday-chkbox";
                WeekOff.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;min-height:17px");

                CheckBox Leave = new CheckBox();
                Leave.ID = "chkLeave" + j;
                Leave.Text = rm.GetString("LeaveApplication_Leave", ci);
                Leave.CssClass = "checkbox checkbox-primary holiday-chkbox";
                Leave.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;min-height:17px");

                CheckBox Holidays = new CheckBox();
                Holidays.ID = "chkHolidays" + j;
                Holidays.Text = rm.GetString("Menu_Masters_Holidays", ci);
                Holidays.CssClass = "checkbox checkbox-primary holiday-chkbox";
                Holidays.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;min-height:17px");

                if (Convert.ToString(dr["CountFactor"]) == "False")
                {
                    WeekDays.Enabled = false;
                    WeekOff.Enabled = false;
                    Leave.Enabled = false;
                    Holidays.Enabled = false;
                }
                else
                {
                    WeekDays.Checked = true;
                    WeekDays.Enabled = false;
                }

                cell15.Controls.Add(WeekDays);
                cell15.Controls.Add(WeekOff);
                cell15.Controls.Add(Leave);
                cell15.Controls.Add(Holidays);
                workCell1.Cells.Add(cell15);


                // Holds the leave type ID taken from the first column of the DataRow. Visible
                // false keeps it out of the rendered page, but the Label stays in the control tree
                // with its text, so LeavePolicyDetails can read it.
                TableCell cell16 = new TableCell();
                Label LType = new Label();
                LType.ID = "Type_ID" + j;
                LType.Text = Convert.ToString(dr[0]);
                cell16.Controls.Add(LType);
                workCell1.Cells.Add(cell16);
                cell16.Visible = false;

                // Hidden by CSS rather than Visible so the hidden field still renders. Its "True"
                // or "False" value tells LeavePolicy which set of required-field rules applies to
                // the row.
                TableCell cell17 = new TableCell();
                HiddenField hdnCountFactor = new HiddenField();
                hdnCountFactor.ID = "hdnCountFactor" + j;
                if (Convert.ToString(dr["CountFactor"]) == "True")
                {
                    hdnCountFactor.Value = "True";
                }
                else
                {
                    hdnCountFactor.Value = "False";
                }
                cell17.Controls.Add(hdnCountFactor);
                cell17.Attributes.Add("style", "display:none");
                workCell1.Cells.Add(cell17);

                tbl_LeavePolicy.Rows.Add(workCell1);
                // After the loop this holds the row count; for example, four leave types leave it
                // at "4".
                hdnLeaveCount.Value = Convert.ToString(j);
                j++;
            }
        }
        else
        {
            // No search result is active, so the grid is hidden and the row count reset.
            PH_DynmCtrlDiv.Visible = false;
            hdnLeaveCount.Value = "0";
        }

        if (!IsPostBack)
        {
            // Stores the filter dropdowns' selections before BindingEmployeeCategoryandType runs,
            // so these are the initial selections from the page markup. These Session keys are
            // overwritten by btn_View_Click and later passed by LeavePolicy to InsertLeavePolicy.
            Session["ddlEmployeeCategory"] = Convert.ToInt16(ddlEmpCatagory.SelectedValue);
            Session["ddlEmployeeType"] = Convert.ToInt16(ddlEmpType.SelectedValue);
            Session["ddlGender"] = Convert.ToInt16(ddlGender.SelectedValue);
            Session["ddlReligion"] = Convert.ToInt16(ddlReligion.SelectedValue);

            BindingEmployeeCategoryandType();
            // The grid stays hidden until a View search returns rows.
            PH_DynmCtrlDiv.Visible = false;

            // Menu call with the same screen number 196 that UserRights checks.
            objCommon.menu("LeaveMasters", "196");
        }

        // Builds one startup script that hands localized alert texts to client functions. It is
        // rebuilt and registered on every request, postbacks included.
        string str1;
        str1 = "";
        str1 += "<script language='javascript'>";
        str1 = str1 + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        str1 = str1 + "chkPermission('" + rm.GetString("Alert_Enterinhhmmformat", ci) + "');";
        // SetAlertMessages takes its arguments by position, so the order of these strings is what
        // the client script relies on; inserting or moving one shifts every message after it. The
        // calls here without ci resolve against the thread's current UI culture.
        str1 = str1 + "SetAlertMessages('" + rm.GetString("Alert_SelectOvertimetype") + "','" + rm.GetString("Alert_EnterMinimumOTHours") + "','" + rm.GetString("Alert_EnterPolicyName") + "','" + rm.GetString("Alert_ConfirmSave") + "','" + rm.GetString("Alert_SpellYearNotEmpty") + "','" + rm.GetString("Alert_ApplyLeaveForLeavePolicy") + "',";
        str1 = str1 + "'" + rm.GetString("Alert_AppDaysNotEmpty") + "','" + rm.GetString("Alert_MaxDaysPerSpellNotEmpty") + "','" + rm.GetString("Alert_EnterPermissionHours") + "','" + rm.GetString("Alert_CalcFactor") +
            "','" + rm.GetString("Alert_EnterPermissionHours") + "','" + rm.GetString("Alert_EnterMaximunPermissionHrs") + "',";
        str1 = str1 + "'" + rm.GetString("Alert_EnterMaximunNoOfInstance") + "','" + rm.GetString("Alert_EnterMaximunPermissionHrsPerInstance") + "','" + rm.GetString("Alert_EntervalidTime") + "','" +
            rm.GetString("Alert_AppDaysNotZero") + "','" + rm.GetString("Alert_InvalidAppDays") + "','" + rm.GetString("Alert_MaxValue_AppDays_365") + "',";
        str1 = str1 + "'" + rm.GetString("Alert_MaxDaysPerSpellNotZero") + "','" + rm.GetString("Alert_InvalidMaxDaysPerSpell") + "','" +
            rm.GetString("Alert_MaxValue_MaxDaysPerSpell_365") + "','" + rm.GetString("Alert_MinDaysPerSpellNotZero") + "','" + rm.GetString("Alert_InvalidMinDaysPerSpell") + "','" +
            rm.GetString("Alert_MaxValue_MinDaysPerSpell_365") + "',";
        str1 = str1 + "'" + rm.GetString("Alert_MinDaysPerSpellNotEmpty") + "','" + rm.GetString("ALert_MaxDaysLesserThanAppDays") + "','" + rm.GetString("Alert_MinDaysLesserThanAppDays") + "','" +
            rm.GetString("Alert_SpellsPerYearLesserThanAppDays") + "','" + rm.GetString("Alert_MinDaysLesserThanMaxDays") + "','" + rm.GetString("Alert_MaxLOPNotZero") + "',";
        str1 = str1 + "'" + rm.GetString("ALert_InvalidMaxLOP") + "','" + rm.GetString("ALert_MaxValue_MaxLOP_365") + "','" + rm.GetString("ALert_MaxLOPNotEmpty") + "','" +
            rm.GetString("Alert_MaxAccDaysNotZero") + "','" + rm.GetString("Alert_InvalidMaxAccDays") + "','" + rm.GetString("Alert_MaxValue_MaxAccDays_365") + "',";
        str1 = str1 + "'" + rm.GetString("Alert_AppAfterDaysNotZero") + "','" + rm.GetString("Alert_InvalidAppAfterDays") + "','" + rm.GetString("Alert_MaxValue_AppAfterDays_365") + "','" +
            rm.GetString("Alert_CalcFactorNotZero") + "','" + rm.GetString("Alert_InvalidCalcFactor") + "','" + rm.GetString("Alert_MaxValue_CalcFactor_365") + "',";
        str1 = str1 + "'" + rm.GetString("Alert_CalcFactorNotEmpty") + "','" + rm.GetString("Alert_MinWorkDaysNotZero") + "','" + rm.GetString("ALert_InvalidMinWorkDays") + "','" +
            rm.GetString("Alert_MaxValue_WorkDay_365") + "','" + rm.GetString("Alert_MinWorkDaysNotEmpty") + "','" + rm.GetString("Alert_ClickViewButton") + "','" +
            rm.GetString("Alert_Mentioned_Spells") + "'";
        str1 = str1 + ",'" + rm.GetString("Alert_Enter_HalfDayComoff", ci) + "','" + rm.GetString("Alert_Enter_FullDayComoff", ci) + "', '" +
            rm.GetString("Alert_Enter_ValidsDays", ci) + "', '" + rm.GetString("Alert_Vaild_HalfDayComoff", ci) + "', '" + rm.GetString("Alert_SelectValidOptioninabove", ci) + "', '" + rm.GetString("Alert_EnterValidPermissionHours", ci) +
            "');";
        str1 = str1 + "</script>";
        // Registered through the page under the key "SetAlertMessages". The string already carries
        // its own script tags.
        this.RegisterStartupScript("SetAlertMessages", str1);
    }
    /// <summary>
    /// Save flow. LeavePolicy validates and inserts the header, returning 1 on any rejection and 0
    /// after inserting; only then are detail rows written. The detail insert reads the grid rebuilt
    /// by Page_Load, so Session["LeaveTypes"] must still hold the DataSet the rows were built from.
    /// </summary>
    protected void btn_save_Click(object sender, EventArgs e)
    {
        // These check flags are set true before validation. LeavePolicy then overwrites them from
        // each checked row in turn.
        checkApplicableDaysExist = true;
        checkCalcFactorExists = true;
        checkMinWorkedDaysExists = true;

        int count = LeavePolicy();

        // Any result other than 1 means the header row was inserted.
        if ((count) != 1)
        {
            // Takes the highest leave policy ID as the ID of the header just inserted, and
            // attaches the detail rows to it. This works only if that insert produced the highest
            // ID.
            int Max_LPID = objLeave.selectMAXLeavePolicyID();
            LeavePolicyDetails(Max_LPID);

            // Clearing the cache makes the next visit to this page start from the unfiltered
            // leave-type list.
            Session["LeaveTypes"] = null;

            string strPopup;
            strPopup = "";
            strPopup += "<script language='javascript'>";
            strPopup = strPopup + "alert('" + rm.GetString("Alert_LeavePolicysavedsuccessfully", ci) + "');";
            strPopup += "location.replace('TA_UI_MasterLeavePolicyList.aspx');";
            strPopup += "</script>";
            // ScriptManager registration also works for partial postbacks inside the update panel.
            // LeavePolicyDetails registers a script under the same type and key "Alert" for each
            // row it saves.
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strPopup, true);
        }
    }
    /// <summary>
    /// Runs the filtered leave-type query and caches the result for later requests. It then
    /// rebuilds the grid from that result, replacing whatever Page_Load built from the previous
    /// cache.
    /// </summary>
    protected void btn_View_Click(object sender, EventArgs e)
    {
        hdfFilter.Value = "1";
        DataSet ds_NewType = new DataSet();
        // Gender is passed by its display text, while category, type and religion are passed by
        // value.
        ds_NewType = objLeave.SelectLeavePolicyDetails("", Convert.ToString(ddlEmpCatagory.SelectedItem.Value),
            Convert.ToString(ddlEmpType.SelectedItem.Value), Convert.ToString(ddlGender.SelectedItem.Text),
            Convert.ToString(ddlReligion.SelectedItem.Value));
        // Cached so that Page_Load can rebuild identical rows on the next postback, including the
        // save.
        Session["LeaveTypes"] = ds_NewType;

        // These saved filters are what InsertLeavePolicy receives at save time. Gender is stored
        // as text here, whereas first load stores it as a number.
        Session["ddlEmployeeCategory"] = Convert.ToInt16(ddlEmpCatagory.SelectedValue);
        Session["ddlEmployeeType"] = Convert.ToInt16(ddlEmpType.SelectedValue);
        Session["ddlGender"] = Convert.ToString(ddlGender.SelectedItem.Text);
        Session["ddlReligion"] = Convert.ToInt16(ddlReligion.SelectedValue);

        // Removes the header and any rows Page_Load made from the old cache. Without this the grid
        // would hold two header rows and duplicate control IDs.
        tbl_LeavePolicy.Rows.Clear();
        tbl_LeavePolicy.CssClass = "table table-bordered";

        TableHeaderRow Hrow = new TableHeaderRow();

        TableHeaderCell Hcell10 = new TableHeaderCell();
        Hcell10.VerticalAlign = VerticalAlign.Top;
        Hcell10.Width = Unit.Percentage(1);
        Hcell10.CssClass = "lvepo-tblhdr";
        Hcell10.Text = rm.GetString("LeavePolicy_Applicable", ci);
        Hrow.Cells.Add(Hcell10);

        TableHeaderCell Hcell = new TableHeaderCell();
        Hcell.VerticalAlign = VerticalAlign.Top;
        Hcell.Width = Unit.Percentage(1);
        Hcell.CssClass = "lvepo-tblhdr";
        Hcell.Text = rm.GetString("lbl_leavetype", ci);
        Hrow.Cells.Add(Hcell);

        TableHeaderCell Hcell5 = new TableHeaderCell();
        Hcell5.VerticalAlign = VerticalAlign.Top;
        Hcell5.Width = Unit.Percentage(1);
        Hcell5.CssClass = "lvepo-tblhdr lve-tblwid1";
        Hcell5.Text = rm.GetString("LeavePolicy_AppDays", ci);
        Hrow.Cells.Add(Hcell5);

        // Same condition as the row cell below, so the header and data columns line up.
        if ((payrollConfig) != 0)
        {
            TableHeaderCell Hcell16 = new TableHeaderCell();
            Hcell16.VerticalAlign = VerticalAlign.Top;
            Hcell16.CssClass = "lvepo-tblhdr lve-tblwid1";
            Hcell16.Width = Unit.Percentage(1);
            Hcell16.Text = rm.GetString("LeavePolicy_MaxDaysPerMon", ci);
            Hrow.Cells.Add(Hcell16);
        }

        TableHeaderCell Hcell7 = new TableHeaderCell();
        Hcell7.VerticalAlign = VerticalAlign.Top;
        Hcell7.Width = Unit.Percentage(1);
        Hcell7.CssClass = "lvepo-tblhdr lve-tblwid1";
        Hcell7.Text = rm.GetString("LeavePolicy_MaxDaysPerSpell", ci);
        Hrow.Cells.Add(Hcell7);

        TableHeaderCell Hcell6 = new TableHeaderCell();
        Hcell6.VerticalAlign = VerticalAlign.Top;
        Hcell6.Width = Unit.Percentage(1);
        Hcell6.CssClass = "lvepo-tblhdr lve-tblwid1";
        Hcell6.Text = rm.GetString("LeavePolicy_MinDaysPerSpell", ci);
        Hrow.Cells.Add(Hcell6);

        TableHeaderCell Hcell8 = new TableHeaderCell();
        Hcell8.VerticalAlign = VerticalAlign.Top;
        Hcell8.Width = Unit.Percentage(1);
        Hcell8.CssClass = "lvepo-tblhdr";
        Hcell8.Text = rm.GetString("LeavePlicy_SpellsPeryear", ci);
        Hrow.Cells.Add(Hcell8);

        TableHeaderCell Hcell14 = new TableHeaderCell();
        Hcell14.VerticalAlign = VerticalAlign.Top;
        Hcell14.Width = Unit.Percentage(1);
        Hcell14.CssClass = "lvepo-tblhdr";
        Hcell14.Text = rm.GetString("lbl_LOP", ci);
        Hrow.Cells.Add(Hcell14);

        TableHeaderCell Hcell13 = new TableHeaderCell();
        Hcell13.VerticalAlign = VerticalAlign.Top;
        Hcell13.Width = Unit.Percentage(1);
        Hcell13.CssClass = "lvepo-tblhdr";
        Hcell13.Text = rm.GetString("LeavePolicy_MaxLOP", ci);
        Hrow.Cells.Add(Hcell13);

        TableHeaderCell Hcell4 = new TableHeaderCell();
        Hcell4.VerticalAlign = VerticalAlign.Top;
        Hcell4.Width = Unit.Percentage(1);
        Hcell4.HorizontalAlign = HorizontalAlign.Center;
        Hcell4.CssClass = "lvepo-tblhdr lve-tblwid2";
        Hcell4.Text = rm.GetString("LeavePolicy_CountWeekoff", ci);
        Hrow.Cells.Add(Hcell4);

        TableHeaderCell Hcell11 = new TableHeaderCell();
        Hcell11.VerticalAlign = VerticalAlign.Top;
        Hcell11.Width = Unit.Percentage(1);
        Hcell11.CssClass = "lvepo-tblhdr";
        Hcell11.Text = rm.GetString("LeavePlocy_Borrow", ci);
        Hrow.Cells.Add(Hcell11);

        TableHeaderCell Hcell12 = new TableHeaderCell();
        Hcell12.VerticalAlign = VerticalAlign.Top;
        Hcell12.Width = Unit.Percentage(1);
        Hcell12.CssClass = "lvepo-tblhdr";
        Hcell12.Text = rm.GetString("LeavePolicy_CarryOver", ci);
        Hrow.Cells.Add(Hcell12);

        TableHeaderCell Hcell15 = new TableHeaderCell();
        Hcell15.VerticalAlign = VerticalAlign.Top;
        Hcell15.Width = Unit.Percentage(1);
        Hcell15.CssClass = "lvepo-tblhdr";
        Hcell15.Text = rm.GetString("LeavePolicy_MaxAccDays", ci);
        Hrow.Cells.Add(Hcell15);

        TableHeaderCell Hcell10000 = new TableHeaderCell();
        Hcell10000.VerticalAlign = VerticalAlign.Top;
        Hcell10000.Width = Unit.Percentage(1);
        Hcell10000.CssClass = "lvepo-tblhdr";
        Hcell10000.Text = rm.GetString("LeavePolicy_Encash", ci);
        Hrow.Cells.Add(Hcell10000);

        TableHeaderCell Hcell18 = new TableHeaderCell();
        Hcell18.VerticalAlign = VerticalAlign.Top;
        Hcell18.Width = Unit.Percentage(1);
        Hcell18.CssClass = "lvepo-tblhdr lve-tblwid1";
        Hcell18.Text = rm.GetString("LeavePolicy_ApplAfterDays", ci);
        Hrow.Cells.Add(Hcell18);

        TableHeaderCell Hcell19 = new TableHeaderCell();
        Hcell19.VerticalAlign = VerticalAlign.Top;
        Hcell19.Width = Unit.Percentage(1);
        Hcell19.Visible = true;
        Hcell19.CssClass = "lvepo-tblhdr";
        Hcell19.Text = rm.GetString("LeavePolicy_CalcFactor", ci);
        Hrow.Cells.Add(Hcell19);

        TableHeaderCell Hcell2 = new TableHeaderCell();
        Hcell2.VerticalAlign = VerticalAlign.Top;
        Hcell2.Width = Unit.Percentage(1);
        Hcell2.CssClass = "lvepo-tblhdr";
        Hcell2.Text = rm.GetString("LeavePolicy_MinWorkDays", ci);
        Hrow.Cells.Add(Hcell2);

        TableHeaderCell Hcell3 = new TableHeaderCell();
        Hcell3.VerticalAlign = VerticalAlign.Top;
        Hcell3.Width = Unit.Percentage(1);
        Hcell3.Visible = true;
        Hcell3.CssClass = "lvepo-tblhdr";
        Hcell3.Text = rm.GetString("lblCountFactor", ci);
        Hrow.Cells.Add(Hcell3);

        tbl_LeavePolicy.Rows.Add(Hrow);
        PH_DynmCtrl.Controls.Add(tbl_LeavePolicy);

        // When the query returns no tables, only the header is built and visibility is left as it
        // was. When it returns a table with no rows, the user is told and the grid hidden.
        if (ds_NewType.Tables.Count > 0)
        {
            if ((ds_NewType != null) && (ds_NewType.Tables[0].Rows.Count > 0))
            {
                // Numbering from 1 again, so that each ID suffix equals the row's index under the
                // header.
                int j = 1;
                foreach (DataRow dr in ds_NewType.Tables[0].Rows)
                {
                    ViewState["RowCount"] = ds_NewType.Tables[0].Rows.Count;

                    TableRow workCell1 = new TableRow();

                    TableCell cell10 = new TableCell();
                    cell10.HorizontalAlign = HorizontalAlign.Center;
                    CheckBox Select = new CheckBox();
                    Select.ID = "Applicable" + j;
                    Select.Text = " ";
                    Select.CssClass = "checkboxLeave checkboxLeave-primary";
                    Select.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;padding-top:10px;min-height: 17px;");
                    cell10.Controls.Add(Select);
                    workCell1.CssClass = "lve-text lve-potablebg";
                    workCell1.Cells.Add(cell10);

                    TableCell cell0 = new TableCell();
                    cell0.Text = Convert.ToString(dr["LeaveType"]);
                    cell0.CssClass = "lve-clsl";
                    workCell1.Cells.Add(cell0);

                    TableCell cell1 = new TableCell();
                    cell1.HorizontalAlign = HorizontalAlign.Center;
                    TextBox total = new TextBox();
                    total.ID = "total" + j;
                    // This builder allows a decimal point and five characters for applicable days.
                    // The Page_Load rebuild sets number_only and three, and that rebuild's
                    // attributes are the ones rendered after any later postback.
                    total.Attributes.Add("onkeypress", "return number_dot(event,this);");
                    total.Attributes.Add("onpaste", "return false;");
                    total.Attributes.Add("ondrop", "return false;");
                    total.MaxLength = 5;
                    total.CssClass = "form-control lve-form1";

                    if (Convert.ToString(dr["CountFactor"]) == "True")
                    {
                        total.Enabled = false;
                    }

                    cell1.Controls.Add(total);
                    workCell1.Cells.Add(cell1);

                    if ((payrollConfig) != 0)
                    {
                        TableCell cell111 = new TableCell();
                        cell111.HorizontalAlign = HorizontalAlign.Center;
                        TextBox MaxDaysPerMonth = new TextBox();
                        MaxDaysPerMonth.ID = "MaxDaysPerMonth" + j;
                        MaxDaysPerMonth.Attributes.Add("onkeypress", "return number_dot(event,this);");
                        MaxDaysPerMonth.Attributes.Add("onpaste", "return false;");
                        MaxDaysPerMonth.Attributes.Add("ondrop", "return false;");
                        MaxDaysPerMonth.MaxLength = 5;
                        MaxDaysPerMonth.CssClass = "form-control lve-form1";
                        cell111.Controls.Add(MaxDaysPerMonth);
                        workCell1.Cells.Add(cell111);
                    }

                    TableCell cell2 = new TableCell();
                    cell2.HorizontalAlign = HorizontalAlign.Center;
                    TextBox Max = new TextBox();
                    Max.ID = "Max" + j;
                    Max.Attributes.Add("onkeypress", "return number_dot(event,this);");
                    Max.Attributes.Add("onpaste", "return false;");
                    Max.Attributes.Add("ondrop", "return false;");
                    Max.MaxLength = 5;
                    Max.CssClass = "form-control lve-form1";
                    cell2.Controls.Add(Max);
                    workCell1.Cells.Add(cell2);

                    TableCell cell3 = new TableCell();
                    cell3.HorizontalAlign = HorizontalAlign.Center;
                    TextBox Min = new TextBox();
                    Min.ID = "Min" + j;
                    Min.Attributes.Add("onkeypress", "return number_dot(event,this);");
                    // Only this builder adds the onblur call, which passes the row number to
                    // SpellsPerYear_fn when the minimum days box loses focus.
                    Min.Attributes.Add("onblur", "return SpellsPerYear_fn(this," + j + ");");
                    Min.Attributes.Add("onpaste", "return false;");
                    Min.Attributes.Add("ondrop", "return false;");
                    Min.MaxLength = 5;
                    Min.CssClass = "form-control lve-form1";
                    cell3.Controls.Add(Min);
                    workCell1.Cells.Add(cell3);

                    TableCell cell4 = new TableCell();
                    cell4.HorizontalAlign = HorizontalAlign.Center;
                    TextBox Spell = new TextBox();
                    Spell.ID = "Spell" + j;
                    Spell.Attributes.Add("onkeypress", "return number_only(event,this);");
                    Spell.Attributes.Add("onpaste", "return false;");
                    Spell.Attributes.Add("ondrop", "return false;");
                    // Spells per year allows three characters in this builder and two in the
                    // Page_Load rebuild.
                    Spell.MaxLength = 3;
                    Spell.CssClass = "form-control lve-form1";
                    cell4.Controls.Add(Spell);
                    workCell1.Cells.Add(cell4);

                    TableCell cell5 = new TableCell();
                    cell5.HorizontalAlign = HorizontalAlign.Center;
                    RadioButtonList Loss = new RadioButtonList();
                    Loss.ID = "Loss" + j;
                    cell5.Style.Add("padding-left", "20px");
                    ListItem li1 = new ListItem();
                    li1.Text = rm.GetString("ShiftSetting_Yes", ci);
                    li1.Value = "1";
                    li1.Attributes.Add("onclick", "return chkRadiobut(" + j + ",'1');");
                    ListItem li2 = new ListItem();
                    li2.Selected = true;
                    li2.Text = rm.GetString("ShiftSetting_No", ci);
                    li2.Value = "0";
                    Loss.Items.Add(li1);
                    Loss.Items.Add(li2);
                    Loss.CssClass = "radioPolicy radioPolicy-primary";
                    Loss.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;padding-right:0px");
                    li2.Attributes.Add("onclick", "return chkRadiobut(" + j + ",'0');");
                    cell5.Controls.Add(Loss);
                    workCell1.Cells.Add(cell5);

                    TableCell cell6 = new TableCell();
                    cell6.HorizontalAlign = HorizontalAlign.Center;
                    TextBox MaxLOP = new TextBox();
                    MaxLOP.ID = "MaxLOP" + j;
                    MaxLOP.Attributes.Add("onkeypress", "return number_dot(event,this);");
                    MaxLOP.Attributes.Add("onpaste", "return false;");
                    MaxLOP.Attributes.Add("ondrop", "return false;");
                    MaxLOP.MaxLength = 5;
                    MaxLOP.CssClass = "form-control lve-form1";
                    MaxLOP.Enabled = false;
                    cell6.Controls.Add(MaxLOP);
                    workCell1.Cells.Add(cell6);

                    TableCell cell7 = new TableCell();
                    CheckBox HB = new CheckBox();
                    HB.ID = "chkBefore" + j;
                    HB.CssClass = "checkbox checkbox-primary holiday-chkbox";
                    HB.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;min-height:17px");
                    HB.Text = rm.GetString("LeavePolicy_Before", ci);

                    CheckBox AB = new CheckBox();
                    AB.ID = "chkAfter" + j;
                    AB.CssClass = "checkbox checkbox-primary holiday-chkbox";
                    AB.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;min-height:17px");
                    AB.Text = rm.GetString("LeavePolicy_After", ci);

                    CheckBox BB = new CheckBox();
                    BB.ID = "chkInter" + j;
                    BB.CssClass = "checkbox checkbox-primary holiday-chkbox";
                    BB.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;min-height:17px");
                    BB.Text = rm.GetString("LeavePolicy_Intervening", ci);

                    cell7.Controls.Add(HB);
                    cell7.Controls.Add(AB);
                    cell7.Controls.Add(BB);
                    workCell1.Cells.Add(cell7);

                    TableCell cell8 = new TableCell();
                    cell8.HorizontalAlign = HorizontalAlign.Center;
                    CheckBox Borrow = new CheckBox();
                    Borrow.ID = "Borrow" + j;
                    Borrow.Text = " ";
                    Borrow.CssClass = "checkboxLeave checkboxLeave-primary LeavePolicyCheckbox";
                    cell8.Controls.Add(Borrow);
                    workCell1.Cells.Add(cell8);

                    TableCell cell9 = new TableCell();
                    cell9.HorizontalAlign = HorizontalAlign.Center;
                    CheckBox Carry = new CheckBox();
                    Carry.ID = "Carry" + j;
                    Carry.Text = " ";
                    Carry.CssClass = "checkboxLeave checkboxLeave-primary LeavePolicyCheckbox";
                    cell9.Controls.Add(Carry);
                    workCell1.Cells.Add(cell9);

                    TableCell cell10000 = new TableCell();
                    cell10000.HorizontalAlign = HorizontalAlign.Center;
                    TextBox Acc = new TextBox();
                    Acc.ID = "Acc" + j;
                    Acc.MaxLength = 5;
                    Acc.Attributes.Add("onkeypress", "return number_dot(event,this);");
                    Acc.Attributes.Add("onpaste", "return false;");
                    Acc.Attributes.Add("ondrop", "return false;");
                    Acc.MaxLength = 5;
                    Acc.CssClass = "form-control  lve-form1";
                    cell10000.Controls.Add(Acc);
                    workCell1.Cells.Add(cell10000);

                    TableCell cell11 = new TableCell();
                    cell11.HorizontalAlign = HorizontalAlign.Center;
                    CheckBox Encash = new CheckBox();
                    Encash.ID = "Encash" + j;
                    Encash.Text = " ";
                    Encash.CssClass = "checkboxLeave checkboxLeave-primary LeavePolicyCheckbox";
                    cell11.Controls.Add(Encash);
                    workCell1.Cells.Add(cell11);

                    TableCell cell12 = new TableCell();
                    cell12.HorizontalAlign = HorizontalAlign.Center;
                    TextBox AppAfter = new TextBox();
                    AppAfter.ID = "AppAfter" + j;
                    AppAfter.Attributes.Add("onkeypress", "return number_dot(event,this);");
                    AppAfter.Attributes.Add("onpaste", "return false;");
                    AppAfter.Attributes.Add("ondrop", "return false;");
                    AppAfter.MaxLength = 5;
                    AppAfter.CssClass = "form-control  lve-form1";
                    cell12.Controls.Add(AppAfter);
                    workCell1.Cells.Add(cell12);

                    TableCell cell13 = new TableCell();
                    cell13.Visible = true;
                    cell13.HorizontalAlign = HorizontalAlign.Center;
                    TextBox calcFactor = new TextBox();
                    calcFactor.ID = "calcFactor" + j;
                    calcFactor.Attributes.Add("onkeypress", "return number_dot(event,this);");
                    calcFactor.Attributes.Add("onpaste", "return false;");
                    calcFactor.Attributes.Add("ondrop", "return false;");
                    calcFactor.MaxLength = 5;
                    calcFactor.CssClass = "form-control  lve-form1";

                    if (Convert.ToString(dr["CountFactor"]) == "False")
                    {
                        calcFactor.Enabled = false;
                    }

                    cell13.Controls.Add(calcFactor);
                    workCell1.Cells.Add(cell13);

                    TableCell cell14 = new TableCell();
                    cell14.Visible = true;
                    cell14.HorizontalAlign = HorizontalAlign.Center;
                    TextBox MinWorkedDays = new TextBox();
                    MinWorkedDays.ID = "MinWorkedDays" + j;
                    MinWorkedDays.Attributes.Add("onkeypress", "return number_dot(event,this);");
                    MinWorkedDays.Attributes.Add("onpaste", "return false;");
                    MinWorkedDays.Attributes.Add("ondrop", "return false;");
                    MinWorkedDays.MaxLength = 5;
                    MinWorkedDays.CssClass = "form-control  lve-form1";

                    if (Convert.ToString(dr["CountFactor"]) == "False")
                    {
                        MinWorkedDays.Enabled = false;
                    }

                    cell14.Controls.Add(MinWorkedDays);
                    workCell1.Cells.Add(cell14);

                    TableCell cell15 = new TableCell();
                    cell15.Visible = true;
                    CheckBox WeekDays = new CheckBox();
                    WeekDays.ID = "chkWeekDays" + j;
                    WeekDays.CssClass = "checkbox checkbox-primary holiday-chkbox";
                    WeekDays.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;min-height:17px");
                    WeekDays.Text = rm.GetString("LeavePolicy_WkDay", ci);

                    CheckBox WeekOff = new CheckBox();
                    WeekOff.ID = "chkWeekOff" + j;
                    WeekOff.Text = rm.GetString("LeavePolicy_WkOff", ci);
                    WeekOff.CssClass = "checkbox checkbox-primary holiday-chkbox";
                    WeekOff.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;min-height:17px");

                    CheckBox Leave = new CheckBox();
                    Leave.ID = "chkLeave" + j;
                    Leave.Text = rm.GetString("LeaveApplication_Leave", ci);
                    Leave.CssClass = "checkbox checkbox-primary holiday-chkbox";
                    Leave.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;min-height:17px");

                    CheckBox Holidays = new CheckBox();
                    Holidays.ID = "chkHolidays" + j;
                    Holidays.Text = rm.GetString("Menu_Masters_Holidays", ci);
                    Holidays.CssClass = "checkbox checkbox-primary holiday-chkbox";
                    Holidays.Attributes.Add("style", "margin-top:0px;margin-bottom:0px;min-height:17px");

                    if (Convert.ToString(dr["CountFactor"]) == "False")
                    {
                        WeekDays.Enabled = false;
                        WeekOff.Enabled = false;
                        Leave.Enabled = false;
                        Holidays.Enabled = false;
                    }
                    else
                    {
                        WeekDays.Checked = true;
                        WeekDays.Enabled = false;
                    }

                    cell15.Controls.Add(WeekDays);
                    cell15.Controls.Add(WeekOff);
                    cell15.Controls.Add(Leave);
                    cell15.Controls.Add(Holidays);
                    workCell1.Cells.Add(cell15);

                    TableCell cell16 = new TableCell();
                    Label LType = new Label();
                    LType.ID = "Type_ID" + j;
                    LType.Text = Convert.ToString(dr[0]);
                    cell16.Controls.Add(LType);
                    workCell1.Cells.Add(cell16);
                    cell16.Visible = false;

                    TableCell cell17 = new TableCell();
                    HiddenField hdnCountFactor = new HiddenField();
                    hdnCountFactor.ID = "hdnCountFactor" + j;
                    if (Convert.ToString(dr["CountFactor"]) == "True")
                    {
                        hdnCountFactor.Value = "True";
                    }
                    else
                    {
                        hdnCountFactor.Value = "False";
                    }
                    cell17.Controls.Add(hdnCountFactor);
                    cell17.Attributes.Add("style", "display:none");
                    workCell1.Cells.Add(cell17);

                    tbl_LeavePolicy.Rows.Add(workCell1);
                    hdnLeaveCount.Value = Convert.ToString(j);
                    j++;
                }
                // Setting NotInCategory to true makes every following Page_Load rebuild these rows
                // from Session["LeaveTypes"]. That rebuild is what lets the save handler find and
                // read them.
                tbl_LeavePolicy.EnableViewState = true;
                PH_DynmCtrlDiv.Visible = true;
                ViewState["NotInCategory"] = true;
            }
            else
            {
                // With no leave types for the chosen filters, NotInCategory is set false so the
                // next Page_Load builds only the hidden header. hdfFilter is set to "-1".
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_ThereIsNoRecordInThisCategory", ci) + "');", true);
                PH_DynmCtrlDiv.Visible = false;
                hdnLeaveCount.Value = "0";
                ViewState["NotInCategory"] = false;
                hdfFilter.Value = "-1";
            }
        }
    }
    /// <summary>
    /// Dropping the cached leave types means a later visit starts from the unfiltered list, not
    /// from the last search.
    /// </summary>
    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        Session["LeaveTypes"] = null;
        Response.Redirect("TA_UI_MasterLeavePolicyList.aspx");
    }
    /// <summary>
    /// Fills the category, type and religion dropdowns. A query that returns no rows leaves that
    /// dropdown with its markup items. Gender is not bound here.
    /// </summary>
    private void BindingEmployeeCategoryandType()
    {
        DataSet datasetCategoryType = new DataSet();
        datasetCategoryType = objEmployeeEventData.SelectCategoryDetailsEmployee("");

        if (datasetCategoryType != null)
        {
            // Tables[0] is read right after the null check, so each query must return at least one
            // table when it returns a DataSet.
            if (datasetCategoryType.Tables[0].Rows.Count > 0)
            {
                ddlEmpCatagory.DataSource = datasetCategoryType;
                ddlEmpCatagory.DataTextField = "CategoryName";
                ddlEmpCatagory.DataValueField = "CategoryId";
                ddlEmpCatagory.DataBind();
            }
            // DataBind has already copied the rows into list items, so the DataSet is no longer
            // needed.
            datasetCategoryType.Dispose();
            // Each item gets a title equal to its text, so long names can be read on hover.
            foreach (ListItem li in ddlEmpCatagory.Items)
                li.Attributes.Add("title", li.Text);
        }

        DataSet datasettype = new DataSet();
        datasettype = objEmployeeEventData.SelectTypeDetailsEmployee("");

        if (datasettype != null)
        {
            if (datasettype.Tables[0].Rows.Count > 0)
            {
                ddlEmpType.DataSource = datasettype;
                ddlEmpType.DataTextField = "TypeName";
                ddlEmpType.DataValueField = "TypeId";
                ddlEmpType.DataBind();
            }
            datasettype.Dispose();
            foreach (ListItem li in ddlEmpType.Items)
                li.Attributes.Add("title", li.Text);
        }

        DataSet datasetRel = new DataSet();
        datasetRel = objEmployeeEventData.SelectReligion();

        if (datasetRel != null)
        {
            if (datasetRel.Tables[0].Rows.Count > 0)
            {
                ddlReligion.DataSource = datasetRel;
                ddlReligion.DataTextField = "Name";
                ddlReligion.DataValueField = "Id";
                ddlReligion.DataBind();
            }
            datasetRel.Dispose();
            foreach (ListItem li in ddlReligion.Items)
                li.Attributes.Add("title", li.Text);
        }
    }

    /// <summary>
    /// Per-request validation state shared by btn_save_Click, LeavePolicy and LeavePolicyDetails.
    /// Each pass of LeavePolicy's row loop overwrites these flags from the current checked row, so
    /// they only describe the last row checked.
    /// </summary>
    bool checkApplicableDaysExist;
    /// <summary>
    /// Set from the current row's Applicable box in both save loops. LeavePolicyDetails inserts a
    /// detail row only while it is true.
    /// </summary>
    bool blApplicable;
    bool checkMaxDaysSpellExist;
    bool checkMinDaysSpellExist;
    bool checkSpellPerYearExist;
    bool checkCalcFactorExists;
    bool checkMinWorkedDaysExists;

    /// <summary>
    /// Reads the header settings and checks that the name is unused. It then requires at least one
    /// checked leave type, validates each checked row, and caps the combined days at 365 before
    /// inserting the header. It returns 1 after showing an alert on any rejection, and 0 after the
    /// insert.
    /// </summary>
    private int LeavePolicy()
    {
        int Count = 0;

        int OTHourType;
        int OTDayType;

        string FullDayComoff, HalfDayComoff;

        int ValidsDays = 0;

        string PolicyName = txt_PolicyName.Text;
        string strPermissionHours = txt_MaxHrsMonth.Text.Trim();
        // Blank instances count as 0. Any other text must be an integer, or Convert.ToInt32
        // throws.
        int InstancesPerMonth;
        if (txt_MaxInstances.Text.Trim() == "")
        {
            InstancesPerMonth = 0;
        }
        else
        {
            InstancesPerMonth = Convert.ToInt32(txt_MaxInstances.Text.Trim());
        }
        // The per-instance hours come from the hidden field, trimmed.
        string strPermissionHoursPerInstance = txt_MaxHrsInstanceHdn.Value.Trim();

        // The Before and After permission flags become 1 or 0 for the insert. Both are forced to 0
        // below when permission is off.
        int Before;
        if (chkBeforeLeave.Checked == true)
        {
            Before = 1;
        }
        else
        {
            Before = 0;
        }

        int After;
        if (chkAfterLeave.Checked == true)
        {
            After = 1;
        }
        else
        {
            After = 0;
        }

        // Unchecking permission wipes every permission value, so text left in those boxes is never
        // saved.
        if (chkPermission.Checked == false)
        {
            strPermissionHours = string.Empty;
            strPermissionHoursPerInstance = string.Empty;
            InstancesPerMonth = 0;
            Before = 0;
            After = 0;
        }

        // Without comp-off, the type flags, validity days and both hour thresholds are saved as 0
        // or empty.
        if (chkOverTimeType.Checked == false)
        {
            OTHourType = 0;
            OTDayType = 0;
            ValidsDays = 0;
            FullDayComoff = string.Empty;
            HalfDayComoff = string.Empty;
        }
        else
        {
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

            // Convert.ToInt32 needs numeric text here. Unlike the instances field, a blank
            // validity entry is not mapped to 0.
            ValidsDays = Convert.ToInt32(txtValidsDays.Text);

            FullDayComoff = Convert.ToString(txtFullDayComoff.Text).Trim();

            HalfDayComoff = Convert.ToString(txtHalfDayComoff.Text).Trim();
        }

        // LeavePolicyName returning 0 is taken to mean no existing policy has this name. Any other
        // result gives the duplicate-name alert.
        if (objLeave.LeavePolicyName(PolicyName) == 0)
        {
            int isnotempty = 0;
            CheckBox ch = new CheckBox();
            HiddenField hdnCountFactor = new HiddenField();
            // Starts at 1 to skip the header. Each row's checkbox ID carries the same index as the
            // row.
            for (int p = 1; p < tbl_LeavePolicy.Rows.Count; p++)
            {
                ch = (CheckBox)tbl_LeavePolicy.Rows[p].FindControl("Applicable" + p);
                if (ch.Checked == true)
                {
                    isnotempty++;
                }
            }
            // For example, rows 1 and 3 checked gives isnotempty = 2 and validation continues. No
            // rows checked gives the apply-leave alert and no insert.
            if ((isnotempty) > 0)
            {

                TextBox total = new TextBox();
                TextBox Max = new TextBox();
                TextBox Min = new TextBox();
                TextBox Spell = new TextBox();
                TextBox MaxLOP = new TextBox();
                TextBox calcFactor = new TextBox();
                TextBox MinWorkedDays = new TextBox();

                // Totals over checked rows only. applicableDaysSum and maxLOPSum feed the 365-day
                // limit after the loop.
                float applicableDaysSum = 0;
                float maxLOPSum = 0;
                float totalDays = 0;
                float TotalDays;
                float MaxDays = 0;
                float MinDays = 0;
                float SpellsPerYear = 0;
                float tempcalcFactor = 0;
                float tempMinWorkedDays = 0;
                float maxLOPDays;

                // Reads every row's fields, but the rules below apply only to checked rows. Blank
                // boxes count as 0, and non-numeric text makes Convert.ToSingle throw.
                for (int j = 1; j < tbl_LeavePolicy.Rows.Count; j++)
                {
                    ch = (CheckBox)tbl_LeavePolicy.Rows[j].FindControl("Applicable" + j);
                    hdnCountFactor = (HiddenField)tbl_LeavePolicy.Rows[j].FindControl("hdnCountFactor" + j);

                    if (ch.Checked == true)
                    {
                        blApplicable = true;
                    }
                    else
                    {
                        blApplicable = false;
                    }

                    total = (TextBox)tbl_LeavePolicy.Rows[j].FindControl("total" + j);
                    if (total.Text.Trim() == "")
                    {
                        totalDays = 0;
                    }
                    else
                    {
                        totalDays = Convert.ToSingle(total.Text.Trim());
                    }

                    Max = (TextBox)tbl_LeavePolicy.Rows[j].FindControl("Max" + j);
                    if (Max.Text.Trim() == "")
                    {
                        MaxDays = 0;
                    }
                    else
                    {
                        MaxDays = Convert.ToSingle(Max.Text.Trim());
                    }
                    Min = (TextBox)tbl_LeavePolicy.Rows[j].FindControl("Min" + j);
                    if (Min.Text.Trim() == "")
                    {
                        MinDays = 0;
                    }
                    else
                    {
                        MinDays = Convert.ToSingle(Min.Text.Trim());
                    }

                    Spell = (TextBox)tbl_LeavePolicy.Rows[j].FindControl("Spell" + j);
                    if (Spell.Text.Trim() == "")
                    {
                        SpellsPerYear = 0;
                    }
                    else
                    {
                        SpellsPerYear = Convert.ToSingle(Spell.Text.Trim());
                    }

                    MaxLOP = (TextBox)tbl_LeavePolicy.Rows[j].FindControl("MaxLOP" + j);
                    if (MaxLOP.Text.Trim() == "")
                    {
                        maxLOPDays = 0;
                    }
                    else
                    {
                        maxLOPDays = Convert.ToSingle(MaxLOP.Text.Trim());
                    }

                    calcFactor = (TextBox)tbl_LeavePolicy.Rows[j].FindControl("calcFactor" + j);
                    if (calcFactor.Text.Trim() == "")
                    {
                        tempcalcFactor = 0;
                    }
                    else
                    {
                        tempcalcFactor = Convert.ToSingle(calcFactor.Text.Trim());
                    }

                    MinWorkedDays = (TextBox)tbl_LeavePolicy.Rows[j].FindControl("MinWorkedDays" + j);
                    if (MinWorkedDays.Text.Trim() == "")
                    {
                        tempMinWorkedDays = 0;
                    }
                    else
                    {
                        tempMinWorkedDays = Convert.ToSingle(MinWorkedDays.Text.Trim());
                    }

                    if (ch.Checked == true)
                    {
                        // Only non-zero applicable days are added to the sum. Count-factor rows
                        // have that box disabled and left blank, so they add 0.
                        if (totalDays == 0 || totalDays == 0.0)
                        {
                            checkApplicableDaysExist = false;
                        }
                        else
                        {
                            checkApplicableDaysExist = true;
                            applicableDaysSum += totalDays;
                        }

                        // Max LOP is added whenever the box has a value, whatever the Loss-of-pay
                        // choice.
                        if (maxLOPDays != 0)
                        {
                            maxLOPSum += maxLOPDays;
                        }

                        if (MaxDays == 0 || MaxDays == 0.0)
                        {
                            checkMaxDaysSpellExist = false;
                        }
                        else
                        {
                            checkMaxDaysSpellExist = true;
                        }

                        if (MinDays == 0 || MinDays == 0.0)
                        {
                            checkMinDaysSpellExist = false;
                        }
                        else
                        {
                            checkMinDaysSpellExist = true;
                        }

                        if (SpellsPerYear == 0 || SpellsPerYear == 0.0)
                        {
                            checkSpellPerYearExist = false;
                        }
                        else
                        {
                            checkSpellPerYearExist = true;
                        }

                        if (tempcalcFactor == 0 || tempcalcFactor == 0.0)
                        {
                            checkCalcFactorExists = false;
                        }
                        else
                        {
                            checkCalcFactorExists = true;
                        }

                        if (tempMinWorkedDays == 0 || tempMinWorkedDays == 0.0)
                        {
                            checkMinWorkedDaysExists = false;
                        }
                        else
                        {
                            checkMinWorkedDaysExists = true;
                        }

                        // Non-count-factor rows need applicable days, max and min days per spell,
                        // and spells per year. The first missing value triggers its alert and
                        // stops the whole save, so nothing is inserted.
                        if (hdnCountFactor.Value == "False")
                        {
                            if (checkApplicableDaysExist == false)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_ApplicableDaysShouldNotBeEmptyorZero", ci) + "');", true);
                                Count = 1;
                                return 1;
                            }
                            else if (checkMaxDaysSpellExist == false)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_MaxDaysPerSpellShouldNotBeEmptyorZero", ci) + "');", true);
                                Count = 1;
                                return 1;
                            }
                            else if (checkMinDaysSpellExist == false)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_MinDaysPerSpellShouldNotBeEmptyorZero", ci) + "');", true);
                                Count = 1;
                                return 1;
                            }
                            else if (checkSpellPerYearExist == false)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_SpellPerYearShouldNotBeEmptyorZero", ci) + "');", true);
                                Count = 1;
                                return 1;
                            }
                        }
                        else if (hdnCountFactor.Value == "True")
                        {
                            if (checkMaxDaysSpellExist == false)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_MaxDaysPerSpellShouldNotBeEmptyorZero", ci) + "');", true);
                                Count = 1;
                                return 1;
                            }
                            else if (checkMinDaysSpellExist == false)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_MinDaysPerSpellShouldNotBeEmptyorZero", ci) + "');", true);
                                Count = 1;
                                return 1;
                            }
                            else if (checkSpellPerYearExist == false)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_SpellPerYearShouldNotBeEmptyorZero", ci) + "');", true);
                                Count = 1;
                                return 1;
                            }
                            else if (checkCalcFactorExists == false)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_CalculationFactorShouldNotBeEmptyorZero", ci) + "');", true);
                                Count = 1;
                                return 1;
                            }
                            else if (checkMinWorkedDaysExists == false)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_MinimumWorkedDaysShouldNotBeEmptyorZero", ci) + "');", true);
                                Count = 1;
                                return 1;
                            }
                            else if (tempMinWorkedDays > 0 && tempcalcFactor > 0)
                            {
                                if (tempcalcFactor > tempMinWorkedDays)
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_CalcfactorshouldbelesserthanMinimumworkeddays", ci) + "');", true);
                                    Count = 1;
                                    return 1;
                                }
                            }
                        }
                    }
                }

                // For example, checked rows with 200 and 150 applicable days plus 20 max LOP total
                // 370. That is over 365, so the save is blocked; the limit applies to the sum
                // across all checked types.
                TotalDays = applicableDaysSum + maxLOPSum;

                if (TotalDays > 365)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_Totalleavedaysshouldnotbegreaterthan365", ci) + "');", true);
                    Count = 1;
                    return 1;
                }

                // The filters come from the Session keys set on first load or by View, not from
                // the dropdowns' current selection. Gender is converted to text whichever form was
                // stored.
                objLeave.InsertLeavePolicy(PolicyName, strPermissionHours, InstancesPerMonth, strPermissionHoursPerInstance, EmployeeID, Before, After, OTHourType, OTDayType, FullDayComoff, (int)Convert.ToInt16(Session["ddlEmployeeCategory"]), (int)Convert.ToInt16(Session["ddlEmployeeType"]), Convert.ToString(Session["ddlGender"]), (int)Convert.ToInt16(Session["ddlReligion"]), HalfDayComoff, ValidsDays);
            }
            else
            {
                // No leave type was checked, so nothing is inserted.
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_ApplyLeaveForLeavePolicy", ci) + "');", true);
                Count = 1;
            }
        }
        else
        {
            // The name is already in use, so nothing is inserted.
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_PolicyNameAlreadyExists", ci) + "');", true);
            Count = 1;
        }
        return Count;
    }

    /// <summary>
    /// Inserts one detail row per checked leave type under Max_LPID, reading each control again by
    /// its row-numbered ID; blank numeric boxes become 0. It runs after the header insert, so an
    /// early return leaves the header with only the rows inserted before it.
    /// </summary>
    private void LeavePolicyDetails(int Max_LPID)
    {
        CheckBox ch = new CheckBox();
        HiddenField hdnCountFactor = new HiddenField();
        TextBox total = new TextBox();
        for (int j = 1; j < tbl_LeavePolicy.Rows.Count; j++)
        {
            ch = (CheckBox)tbl_LeavePolicy.Rows[j].FindControl("Applicable" + j);
            hdnCountFactor = (HiddenField)tbl_LeavePolicy.Rows[j].FindControl("hdnCountFactor" + j);

            if (ch.Checked == true)
            {
                blApplicable = true;
            }
            else
            {
                blApplicable = false;
            }

            total = (TextBox)tbl_LeavePolicy.Rows[j].FindControl("total" + j);
            float totalDays;
            if (total.Text.Trim() == "")
            {
                totalDays = 0;
            }
            else
            {
                totalDays = Convert.ToSingle(total.Text.Trim());
            }

            // A checked non-count-factor row with zero applicable days ends the method here.
            // LeavePolicy already rejects that case before the header is saved.
            if (ch.Checked == true)
            {
                if (totalDays == 0 || totalDays == 0.0)
                {
                    if (hdnCountFactor.Value == "False")
                    {
                        checkApplicableDaysExist = false;
                        return;
                    }
                }
            }

            float MaxDaysPerMonth = 0;
            // The monthly cap is looked up only when the column was built. Otherwise FindControl
            // would find no such box, and 0 is saved.
            if ((payrollConfig) != 0)
            {
                TextBox MaxDaysPerMonth1 = new TextBox();
                MaxDaysPerMonth1 = (TextBox)tbl_LeavePolicy.Rows[j].FindControl("MaxDaysPerMonth" + j);
                if (MaxDaysPerMonth1.Text.Trim() == "")
                {
                    MaxDaysPerMonth = 0;
                }
                else
                {
                    MaxDaysPerMonth = Convert.ToSingle(MaxDaysPerMonth1.Text.Trim());
                }
            }

            TextBox Max = new TextBox();
            Max = (TextBox)tbl_LeavePolicy.Rows[j].FindControl("Max" + j);
            float MaxDays;
            if (Max.Text.Trim() == "")
            {
                MaxDays = 0;
            }
            else
            {
                MaxDays = Convert.ToSingle(Max.Text.Trim());
            }

            TextBox Min = new TextBox();
            Min = (TextBox)tbl_LeavePolicy.Rows[j].FindControl("Min" + j);
            float MinDays;
            if (Min.Text.Trim() == "")
            {
                MinDays = 0;
            }
            else
            {
                MinDays = Convert.ToSingle(Min.Text.Trim());
            }

            TextBox Spell = new TextBox();
            Spell = (TextBox)tbl_LeavePolicy.Rows[j].FindControl("Spell" + j);
            int SpellsPerYear;
            if (Spell.Text.Trim() == "")
            {
                SpellsPerYear = 0;
            }
            else
            {
                // Spells per year is parsed as an integer, so text such as 2.5 throws here even
                // though LeavePolicy parsed it as a float.
                SpellsPerYear = Convert.ToInt32(Spell.Text.Trim());
            }

            TextBox Acc = new TextBox();
            Acc = (TextBox)tbl_LeavePolicy.Rows[j].FindControl("Acc" + j);
            float CarryOverDays;
            if (Acc.Text.Trim() == "")
            {
                CarryOverDays = 0;
            }
            else
            {
                CarryOverDays = Convert.ToSingle(Acc.Text.Trim());
            }

            RadioButtonList Loss = new RadioButtonList();
            Loss = (RadioButtonList)tbl_LeavePolicy.Rows[j].FindControl("Loss" + j);
            // ListControl.Text returns the selected value, so "1" means Yes.
            string blLoss = Loss.Text;
            bool LossofPay;
            if (blLoss == "1")
            {
                LossofPay = true;
            }
            else
            {
                LossofPay = false;
            }

            TextBox MaxLOP = new TextBox();
            MaxLOP = (TextBox)tbl_LeavePolicy.Rows[j].FindControl("MaxLOP" + j);
            float maxLOP;
            // Max LOP is saved only when Loss of pay is Yes and a value was entered. Otherwise 0
            // is saved even if the box holds text.
            if (MaxLOP.Text.Trim() == "")
            {
                maxLOP = 0;
            }
            else if (LossofPay == false)
            {
                maxLOP = 0;
            }
            else
            {
                maxLOP = Convert.ToSingle(MaxLOP.Text.Trim());
            }

            bool Before;
            bool After;
            bool Intervening;
            bool BorrowLeaves;
            bool CarryOverLeaves;
            bool EncashLeaves;
            bool WeekDays;
            bool WeekOff;
            bool Leave;
            bool Holidays;

            CheckBox HB = new CheckBox();
            HB = (CheckBox)tbl_LeavePolicy.Rows[j].FindControl("chkBefore" + j);
            if (HB.Checked == true)
            {
                Before = true;
            }
            else
            {
                Before = false;
            }

            CheckBox AB = new CheckBox();
            AB = (CheckBox)tbl_LeavePolicy.Rows[j].FindControl("chkAfter" + j);
            if (AB.Checked == true)
            {
                After = true;
            }
            else
            {
                After = false;
            }

            CheckBox BB = new CheckBox();
            BB = (CheckBox)tbl_LeavePolicy.Rows[j].FindControl("chkInter" + j);
            if (BB.Checked == true)
            {
                Intervening = true;
            }
            else
            {
                Intervening = false;
            }

            CheckBox Borrow = new CheckBox();
            Borrow = (CheckBox)tbl_LeavePolicy.Rows[j].FindControl("Borrow" + j);
            if (Borrow.Checked == true)
            {
                BorrowLeaves = true;
            }
            else
            {
                BorrowLeaves = false;
            }

            CheckBox Carry = new CheckBox();
            Carry = (CheckBox)tbl_LeavePolicy.Rows[j].FindControl("Carry" + j);
            if (Carry.Checked == true)
            {
                CarryOverLeaves = true;
            }
            else
            {
                CarryOverLeaves = false;
            }

            CheckBox Encash = new CheckBox();
            Encash = (CheckBox)tbl_LeavePolicy.Rows[j].FindControl("Encash" + j);
            if (Encash.Checked == true)
            {
                EncashLeaves = true;
            }
            else
            {
                EncashLeaves = false;
            }

            TextBox AppAfter = new TextBox();
            AppAfter = (TextBox)tbl_LeavePolicy.Rows[j].FindControl("AppAfter" + j);
            float AppAfterDays;
            if (AppAfter.Text.Trim() == "")
            {
                AppAfterDays = 0;
            }
            else
            {
                AppAfterDays = Convert.ToSingle(AppAfter.Text.Trim());
            }

            TextBox calcFactor = new TextBox();
            calcFactor = (TextBox)tbl_LeavePolicy.Rows[j].FindControl("calcFactor" + j);
            float CalculationFactor;
            if (calcFactor.Text.Trim() == "")
            {
                CalculationFactor = 0;
            }
            else
            {
                CalculationFactor = Convert.ToSingle(calcFactor.Text.Trim());
            }

            TextBox MinWorkedDays = new TextBox();
            MinWorkedDays = (TextBox)tbl_LeavePolicy.Rows[j].FindControl("MinWorkedDays" + j);
            float MinWorkedDays1;
            if (MinWorkedDays.Text.Trim() == "")
            {
                MinWorkedDays1 = 0;
            }
            else
            {
                MinWorkedDays1 = Convert.ToSingle(MinWorkedDays.Text.Trim());
            }

            CheckBox Wkday = new CheckBox();
            Wkday = (CheckBox)tbl_LeavePolicy.Rows[j].FindControl("chkWeekDays" + j);
            if (Wkday.Checked == true)
            {
                WeekDays = true;
            }
            else
            {
                WeekDays = false;
            }

            CheckBox Wkoff = new CheckBox();
            Wkoff = (CheckBox)tbl_LeavePolicy.Rows[j].FindControl("chkWeekOff" + j);
            if (Wkoff.Checked == true)
            {
                WeekOff = true;
            }
            else
            {
                WeekOff = false;
            }

            CheckBox Leav = new CheckBox();
            Leav = (CheckBox)tbl_LeavePolicy.Rows[j].FindControl("chkLeave" + j);
            if (Leav.Checked == true)
            {
                Leave = true;
            }
            else
            {
                Leave = false;
            }

            CheckBox Holi = new CheckBox();
            Holi = (CheckBox)tbl_LeavePolicy.Rows[j].FindControl("chkHolidays" + j);
            if (Holi.Checked == true)
            {
                Holidays = true;
            }
            else
            {
                Holidays = false;
            }

            Label LType = new Label();
            LType = (Label)tbl_LeavePolicy.Rows[j].FindControl("Type_ID" + j);
            int lType_ID;
            // The leave type ID comes from the hidden label, which holds the first column of the
            // leave-type row. The text must be an integer.
            lType_ID = Convert.ToInt32(LType.Text);



            // Only checked rows are written. Unchecked rows are read in full above and then
            // discarded.
            if (blApplicable == true)
            {
                objLeave.InsertLeavePolicyDetails(Max_LPID, lType_ID, totalDays, MaxDaysPerMonth, MaxDays,
                                                    MinDays, SpellsPerYear, CarryOverDays, LossofPay, maxLOP, Before, After,
                                                    Intervening, BorrowLeaves, CarryOverLeaves, EncashLeaves,
                                                    CalculationFactor, MinWorkedDays1, WeekDays, WeekOff,
                                                    Leave, Holidays, AppAfterDays, EmployeeID);

                string strPopup;
                strPopup = "";
                strPopup += "<script language='javascript'>";
                strPopup = strPopup + "alert('" + rm.GetString("Alert_LeavePolicysavedsuccessfully", ci) + "');";
                strPopup += "location.replace('TA_UI_MasterLeavePolicyList.aspx');";
                strPopup += "</script>";
                // Registered after every inserted row with the type and key "Alert" that
                // btn_save_Click also uses. addScriptTags is false because the string carries its
                // own tags.
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strPopup, false);
            }
        }
    }

    /// <summary>
    /// Applies localized captions on every request. The save, back and view buttons get two
    /// non-breaking spaces before their text.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lbl_MaxNoOfInstancesPerMonth.Text = rm.GetString("LeavePermissionPolicy_MaxNo_Of_Instances_Per_Month", ci);
        lbl_MaxPermissionHoursPerInstance.Text = rm.GetString("LeavePermissionPolicy_MaxPermission_Hr_Per_Instance", ci);
        lbl_MaxPermissionHoursPerMonth.Text = rm.GetString("LeavePermissionPolicy_MaxPermission_Hr_Per_Month", ci);
        lbl_PolicyName.Text = rm.GetString("LeavePermissionPolicy_PolicyName", ci);
        lbl_HeaderLeavePolicy.Text = rm.GetString("Masters_Leave_LeavePermissionPolicy", ci);
        chkBeforeLeave.Text = rm.GetString("Permission_Before_Leave", ci);
        chkAfterLeave.Text = rm.GetString("Permission_After_Leave", ci);
        btn_save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        lblGender.Text = rm.GetString("EmployeeMaster_Gender", ci);
        lblReligion.Text = rm.GetString("EmployeeMaster_Religion", ci);
        lblEmpCategory.Text = rm.GetString("Master_Category", ci);
        lblEmpType.Text = rm.GetString("Master_Type", ci);
        rbt_HourWise.Text = rm.GetString("rbtn_HourWise", ci);
        rbt_DayWise.Text = rm.GetString("rbtn_DayWise", ci);
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);
        chkOverTimeType.Text = rm.GetString("CompOff_Type", ci);
        chkPermission.Text = rm.GetString("UserGroups_Permission", ci);
        lblHalfDayComoff.Text = rm.GetString("Min_Hrs_HalfDay_Comoff", ci);
        lblFullDayComoff.Text = rm.GetString("Min_Hrs_FullDay_Comoff", ci);
        lblValidsDays.Text = rm.GetString("CompOff_Validity_Days", ci);
        lbl_LeaveConfi.Text = rm.GetString("Leave_LeaveConfiguration", ci);
    }

    /// <summary>
    /// Screen 196 with the add privilege for the user group in Session["userGroup_Id"]. A group
    /// with no matching row is redirected to the landing page.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(196, Convert.ToInt32(Session["userGroup_Id"]), "addPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }

    /// <summary>
    /// After the category list binds, each item gets a title through DropdownTooltip.
    /// </summary>
    protected void ddlEmpCatagory_DataBound(object sender, EventArgs e)
    {
        var ddl = sender as DropDownList;
        DropdownTooltip(ddl);
    }

    protected void ddlEmpType_DataBound(object sender, EventArgs e)
    {
        var ddl = sender as DropDownList;
        DropdownTooltip(ddl);
    }

    protected void ddlReligion_DataBound(object sender, EventArgs e)
    {
        var ddl = sender as DropDownList;
        DropdownTooltip(ddl);
    }

    /// <summary>
    /// Sets each item's title to its text. If the sender is not a DropDownList, the as cast gives
    /// null and nothing is done. This gives the same titles as the loops in
    /// BindingEmployeeCategoryandType.
    /// </summary>
    private void DropdownTooltip(DropDownList ddl)
    {
        if (ddl != null)
        foreach (ListItem li in ddl.Items)
            li.Attributes["title"] = li.Text;
    }
}
