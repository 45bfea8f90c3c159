/*
 * Validates and saves an edited leave policy from the page's controls. SaveLeavePolicy reads the
 * policy-level fields, checks the name with leaveData.CheckPolicyName, and then walks detailTable
 * from row 1 onward, checking each selected row by its hidden column code before it calls
 * leaveData.UpdateLeavePolicy. It returns 0 on success, or 1 after registering a popup message.
 * SaveLeavePolicyDetails walks the same rows and passes each selected row's values to
 * leaveData.InsertLeavePolicyDetails under a policy id supplied by the caller. Both methods find a
 * row's controls by a name plus the row index, and both share the class-level rowSelected flag and
 * policyCategoryId.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using DataAccessLayer;
using System.Resources;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Description          : To Edit the Leave Policy Details.
/// </summary>
public partial class Master_TA_UI_MasterLeavePolicyModify : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    #region User Methods

    /// <summary>
    /// To Update Leave Policy.
    /// </summary>
    /// <returns>int</returns>
    int SaveLeavePolicy()
    {
        // The returned code is 0 when the policy was updated, and 1 when a validation popup was
        // registered and nothing was saved.
        int intErrorCode = 0;
        int intOTAttendance = 0;
        string txt_PolicyValue = txt_PolicyName.Text;
        CheckBox chkSelect = new CheckBox();
        string txt_MaxHrsMonthValue = txt_MaxHrsMonth.Text.Trim();
        int intMaxInstances;
        // An empty max-instances box counts as 0. Any other text must be a whole number, or
        // Convert.ToInt32 throws FormatException.
        if (txt_MaxInstances.Text.Trim() == "")
            intMaxInstances = 0;
        else
            intMaxInstances = Convert.ToInt32(txt_MaxInstances.Text.Trim());
        // The max hours per instance is taken from a hidden field's value, not from a visible text
        // box, and is kept as trimmed text.
        string txt_MaxHrsInstanceHdnValue = txt_MaxHrsInstanceHdn.Value.Trim();
        int intBeforeLeave;
        // The before-leave and after-leave checkboxes become 1 or 0, the integer form that
        // UpdateLeavePolicy receives.
        if (chkBeforeLeave.Checked)
            intBeforeLeave = 1;
        else
            intBeforeLeave = 0;
        int intAfterLeave;
        if (chkAfterLeave.Checked)
            intAfterLeave = 1;
        else
            intAfterLeave = 0;

        // With the permission box unchecked, every permission value read above is blanked or
        // zeroed, so whatever those inputs still hold is not saved.
        if (chkPermission.Checked == false)
        {
            txt_MaxHrsMonthValue = string.Empty;
            txt_MaxHrsInstanceHdnValue = string.Empty;
            intMaxInstances = 0;
            intBeforeLeave = 0;
            intAfterLeave = 0;
        }

        int intOTHrType, intOTDayType;
        string strFullCompOff, strHalfCompOff;
        // With overtime off, zeros and empty strings are stored. With overtime on, the hour and
        // day type flags come from hidden fields that must hold the exact text "true". The
        // attendance days box must then hold a whole number, because Convert.ToInt32 throws on
        // empty or non-numeric text.
        if (chkOverTimeType.Checked == false)
        {
            intOTHrType = 0;
            intOTDayType = 0;
            intOTAttendance = 0;
            strFullCompOff = string.Empty;
            strHalfCompOff = string.Empty;
        }
        else
        {
            if (hdfOTHourType.Value == "true")
                intOTHrType = 1;
            else
                intOTHrType = 0;
            if (hdfOTDayType.Value == "true")
                intOTDayType = 1;
            else
                intOTDayType = 0;
            intOTAttendance = Convert.ToInt32(txtValidsDays.Text);
            strFullCompOff = Convert.ToString(txtFullDayComoff.Text).Trim();
            strHalfCompOff = Convert.ToString(txtHalfDayComoff.Text).Trim();
        }
        // CheckPolicyName must return 0 for this name and policyId. Any other result shows message
        // M_TA016, returns 1 and skips all row checks.
        if (leaveData.CheckPolicyName(policyId, txt_PolicyValue) == 0)
        {
            HiddenField hdfLeaveColumnName = new HiddenField();
            int intChk = 0;
            // This first pass only counts checked rows. Row 0 is skipped, and each row's checkbox
            // is found by name plus index, so row 2 looks up "chkSelect2". If no row is checked,
            // M_TA624 is shown and 1 is returned.
            for (int i = 1; i < detailTable.Rows.Count; i++)
            {
                chkSelect = (CheckBox)detailTable.Rows[i].FindControl("chkSelect" + i);
                if (chkSelect.Checked)
                {
                    intChk += 1;
                }
            }
            if (intChk > 0)
            {
                TextBox txtNewEncMax = new TextBox();
                TextBox txtMinDaysGap = new TextBox();
                TextBox txtEncatut = new TextBox();
                TextBox txtMaxCount = new TextBox();
                TextBox txtValidDays = new TextBox();
                TextBox txtMinDay = new TextBox();
                TextBox txtMaxDay = new TextBox();
                // fltTotalDays sums the non-zero new encashment maxima of checked rows, and
                // fltTotalValidDays sums their valid days. Both feed the 365-day check after the
                // loop.
                float fltTotalDays = 0;
                float fltTotalValidDays = 0;
                float fltNewEncashment = 0;
                float fltMinDay = 0;
                float fltMaxDay = 0;
                // This second pass parses each row's numeric boxes, treating empty text as 0, but
                // validates only checked rows. The first rule that fails registers its popup and
                // returns 1 at once, so later rows go unchecked and the update never runs.
                for (int i = 1; i < detailTable.Rows.Count; i++)
                {
                    chkSelect = (CheckBox)detailTable.Rows[i].FindControl("chkSelect" + i);
                    hdfLeaveColumnName = (HiddenField)detailTable.Rows[i].FindControl("hdfLeaveColumnName" + i);
                    if (chkSelect.Checked == true)
                    {
                        // rowSelected is a class member rather than a local. After a full pass it
                        // holds the last row's checkbox state, or the failing row's state after an
                        // early return.
                        rowSelected = true;
                    }
                    else
                    {
                        rowSelected = false;
                    }
                    txtNewEncMax = (TextBox)detailTable.Rows[i].FindControl("txtNewEncMax" + i);
                    float fltNewEncMax;
                    // Convert.ToSingle parses with the current thread culture, so the expected
                    // decimal separator follows that culture. Non-numeric text throws
                    // FormatException.
                    if (txtNewEncMax.Text.Trim() == "")
                        fltNewEncMax = 0;
                    else
                        fltNewEncMax = Convert.ToSingle(txtNewEncMax.Text.Trim());
                    txtMinDaysGap = (TextBox)detailTable.Rows[i].FindControl("txtMinDaysGap" + i);
                    float fltMinDaysGap;
                    if (txtMinDaysGap.Text.Trim() == "")
                        fltMinDaysGap = 0;
                    else
                        fltMinDaysGap = Convert.ToSingle(txtMinDaysGap.Text.Trim());
                    txtEncatut = (TextBox)detailTable.Rows[i].FindControl("txtEncatu" + i);
                    float fltEncatut;
                    if (txtEncatut.Text.Trim() == "")
                        fltEncatut = 0;
                    else
                        fltEncatut = Convert.ToSingle(txtEncatut.Text.Trim());
                    txtMaxCount = (TextBox)detailTable.Rows[i].FindControl("txtMaxCount" + i);
                    float fltMaxCount;
                    if (txtMaxCount.Text.Trim() == "")
                        fltMaxCount = 0;
                    else
                        fltMaxCount = Convert.ToSingle(txtMaxCount.Text.Trim());
                    txtValidDays = (TextBox)detailTable.Rows[i].FindControl("txtValidDays" + i);
                    float fltValidDays;
                    if (txtValidDays.Text.Trim() == "")
                        fltValidDays = 0;
                    else
                        fltValidDays = Convert.ToSingle(txtValidDays.Text.Trim());
                    txtMinDay = (TextBox)detailTable.Rows[i].FindControl("txtMinDay" + i);
                    if (txtMinDay.Text.Trim() == "")
                        fltMinDay = 0;
                    else
                        fltMinDay = Convert.ToSingle(txtMinDay.Text.Trim());
                    txtMaxDay = (TextBox)detailTable.Rows[i].FindControl("txtMaxDay" + i);
                    if (txtMaxDay.Text.Trim() == "")
                        fltMaxDay = 0;
                    else
                        fltMaxDay = Convert.ToSingle(txtMaxDay.Text.Trim());
                    // The rules depend on the row's hidden column code. "EC" rows need a non-zero
                    // new encashment maximum. Every other row needs a non-zero min days gap,
                    // "txtEncatu" value and max count. "PF" rows must also have non-zero min and
                    // max days, with the min not above the max.
                    if (chkSelect.Checked == true)
                    {
                        // For an "EC" row, this if/else always assigns hasBeforeLeaveValue before
                        // it is read below, so a value left by an earlier row cannot affect that
                        // check. A non-zero maximum on any checked row is added to fltTotalDays.
                        if (fltNewEncMax == 0 || fltNewEncMax == 0.0)
                        {
                            if (hdfLeaveColumnName.Value == "EC")
                            {
                                hasBeforeLeaveValue = false;
                            }
                        }
                        else
                        {
                            hasBeforeLeaveValue = true;
                            fltTotalDays = fltTotalDays + fltNewEncMax;
                        }
                        // A non-zero valid-days value on any checked row, "EC" or not, is added to
                        // the running total.
                        if (fltValidDays != 0 || fltValidDays != 0.0)
                        {
                            fltTotalValidDays = fltTotalValidDays + fltValidDays;
                        }
                        // The has…Value flags are class members, and each is overwritten here for
                        // every checked row before the checks that follow use it.
                        if (fltMinDaysGap == 0 || fltMinDaysGap == 0.0)
                        {
                            hasSecondValue = false;
                        }
                        else
                        {
                            hasSecondValue = true;
                        }
                        if (fltEncatut == 0 || fltEncatut == 0.0)
                        {
                            hasThirdValue = false;
                        }
                        else
                        {
                            hasThirdValue = true;
                        }
                        if (fltMaxCount == 0 || fltMaxCount == 0.0)
                        {
                            hasFourthValue = false;
                        }
                        else
                        {
                            hasFourthValue = true;
                        }
                        if (fltMinDay == 0 || fltMinDay == 0.0)
                        {
                            hasFifthValue = false;
                        }
                        else
                        {
                            hasFifthValue = true;
                        }
                        if (fltMaxDay == 0 || fltMaxDay == 0.0)
                        {
                            hasSixthValue = false;
                        }
                        else
                        {
                            hasSixthValue = true;
                        }
                        // An "EC" row is checked only for its encashment maximum. Every other
                        // code, "PF" included, must pass the three non-zero checks in the else
                        // branch.
                        if (hdfLeaveColumnName.Value == "EC")
                        {
                            if (hasBeforeLeaveValue == false)
                            {
                                // The popup is a client-side ValidationWindow call, registered to
                                // run at page startup. Its message comes from resourceManager for
                                // the current culture, and every failure path uses the same script
                                // key.
                                ScriptManager.RegisterStartupScript(this, GetType(), "GeneratePopup", "javascript:ValidationWindow('" + resourceManager.GetString("M_TA123", culture) + "', 'M');", true);
                                intErrorCode = 1;
                                return intErrorCode;
                            }
                        }
                        else
                        {
                            if (hasSecondValue == false)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "GeneratePopup", "javascript:ValidationWindow('" + resourceManager.GetString("M_TA530", culture) + "', 'M');", true);
                                intErrorCode = 1;
                                return intErrorCode;
                            }
                            if (hasThirdValue == false)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "GeneratePopup", "javascript:ValidationWindow('" + resourceManager.GetString("M_TA856", culture) + "', 'M');", true);
                                intErrorCode = 1;
                                return intErrorCode;
                            }
                            if (hasFourthValue == false)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "GeneratePopup", "javascript:ValidationWindow('" + resourceManager.GetString("M_TA812", culture) + "', 'M');", true);
                                intErrorCode = 1;
                                return intErrorCode;
                            }
                        }
                        // A "PF" row has already passed the non-EC checks above, so here it must
                        // also have non-zero min and max days.
                        if (hdfLeaveColumnName.Value.ToString() == "PF")
                        {
                            if (hasFifthValue == false)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "GeneratePopup", "javascript:ValidationWindow('" + resourceManager.GetString("M_TA630", culture) + "', 'M');", true);
                                intErrorCode = 1;
                                return intErrorCode;
                            }
                            if (hasSixthValue == false)
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "GeneratePopup", "javascript:ValidationWindow('" + resourceManager.GetString("M_TA536", culture) + "', 'M');", true);
                                intErrorCode = 1;
                                return intErrorCode;
                            }
                            // Both values are non-zero here, and this guard also skips the
                            // comparison when either one is negative. For example, min 5 and max 3
                            // shows M_TA527, while min 2 and max 7 passes.
                            if (fltMaxDay > 0 && fltMinDay > 0)
                            {
                                if (fltMinDay > fltMaxDay)
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "GeneratePopup", "javascript:ValidationWindow('" + resourceManager.GetString("M_TA527", culture) + "', 'M');", true);
                                    intErrorCode = 1;
                                    return intErrorCode;
                                }
                            }
                        }
                    }
                }
                // For example, checked rows with a total new encashment of 200 and total valid
                // days of 180 give 380. That is over 365, so M_TA017 is shown and 1 is returned,
                // but only when hdfValidation holds "true". Any other hidden value lets the total
                // through.
                fltNewEncashment = fltTotalDays + fltTotalValidDays;
                if (fltNewEncashment > 365)
                {
                    if (Convert.ToString(hdfValidation.Value) == "true")
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "GeneratePopup", "javascript:ValidationWindow('" + resourceManager.GetString("M_TA017", culture) + "', 'M');", true);
                        intErrorCode = 1;
                        return intErrorCode;
                    }
                }
                // Writes the policy header with action code 'U', the user and device values from
                // session, and the ConsiderRights flag from ViewState. A missing session entry
                // converts to 0 or an empty string rather than throwing. No per-row values are
                // passed here; those go through SaveLeavePolicyDetails.
                leaveData.UpdateLeavePolicy('U', policyId, txt_PolicyValue, txt_MaxHrsMonthValue, intMaxInstances, txt_MaxHrsInstanceHdnValue, policyCategoryId, intBeforeLeave, intAfterLeave, intOTHrType, intOTDayType, strFullCompOff, Convert.ToInt32(Session["USERID"]), Convert.ToInt16(Session["USERCOMPANYID"]), Convert.ToString(Session["TIMEOFFICEMACHINENODE"]), Convert.ToInt16(Session["LOGDEVICETYPE"]), strHalfCompOff, intOTAttendance, Convert.ToInt32(this.ViewState["ConsiderRights"]));

            }
            else
            {
                // This is reached when the name check passed but no detail row was checked.
                ScriptManager.RegisterStartupScript(this, GetType(), "GeneratePopup", "javascript:ValidationWindow('" + resourceManager.GetString("M_TA624", culture) + "', 'M');", true);
                intErrorCode = 1;
            }
        }
        else
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "GeneratePopup", "javascript:ValidationWindow('" + resourceManager.GetString("M_TA016", culture) + "', 'M');", true);
            intErrorCode = 1;
        }
        return intErrorCode;
    }

    /// <summary>
    /// To Insert Leave Policy Details.
    /// </summary>
    /// <param name="intInsPolicyId">intInsPolicyId</param>
    void SaveLeavePolicyDetails(int intInsPolicyId)
    {
        // The loop bound covers rows 1 to Count-1, the same rows SaveLeavePolicy validated, with
        // row 0 excluded.
        for (int intLeaveSno = 1; intLeaveSno <= detailTable.Rows.Count - 1; intLeaveSno++)
        {
            CheckBox chkSelect = new CheckBox();
            HiddenField hdfLeaveColumnName = new HiddenField();
            chkSelect = (CheckBox)detailTable.Rows[intLeaveSno].FindControl("chkSelect" + intLeaveSno);
            hdfLeaveColumnName = (HiddenField)detailTable.Rows[intLeaveSno].FindControl("hdfLeaveColumnName" + intLeaveSno);
            // rowSelected decides whether the insert at the end runs. Every control on every row
            // is still read and parsed first, so each row's boxes must hold parseable text even
            // when the row is unchecked.
            if (chkSelect.Checked)
                rowSelected = true;
            else
                rowSelected = false;
            TextBox txtNewEncMax = new TextBox();
            txtNewEncMax = (TextBox)detailTable.Rows[intLeaveSno].FindControl("txtNewEncMax" + intLeaveSno);
            float fltMaxEncahment;
            if (txtNewEncMax.Text.Trim() == "")
                fltMaxEncahment = 0;
            else
                fltMaxEncahment = Convert.ToSingle(txtNewEncMax.Text.Trim());
            // The non-hours maximum is read only here, not in SaveLeavePolicy, so its text gets no
            // validation beyond the parse, which throws on non-numeric input.
            float fltMaxNonHrs = 0;
            TextBox txtNonHrsMax = new TextBox();
            txtNonHrsMax = (TextBox)detailTable.Rows[intLeaveSno].FindControl("txtNonHrsMax" + intLeaveSno);
            if (txtNonHrsMax.Text.Trim() == "")
                fltMaxNonHrs = 0;
            else
                fltMaxNonHrs = Convert.ToSingle(txtNonHrsMax.Text.Trim());
            TextBox txtMinDaysGap = new TextBox();
            txtMinDaysGap = (TextBox)detailTable.Rows[intLeaveSno].FindControl("txtMinDaysGap" + intLeaveSno);
            float fltMinDaysGap;
            if (txtMinDaysGap.Text.Trim() == "")
                fltMinDaysGap = 0;
            else
                fltMinDaysGap = Convert.ToSingle(txtMinDaysGap.Text.Trim());
            TextBox txtEncatut = new TextBox();
            txtEncatut = (TextBox)detailTable.Rows[intLeaveSno].FindControl("txtEncatu" + intLeaveSno);
            float fltEncatut;
            if (txtEncatut.Text.Trim() == "")
                fltEncatut = 0;
            else
                fltEncatut = Convert.ToSingle(txtEncatut.Text.Trim());
            // Here the max count is parsed with Convert.ToInt32, so text with a fraction such as
            // "1.5" throws FormatException. SaveLeavePolicy reads the same box as a float.
            TextBox txtMaxCount = new TextBox();
            txtMaxCount = (TextBox)detailTable.Rows[intLeaveSno].FindControl("txtMaxCount" + intLeaveSno);
            int intMaxPaternityCount;
            if (txtMaxCount.Text.Trim() == "")
                intMaxPaternityCount = 0;
            else
                intMaxPaternityCount = Convert.ToInt32(txtMaxCount.Text.Trim());
            TextBox txtGcoRatio = new TextBox();
            txtGcoRatio = (TextBox)detailTable.Rows[intLeaveSno].FindControl("txtGcoRatio" + intLeaveSno);
            float fltGcoRatio;
            if (txtGcoRatio.Text.Trim() == "")
                fltGcoRatio = 0;
            else
                fltGcoRatio = Convert.ToSingle(txtGcoRatio.Text.Trim());
            // RadioButtonList.Text returns the selected item's value. Only the exact value "true"
            // sets blnRadioButton, and no selection yields false.
            RadioButtonList rblgco = new RadioButtonList();
            rblgco = (RadioButtonList)detailTable.Rows[intLeaveSno].FindControl("rblgco" + intLeaveSno);
            string strradioButtonVal = rblgco.Text;
            bool blnRadioButton;
            if (strradioButtonVal == "true")
                blnRadioButton = true;
            else
                blnRadioButton = false;
            TextBox txtValidDays = new TextBox();
            txtValidDays = (TextBox)detailTable.Rows[intLeaveSno].FindControl("txtValidDays" + intLeaveSno);
            float fltValidDays;
            // Valid days are kept only when the radio value is "true". For example, "30" with
            // "true" passes 30, while the same text with "false" or no selection passes 0, and
            // that text is then never parsed.
            if (txtValidDays.Text.Trim() == "")
                fltValidDays = 0;
            else if (blnRadioButton == false)
                fltValidDays = 0;
            else
                fltValidDays = Convert.ToSingle(txtValidDays.Text.Trim());
            // Each checkbox from here on is copied into a bool that maps directly to one
            // InsertLeavePolicyDetails argument.
            CheckBox chkContinuous = new CheckBox();
            chkContinuous = (CheckBox)detailTable.Rows[intLeaveSno].FindControl("chkContinuous" + intLeaveSno);
            bool blnContinuous;
            if (chkContinuous.Checked)
                blnContinuous = true;
            else
                blnContinuous = false;
            CheckBox chkNonHol = new CheckBox();
            chkNonHol = (CheckBox)detailTable.Rows[intLeaveSno].FindControl("chkNonHol" + intLeaveSno);
            bool blnNonHol;
            if (chkNonHol.Checked)
                blnNonHol = true;
            else
                blnNonHol = false;
            CheckBox chkNonWeekOff = new CheckBox();
            chkNonWeekOff = (CheckBox)detailTable.Rows[intLeaveSno].FindControl("chkNonWeekOff" + intLeaveSno);
            bool blnNonWeekOff;
            if (chkNonWeekOff.Checked)
                blnNonWeekOff = true;
            else
                blnNonWeekOff = false;
            CheckBox chkJustification = new CheckBox();
            chkJustification = (CheckBox)detailTable.Rows[intLeaveSno].FindControl("chkJustification" + intLeaveSno);
            bool blnJustification;
            if (chkJustification.Checked)
                blnJustification = true;
            else
                blnJustification = false;
            CheckBox chkAllLeaves = new CheckBox();
            chkAllLeaves = (CheckBox)detailTable.Rows[intLeaveSno].FindControl("chkAllLeaves" + intLeaveSno);
            bool blnAllLeaves;
            if (chkAllLeaves.Checked)
                blnAllLeaves = true;
            else
                blnAllLeaves = false;
            CheckBox chkLeaveBalance = new CheckBox();
            chkLeaveBalance = (CheckBox)detailTable.Rows[intLeaveSno].FindControl("chkLeaveBalance" + intLeaveSno);
            bool blnLeaveBalance;
            if (chkLeaveBalance.Checked)
                blnLeaveBalance = true;
            else
                blnLeaveBalance = false;
            // Accumulated days follow the same empty-means-0 rule and are parsed with
            // Convert.ToSingle.
            TextBox txtAccDays = new TextBox();
            txtAccDays = (TextBox)detailTable.Rows[intLeaveSno].FindControl("txtAccDays" + intLeaveSno);
            float fltAccDays;
            if (txtAccDays.Text.Trim() == "")
                fltAccDays = 0;
            else
                fltAccDays = Convert.ToSingle(txtAccDays.Text.Trim());
            TextBox txtMinDay = new TextBox();
            txtMinDay = (TextBox)detailTable.Rows[intLeaveSno].FindControl("txtMinDay" + intLeaveSno);
            float fltMinDay;
            if (txtMinDay.Text.Trim() == "")
                fltMinDay = 0;
            else
                fltMinDay = Convert.ToSingle(txtMinDay.Text.Trim());
            TextBox txtMaxDay = new TextBox();
            txtMaxDay = (TextBox)detailTable.Rows[intLeaveSno].FindControl("txtMaxDay" + intLeaveSno);
            float fltMaxDay;
            if (txtMaxDay.Text.Trim() == "")
                fltMaxDay = 0;
            else
                fltMaxDay = Convert.ToSingle(txtMaxDay.Text.Trim());
            CheckBox chkForward = new CheckBox();
            chkForward = (CheckBox)detailTable.Rows[intLeaveSno].FindControl("chkForward" + intLeaveSno);
            bool blnForward;
            if (chkForward.Checked)
                blnForward = true;
            else
                blnForward = false;
            CheckBox chkNonExcHrs = new CheckBox();
            chkNonExcHrs = (CheckBox)detailTable.Rows[intLeaveSno].FindControl("chkNonExcHrs" + intLeaveSno);
            bool blnNonExcHrs;
            if (chkNonExcHrs.Checked)
                blnNonExcHrs = true;
            else
                blnNonExcHrs = false;
            CheckBox chkNonExcCnt = new CheckBox();
            chkNonExcCnt = (CheckBox)detailTable.Rows[intLeaveSno].FindControl("chkNonExcCnt" + intLeaveSno);
            bool blnNonExcCnt;
            if (chkNonExcCnt.Checked)
                blnNonExcCnt = true;
            else
                blnNonExcCnt = false;
            CheckBox chkCarryForward = new CheckBox();
            chkCarryForward = (CheckBox)detailTable.Rows[intLeaveSno].FindControl("chkCarryForward" + intLeaveSno);
            bool blnCarryForward;
            if (chkCarryForward.Checked)
                blnCarryForward = true;
            else
                blnCarryForward = false;
            // The policy details id comes from a label on each row. That label's text must be an
            // integer on every row, checked or not, because Convert.ToInt32 throws FormatException
            // on empty or non-numeric text.
            Label lblLeavePolicyDetailsId = new Label();
            lblLeavePolicyDetailsId = (Label)detailTable.Rows[intLeaveSno].FindControl("lblPolicyDetailsId" + intLeaveSno);
            int intPolicyDetailsId = Convert.ToInt32(lblLeavePolicyDetailsId.Text);
            int intValidMonths = 0;
            TextBox txtValidMonths = new TextBox();
            txtValidMonths = (TextBox)detailTable.Rows[intLeaveSno].FindControl("txtValidMonths" + intLeaveSno);
            // Convert.ToInt16 accepts only -32768 to 32767 and throws OverflowException outside
            // that range, even though the result is stored in an int.
            if (txtValidMonths.Text.Trim() == "")
                intValidMonths = 0;
            else
                intValidMonths = Convert.ToInt16(txtValidMonths.Text.Trim());

            // Only checked rows are inserted, using the caller's intInsPolicyId together with the
            // class-level policyCategoryId. Unchecked rows are read but produce no database call.
            if (rowSelected == true)
            {
                leaveData.InsertLeavePolicyDetails(intInsPolicyId, intPolicyDetailsId, fltMaxEncahment, fltMaxNonHrs, fltMinDaysGap, fltEncatut, intMaxPaternityCount, fltGcoRatio, blnRadioButton, fltValidDays, blnContinuous, blnNonHol,
                                                            blnNonWeekOff, blnJustification, blnAllLeaves, blnLeaveBalance, fltMinDay, fltMaxDay, blnForward, blnNonExcHrs, blnNonExcCnt, blnCarryForward, fltAccDays, policyCategoryId, intValidMonths);
            }
        }
    }

    #endregion
}
