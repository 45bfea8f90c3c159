/*
 * Renders a read-only view of one leave policy, selected by the Policy_Id query-string value.
 * Page_Load first sets up the resource manager and culture, which LoadStrings and loadcss then use
 * for localized captions, text direction and stylesheets. It then checks the user group's view
 * right through UserRights. Next it loads the policy header and its per-leave-type details through
 * LeaveEventData and fills labels, checkboxes and radio buttons from the header row. Finally it
 * appends one server-built row per detail record to tbl_LeavePolicy. Every request rebuilds the
 * whole view; only the menu call is limited to the first load.
 */
using System;
using System.Data.SqlClient;
using Configuration;
using System.Data;
using BL_LeaveEvents;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Globalization;
using CheckUserRights;
using System.Web;
using System.Web.UI.WebControls;
using Base;
public partial class Master_TA_UI_MasterLeavePolicyView : BasePage
{
    /// <summary>
    /// Data-access object for the policy header and the per-leave-type detail rows read in
    /// Page_Load.
    /// </summary>
    LeaveEventData objLeave = new LeaveEventData();
    /// <summary>
    /// Used both for the license check that decides whether the monthly max-days column is shown
    /// and for building the menu.
    /// </summary>
    cls_Common objCommon = new cls_Common();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    /// <summary>
    /// Holds the rights result set by UserRights; only its first table's first row is read.
    /// </summary>
    DataSet ds_Checkuser = new DataSet();
    String gstrUserGroupName = string.Empty;
    /// <summary>
    /// intPolicyID comes from the query string and is the key for both lookups. EmployeeID is read
    /// from the session. payrollConfig holds the license-check result, and the detail loop only
    /// tests it against zero.
    /// </summary>
    int intPolicyID = 0, EmployeeID = 0,payrollConfig=0;
    /// <summary>
    /// rm and ci are assigned before LoadStrings and loadcss run, and every localized caption and
    /// yes/no text on the page goes through them.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    protected override void Page_Load(object sender, System.EventArgs e)
    {
        // The base page load runs before any of this page's own setup.
        base.Page_Load(sender, e);
        string strLanguage;
        // The session language value is used as the resource base name, so it selects which
        // resource set the captions come from.
        strLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);

        // This must run before LoadStrings, which dereferences rm for every caption.
        rm = new ResourceManager(strLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);

        loadcss();

        // Convert.ToInt32 turns a missing session value into 0 rather than throwing.
        EmployeeID = Convert.ToInt32(Session["EmpAutoID"]);

