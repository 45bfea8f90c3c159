/*
 * Lets an approver view one leave application and set a new status for it. The six status radio
 * handlers each check their own button and clear the other five, so only one status stays selected
 * after a postback. fillDetails loads the application rows for ReferenceId, fills the labels and
 * grid, and keeps keys, mail addresses and the computed authority level in ViewState and Session
 * where later requests can read them. It then decides which status options the signed-in user may
 * pick, from the user's group, the company's leave settings and the application's current status,
 * with each later step overriding the ones before it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

using DataAccessLayer.Basement;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;

using DataAccessLayer.StringResources;

public partial class Transactions_TA_UI_Transactions_LeaveSanctionModify_Angler : Base.BasePage
{

    /// <summary>
    /// Each handler sets all six Checked values explicitly, so exactly one status stays selected
    /// even though every button raises its own event.
    /// </summary>
    protected void rbRejected_OnCheckedChanged(object sender, EventArgs e)
    {
        rbApproved.Checked = false;
        rbForwarded.Checked = false;
        rbPending.Checked = false;
        rbRejected.Checked = true;
        rbReply.Checked = false;
        rbResend.Checked = false;
    }

    protected void rbPending_OnCheckedChanged(object sender, EventArgs e)
    {
        rbApproved.Checked = false;
        rbForwarded.Checked = false;
        rbPending.Checked = true;
        rbRejected.Checked = false;
        rbReply.Checked = false;
        rbResend.Checked = false;
    }

    protected void rbForwarded_OnCheckedChanged(object sender, EventArgs e)
    {
        rbApproved.Checked = false;
        rbForwarded.Checked = true;
        rbPending.Checked = false;
        rbRejected.Checked = false;
        rbReply.Checked = false;
        rbResend.Checked = false;
    }
    protected void rbApproved_OnCheckedChanged(object sender, EventArgs e)
    {
        rbApproved.Checked = true;
        rbForwarded.Checked = false;
        rbPending.Checked = false;
        rbRejected.Checked = false;
        rbReply.Checked = false;
        rbResend.Checked = false;
    }

    protected void rbResend_OnCheckedChanged(object sender, EventArgs e)
    {
        rbApproved.Checked = false;
        rbForwarded.Checked = false;
        rbPending.Checked = false;
        rbRejected.Checked = false;
        rbReply.Checked = false;
        rbResend.Checked = true;
    }

    protected void rbReply_OnCheckedChanged(object sender, EventArgs e)
    {
        rbApproved.Checked = false;
        rbForwarded.Checked = false;
        rbPending.Checked = false;
        rbRejected.Checked = false;
        rbReply.Checked = true;
        rbResend.Checked = false;
    }

   
    #region UserDefinedFunctions
    
    private void fillDetails()
    {

        DataSet dsEmployeeGroup = new DataSet();
        // This is the group of the signed-in user, not of the applicant, and it drives the
        // Management override further down. Convert.ToInt32 turns a missing EmployeeId into 0.
        dsEmployeeGroup = wKRot4l4j2A.GetEmployeeGroupName(Convert.ToInt32(Session["EmployeeId"]));



        DataSet dsGetLeaveSettings = new DataSet();

        DataTable dtbGetAuthoritySetting = new DataTable();

        int empSupGrp = 0;
        string strReplyMails = string.Empty;
        // Header fields below are read from row 0 only, while the loop collects the detail code of
        // every row.
        ApprovalTable = wKRot4l4j2A.GetLeaveApplicationByLeaveApplicationId(ReferenceId);


        if (ApprovalTable.Rows.Count > 0)
        {
            for (int i = 0; i < ApprovalTable.Rows.Count; i++)
            {
                // Joins the detail codes with commas. For example, codes 11, 12 and 13 give
                // "11,12,13". The null-or-empty test starts the list without a leading comma.
                if (Wy6otsoT9J2 == string.Empty || Wy6otsoT9J2 == null)
                {
                    Wy6otsoT9J2 = ApprovalTable.Rows[i]["timecheck_hrm_employee_leave_application_details_code"].ToString();
                }

                else
                {
                    Wy6otsoT9J2 = Wy6otsoT9J2 + ',' + ApprovalTable.Rows[i]["timecheck_hrm_employee_leave_application_details_code"].ToString();
                }
            }

            Session["LeaveApplyId"] = Wy6otsoT9J2;
        }


        // With no rows the page shows an alert and sends the browser to usermaster.aspx. Returning
        // here keeps the code below from reading Rows[0] of an empty table.
        if (ApprovalTable.Rows.Count == 0)
        {
            string strScript = string.Empty;
            strScript += "<script language ='javascript' type='text/javascript' ";
            strScript += " defer='defer'>alert('No Reply Id\\'s available!');" + "\n";
            strScript += "window.location.href ='usermaster.aspx';</script>";
            Page.RegisterStartupScript("Script", strScript);

            return;
        }




        // The table is kept in ViewState so it survives postbacks.
        this.ViewState["dtblGetLeaveApplication"] = ApprovalTable;


        //getting leave available month
        if (ApprovalTable.Rows[0]["timecheck_hrm_leave_application_availed_month"].ToString() != string.Empty)
        {
            lblLeaveAvailedMonthData.Text = ApprovalTable.Rows[0]["timecheck_hrm_leave_application_availed_month"].ToString();
        }
        else
            lblLeaveAvailedMonthData.Text = "NA";
        //getting leave available year
        if (ApprovalTable.Rows[0]["timecheck_hrm_leave_application_availed_year"].ToString() != string.Empty)
        {
            lblLeaveAvailedYearData.Text = ApprovalTable.Rows[0]["timecheck_hrm_leave_application_availed_year"].ToString();
        }
        else
            lblLeaveAvailedYearData.Text = "NA";


        //Getting leave details

        grv_LeaveApplication.DataSource = ApprovalTable;
        grv_LeaveApplication.DataBind();

        // The same table that was just bound is also kept in Session.
        this.Session["l_sessionTableToCreateAttachCSV"] = (DataTable)grv_LeaveApplication.DataSource;




        int intEmployeeId = 0;

        // A DBNull employee id leaves intEmployeeId at 0 and leaves ViewState["intEmployeeId"]
        // unset.
        if (ApprovalTable.Rows[0]["timecheck_hrm_employee_id"] != System.DBNull.Value)
        {
            intEmployeeId = int.Parse(ApprovalTable.Rows[0]["timecheck_hrm_employee_id"].ToString());
            this.ViewState["intEmployeeId"] = intEmployeeId;
        }
        empSupGrp = Convert.ToInt32(Session["EmployeeId"]);
        // empSupGrp holds the signed-in user's id here and is reused in the authority comparison
        // below. An applicant who opens their own application is sent to the read-only page.
        // Response.Redirect with one argument ends the response, so nothing below runs for them.
        if (intEmployeeId == empSupGrp)
        {
            Response.Redirect("TA_UI_Transactions_LeaveApplication_Read_Angler.aspx");
        }

        if (ApprovalTable.Rows[0]["timecheck_hrm_group_master_id"] != System.DBNull.Value)
        {
            int.Parse(ApprovalTable.Rows[0]["timecheck_hrm_group_master_id"].ToString());
        }

        this.ViewState["applicationCriteria"] = ApprovalTable.Rows[0]["timecheck_hrm_employee_leave_reason"].ToString();


        bool blnPendingApplication = false;

        org_levelsEventData objOrgLevel = new org_levelsEventData();
        DataSet dsOrgGroupLevel = new DataSet();
        DataSet dsEmployeeEmailDetails = new DataSet();

        // Department mail ids come from row 0 of the first table, so a department with no row
        // throws here. The HOD address comes from the official email column and the supervisor
        // address from the alternate email column.
        dsEmployeeEmailDetails = leaveSettingsData.GetDepartmentMailIds(Convert.ToInt32(ApprovalTable.Rows[0]["timecheck_hrm_employee_department_code"]));


        this.ViewState["strHODEmailId"] = dsEmployeeEmailDetails.Tables[0].Rows[0]["timecheck_hrm_employee_official_email_id"].ToString();
        this.ViewState["strSupEmailId"] = dsEmployeeEmailDetails.Tables[0].Rows[0]["timecheck_hrm_employee_alternate_email_id"].ToString();


        //Getting Employee Group level
        objOrgLevel.GetOrgParentLevels_FromID(Convert.ToInt32(ApprovalTable.Rows[0]["timecheck_hrm_employee_department_code"]));
        dsOrgGroupLevel = objOrgLevel.GetOrgParentLevels(); // to get full level details

        // The company id comes from the first org level row and selects the leave settings below.
        FNFotGdotUn = Convert.ToInt32(dsOrgGroupLevel.Tables[0].Rows[0]["timecheck_company_id"].ToString());
        this.ViewState["intCompanyId"] = FNFotGdotUn;




        // Checking whether reply requests have to pass to Management (should be set in leave Settings)
        dsGetLeaveSettings = leaveSettingsData.GetLeaveSettingsByComId(FNFotGdotUn);
        if (dsGetLeaveSettings.Tables.Count > 0)
        {
            dtbGetAuthoritySetting = dsGetLeaveSettings.Tables[0];
        }
        // blnPendingApplication becomes true only when the setting is exactly "Admin". A value of
        // "1", any other value, DBNull or a missing settings row all leave it false. With no
        // settings row, ViewState["strReplyMails"] is left unset rather than set to empty.
        if (dtbGetAuthoritySetting.Rows.Count > 0)
        {
            if (dtbGetAuthoritySetting.Rows[0]["timecheck_hrm_pass_reply_request_to"] != System.DBNull.Value && dtbGetAuthoritySetting.Rows[0]["timecheck_hrm_pass_reply_request_to"].ToString() != string.Empty)
            {
                if (dtbGetAuthoritySetting.Rows[0]["timecheck_hrm_pass_reply_request_to"].ToString() == "1")
                {
                    blnPendingApplication = false;
                }

                else if (dtbGetAuthoritySetting.Rows[0]["timecheck_hrm_pass_reply_request_to"].ToString() == "Admin")
                {
                    blnPendingApplication = true;
                }
            }
            if (dtbGetAuthoritySetting.Rows[0]["timecheck_hrm_reply_request_emailids"] != System.DBNull.Value && dtbGetAuthoritySetting.Rows[0]["timecheck_hrm_reply_request_emailids"].ToString() != string.Empty)
            {
                strReplyMails = dtbGetAuthoritySetting.Rows[0]["timecheck_hrm_reply_request_emailids"].ToString();
                this.ViewState["strReplyMails"] = strReplyMails;
            }
            else
                this.ViewState["strReplyMails"] = string.Empty;



        }

        DataTable dtbGetAuthorityLevel = new DataTable();
        // The lookup uses the applicant's id, so a DBNull employee id above looks up employee 0.
        dtbGetAuthorityLevel = wKRot4l4j2A.GetApprovalAuthorityIds(intEmployeeId);

        int supGrpId = 0;
        int hodGrpId = 0;
        int authLevel = 0;

        // A blank or DBNull group id leaves hodGrpId or supGrpId at 0, and the level test below
        // compares that 0 against the user's id.
        if (dtbGetAuthorityLevel.Rows.Count > 0)
        {
            if (dtbGetAuthorityLevel.Rows[0]["timecheck_hrm_hod_employee_group_master_id"] != System.DBNull.Value && dtbGetAuthorityLevel.Rows[0]["timecheck_hrm_hod_employee_group_master_id"].ToString() != string.Empty)
            {
                hodGrpId = int.Parse(dtbGetAuthorityLevel.Rows[0]["timecheck_hrm_hod_employee_group_master_id"].ToString());
                approvalAuthorityName = dtbGetAuthorityLevel.Rows[0]["timecheck_hrm_supervisor_designation"].ToString();
                this.ViewState["strSupLevel"] = dtbGetAuthorityLevel.Rows[0]["timecheck_hrm_supervisor_designation"].ToString();
            }

            if (dtbGetAuthorityLevel.Rows[0]["timecheck_hrm_supervisor_employee_group_master_id"] != System.DBNull.Value && dtbGetAuthorityLevel.Rows[0]["timecheck_hrm_supervisor_employee_group_master_id"].ToString() != string.Empty)
            {
                supGrpId = int.Parse(dtbGetAuthorityLevel.Rows[0]["timecheck_hrm_supervisor_employee_group_master_id"].ToString());
                secondApprovalAuthorityName = dtbGetAuthorityLevel.Rows[0]["timecheck_hrm_hod_designation"].ToString();
                this.ViewState["strHODLevel"] = dtbGetAuthorityLevel.Rows[0]["timecheck_hrm_hod_designation"].ToString();
            }
        }

        // authLevel compares the signed-in user's id with the two authority group ids. Example
        // with hod 10 and sup 20: user 10 gives 1, user 20 gives 2, and user 30 stays 0. With 15
        // for both: user 15 gives 2 and any other user gives 3. With no authority row both are 0,
        // so any user whose id is not 0 gets 3.
        if (hodGrpId != supGrpId)
        {
            if (empSupGrp == hodGrpId)
            {
                authLevel = 1;
            }
            else if (empSupGrp == supGrpId)
            {

                authLevel = 2;
            }
        }
        else if (hodGrpId == supGrpId)
        {
            if (empSupGrp == supGrpId)
            {
                authLevel = 2;
            }

            else
            {
                authLevel = 3;
            }
        }

        else
        {
            authLevel = 3;
        }
        // The divStatus checks further down read the level back from this ViewState entry, not
        // from authLevel.
        this.ViewState["employeeGrpMasterId"] = authLevel;


        // This is a first pass at enabling options by authLevel and the Admin setting. authLevel 0
        // leaves the Enabled states untouched here, and several later steps override this pass.
        if (authLevel == 1)  // HOD Manipulation
        {
            if (blnPendingApplication)
            {
                rbApproved.Enabled = true;
                rbForwarded.Enabled = true;
                rbPending.Enabled = true;
                rbRejected.Enabled = true;
                rbReply.Enabled = true;
                rbResend.Enabled = true;
            }
            else
            {
                rbApproved.Enabled = false;
                rbForwarded.Enabled = true;
                rbPending.Enabled = true;
                rbRejected.Enabled = true;
                rbReply.Enabled = true;
                rbResend.Enabled = true;
            }
        }
        else if (authLevel == 2)//Supervisor Management for Supervisor
        {
            if (blnPendingApplication)
            {
                rbApproved.Enabled = true;
                rbForwarded.Enabled = false;
                rbPending.Enabled = true;
                rbRejected.Enabled = true;
                rbReply.Enabled = true;
                rbResend.Enabled = true;
            }
            else
            {
                rbApproved.Enabled = true;
                rbForwarded.Enabled = false;
                rbPending.Enabled = false;
                rbRejected.Enabled = true;
                rbReply.Enabled = true;
                rbResend.Enabled = true;
            }
        }

        else if (authLevel == 3)//Supervisor -ManagementfFor HOD
        {
            rbApproved.Enabled = true;
            rbForwarded.Enabled = false;
            rbPending.Enabled = true;
            rbRejected.Enabled = true;
             rbReply.Enabled = true;
            rbResend.Enabled = true;
        }


        // Tables[0] must exist or this line throws. Management group members and sessions whose
        // OriginalName is "Admin" get every option and editable remarks, but the status-based
        // steps below still disable some of those options.
        if (dsEmployeeGroup.Tables[0].Rows.Count > 0)
        {
            if (dsEmployeeGroup.Tables[0].Rows[0]["timecheck_hrm_employee_group_name"].ToString() == "Management" || Session["OriginalName"].ToString() == "Admin")
            {
                rbApproved.Enabled = true;
                rbForwarded.Enabled = true;
                rbPending.Enabled = true;
                rbRejected.Enabled = true;
                rbReply.Enabled = true;
                rbResend.Enabled = true;
                txtRemarks.ReadOnly = false;
            }
        }


        this.ViewState["timecheck_hrm_employee_official_designation_name"] = ApprovalTable.Rows[0]["timecheck_hrm_employee_official_designation_name"].ToString();
        this.ViewState["empGrp"] = ApprovalTable.Rows[0]["timecheck_hrm_employee_leave_type"].ToString();


        // The label and the hidden field both take the designation name column, which is stored in
        // ViewState first.
        lblEmployeeIdData.Text = this.ViewState["timecheck_hrm_employee_official_designation_name"].ToString();
        hdnEmployeeId.Value = this.ViewState["timecheck_hrm_employee_official_designation_name"].ToString();
        lbl_EmployeeName.Text = ApprovalTable.Rows[0]["timecheck_hrm_employee_full_name"].ToString();
        lblLevel.Text = ApprovalTable.Rows[0]["timecheck_hrm_designation_grand_alias"].ToString();
        lblReason.Text = ApprovalTable.Rows[0]["timecheck_hrm_employee_leave_reason"].ToString();
        // The application date is parsed with the current culture and formatted with the
        // per-session DateFormat pattern. A missing DateFormat throws.
        lblLeaveApplicationDateData.Text = DateTime.Parse(ApprovalTable.Rows[0]["timecheck_hrm_employee_leave_application_date"].ToString()).ToString(Session["DateFormat"].ToString());

        this.ViewState["employeeLeaveId"] = ApprovalTable.Rows[0]["timecheck_hrm_employee_leave_application_status_id"].ToString();

        string type = ApprovalTable.Rows[0]["timecheck_hrm_employee_leave_type"].ToString();
        // Leave type codes P, UPWI and UPWOI check the matching radio, and any other code checks
        // none.
        if (type == "P")
            rbtnP.Checked = true;
        else if (type == "UPWI")
            rbtnUPWI.Checked = true;
        else if (type == "UPWOI")
            rbtnUPWOI.Checked = true;

        this.ViewState["Statustype"] = ApprovalTable.Rows[0]["timecheck_hrm_leave_type_id"].ToString();

        bool chkApp = false;
        bool chkForwar = false;

        // Status ids map to the radios as 0 Pending, 1 Approved, 2 Forwarded, 3 Rejected, 4 Resend
        // and 5 Reply. Any other id checks none. Every status except Pending makes the remarks box
        // editable.
        if (ApprovalTable.Rows[0]["timecheck_hrm_employee_leave_application_status_id"].ToString() == "0")
        {
            rbPending.Checked = true;
        }

        else if (ApprovalTable.Rows[0]["timecheck_hrm_employee_leave_application_status_id"].ToString() == "2")
        {
            chkForwar = true;
            rbForwarded.Checked = true;
            txtRemarks.ReadOnly = false;
        }

        else if (ApprovalTable.Rows[0]["timecheck_hrm_employee_leave_application_status_id"].ToString() == "3")
        {
            rbRejected.Checked = true;
            txtRemarks.ReadOnly = false;
        }

        else if (ApprovalTable.Rows[0]["timecheck_hrm_employee_leave_application_status_id"].ToString() == "1")
        {
            rbApproved.Checked = true;
            txtRemarks.ReadOnly = false;
        }

        else if (ApprovalTable.Rows[0]["timecheck_hrm_employee_leave_application_status_id"].ToString() == "4")
        {
            rbResend.Checked = true;
            txtRemarks.ReadOnly = false;
        }

        else if (ApprovalTable.Rows[0]["timecheck_hrm_employee_leave_application_status_id"].ToString() == "5")
        {
            rbReply.Checked = true;
            txtRemarks.ReadOnly = false;
        }




        // The option for the current status is disabled so it cannot be chosen again. A Resend
        // status also hides the whole status panel.
        if (rbApproved.Checked == true)
        {
            rbApproved.Enabled = false;
            chkApp = true;
        }
        if (rbForwarded.Checked == true)
        {
            rbForwarded.Enabled = false;

        }
        if (rbPending.Checked == true)
        {
            rbPending.Enabled = false;

        }
        if (rbRejected.Checked == true)
        {
            rbRejected.Enabled = false;

        }
        if (rbReply.Checked == true)
        {
            rbReply.Enabled = false;

        }
        if (rbResend.Checked == true)
        {
            rbResend.Enabled = false;
            divStatus.Visible = false;

        }


        // From here on Pending and Reply are disabled for every user, including the Management and
        // Admin users enabled above.
        rbPending.Enabled = false;
        rbReply.Enabled = false;


        if (authLevel == 2)
        {
            rbForwarded.Enabled = false; ;
        }

        // An approved application can only be moved to Rejected, so every other option is turned
        // off.
        if (chkApp)
        {
            rbRejected.Enabled = true;
            rbApproved.Enabled = false;
            rbForwarded.Enabled = false;
            rbPending.Enabled = false;
            rbRejected.Enabled = true;
             rbReply.Enabled = false;
            rbResend.Enabled = false;


        }

        // Level 1 users cannot approve or reject, whatever the earlier steps set.
        if (authLevel == 1)  // HOD Manipulation
        {
            rbApproved.Enabled = false;
            rbRejected.Enabled = false;
            if (chkForwar == true)
            {
                rbForwarded.Enabled = false;
            }


        }

        // For a level 2 user on a pending application, the hidden fields carry the status "0" and
        // the level "Manager" to the rendered page.
        if (authLevel == 2 && ApprovalTable.Rows[0]["timecheck_hrm_employee_leave_application_status_id"].ToString() == "0")
        {
            this.hdnStatusofApplication.Value = "0";
            this.hdnAutorityLevel.Value = "Manager";

        }


        // The status panel stays visible only for Management group members, Admin sessions and
        // authority levels 1 and 2. When the user's group has no row, the Management check is
        // skipped and only the other two conditions apply.
        if (dsEmployeeGroup.Tables[0].Rows.Count > 0)
        {
            if (dsEmployeeGroup.Tables[0].Rows[0]["timecheck_hrm_employee_group_name"].ToString() != "Management" && Session["OriginalName"].ToString() != "Admin" && Convert.ToInt32(this.ViewState["employeeGrpMasterId"]) != 1 && Convert.ToInt32(this.ViewState["employeeGrpMasterId"]) != 2)
            {
                divStatus.Visible = false;
            }
        }
        else if (Session["OriginalName"].ToString() != "Admin" && Convert.ToInt32(this.ViewState["employeeGrpMasterId"]) != 1 && Convert.ToInt32(this.ViewState["employeeGrpMasterId"]) != 2)
        {
            divStatus.Visible = false;
        }


        // This runs only when the user matched neither authority group (authLevel 0) and the other
        // conditions hold. The script uses the same "Script" key as the no-rows alert, which
        // returns before reaching this point.
        if (Session["GroupName"].ToString() != "Management" && Session["OriginalName"].ToString() == "1" && authLevel == 0 && !hasOwnNote)
        {
            string strScript = string.Empty;
            strScript += "<script language ='javascript' type='text/javascript' ";
            strScript += " defer='defer'>alert(" + "\n";
            strScript += "window.location.href ='TA_UI_Transactions_LeaveApplication_Details_Angler.aspx';</script>";
            Page.RegisterStartupScript("Script", strScript);
        }


    }



    #endregion
}
