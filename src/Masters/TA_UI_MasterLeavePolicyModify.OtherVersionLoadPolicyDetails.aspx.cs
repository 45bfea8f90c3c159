/*
 * Fills the leave-policy edit form from the first row of the policyData DataSet, then builds one
 * table row of input controls for each leave type that matches the policy's company, category,
 * gender and policy type. Header values go into labels, text boxes and check boxes, and the
 * company, category and policy-type ids are kept in fields so they can drive the leave-type query
 * that follows. Each generated control gets an ID ending in a 1-based row number, and client
 * script handlers receive the same number. Rows whose PolicyLeaveID also appears in
 * savedLeaveDetails are filled with the saved values. The finished table is added to the
 * PH_DynmCtrl placeholder and isTableBuilt is set, so policyData, savedLeaveDetails, leaveData and
 * detailTable must be ready before the call.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using UtilityLayer;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Web.Configuration;
using DataAccessLayer;
using BusinessAccessLayer;
using Base;

public partial class Master_TA_UI_MasterLeavePolicyModify : BasePage
{
    /// <summary>
    /// NoInlining tells the JIT not to inline this method into its callers; it has no effect on
    /// what the method does.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void LoadPolicyDetails()
    {


        // If there is no DataSet or it has no tables, none of the form is filled, but the method
        // still falls through to add detailTable to the placeholder and set isTableBuilt.
        if (policyData != null && policyData.Tables.Count > 0)
        {
            // Only the first row of the first table is read; any further policy rows are ignored.
            if (policyData.Tables[0].Rows.Count > 0)
            {
                if (Convert.ToString(policyData.Tables[0].Rows[0]["CompanyName"]) != null)
                {
                    lblSelectedCompany.Text = Convert.ToString(policyData.Tables[0].Rows[0]["CompanyName"]);
                }
                // PID starts at 0 and is written to ViewState only when PolicyNo is non-empty, so
                // a blank or DBNull PolicyNo leaves any earlier ViewState["PolicyId"] in place.
                // Convert.ToInt32 throws FormatException on text that is not an integer, such as
                // "12a".
                int PID = 0;
                if (Convert.ToString(policyData.Tables[0].Rows[0]["PolicyNo"]) != "")
                {
                    PID = Convert.ToInt32(policyData.Tables[0].Rows[0]["PolicyNo"]);
                    ViewState["PolicyId"] = PID;
                }

                txt_PolicyName.Text = Convert.ToString(policyData.Tables[0].Rows[0]["PolicyName"]);
                // Convert.ToString turns DBNull into an empty string, so a missing Company_ID is
                // kept as "" and passed to the leave-type query in that form.
                companyId = Convert.ToString(policyData.Tables[0].Rows[0]["Company_ID"]);
                // A blank or DBNull CategoryName shows the "--Select--" placeholder instead of an
                // empty label. Both reach the else branch, because DBNull converts to "".
                if (Convert.ToString(policyData.Tables[0].Rows[0]["CategoryName"]) != string.Empty && policyData.Tables[0].Rows[0]["CategoryName"] != null)
                {
                    lblSelectedCategory.Text = Convert.ToString(policyData.Tables[0].Rows[0]["CategoryName"]);
                }
                else
                {
                    lblSelectedCategory.Text = "--Select--";
                }
                // categoryId is kept for the leave-type query below, even when the category label
                // shows the placeholder.
                categoryId = Convert.ToString(policyData.Tables[0].Rows[0]["Category_ID"]);
                if (Convert.ToString(policyData.Tables[0].Rows[0]["policytypeName"]) != string.Empty && policyData.Tables[0].Rows[0]["policytypeName"] != null)
                {
                    lblSelectedType.Text = Convert.ToString(policyData.Tables[0].Rows[0]["policytypeName"]);
                }
                else
                {
                    lblSelectedType.Text = "--Select--";
                }
                // The gender label is later read back as a query filter, so it has to be set
                // before SelectLeavePolicyDetails is called.
                lblSelectedGender.Text = Convert.ToString(policyData.Tables[0].Rows[0]["Gender"]);
                // policyTypeId is the last of the three ids that the leave-type query needs.
                policyTypeId = Convert.ToString(policyData.Tables[0].Rows[0]["policyTypeID"]);
                if (Convert.ToString(policyData.Tables[0].Rows[0]["ReligionName"]) != string.Empty && policyData.Tables[0].Rows[0]["ReligionName"] != null)
                {
                    lblSelectedReligion.Text = Convert.ToString(policyData.Tables[0].Rows[0]["ReligionName"]);
                }
                else
                {
                    lblSelectedReligion.Text = "--Select--";
                }
                txt_MaxHrsMonth.Text = Convert.ToString(policyData.Tables[0].Rows[0]["MaxHoursMonth"]);
                // A stored MaxInstances of "0" is shown as an empty box. For example, 0 gives ""
                // and 3 gives "3". DBNull also gives "" through the else branch.
                if (Convert.ToString(policyData.Tables[0].Rows[0]["MaxInstances"]) == "0")
                {
                    txt_MaxInstances.Text = "";
                }
                else
                {
                    txt_MaxInstances.Text = Convert.ToString(policyData.Tables[0].Rows[0]["MaxInstances"]);
                }
                txt_MaxHrsInstance.Text = Convert.ToString(policyData.Tables[0].Rows[0]["MaxHoursInstance"]);
                // The hidden field keeps a copy of the value just loaded, so client script can
                // compare against it.
                txt_MaxHrsInstanceHdn.Value = txt_MaxHrsInstance.Text;
                // A non-empty MaxHoursMonth marks the permission settings as present. The
                // permission box is ticked, the month and instance boxes are enabled, and the
                // before/after boxes are disabled, although their ticks are still loaded from the
                // row. When MaxHoursMonth is empty or DBNull, all of these are reversed.
                if (Convert.ToString(policyData.Tables[0].Rows[0]["MaxHoursMonth"]) != string.Empty)
                {
                    chkPermission.Checked = true;
                    chkBeforeLeave.Enabled = false;
                    chkAfterLeave.Enabled = false;
                    txt_MaxHrsMonth.Enabled = true;
                    txt_MaxInstances.Enabled = true;
                    // A bit column formats as "True" or "False", so only a true value ticks the
                    // box. "False", DBNull or any other text clears it.
                    if (Convert.ToString(policyData.Tables[0].Rows[0]["IsAfterPermission"]) == "True")
                    {
                        chkAfterLeave.Checked = true;
                    }
                    else
                    {
                        chkAfterLeave.Checked = false;
                    }
                    if (Convert.ToString(policyData.Tables[0].Rows[0]["IsBeforePermission"]) == "True")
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
                // A non-empty ValiddaysForComOff marks the comp-off settings as present. The three
                // comp-off boxes are enabled and filled from ValiddaysForComOff,
                // FulldayMinhrsComoff and LapseDays. The hour/day radio buttons are disabled but
                // still set from their flags.
                if (Convert.ToString(policyData.Tables[0].Rows[0]["ValiddaysForComOff"]) != string.Empty)
                {
                    chkOverTimeType.Checked = true;
                    rbt_HourWise.Enabled = false;
                    rbt_DayWise.Enabled = false;
                    txtHalfDayComoff.Enabled = true;
                    txtFullDayComoff.Enabled = true;
                    txtValidsDays.Enabled = true;
                    txtHalfDayComoff.Text = Convert.ToString(policyData.Tables[0].Rows[0]["ValiddaysForComOff"]);
                    txtFullDayComoff.Text = Convert.ToString(policyData.Tables[0].Rows[0]["FulldayMinhrsComoff"]);
                    txtValidsDays.Text = Convert.ToString(policyData.Tables[0].Rows[0]["LapseDays"]);
                    // The hour-wise and day-wise flags are read independently, and each radio
                    // button is set only from its own column.
                    if (Convert.ToString(policyData.Tables[0].Rows[0]["IsComOffHoursPolicy"]) == "True")
                    {
                        rbt_HourWise.Checked = true;
                    }
                    else
                    {
                        rbt_HourWise.Checked = false;
                    }
                    if (Convert.ToString(policyData.Tables[0].Rows[0]["IsComOffDaysPolicy"]) == "True")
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
                    // With no comp-off data, the radio buttons are enabled and the comp-off text
                    // boxes keep whatever enabled state and text they already had.
                    chkOverTimeType.Checked = false;
                    rbt_HourWise.Enabled = true;
                    rbt_DayWise.Enabled = true;
                }
                // i is the 1-based row number. It is appended to every control ID and passed to
                // the client handlers. For example, the third leave type gets "txtAllowedLimit3"
                // and "CheckWorkingDays(3)".
                int i = 1;
                // The first argument is passed as an empty string. The other filters come from the
                // ids captured above and from the gender label text.
                leaveInfo = leaveData.SelectLeavePolicyDetails("", Convert.ToString(companyId), Convert.ToString(categoryId), Convert.ToString(lblSelectedGender.Text), Convert.ToString(policyTypeId));
                // The leave-type DataSet is kept in session so that later requests can use the
                // same rows without querying again.
                Session["LeaveType"] = leaveInfo;

                // One table row is built for each leave type. leaveInfo must contain at least one
                // table, or Tables[0] throws.
                foreach (DataRow dr in leaveInfo.Tables[0].Rows)
                {
                    TableRow tr = new TableRow();

                    TableCell tc1 = new TableCell();
                    tc1.HorizontalAlign = HorizontalAlign.Center;
                    CheckBox chk = new CheckBox();
                    // This check box marks the leave type as part of the policy. It is ticked
                    // further down when a saved row with the same PolicyLeaveID exists.
                    chk.ID = "chkLLO" + i;
                    chk.Text = "";
                    chk.CssClass = "labelsmall";
                    chk.Attributes.Add("onclick", "return ChkBox_Clcik()");
                    tr.CssClass = "border";
                    chk.EnableViewState = true;
                    tc1.Controls.Add(chk);
                    tr.Cells.Add(tc1);


                    TableCell tc2 = new TableCell();
                    // The leave type name is plain cell text rather than a control, so it is not
                    // posted back with the form.
                    tc2.Text = Convert.ToString(dr["LeaveType"]);
                    tr.Cells.Add(tc2);
                    TableCell tc3 = new TableCell();
                    tc3.HorizontalAlign = HorizontalAlign.Center;
                    TextBox txt1 = new TextBox();
                    txt1.ID = "txtAllowedLimit" + i;
                    // The keypress, keydown and paste handlers filter input only in the browser.
                    // MaxLength 3 is rendered as the maxlength attribute, and neither limit is
                    // enforced on the server here.
                    txt1.Attributes.Add("onkeypress", "return CheckForFloating()");
                    txt1.Attributes.Add("onkeydown", "return CheckForFloating()");
                    txt1.Attributes.Add("onpaste", "return CheckForFloating()");
                    txt1.MaxLength = 3;
                    txt1.CssClass = "leave-input";
                    // When MultiplePolicy is "Y", the allowed-limit box is disabled. Browsers do
                    // not post disabled inputs, so no value arrives for it.
                    if (Convert.ToString(dr["MultiplePolicy"]) == "Y") { txt1.Enabled = false; }
                    txt1.EnableViewState = true;
                    tc3.Controls.Add(txt1);
                    tr.Cells.Add(tc3);

                    TableCell tc44 = new TableCell();
                    TextBox txt2 = new TextBox();
                    tc44.HorizontalAlign = HorizontalAlign.Center;
                    // The minimum-limit box is filled from the saved MinAttdays column further
                    // down.
                    txt2.ID = "txtMinLimit" + i;
                    txt2.Attributes.Add("onkeypress", "return CheckForDecimal()");
                    txt2.Attributes.Add("onkeydown", "return CheckForDecimal()");
                    txt2.Attributes.Add("onpaste", "return CheckForDecimal()");
                    txt2.MaxLength = 5;
                    txt2.CssClass = "leave-input";
                    tc44.Controls.Add(txt2);
                    tr.Cells.Add(tc44);

                    TableCell tc4 = new TableCell();
                    tc4.HorizontalAlign = HorizontalAlign.Center;
                    TextBox txt3 = new TextBox();
                    txt3.ID = "txtMaxLimit" + i;
                    txt3.Attributes.Add("onkeypress", "return CheckForDecimal()");
                    txt3.Attributes.Add("onkeydown", "return CheckForDecimal()");
                    txt3.Attributes.Add("onpaste", "return CheckForDecimal()");
                    txt3.MaxLength = 5;
                    txt3.CssClass = "leave-input";
                    tc4.Controls.Add(txt3);
                    tr.Cells.Add(tc4);

                    TableCell tc66 = new TableCell();
                    tc66.HorizontalAlign = HorizontalAlign.Center;
                    TextBox txt44 = new TextBox();
                    txt44.ID = "txtWorkingDays" + i;
                    txt44.Attributes.Add("onkeypress", "return CheckForDecimal()");
                    // The blur handler receives the row number, so the script can find this row's
                    // controls through the shared ID suffix.
                    txt44.Attributes.Add("onblur", "return CheckWorkingDays(" + i + ")");
                    txt44.Attributes.Add("onkeydown", "return CheckForDecimal()");
                    txt44.Attributes.Add("onpaste", "return CheckForDecimal()");
                    txt44.MaxLength = 5;
                    txt44.CssClass = "leave-input";
                    tc66.Controls.Add(txt44);
                    tr.Cells.Add(tc66);

                    TableCell tc55 = new TableCell();
                    tc55.HorizontalAlign = HorizontalAlign.Center;
                    TextBox txt5 = new TextBox();
                    txt5.ID = "txtCreditDaysMonth" + i;
                    txt5.Attributes.Add("onkeypress", "return CheckForFloating()");
                    txt5.Attributes.Add("onkeydown", "return CheckForDecimal()");
                    txt5.Attributes.Add("onpaste", "return CheckForDecimal()");
                    // The monthly credit box accepts at most two characters.
                    txt5.MaxLength = 2;
                    txt5.CssClass = "leave-input";
                    tc55.Controls.Add(txt5);
                    tr.Cells.Add(tc55);

                    TableCell tc5 = new TableCell();
                    tc5.HorizontalAlign = HorizontalAlign.Center;
                    // The Y/N list holds the credit policy choice for this row. Each item's click
                    // handler receives the row number, and the list has a separate click handler
                    // of its own.
                    RadioButtonList rd = new RadioButtonList();
                    rd.ID = "rdoCreditPolicy" + i;
                    tc5.Style.Add("width", "5%");
                    ListItem li = new ListItem();
                    // The item texts are looked up from resources for the current culture. The
                    // stored values stay "Y" and "N" in every culture.
                    li.Text = resourceManager.GetString("185-04", culture);
                    li.Value = "Y";
                    li.Attributes.Add("onclick", "return CreditPolicy_Clcik(" + i + ")");
                    ListItem li1 = new ListItem();
                    li1.Text = resourceManager.GetString("185-05", culture);
                    li1.Value = "N";
                    li1.Attributes.Add("onclick", "return CreditPolicy_Clcik(" + i + ")");
                    rd.Items.Add(li);
                    rd.Items.Add(li1);
                    rd.CssClass = "SM_radio_butt";
                    rd.Attributes.Add("onclick", "return CheckForFloatingOCL()");
                    rd.EnableViewState = true;
                    // "N" is the default selection. A saved CreditPolicy of "Y" switches it
                    // further down.
                    li1.Selected = true;
                    tc5.Controls.Add(rd);
                    tr.Cells.Add(tc5);


                    TableCell tc6 = new TableCell();
                    tc6.HorizontalAlign = HorizontalAlign.Center;
                    TextBox txt6 = new TextBox();
                    txt6.ID = "txtNoOfDays" + i;
                    txt6.Attributes.Add("onkeypress", "return CheckForDecimal()");
                    txt6.Attributes.Add("onkeydown", "return CheckForFloating()");
                    txt6.Attributes.Add("onpaste", "return CheckForFloating()");
                    txt6.MaxLength = 5;
                    txt6.CssClass = "leave-input";
                    txt6.EnableViewState = true;
                    // The retention-days box starts disabled and is enabled only when a saved row
                    // has CreditPolicy "Y".
                    txt6.Enabled = false;
                    tc6.Controls.Add(txt6);
                    tr.Cells.Add(tc6);


                    // The three deduction options share one cell, and their texts come from
                    // culture-specific resources.
                    TableCell tc7 = new TableCell();
                    CheckBox chkW = new CheckBox();
                    CheckBox chkA = new CheckBox();
                    CheckBox chkS = new CheckBox();
                    chkW.ID = "chkWeekoffs" + i;
                    chkW.Text = resourceManager.GetString("185-06", culture);
                    chkW.CssClass = "labelsmall";
                    chkW.Attributes.Add("onclick", "return Message()");
                    chkW.EnableViewState = true;
                    chkA.ID = "chkAbsents" + i;
                    chkA.Text = resourceManager.GetString("185-10", culture);
                    chkA.CssClass = "labelsmall";
                    chkA.Attributes.Add("onclick", "return Message()");
                    chkA.EnableViewState = true;
                    chkS.ID = "chkSandwhiches" + i;
                    chkS.Text = resourceManager.GetString("185-21", culture);
                    chkS.CssClass = "labelsmall";
                    chkS.Attributes.Add("onclick", "return Message()");
                    chkS.EnableViewState = true;
                    tc7.Controls.Add(chkW);
                    tc7.Controls.Add(chkA);
                    tc7.Controls.Add(chkS);
                    tr.Cells.Add(tc7);

                    TableCell tc8 = new TableCell();
                    tc8.HorizontalAlign = HorizontalAlign.Center;
                    CheckBox chksop = new CheckBox();
                    chksop.ID = "chkSandwitchPolicy" + i;
                    chksop.Text = "";
                    chksop.CssClass = "labelsmall";
                    chksop.EnableViewState = true;
                    tc8.Controls.Add(chksop);
                    tr.Cells.Add(tc8);

                    TableCell tc9 = new TableCell();
                    tc9.HorizontalAlign = HorizontalAlign.Center;
                    CheckBox chkpp = new CheckBox();
                    chkpp.ID = "chkPublicHolidays" + i;
                    chkpp.Text = "";
                    chkpp.CssClass = "labelsmall";
                    chkpp.EnableViewState = true;
                    tc9.Controls.Add(chkpp);
                    tr.Cells.Add(tc9);

                    TableCell tc10 = new TableCell();
                    tc10.HorizontalAlign = HorizontalAlign.Center;
                    TextBox txt7 = new TextBox();
                    txt7.ID = "txtRestrictionDays" + i;
                    txt7.Attributes.Add("onkeypress", "return CheckForDecimal()");
                    txt7.Attributes.Add("onkeydown", "return CheckForDecimal()");
                    txt7.Attributes.Add("onpaste", "return CheckForDecimal()");
                    txt7.MaxLength = 5;
                    txt7.CssClass = "leave-input";
                    tc10.Controls.Add(txt7);
                    tr.Cells.Add(tc10);

                    TableCell tc11 = new TableCell();
                    tc11.HorizontalAlign = HorizontalAlign.Center;
                    CheckBox chkcff = new CheckBox();
                    chkcff.ID = "chkIsBeforeRestriction" + i;
                    chkcff.Text = "";
                    chkcff.CssClass = "labelsmall";
                    chkcff.EnableViewState = true;
                    tc11.Controls.Add(chkcff);
                    tr.Cells.Add(tc11);

                    // This restriction-instances box is filled from RestInstances only when the
                    // saved value is neither "0" nor empty.
                    TableCell tc13 = new TableCell();
                    tc13.HorizontalAlign = HorizontalAlign.Center;
                    TextBox txt8 = new TextBox();
                    txt8.ID = "txtRestInstances" + i;
                    txt8.Attributes.Add("onkeypress", "return CheckForDecimal()");
                    txt8.Attributes.Add("onkeydown", "return CheckForDecimal()");
                    txt8.Attributes.Add("onpaste", "return CheckForDecimal()");
                    txt8.MaxLength = 5;
                    txt8.CssClass = "leave-input";
                    txt8.EnableViewState = true;
                    tc13.Controls.Add(txt8);
                    tr.Cells.Add(tc13);

                    // The October and November instance boxes are disabled only when
                    // MultiplePolicy is "N", which is the reverse of the allowed-limit rule. "Y"
                    // enables these two boxes and disables allowed limit, "N" does the opposite,
                    // and any other value leaves all three enabled.
                    TableCell tc1313 = new TableCell();
                    tc1313.Visible = true;
                    tc1313.HorizontalAlign = HorizontalAlign.Center;
                    TextBox txtr1 = new TextBox();
                    txtr1.ID = "txtRestInstancesOct" + i;
                    txtr1.Attributes.Add("onkeypress", "return CheckForDecimal()");
                    txtr1.Attributes.Add("onkeydown", "return CheckForDecimal()");
                    txtr1.Attributes.Add("onpaste", "return CheckForDecimal()");
                    txtr1.MaxLength = 5;
                    txtr1.CssClass = "leave-input";
                    if (Convert.ToString(dr["MultiplePolicy"]) == "N") { txtr1.Enabled = false; }
                    txtr1.EnableViewState = true;
                    tc1313.Controls.Add(txtr1);
                    tr.Cells.Add(tc1313);

                    TableCell tc1411 = new TableCell();
                    tc1411.Visible = true;
                    tc1411.HorizontalAlign = HorizontalAlign.Center;
                    TextBox txtr2 = new TextBox();
                    txtr2.ID = "txtRestInstancesNov" + i;
                    txtr2.Attributes.Add("onkeypress", "return CheckForDecimal()");
                    txtr2.Attributes.Add("onkeydown", "return CheckForDecimal()");
                    txtr2.Attributes.Add("onpaste", "return CheckForDecimal()");
                    txtr2.MaxLength = 5;
                    txtr2.CssClass = "leave-input";
                    if (Convert.ToString(dr["MultiplePolicy"]) == "N") { txtr2.Enabled = false; }
                    tc1411.Controls.Add(txtr2);
                    tr.Cells.Add(tc1411);

                    // This cell holds the four scope check boxes for the row. Its width is set to
                    // one pixel.
                    TableCell tc15 = new TableCell();
                    tc15.Visible = true;
                    tc15.Width = Unit.Pixel(1);
                    CheckBox chkc = new CheckBox();
                    chkc.ID = "chkSubLeaveType" + i;
                    chkc.Text = resourceManager.GetString("185-12", culture);
                    chkc.CssClass = "labelsmall";
                    chkc.Attributes.Add("onclick", "return Message()");
                    CheckBox chkb = new CheckBox();
                    chkb.ID = "chkAlLeaveType" + i;
                    chkb.Text = resourceManager.GetString("185-13", culture);
                    chkb.CssClass = "labelsmall";
                    chkb.Attributes.Add("onclick", "return Message()");
                    CheckBox chkd = new CheckBox();
                    chkd.ID = "chkAllPolicy" + i;
                    chkd.Text = resourceManager.GetString("185-14", culture);
                    chkd.CssClass = "labelsmall";
                    chkd.Attributes.Add("onclick", "return Message()");
                    CheckBox che = new CheckBox();
                    che.ID = "chkMultiplePolicy" + i;
                    che.Text = resourceManager.GetString("185-15", culture);
                    che.CssClass = "labelsmall";
                    che.Attributes.Add("onclick", "return Message()");
                    // For "N" all four boxes are disabled. Otherwise the sub-leave box is ticked
                    // and locked, and the other three stay editable. A saved row can still change
                    // the locked box's tick below.
                    if (Convert.ToString(dr["MultiplePolicy"]) == "N")
                    {
                        chkc.Enabled = false;
                        chkd.Enabled = false;
                        che.Enabled = false;
                        chkb.Enabled = false;
                    }
                    else
                    {
                        chkc.Checked = true;
                        chkc.Enabled = false;
                    }
                    tc15.Controls.Add(chkc);
                    tc15.Controls.Add(chkb);
                    tc15.Controls.Add(chkd);
                    tc15.Controls.Add(che);
                    tr.Cells.Add(tc15);

                    TableCell tc17 = new TableCell();
                    Label lbl = new Label();
                    lbl.ID = "lblHiddenID" + i;
                    // The label carries the row's PolicyLeaveID, which is the key for matching
                    // saved details. Setting Visible to false keeps the cell out of the HTML while
                    // the label stays in the server control tree.
                    lbl.Text = Convert.ToString(dr["PolicyLeaveID"]);
                    tc17.Controls.Add(lbl);
                    tr.Cells.Add(tc17);
                    tc17.Visible = false;

                    TableCell tc19 = new TableCell();
                    HiddenField hdn = new HiddenField();
                    hdn.ID = "hdnCreditPolicy" + i;
                    // hdnCreditPolicy is "Y" only for an exact "Y". Blank, DBNull or any other
                    // value becomes "N".
                    if (Convert.ToString(dr["MultiplePolicy"]) == "Y")
                    {
                        hdn.Value = "Y";
                    }
                    else
                    {
                        hdn.Value = "N";
                    }
                    tc19.Controls.Add(hdn);
                    // display:none hides the cell but still renders the hidden field into the
                    // page, unlike Visible = false, so client script can read it.
                    tc19.Style.Add("display", "none");
                    tr.Cells.Add(tc19);

                    TableCell tc191 = new TableCell();
                    tc191.HorizontalAlign = HorizontalAlign.Center;
                    // MaxLength 2 limits the policy start day to two characters. The "(1-31)"
                    // label is only shown as text and is not checked here.
                    TextBox txtPolicyStartDays = new TextBox();
                    txtPolicyStartDays.ID = "txtPolicyStartDays" + i;
                    txtPolicyStartDays.Attributes.Add("onkeypress", "return CheckForDecimal()");
                    txtPolicyStartDays.MaxLength = 2;
                    txtPolicyStartDays.CssClass = "leave-input";
                    tc191.Controls.Add(txtPolicyStartDays);
                    Label lbb = new Label();
                    lbb.Text = "(1-31)";
                    tc191.Controls.Add(lbb);
                    tr.Cells.Add(tc191);

                    // Rows are appended in leaveInfo order, so the table follows the order
                    // returned by the query.
                    detailTable.Rows.Add(tr);

                    // hdnLeaveCount is overwritten on every pass and ends holding the number of
                    // rows built. Five leave types give "5". With no leave types it is not
                    // assigned here.
                    hdnLeaveCount.Value = Convert.ToString(i);
                    // i is advanced only after every ID and handler in this row has used the
                    // current value.
                    i = i + 1;


                    // The same savedLeaveDetails object is stored in session on each pass. It must
                    // be non-null and contain a table whenever at least one leave type exists.
                    Session["Rest123"] = savedLeaveDetails;
                    // Every saved row is scanned. If two saved rows share this PolicyLeaveID, the
                    // later one's values overwrite the earlier one's.
                    foreach (DataRow dr1 in savedLeaveDetails.Tables[0].Rows)
                    {
                        if (lbl.Text == Convert.ToString(dr1["PolicyLeaveID"]))
                        {
                            // A match ticks the row's selection box, so the leave type is shown as
                            // already part of the policy.
                            chk.Checked = true;
                            txt1.Text = Convert.ToString(dr1["AllowedLimit"]);
                            txt2.Text = Convert.ToString(dr1["MinAttdays"]);
                            txt3.Text = Convert.ToString(dr1["MaxLimit"]);
                            txt44.Text = Convert.ToString(dr1["Minhrs"]);
                            txt5.Text = Convert.ToString(dr1["CFOLLimit"]);
                            // An empty or DBNull PolicyStartDays is shown as "0" rather than left
                            // blank.
                            if (Convert.ToString(dr1["PolicyStartDays"]) != "")
                            {
                                txtPolicyStartDays.Text = Convert.ToString(dr1["PolicyStartDays"]);
                            }
                            else
                            {
                                txtPolicyStartDays.Text = "0";
                            }
                            // A stored "0" or empty RestDays leaves the box blank. For example,
                            // "0" gives "" and "2" gives "2".
                            if (Convert.ToString(dr1["RestDays"]) != "0" && Convert.ToString(dr1["RestDays"]) != "") { txt7.Text = Convert.ToString(dr1["RestDays"]); }
                            // Only a saved "Y" selects the Y item and enables the retention-days
                            // box. Any other value keeps the "N" default and the disabled box.
                            if (Convert.ToString(dr1["CreditPolicy"]) == "Y")
                            {
                                li.Selected = true;
                                li1.Selected = false;
                                txt6.Enabled = true;
                            }
                            // The retention days are copied even when the box stays disabled, so
                            // the value is shown but, because the box is disabled, it is not
                            // posted.
                            txt6.Text = Convert.ToString(dr1["RetentionDays"]);
                            // Each saved flag ticks its box only when it formats as "True". DBNull
                            // or "False" clears it.
                            if (Convert.ToString(dr1["IsWeekOffs"]) == "True")
                            {
                                chkW.Checked = true;
                            }
                            else
                            {
                                chkW.Checked = false;
                            }
                            if (Convert.ToString(dr1["IsAbsents"]) == "True")
                            {
                                chkA.Checked = true;
                            }
                            else
                            {
                                chkA.Checked = false;
                            }
                            if (Convert.ToString(dr1["IsSandwiches"]) == "True")
                            {
                                chkS.Checked = true;
                            }
                            else
                            {
                                chkS.Checked = false;
                            }
                            if (Convert.ToString(dr1["IsSandwichPolicy"]) == "True")
                            {
                                chksop.Checked = true;
                            }
                            else
                            {
                                chksop.Checked = false;
                            }
                            if (Convert.ToString(dr1["IsPublicHolidays"]) == "True")
                            {
                                chkpp.Checked = true;
                            }
                            else
                            {
                                chkpp.Checked = false;
                            }
                            if (Convert.ToString(dr1["IsBeforeRestriction"]) == "True")
                            {
                                chkcff.Checked = true;
                            }
                            else
                            {
                                chkcff.Checked = false;
                            }
                            // RestInstances follows the same rule as RestDays: "0" and empty stay
                            // blank.
                            if (Convert.ToString(dr1["RestInstances"]) != "0" && Convert.ToString(dr1["RestInstances"]) != "") { txt8.Text = Convert.ToString(dr1["RestInstances"]); }
                            // The October and November values are copied as they are, including
                            // "0" and empty strings.
                            txtr1.Text = Convert.ToString(dr1["RestInstancesOct"]);
                            txtr2.Text = Convert.ToString(dr1["RestInstancesNov"]);
                            // The saved IsSubLeaveType value overrides the tick set earlier, even
                            // on a box that was locked as checked.
                            if (Convert.ToString(dr1["IsSubLeaveType"]) == "True")
                            {
                                chkc.Checked = true;
                            }
                            else
                            {
                                chkc.Checked = false;
                            }
                            if (Convert.ToString(dr1["IsAllLeaveType"]) == "True")
                            {
                                chkb.Checked = true;
                            }
                            else
                            {
                                chkb.Checked = false;
                            }
                            if (Convert.ToString(dr1["IsAllPolicy"]) == "True")
                            {
                                chkd.Checked = true;
                            }
                            else
                            {
                                chkd.Checked = false;
                            }
                            if (Convert.ToString(dr1["IsMultiplePolicy"]) == "True")
                            {
                                che.Checked = true;
                            }
                            else
                            {
                                che.Checked = false;
                            }
                        }
                    }
                }
                // After the loop above, i - 1 equals the number of rows it added. This check
                // compares that count with the total number of leave types.
                if (leaveInfo.Tables[0].Rows.Count > i - 1)
                {
                    for (int j = i - 1; j < leaveInfo.Tables[0].Rows.Count; j++)
                    {
                        // Rows built here use the same ID pattern but a different set of cells,
                        // the width50px class, fixed English check box texts and no saved-value
                        // fill.
                        TableRow tr = new TableRow();

                        TableCell tc1 = new TableCell();
                        tc1.HorizontalAlign = HorizontalAlign.Center;
                        CheckBox chk = new CheckBox();
                        // j is zero-based, so j + 1 keeps the same 1-based suffix that the first
                        // builder uses.
                        chk.ID = "chkLLO" + (j + 1);
                        chk.EnableViewState = true;
                        tc1.Controls.Add(chk);
                        tr.Cells.Add(tc1);


                        TableCell tc2 = new TableCell();
                        tc2.Text = Convert.ToString(leaveInfo.Tables[0].Rows[j]["LeaveType"]);
                        tr.Cells.Add(tc2);

                        TableCell tc3 = new TableCell();
                        tc3.HorizontalAlign = HorizontalAlign.Center;
                        TextBox txt1 = new TextBox();
                        txt1.ID = "txtAllowedLimit" + (j + 1);
                        txt1.Attributes.Add("onkeypress", "return CheckForDecimal()");
                        txt1.Attributes.Add("onkeydown", "return CheckForFloating()");
                        txt1.Attributes.Add("onpaste", "return CheckForFloating()");
                        txt1.MaxLength = 3;
                        txt1.CssClass = "width50px";
                        // The same MultiplePolicy rule applies here: "Y" disables the
                        // allowed-limit box.
                        if (Convert.ToString(leaveInfo.Tables[0].Rows[j]["MultiplePolicy"]) == "Y") { txt1.Enabled = false; }
                        tc3.Controls.Add(txt1);
                        tr.Cells.Add(tc3);

                        TableCell tc5 = new TableCell();
                        tc5.HorizontalAlign = HorizontalAlign.Center;
                        TextBox txt3 = new TextBox();
                        txt3.ID = "txtMaxLimit" + (j + 1);
                        txt3.Attributes.Add("onkeypress", "return CheckForDecimal()");
                        txt3.Attributes.Add("onkeydown", "return CheckForFloating()");
                        txt3.Attributes.Add("onpaste", "return CheckForFloating()");
                        txt3.MaxLength = 5;
                        txt3.CssClass = "width50px";
                        tc5.Controls.Add(txt3);
                        tr.Cells.Add(tc5);

                        TableCell tc55 = new TableCell();
                        tc55.HorizontalAlign = HorizontalAlign.Center;
                        TextBox txt44 = new TextBox();
                        txt44.ID = "txtWorkingDays" + (j + 1);
                        txt44.Attributes.Add("onkeypress", "return CheckForDecimal()");
                        txt44.Attributes.Add("onblur", "return CheckWorkingDays(" + i + ")");
                        txt44.Attributes.Add("onkeydown", "return CheckForDecimal()");
                        txt44.Attributes.Add("onpaste", "return CheckForDecimal()");
                        txt44.MaxLength = 5;
                        txt44.CssClass = "width50px";
                        tc55.Controls.Add(txt44);
                        tr.Cells.Add(tc55);

                        TableCell tc6 = new TableCell();
                        tc6.HorizontalAlign = HorizontalAlign.Center;
                        TextBox txt5 = new TextBox();
                        txt5.ID = "txtCreditDaysMonth" + (j + 1);
                        txt5.Attributes.Add("onkeypress", "return CheckForFloating()");
                        txt5.Attributes.Add("onkeydown", "return CheckForFloating()");
                        txt5.Attributes.Add("onpaste", "return CheckForFloating()");
                        txt5.MaxLength = 2;
                        txt5.CssClass = "width50px";
                        tc6.Controls.Add(txt5);
                        tr.Cells.Add(tc6);

                        TableCell tc7 = new TableCell();
                        tc7.HorizontalAlign = HorizontalAlign.Center;
                        RadioButtonList rd = new RadioButtonList();
                        rd.ID = "rdoCreditPolicy" + (j + 1);
                        ListItem li = new ListItem();
                        li.Text = resourceManager.GetString("185-04", culture);
                        li.Value = "Y";
                        li.Attributes.Add("onclick", "return CreditPolicy_Clcik(" + (j + 1) + ")");
                        ListItem li1 = new ListItem();
                        // The "N" item is preselected, as it is in the first builder.
                        li1.Selected = true;
                        li.Selected = false;
                        li1.Text = resourceManager.GetString("185-05", culture);
                        li1.Value = "N";
                        li1.Attributes.Add("onclick", "return CreditPolicy_Clcik(" + (j + 1) + ")");
                        rd.Items.Add(li);
                        rd.Items.Add(li1);
                        rd.CssClass = "radio";
                        tc7.Controls.Add(rd);
                        tr.Cells.Add(tc7);

                        TableCell tc8 = new TableCell();
                        tc8.HorizontalAlign = HorizontalAlign.Center;
                        TextBox txt6 = new TextBox();
                        txt6.ID = "txtNoOfDays" + (j + 1);
                        txt6.Attributes.Add("onkeypress", "return CheckForDecimal()");
                        txt6.Attributes.Add("onkeydown", "return CheckForFloating()");
                        txt6.Attributes.Add("onpaste", "return CheckForFloating()");
                        txt6.MaxLength = 5;
                        txt6.CssClass = "width50px";
                        txt6.Enabled = false;
                        tc8.Controls.Add(txt6);
                        tr.Cells.Add(tc8);

                        TableCell tc10 = new TableCell();
                        tc10.Width = Unit.Pixel(15);
                        tc10.HorizontalAlign = HorizontalAlign.Center;
                        CheckBox chkW = new CheckBox();
                        CheckBox chkA = new CheckBox();
                        CheckBox chkS = new CheckBox();
                        chkW.ID = "chkWeekoffs" + (j + 1);
                        chkW.Text = "WeekOffs";
                        chkA.ID = "chkAbsents" + (j + 1);
                        chkA.Text = "Absents";
                        chkS.ID = "chkSandwhiches" + (j + 1);
                        chkS.Text = "Sandwiches";
                        tc10.Controls.Add(chkW);
                        tc10.Controls.Add(chkA);
                        tc10.Controls.Add(chkS);
                        tr.Cells.Add(tc10);

                        TableCell tc11 = new TableCell();
                        tc11.HorizontalAlign = HorizontalAlign.Center;
                        CheckBox chksop = new CheckBox();
                        chksop.ID = "chkSandwitchPolicy" + (j + 1);
                        tc11.Controls.Add(chksop);
                        tr.Cells.Add(tc11);

                        TableCell tc12 = new TableCell();
                        tc12.HorizontalAlign = HorizontalAlign.Center;
                        CheckBox chkpp = new CheckBox();
                        chkpp.ID = "chkPublicHolidays" + (j + 1);
                        tc12.Controls.Add(chkpp);
                        tr.Cells.Add(tc12);

                        TableCell tc13 = new TableCell();
                        tc13.HorizontalAlign = HorizontalAlign.Center;
                        TextBox txt7 = new TextBox();
                        txt7.ID = "txtRestrictionDays" + (j + 1);
                        txt7.Attributes.Add("onkeypress", "return CheckForDecimal()");
                        txt7.Attributes.Add("onkeydown", "return CheckForFloating()");
                        txt7.Attributes.Add("onpaste", "return CheckForFloating()");
                        txt7.MaxLength = 5;
                        txt7.CssClass = "width50px";
                        tc13.Controls.Add(txt7);
                        tr.Cells.Add(tc13);

                        TableCell tc14 = new TableCell();
                        tc14.HorizontalAlign = HorizontalAlign.Center;
                        CheckBox chkcff = new CheckBox();
                        chkcff.ID = "chkIsBeforeRestriction" + (j + 1);
                        chkcff.EnableViewState = true;
                        tc14.Controls.Add(chkcff);
                        tr.Cells.Add(tc14);

                        TableCell tc16 = new TableCell();
                        tc16.HorizontalAlign = HorizontalAlign.Center;
                        TextBox txt8 = new TextBox();
                        txt8.ID = "txtRestInstances" + (j + 1);
                        txt8.Attributes.Add("onkeypress", "return CheckForDecimal()");
                        txt8.Attributes.Add("onkeydown", "return CheckForFloating()");
                        txt8.Attributes.Add("onpaste", "return CheckForFloating()");
                        txt8.MaxLength = 5;
                        txt8.CssClass = "width50px";
                        txt8.EnableViewState = true;
                        tc16.Controls.Add(txt8);
                        tr.Cells.Add(tc16);

                        TableCell tc189 = new TableCell();
                        tc189.Visible = true;

                        tc189.HorizontalAlign = HorizontalAlign.Center;
                        TextBox txtr1 = new TextBox();
                        txtr1.ID = "txtRestInstancesOct" + (j + 1);
                        txtr1.Attributes.Add("onkeypress", "return CheckForDecimal()");
                        txtr1.Attributes.Add("onkeydown", "return CheckForFloating()");
                        txtr1.Attributes.Add("onpaste", "return CheckForFloating()");
                        txtr1.MaxLength = 5;
                        txtr1.CssClass = "width50px";
                        // As in the first builder, the October box is disabled only for "N".
                        if (Convert.ToString(leaveInfo.Tables[0].Rows[j]["MultiplePolicy"]) == "N") { txtr1.Enabled = false; }
                        txtr1.EnableViewState = true;
                        tc189.Controls.Add(txtr1);
                        tr.Cells.Add(tc189);


                        // Visible = false keeps the scope check boxes out of the rendered page
                        // while they remain in the server control tree.
                        TableCell tc18 = new TableCell();
                        tc18.Visible = false;
                        CheckBox chkab = new CheckBox();
                        chkab.ID = "chkSubLeaveType" + (j + 1);
                        chkab.Text = "SubLeaveType";
                        CheckBox chkaa = new CheckBox();
                        chkaa.ID = "chkAlLeaveType" + (j + 1);
                        chkaa.Text = "AllLeaveType";
                        CheckBox chkad = new CheckBox();
                        chkad.ID = "chkAllPolicy" + (j + 1);
                        chkad.Text = "AllPolicy";
                        CheckBox chkae = new CheckBox();
                        chkae.ID = "chkMultiplePolicy" + (j + 1);
                        chkae.Text = "IsMultiplePolicy";
                        // "N" disables all four scope boxes. Otherwise the sub-leave box is ticked
                        // and locked.
                        if (Convert.ToString(leaveInfo.Tables[0].Rows[j]["MultiplePolicy"]) == "N")
                        {
                            chkab.Enabled = false;
                            chkad.Enabled = false;
                            chkae.Enabled = false;
                            chkaa.Enabled = false;
                        }
                        else
                        {
                            chkab.Checked = true;
                            chkab.Enabled = false;
                        }
                        tc18.Controls.Add(chkab);
                        tc18.Controls.Add(chkaa);
                        tc18.Controls.Add(chkad);
                        tc18.Controls.Add(chkae);
                        tr.Cells.Add(tc18);

                        TableCell tc19 = new TableCell();
                        Label lbl = new Label();
                        lbl.ID = "lblHiddenID" + (j + 1);
                        // The hidden label carries PolicyLeaveID for this row under the same ID
                        // pattern.
                        lbl.Text = Convert.ToString(leaveInfo.Tables[0].Rows[j]["PolicyLeaveID"]);
                        tc19.Controls.Add(lbl);
                        tr.Cells.Add(tc19);
                        tc19.Visible = false;

                        TableCell tc23 = new TableCell();
                        TextBox txtPolicyStartDays = new TextBox();
                        txtPolicyStartDays.ID = "txtPolicyStartDays" + (j + 1);
                        txtPolicyStartDays.Attributes.Add("onkeypress", "return CheckForDecimal()");
                        txtPolicyStartDays.Attributes.Add("onkeydown", "return CheckForDecimal()");
                        txtPolicyStartDays.Attributes.Add("onpaste", "return CheckForDecimal()");
                        txtPolicyStartDays.MaxLength = 5;
                        txtPolicyStartDays.CssClass = "width50px";
                        tc23.Controls.Add(txtPolicyStartDays);
                        // The "(1-31)" label is display text only. This box allows five
                        // characters.
                        Label lbb = new Label();
                        lbb.Text = "(1-31)";
                        tc23.Controls.Add(lbb);
                        tr.Cells.Add(tc23);

                        detailTable.Rows.Add(tr);

                    }

                }
            }

        }

        // The table is added to the placeholder even when policyData was missing, in which case it
        // contains no rows from this method. isTableBuilt then records that the build has run.
        PH_DynmCtrl.Controls.Add(detailTable);
        isTableBuilt = true;
    }
}
