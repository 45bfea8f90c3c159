/*
 * Sets up the shift-add page. It fills labels, buttons and the first drop-down entries with
 * culture-specific text, and binds the employee category list from a data service only when the
 * session language value is "2". It checks the signed-in user's add rights and redirects when none
 * are returned, and registers a startup script that hands two rendered control IDs to a client
 * function. The constructor creates the service helpers and resets the shared fields that these
 * methods read and fill.
 */
using System;
using System.Data;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AjaxControlToolkit;
using System.Data.SqlClient;
using BusinessAccessLayer;
using System.Globalization;
using System.Resources;
using CrystalDecisions.CrystalReports;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using System.Text;

public partial class Masters_TA_UI_Master_ShiftAdd : Base.BasePage
{
    /// <summary>
    /// Supports globalization and loclization by modification the part tag values
    /// </summary>
    /// <param name="obj"></param>
    private void ApplyLocalizedText(CultureInfo obj)
    {

        #region TagValue

        // Each control's text is looked up by resource key for the culture passed in, so a missing
        // key shows whatever the localizer returns for it.
        lbl_BreakTimings.Text = localizer.GetString("lbl_BreakTimings", obj);
        lblCompany.Text = localizer.GetString("lblCompany", obj);
        lbl_EndTime1.Text = localizer.GetString("lbl_EndTime1", obj);
        // The second and third end-time labels use the lbl_EndTime1 key, so changing that resource
        // string changes all three labels.
        lbl_EndTime2.Text = localizer.GetString("lbl_EndTime1", obj);
        lbl_EndTime3.Text = localizer.GetString("lbl_EndTime1", obj);
        lbl_GraceShiftIn.Text = localizer.GetString("lbl_GraceShiftIn", obj);
        lbl_GraceShiftOut.Text = localizer.GetString("lbl_GraceShiftOut", obj);
        lbl_MaximumExtraTimeforOT.Text = localizer.GetString("lbl_MaximumExtraTimeforOT", obj);
        lbl_MinimumExtraTimeforOT.Text = localizer.GetString("lbl_MinimumExtraTimeforOT", obj);
        lbl_OvertimeOnWorkingDays.Text = localizer.GetString("lbl_OvertimeOnWorkingDays", obj);
        lbl_ShiftDescription.Text = localizer.GetString("lbl_ShiftDescription", obj);
        lbl_ShiftIn.Text = localizer.GetString("lbl_ShiftIn", obj);
        lbl_ShiftName.Text = localizer.GetString("lbl_ShiftName", obj);
        lbl_ShiftOut.Text = localizer.GetString("lbl_ShiftOut", obj);
        lbl_ShiftShortName.Text = localizer.GetString("lbl_ShiftShortName", obj);
        lbl_FirstHalfStartTime.Text = localizer.GetString("lbl_FirstHalfStartTime", obj);
        lbl_FirstHalfEndTime.Text = localizer.GetString("lbl_FirstHalfEndTime", obj);
        lbl_SecondHalfStartTime.Text = localizer.GetString("lbl_SecondHalfStartTime", obj);
        lbl_SecondHalfEndTime.Text = localizer.GetString("lbl_SecondHalfEndTime", obj);

        lbl_StartTime1.Text = localizer.GetString("lbl_StartTime1", obj);
        lbl_StartTime2.Text = localizer.GetString("lbl_StartTime2", obj);
        lbl_StartTime3.Text = localizer.GetString("lbl_StartTime1", obj);
        lbl_TotalWorkingHours.Text = localizer.GetString("lbl_TotalWorkingHours", obj);
        lbl_IndicatesMandatoryFields.Text = localizer.GetString("lbl_IndicatesMandatoryFields", obj);
        lbl_ShiftTiming.Text = localizer.GetString("lbl_ShiftTiming", obj);
        lblDefaultShift.Text = localizer.GetString("lblDefaultShift", obj);
        rbtnYes.Text = localizer.GetString("rbtnYes", obj);
        rbtnNo.Text = localizer.GetString("rbtnNo", obj);
        lblService.Text = localizer.GetString("lblService", obj);
        rbFreeScan.Text = localizer.GetString("rbFreeScan", obj);
        rbFunctionKey.Text = localizer.GetString("rbFunctionKey", obj);
        // Label1, Label2 and lbl_hrs3 all share the lblHrsNxtDay key.
        Label1.Text = localizer.GetString("lblHrsNxtDay", obj);
        Label2.Text = localizer.GetString("lblHrsNxtDay", obj);
        lblFirstHalfWorkHrs.Text = localizer.GetString("lblFirstHalfWorkHrs", obj);
        lblSecondHalfWorkHrs.Text = localizer.GetString("lblSecondHalfWorkHrs", obj);
        lbl_hrs3.Text = localizer.GetString("lblHrsNxtDay", obj);

        // Three leading spaces are added in front of each button's localized text and become part
        // of its Text value.
        btn_Add.Text = "   " + localizer.GetString("btn_Add", obj);
        btn_Cancel.Text = "   " + localizer.GetString("btn_Cancel", obj);
        btnCalculateHrs.Text = "   " + localizer.GetString("btnCalculateHrs", obj);
        // Items[0] requires the drop-down to already hold at least one item, the placeholder, or
        // this line throws.
        ddlCompany.Items[0].Text = localizer.GetString("Select", obj);
        lblBreakHours.Text = localizer.GetString("lbl_BreakHours", obj);
        lbl_StraightShiftReq.Text = localizer.GetString("lbl_StraightShiftReq", obj);
        ckbStaightShift.Text = localizer.GetString("rbtnYes", obj);
        lbl_AttendancePresentMinHrs.Text = localizer.GetString("lbl_AttendancePresentMinHrs", obj);
        lbl_General.Text = localizer.GetString("lbl_General", obj);

        lbl24HrsShift.Text = localizer.GetString("lbl24HrsShift", obj);
        lbl_ShiftTimings.Text = localizer.GetString("lbl_ShiftTimings", obj);
        lbl_OverTime.Text = localizer.GetString("lbl_OverTime", obj);
        rb24HrsShiftYes.Text = localizer.GetString("rbtnYes", obj);
        rb24HrsShiftNo.Text = localizer.GetString("rbtnNo", obj);
        lbl_MaxShiftWorkHours.Text = localizer.GetString("lbl_MaxShiftWorkHours", obj);
        lblEmpCategory.Text = localizer.GetString("lblEmpCategory", obj);
        ddlEmpCatagory.Items[0].Text = localizer.GetString("Select", obj);
        #endregion Tagvalues



    }