        // If the view right is missing, Response.Redirect ends the request here, so none of the
        // policy data below is loaded.
        UserRights();
        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);

        // A missing Policy_Id gives 0 through Convert.ToInt32(null). A non-numeric value throws
        // FormatException before any data is read.
        intPolicyID = Convert.ToInt32(Request.QueryString["Policy_Id"]);
        DataSet ds = new DataSet();
        DataSet dt_table = new DataSet();
        // The user group name is passed along with the ID, so the header lookup receives the
        // caller's group.
        dt_table = objLeave.SelectLeavePolicyByID(intPolicyID, gstrUserGroupName);
        DataSet dt_table_Details = new DataSet();
        // Detail rows are fetched on every request, whether or not the header lookup returned a
        // row.
        dt_table_Details = objLeave.SelectLeavePolicyDetails(intPolicyID);

        // Only the SuperAdmin group sees the record-status caption and the deleted flag. For
        // everyone else both labels are hidden, though they are still filled below.
        if (gstrUserGroupName != "SuperAdmin")
        {
            lbl_RecordStatus.Visible = false;
            lbl_DeleteStatus.Visible = false;
        }

        
        // The result is only compared with zero in the detail loop. Nonzero adds the per-month
        // max-days cell, and zero hides that column's header.
        payrollConfig = objCommon.CheckPageExistsInLicense(185);

        // Only the null case is guarded. Tables[0] is assumed to exist once a DataSet comes back.
        if (dt_table != null)
        {
            // With no header row, nothing is filled and the detail table stays empty, even if
            // detail rows exist.
            if (dt_table.Tables[0].Rows.Count > 0)
            {
                // Free-text policy fields are HTML-encoded before display. The numeric and flag
                // fields further down are assigned unencoded.
                lblPolicyName.Text = HttpUtility.HtmlEncode(Convert.ToString(dt_table.Tables[0].Rows[0]["PolicyName"]));
               
                // Convert.ToString returns an empty string for DBNull as well as for an empty
                // value, so both show the fallback "All". For example, a NULL EmployeeCategorys
                // column displays "All".
                if(Convert.ToString(dt_table.Tables[0].Rows[0]["EmployeeCategorys"])!="")
                {
                    lblEmployeeCategory.Text = HttpUtility.HtmlEncode(Convert.ToString(dt_table.Tables[0].Rows[0]["EmployeeCategorys"]));
                }
                else
                {
                    lblEmployeeCategory.Text = "All";
                }

                if (Convert.ToString(dt_table.Tables[0].Rows[0]["EmployeeTypes"]) != "")
                {
                    lblEmployeeType.Text = HttpUtility.HtmlEncode(Convert.ToString(dt_table.Tables[0].Rows[0]["EmployeeTypes"]));
                }
                else
                {
                    lblEmployeeType.Text = "All";
                }

                // Gender uses "Both" rather than "All" as its empty fallback. These fallback
                // strings are literals, not resource lookups.
                if (Convert.ToString(dt_table.Tables[0].Rows[0]["Gender"]) != "")
                {
                    lbl_Gender.Text = HttpUtility.HtmlEncode(Convert.ToString(dt_table.Tables[0].Rows[0]["Gender"]));
                }
                else
                {
                    lbl_Gender.Text = "Both";

                }
                if (Convert.ToString(dt_table.Tables[0].Rows[0]["Religions"]) != "")
                { 
                   lbl_Religion.Text = HttpUtility.HtmlEncode(Convert.ToString(dt_table.Tables[0].Rows[0]["Religions"]));
                }
               else
                {
                    lbl_Religion.Text = "All";
                }

                // The three permission limits are shown as raw text, so a NULL column shows as
                // blank.
                lblMaxHrsMonth.Text = Convert.ToString(dt_table.Tables[0].Rows[0]["Permission_MaxHrs_Month"]);
                lblMaxInsMonth.Text = Convert.ToString(dt_table.Tables[0].Rows[0]["Permission_MaxInstances_Month"]);
                lblMaxHrsIns.Text = Convert.ToString(dt_table.Tables[0].Rows[0]["Permission_MaxHrs_Instance"]);


                // Bit columns stringify as "True" or "False", and the checkbox states below are
                // set by comparing against those exact strings.
                lblPermissionAfterLeaveData.Text = Convert.ToString(dt_table.Tables[0].Rows[0]["PermissionAfterLeave"]);
                lblPermissionBeforeLeaveData.Text = Convert.ToString(dt_table.Tables[0].Rows[0]["PermissionBeforeLeave"]);


                #region condition to determine options having value as true or false
                // A NULL flag stringifies to "", which matches neither branch. The checkbox then
                // keeps whatever state the markup gave it.
                if (lblPermissionAfterLeaveData.Text == "True")
                {
                    chkAfterLeave.Checked = true;
                }
                else if (lblPermissionAfterLeaveData.Text == "False")
                {
                    chkAfterLeave.Checked = false;
                }
                if (lblPermissionBeforeLeaveData.Text == "True")
                {
                    chkBeforeLeave.Checked = true;
                }
                else if (lblPermissionBeforeLeaveData.Text == "False")
                {
                    chkBeforeLeave.Checked = false;
                }
                #endregion


                lblOtHourWiseData.Text = Convert.ToString(dt_table.Tables[0].Rows[0]["OtHourWise"]);
                lblOtDayWiseData.Text = Convert.ToString(dt_table.Tables[0].Rows[0]["OtDayWise"]);

                #region condition to determine the comp off to be decided hourwise or daywise as per the isactive option of OtHourWise and OtDayWise is true
                // Each radio button is set separately from its own column. If both columns are
                // "True", both buttons are set checked, and the page does not choose between them.
                if (lblOtHourWiseData.Text == "True")
                {
                    rbt_HourWise.Checked = true;
                }
                else if (lblOtHourWiseData.Text == "False")
                {
                    rbt_HourWise.Checked = false;
                }

                if (lblOtDayWiseData.Text == "True")
                {
                    rbt_DayWise.Checked = true;
                }
                else if (lblOtDayWiseData.Text == "False")
                {
                    rbt_DayWise.Checked = false;
                }
                #endregion

                // Half-day and full-day comp-off minimum hours and the validity days are shown as
                // stored, without formatting.
                lblHalfDayComoffText.Text = Convert.ToString(dt_table.Tables[0].Rows[0]["OtMinHrs"]);
                lblFullDayComoffText.Text = Convert.ToString(dt_table.Tables[0].Rows[0]["FullDayOTMinHrs"]);
                lblValidsDaysText.Text = Convert.ToString(dt_table.Tables[0].Rows[0]["CompOffValidDays"]);
               
                lbl_DeleteStatus.Text = Convert.ToString(dt_table.Tables[0].Rows[0]["IsDeleted"]);



                // The raw "True"/"False" flag is replaced with localized text. Any other value,
                // such as the empty string from NULL, is left as it is.
                if (lbl_DeleteStatus.Text == "True")
                {
                    lbl_DeleteStatus.Text = rm.GetString("Grid_True", ci);
                }

                else if (lbl_DeleteStatus.Text == "False")
                {
                    lbl_DeleteStatus.Text = rm.GetString("Grid_False", ci);
                }

                // Detail rows are read only when the header lookup returned a row, because this
                // block is nested inside that check.
                if (dt_table_Details != null)
                {
                    if (dt_table_Details.Tables[0].Rows.Count > 0)
                    {
                        // The counter goes up once per detail row.
                        int int_col = 1;

                        // Each detail record becomes one table row. The order in which cells are
                        // added below sets the column order.
                        foreach (DataRow row in dt_table_Details.Tables[0].Rows)
                        {
                            #region Display the values of fields in view mode

                            TableRow tr = new TableRow();
                            tr.CssClass = "lve-text lve-potablebg";
                            TableCell tc1 = new TableCell();
                            // Only the leave-type name is HTML-encoded. The other cells show
                            // numbers, or localized yes/no text from the resource set.
                            tc1.Text = HttpUtility.HtmlEncode(Convert.ToString(row["LeaveType"]));
                            tr.Cells.Add(tc1);

                            TableCell tc2 = new TableCell();
                            tc2.HorizontalAlign = HorizontalAlign.Center;
                            Label lbl1 = new Label();
                            lbl1.Text = Convert.ToString(row["MaxDays_applicable"]);
                            tc2.Controls.Add(lbl1);
                            tr.Cells.Add(tc2);

                            TableCell tc3 = new TableCell();
                            tc3.HorizontalAlign = HorizontalAlign.Center;
                            Label lbl2 = new Label();
                            // When the license check returns 0, tc3 is never added to the row, so
                            // each row has one cell fewer. The header for that column is hidden
                            // with display:none, and that style is set again on every iteration.
                            if (payrollConfig != 0)
                            {
                                lbl2.Text = Convert.ToString(row["MaxDays_Month"]);
                                tc3.Controls.Add(lbl2);
                                tr.Cells.Add(tc3);
                            }
                            else
                            { hdrMaxDaysPerMon.Style.Add("display", "none");
                            tc3.Style.Add("display", "none");
                            }

                            TableCell tc4 = new TableCell();
                            tc4.HorizontalAlign = HorizontalAlign.Center;
                            Label lbl3 = new Label();
                            lbl3.Text = Convert.ToString(row["MaxDays_avail"]);
                            tc4.Controls.Add(lbl3);
                            tr.Cells.Add(tc4);

                            TableCell tc5 = new TableCell();
                            tc5.HorizontalAlign = HorizontalAlign.Center;
                            Label lbl4 = new Label();
                            lbl4.Text = Convert.ToString(row["MinDays_avail"]);
                            tc5.Controls.Add(lbl4);
                            tr.Cells.Add(tc5);

                            TableCell tc6 = new TableCell();
                            tc6.HorizontalAlign = HorizontalAlign.Center;
                            Label lbl5 = new Label();
                            lbl5.Text = Convert.ToString(row["Spells"]);
                            tc6.Controls.Add(lbl5);
                            tr.Cells.Add(tc6);

                            TableCell tc7 = new TableCell();
                            tc7.HorizontalAlign = HorizontalAlign.Center;
                            Label lbl6 = new Label();

                            // Only the exact string "True" maps to Yes. NULL, "False" or anything
                            // else shows the localized No.
                            if (Convert.ToString(row["LossOfPay"]) == "True")
                            {
                                lbl6.Text = rm.GetString("ShiftSetting_Yes", ci);
                            }
                            else
                            { lbl6.Text = rm.GetString("ShiftSetting_No", ci); }
                            tc7.Controls.Add(lbl6);
                            tr.Cells.Add(tc7);

                            TableCell tc8 = new TableCell();
                            tc8.HorizontalAlign = HorizontalAlign.Center;
                            Label lbl7 = new Label();
                            lbl7.Text = Convert.ToString(row["Max_LOP_Days"]);
                            tc8.Controls.Add(lbl7);
                            tr.Cells.Add(tc8);

                            // This cell stacks three labels for the before-weekly-off,
                            // after-weekly-off and intervening flags. The label widths are fixed
                            // at 78, 78 and 82 pixels inside a 78-pixel cell.
                            TableCell tc9 = new TableCell();
                            tc9.Width = Unit.Pixel(78);
                            tc9.HorizontalAlign = HorizontalAlign.Left;
                            Label lbl8 = new Label();
                            lbl8.Width = 78;

                            Label lbl9 = new Label();
                            lbl9.Width = 78;

                            Label lbl10 = new Label();
                            lbl10.Width = 82;

                            // These three flags use their own Yes/No resource keys, such as
                            // BeforeYes and BeforeNo, so the text can name which rule it refers
                            // to.
                            if (Convert.ToString(row["Count_BeforeWeeklyOff"]) == "True")
                            {
                                lbl8.Text = rm.GetString("BeforeYes", ci);
                            }

                            else
                            {
                                lbl8.Text = rm.GetString("BeforeNo", ci);
                            }


                            if (Convert.ToString(row["Count_AfterWeeklyOff"]) == "True")
                            {
                                lbl9.Text = rm.GetString("AfterYes", ci);
                            }
                            else
                            {
                                lbl9.Text = rm.GetString("AfterNo", ci);
                            }

                            if (Convert.ToString(row["Count_Intervening"]) == "True")
                            {
                                lbl10.Text = rm.GetString("InterveningYes", ci);
                            }

                            else
                            {
                                lbl10.Text = rm.GetString("InterveningNo", ci);
                            }





                            tc9.Controls.Add(lbl8);
                            tc9.Controls.Add(lbl9);
                            tc9.Controls.Add(lbl10);
                            tr.Cells.Add(tc9);

                            TableCell tc10 = new TableCell();
                            tc10.HorizontalAlign = HorizontalAlign.Center;
                            Label lbl11 = new Label();
                            // Borrowing from next year and carrying to next year reuse the generic
                            // ShiftSetting Yes/No texts, with the same rule that only "True"
                            // counts as yes.
                            if (Convert.ToString(row["Borrow_FromNextYear"]) == "True")
                            {
                                lbl11.Text = rm.GetString("ShiftSetting_Yes", ci);
                            }

                            else
                            {
                                lbl11.Text = rm.GetString("ShiftSetting_No", ci);
                            }
                            tc10.Controls.Add(lbl11);
                            tr.Cells.Add(tc10);

                            TableCell tc11 = new TableCell();
                            tc11.HorizontalAlign = HorizontalAlign.Center;
                            Label lbl12 = new Label();
                            if (Convert.ToString(row["Carry_ToNextYear"]) == "True")
                            {
                                lbl12.Text = rm.GetString("ShiftSetting_Yes", ci);
                            }

                            else
                            {
                                lbl12.Text = rm.GetString("ShiftSetting_No", ci);
                            }
                            tc11.Controls.Add(lbl12);
                            tr.Cells.Add(tc11);

                            // Maximum accumulated days is shown as stored.
                            TableCell tc12 = new TableCell();
                            tc12.HorizontalAlign = HorizontalAlign.Center;
                            Label lbl13 = new Label();
                            lbl13.Text = Convert.ToString(row["MaxDays_Acc"]);
                            tc12.Controls.Add(lbl13);
                            tr.Cells.Add(tc12);



                            TableCell tc13 = new TableCell();
                            tc13.HorizontalAlign = HorizontalAlign.Center;
                            Label lbl14 = new Label();
                            if (Convert.ToString(row["Encashment"]) == "True")
                            {
                                lbl14.Text = rm.GetString("ShiftSetting_Yes", ci);
                            }

                            else
                            {
                                lbl14.Text = rm.GetString("ShiftSetting_No", ci);
                            }
                            tc13.Controls.Add(lbl14);
                            tr.Cells.Add(tc13);



                            TableCell tc14 = new TableCell();
                            tc14.HorizontalAlign = HorizontalAlign.Center;
                            Label lbl15 = new Label();
                            lbl15.Text = Convert.ToString(row["ApplicableAfterDays"]);
                            tc14.Controls.Add(lbl15);
                            tr.Cells.Add(tc14);

                            // Calc_Factor and MinWorkDays are displayed as raw values. Visible is
                            // set to true explicitly, but no condition here changes it.
                            TableCell tc15 = new TableCell();
                            tc15.Visible = true;
                            tc15.HorizontalAlign = HorizontalAlign.Center;
                            Label lbl16 = new Label();
                            lbl16.Text = Convert.ToString(row["Calc_Factor"]);
                            tc15.Controls.Add(lbl16);
                            tr.Cells.Add(tc15);

                            TableCell tc16 = new TableCell();
                            tc16.Visible = true;
                            tc16.HorizontalAlign = HorizontalAlign.Center;
                            Label lbl17 = new Label();
                            lbl17.Text = Convert.ToString(row["MinWorkDays"]);
                            tc16.Controls.Add(lbl17);
                            tr.Cells.Add(tc16);

                            // This cell groups four count-factor flags: weekdays, week-offs, leave
                            // and holidays. Each label gets its own resource-keyed Yes/No text.
                            TableCell tc17 = new TableCell();
                            tc17.Visible = true;
                            tc17.Width = Unit.Pixel(78);
                            tc17.HorizontalAlign = HorizontalAlign.Left;
                            Label lbl18 = new Label();
                            lbl18.Width = 78;


                            if (Convert.ToString(row["Weekdays"]) == "True")
                            {
                                lbl18.Text = rm.GetString("WkDayYes", ci);
                            }

                            else
                            {
                                lbl18.Text = rm.GetString("WkDayNo", ci);
                            }

                            Label lbl19 = new Label();
                            lbl19.Width = 78;


                            if (Convert.ToString(row["WeekOff"]) == "True")
                            {
                                lbl19.Text = rm.GetString("WkOffYes", ci);
                            }

                            else
                            {
                                lbl19.Text = rm.GetString("WkOffNo", ci);
                            }

                            Label lbl20 = new Label();
                            lbl20.Width = 78;


                            if (Convert.ToString(row["Leave"]) == "True")
                            {
                                lbl20.Text = rm.GetString("LeaveYes", ci);
                            }

                            else
                            {
                                lbl20.Text = rm.GetString("LeaveNo", ci);
                            }

                            // Unlike the other three labels in this cell, the holidays label is
                            // given no fixed width.
                            Label lbl21 = new Label();

                            if (Convert.ToString(row["Holidays"]) == "True")
                            {
                                lbl21.Text = rm.GetString("HolidaysYes", ci);
                            }

                            else
                            {
                                lbl21.Text = rm.GetString("HolidaysNo", ci);
                            }

                            tc17.Controls.Add(lbl18);
                            tc17.Controls.Add(lbl19);
                            tc17.Controls.Add(lbl20);
                            tc17.Controls.Add(lbl21);
                            tr.Cells.Add(tc17);

                            // The leave-type ID is placed in a cell with Visible false, so Web
                            // Forms does not render it to the client. It stays only in the
                            // server-side control tree.
                            TableCell tc18 = new TableCell();
                            Label lbl22 = new Label();
                            lbl22.Text = Convert.ToString(row["LeaveType_Id"]);
                            tc18.Controls.Add(lbl22);
                            tr.Cells.Add(tc18);
                            tc18.Visible = false;

                            // The rows are added dynamically on every request, including
                            // postbacks, because they are not re-created from view state.
                            tbl_LeavePolicy.Rows.Add(tr);

                            int_col = int_col + 1;
                           

                            #endregion
                        }
                    }
                }
            }
        }
        // The menu is built only on the initial GET. Postbacks rely on what the first render
        // produced.
        if (!IsPostBack)
        objCommon.menu("LeaveMasters", "196");
    }


    #region language declaration
    /// <summary>
    /// Fills every static caption from the resource set chosen in Page_Load.
    /// ResourceManager.GetString returns null for a missing key, so a misspelled key leaves the
    /// caption empty instead of failing.
    /// </summary>
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        
        lbl_MaxNoOfInstancesPerMonth.Text = rm.GetString("LeavePermissionPolicy_MaxNo_Of_Instances_Per_Month", ci);
        lbl_MaxPermissionHoursPerInstance.Text = rm.GetString("LeavePermissionPolicy_MaxPermission_Hr_Per_Instance", ci);
        lbl_MaxPermissionHoursPerMonth.Text=rm.GetString("LeavePermissionPolicy_MaxPermission_Hr_Per_Month", ci);

        lbl_PolicyName.Text = rm.GetString("LeavePermissionPolicy_PolicyName", ci);
      
        // The page heading and the policy-name caption share the leave/permission policy key group
        // with the permission labels above.
        lbl_HeaderLeavePolicy.Text = rm.GetString("Masters_Leave_LeavePermissionPolicy", ci);


        // This caption sits next to lbl_DeleteStatus, and both are hidden for groups other than
        // SuperAdmin.
        lbl_RecordStatus.Text = rm.GetString("DeleteStatus", ci);
           

        lblGender.Text = rm.GetString("EmployeeMaster_Gender", ci);
        lblReligion.Text = rm.GetString("EmployeeMaster_Religion", ci);
        lblEmpCategory.Text = rm.GetString("Master_Category", ci);
        lblEmpType.Text = rm.GetString("Master_Type", ci);
        chkBeforeLeave.Text = rm.GetString("Permission_Before_Leave", ci);
        chkAfterLeave.Text = rm.GetString("Permission_After_Leave", ci);

        rbt_HourWise.Text = rm.GetString("rbtn_HourWise", ci);
        rbt_DayWise.Text = rm.GetString("rbtn_DayWise", ci);

        // These captions head the dynamic detail table. Their order is expected to follow the
        // order in which Page_Load adds cells.
        lblLeaveType.Text = rm.GetString("lbl_leavetype", ci);
        lblApplicableDays.Text = rm.GetString("LeavePolicy_AppDays", ci);
        lblMaxDaysSpell.Text = rm.GetString("LeavePolicy_MaxDaysPerSpell", ci);
        lblMinDaysSpell.Text = rm.GetString("LeavePolicy_MinDaysPerSpell", ci);
        lblSpellsyear.Text = rm.GetString("LeavePlicy_SpellsPeryear", ci);
        lblLOP.Text = rm.GetString("lbl_LOP", ci);
        lblMaxLOP.Text = rm.GetString("LeavePolicy_MaxLOP", ci);
        lblCountWeekoff.Text = rm.GetString("LeavePolicy_CountWeekoff", ci);
        lblBorrow.Text = rm.GetString("LeavePlocy_Borrow", ci);
        lblCarryOver.Text = rm.GetString("LeavePolicy_CarryOver", ci);
        lblMAccdays.Text = rm.GetString("LeavePolicy_MaxAccDays", ci);
        lblEncash.Text = rm.GetString("LeavePolicy_Encash", ci);
        lblApplAfterDays.Text = rm.GetString("LeavePolicy_ApplAfterDays", ci);
        lblCalcFactor.Text = rm.GetString("LeavePolicy_CalcFactor", ci);
        lblWorkDays.Text = rm.GetString("LeavePolicy_MinWorkDays", ci);
        lblCountFactor.Text = rm.GetString("lblCountFactor", ci);
        lblHalfDayComoff.Text = rm.GetString("Min_Hrs_HalfDay_Comoff", ci);
        lblFullDayComoff.Text = rm.GetString("Min_Hrs_FullDay_Comoff", ci);
        lblValidsDays.Text = rm.GetString("CompOff_Validity_Days", ci);

        // This is the caption for the monthly max-days column, which Page_Load hides when the
        // license check returns 0.
        lblMaxDaysPerMon.Text = rm.GetString("LeavePolicy_MaxDaysPerMon", ci);
        lbl_LeaveConfi.Text = rm.GetString("Leave_LeaveConfiguration", ci);
        lblPermissionHeading.Text = rm.GetString("UserGroups_Permission", ci);

        lblCompOffConfig.Text = rm.GetString("CompOff_Type", ci);
    }
    #endregion
    /// <summary>
    /// Sends the user away unless the current group has the view right for page entry 196.
    /// Response.Redirect with only a URL ends the response, so the rest of Page_Load does not run.
    /// </summary>
    private void UserRights()
    {
        // A missing userGroup_Id session value converts to 0, and that 0 is passed to the rights
        // check.
        ds_Checkuser = objCheckUser.checkRights(196, Convert.ToInt32(Session["userGroup_Id"]), "");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // The right is granted only when viewPrv is present and equal to 1. DBNull, 0 or any
            // other number sends the user back to the policy list.
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == System.DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) != 1)// True =1, False =0, DBNull=""
            {
                Response.Redirect("TA_UI_MasterLeavePolicyList.aspx");
            }
        }
        else
        {
            // When no rights row comes back at all, the user goes to the masters landing page
            // instead of the list.
            Response.Redirect("MasterLandingPage.aspx");
        }
    }  
    /// <summary>
    /// Sets the page's text direction and chooses between left-to-right and right-to-left
    /// stylesheets based on the active language.
    /// </summary>
    private void loadcss()
    {
        string strLanguage;
        strLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);

        // This rebuilds rm and ci from the same session value Page_Load already used, so both
        // methods end up with an equivalent resource manager.
        rm = new ResourceManager(strLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        // The dir attribute comes from the resource set's Direction entry, so each language's
        // resources decide the layout direction.
        htmlLeavePolicy.Attributes.Add("dir", rm.GetString("Direction", ci));

        // Only the exact resource base name Resources.Resource_AR switches to the right-to-left
        // stylesheets. Every other language, including an empty session value, gets the
        // left-to-right set.
        if (strLanguage == "Resources.Resource_AR")
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";
            stylecustom.Href = "../dist/css/custom-rtl.css";
            stylebuild.Href = "../bootstrap/font-awesome/css/build-rtl.css";
            // fonts.css is the same file in both branches. Only the other five stylesheets have
            // separate right-to-left versions.
            stylefonts.Href = "../dist/css/fonts.css";
        }
        else
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min.css";
            stylecustom.Href = "../dist/css/custom.css";
            stylebuild.Href = "../bootstrap/font-awesome/css/build.css";
            stylefonts.Href = "../dist/css/fonts.css";
        }
    }
}