    private void BindEmployeeCategories()
    {
        // Convert.ToString turns a missing session value into "", so binding is skipped when no
        // language has been stored.
        if (Convert.ToString(Session["Session_Language"]) != "" && Convert.ToString(Session["Session_Language"]) == "2")
        {
            DataSet dsCategory = new DataSet();
            // An empty string is passed as the filter argument to the category query.
            dsCategory = employeeEventService.SelectCategoryDetailsEmployee("");
            if (dsCategory != null)
            {
                // Tables[0] assumes the result has at least one table. With zero rows the list
                // keeps its existing items, such as the placeholder.
                if (dsCategory.Tables[0].Rows.Count > 0)
                {
                    ddlEmpCatagory.DataSource = dsCategory;
                    ddlEmpCatagory.DataTextField = "CategoryName";
                    ddlEmpCatagory.DataValueField = "CategoryID";
                    ddlEmpCatagory.DataBind();
                }
                // The set can be disposed here because DataBind has already copied the rows into
                // list items.
                dsCategory.Dispose();
                // Every item, bound or placeholder, gets a title equal to its text, so the browser
                // shows the full category name as a tooltip.
                foreach (ListItem item in ddlEmpCatagory.Items)
                {
                    item.Attributes.Add("title", item.Text);
                }
            }
        }
    }

    private void CheckUserRights()
    {
        // The result is kept in the userRights field. A missing Ses_UserId becomes 0 through
        // Convert.ToInt32, and the check then runs for user 0.
        userRights = userRightsChecker.checkRights(19, Convert.ToInt32(Session["Ses_UserId"]), ConstAssignSecurity.ADD);
        // An empty first table means the user lacks add rights for this screen.
        if (userRights.Tables[0].Rows.Count == 0)
        {
            // Response.Redirect with one argument ends the response, so the caller's remaining
            // code does not run for an unauthorised user.
            Response.Redirect("~/Masters/AuthUserMesage.aspx");
        }
    }

    private void RegisterClientScript()
    {
        // ClientID values are the IDs as rendered in HTML, which the client function needs to find
        // the hidden count field and the add button.
        string script = "<script type=\'text/javascript\'> " +
                          "Call_onload(\'" + DefaultShiftCount.ClientID + "\',\'" + btn_Add.ClientID + "\');" +

               " </script>";
        // Registration is keyed by the page type and "SET", so a second call with the same key
        // does not emit the script twice.
        Page.ClientScript.RegisterStartupScript(GetType(), "SET", script);
    }

    /// <summary>
    /// Helpers and fields are created here so they exist before any page event handler uses them.
    /// statusMessage starts empty.
    /// </summary>
    public Masters_TA_UI_Master_ShiftAdd()
    {
        employeeEventService = new EmployeeEventData();
        userRightsChecker = new Cls_CheckUser();
        commonUtilities = new cls_Common();
        userRights = new DataSet();
        shiftEventRepository = new ShiftEvenData();
        statusMessage = string.Empty;
    }
}
