/*
 * Localizes the captions of a sanctions page, checks the user's rights and switches which of six
 * result panels is visible. UpdateControlsCaption reads every label, button, dropdown item and
 * grid column caption from the resource manager rm for one culture. CheckRights loads a rights
 * DataSet once, keeps it in ViewState for later postbacks, and redirects away when its first table
 * is empty. FilterByDate takes a string code and sets a display style on each of the six panel
 * divs so that at most one is visible.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusinessAccessLayer;
using DevExpress.Web;
using DevExpress.Utils;
using System.Globalization;


public partial class Transactions_TA_UI_Transaction_Sanctions : Base.BasePage
{
    #region Methods
    /// <summary>
    /// Each caption is looked up in rm with the culture ci. Grid columns are addressed by position,
    /// so inserting or reordering a column shifts which caption lands on which column.
    /// </summary>
    void UpdateControlsCaption(CultureInfo ci)
    {
        //Label
        lbl_From.Text = rm.GetString("lbl_From", ci);
        // The status label reuses the "grd_Status" key that also captions the grids' status
        // columns, so both always show the same text.
        lbl_Status.Text = rm.GetString("grd_Status", ci);
        lbl_To.Text = rm.GetString("lbl_To", ci);
        cus_ComDate.ErrorMessage = rm.GetString("cus_ComDate", ci);
        lbl_Header.Text = rm.GetString("lbl_Header_History", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("lbl_IndicatesMandatoryFields", ci);
        // Two spaces are put before the localized text; the other action buttons below get the
        // same prefix.
        btn_View.Text = "  " + rm.GetString("btnView", ci);
        lbl_EmployeeName.Text = rm.GetString("lbl_EmployeeName", ci);
        lbl_EmployeeId.Text = rm.GetString("lbl_EmployeeID", ci);
        lblEmpSwipe.Text = rm.GetString("lblEmpSwipe", ci);
        // The five dropdown items are captioned by index. A list with fewer than five items makes
        // these lines throw ArgumentOutOfRangeException.
        ddlStatus.Items[0].Text = rm.GetString("ALL", ci);
        ddlStatus.Items[1].Text = rm.GetString("Last_10_Days", ci);
        ddlStatus.Items[2].Text = rm.GetString("Last_20_Days", ci);
        ddlStatus.Items[3].Text = rm.GetString("Last_30_Days", ci);
        ddlStatus.Items[4].Text = rm.GetString("Last_40_Days", ci);

        lblEmpCategory.Text = rm.GetString("lblEmpCategory", ci);
        lblEmpType.Text = rm.GetString("lblEmpType", ci);
        lblFilter.Text = rm.GetString("lblFilter", ci);

        gdLeaveSanctionView.Columns[0].Caption = rm.GetString("lbl_EmployeeID", ci);
        gdLeaveSanctionView.Columns[1].Caption = rm.GetString("lbl_EmployeeName", ci);
        gdLeaveSanctionView.Columns[2].Caption = rm.GetString("lblApplicationDate", ci); //Application Date
        gdLeaveSanctionView.Columns[3].Caption = rm.GetString("grd_FromDate", ci);
        gdLeaveSanctionView.Columns[4].Caption = rm.GetString("grd_Status", ci);

        // Captioning starts at column 1 in this grid, so column 0 keeps whatever caption it
        // already has. The single-view leave grid starts at 0.
        gdLeaveSanctionViewBulk.Columns[1].Caption = rm.GetString("lbl_EmployeeID", ci);
        gdLeaveSanctionViewBulk.Columns[2].Caption = rm.GetString("lbl_EmployeeName", ci);
        gdLeaveSanctionViewBulk.Columns[3].Caption = rm.GetString("lblApplicationDate", ci);
        gdLeaveSanctionViewBulk.Columns[4].Caption = rm.GetString("grd_FromDate", ci);
        gdLeaveSanctionViewBulk.Columns[5].Caption = rm.GetString("grd_ToDate", ci);
        gdLeaveSanctionViewBulk.Columns[6].Caption = rm.GetString("grd_Status", ci);

        gdPermissionSanctionView.Columns[0].Caption = rm.GetString("lbl_EmployeeID", ci);
        gdPermissionSanctionView.Columns[1].Caption = rm.GetString("lbl_EmployeeName", ci);
        gdPermissionSanctionView.Columns[2].Caption = rm.GetString("lblApplicationDate", ci);
        gdPermissionSanctionView.Columns[3].Caption = rm.GetString("grd_FromDate", ci);
        gdPermissionSanctionView.Columns[4].Caption = rm.GetString("grd_Status", ci);

        // This bulk grid has one caption fewer than the leave bulk grid: it has no "grd_ToDate"
        // column, so its status caption goes on index 5 rather than 6.
        gdPermissionSanctionViewBulk.Columns[1].Caption = rm.GetString("lbl_EmployeeID", ci);
        gdPermissionSanctionViewBulk.Columns[2].Caption = rm.GetString("lbl_EmployeeName", ci);
        gdPermissionSanctionViewBulk.Columns[3].Caption = rm.GetString("lblApplicationDate", ci);
        gdPermissionSanctionViewBulk.Columns[4].Caption = rm.GetString("grd_FromDate", ci);
        gdPermissionSanctionViewBulk.Columns[5].Caption = rm.GetString("grd_Status", ci);

        // Both on-duty grids also skip column 0 and caption columns 1 to 9, nine captions each.
        gdOndutySanctionView.Columns[1].Caption = rm.GetString("lbl_EmployeeID", ci);
        gdOndutySanctionView.Columns[2].Caption = rm.GetString("lbl_EmployeeName", ci);
        // The on-duty grids take their application-date caption from "grd_ApplicationDate"; the
        // leave and permission grids use "lblApplicationDate".
        gdOndutySanctionView.Columns[3].Caption = rm.GetString("grd_ApplicationDate", ci);
        gdOndutySanctionView.Columns[4].Caption = rm.GetString("lbl_outdoorType", ci);
        gdOndutySanctionView.Columns[5].Caption = rm.GetString("langType", ci);
        gdOndutySanctionView.Columns[6].Caption = rm.GetString("shift", ci);
        gdOndutySanctionView.Columns[7].Caption = rm.GetString("lbl_ApprovalPerson", ci);
        gdOndutySanctionView.Columns[8].Caption = rm.GetString("Remarks", ci);
        gdOndutySanctionView.Columns[9].Caption = rm.GetString("grd_Status", ci);

        gdOndutySanctionViewBulk.Columns[1].Caption = rm.GetString("lbl_EmployeeID", ci);
        gdOndutySanctionViewBulk.Columns[2].Caption = rm.GetString("lbl_EmployeeName", ci);
        gdOndutySanctionViewBulk.Columns[3].Caption = rm.GetString("grd_ApplicationDate", ci);
        gdOndutySanctionViewBulk.Columns[4].Caption = rm.GetString("lbl_outdoorType", ci);
        gdOndutySanctionViewBulk.Columns[5].Caption = rm.GetString("langType", ci);
        gdOndutySanctionViewBulk.Columns[6].Caption = rm.GetString("shift", ci);
        gdOndutySanctionViewBulk.Columns[7].Caption = rm.GetString("lbl_ApprovalPerson", ci);
        gdOndutySanctionViewBulk.Columns[8].Caption = rm.GetString("Remarks", ci);
        gdOndutySanctionViewBulk.Columns[9].Caption = rm.GetString("grd_Status", ci);

        rbLeaveApplication.Text = rm.GetString("lv_lblLvApp", ci);
        rbPermission.Text = rm.GetString("lbl_permission", ci);
        rbOnduty.Text = rm.GetString("lbl_odapp", ci);
        
        // All three save buttons use the same "ProcessLeave" key, so they show identical text.
        btnSaveLeaveSanction.Text = "  " + rm.GetString("ProcessLeave", ci);
        btnSavePermission.Text  = "  " + rm.GetString("ProcessLeave", ci);
        btnSaveOnduty.Text = "  " + rm.GetString("ProcessLeave", ci);

    }

    /// <summary>
    /// Puts the rights DataSet in the dsRights field, filling it from ViewState or from the
    /// business layer, and ends the request with a redirect when it grants nothing.
    /// </summary>
    void CheckRights()
    {
        // After the first load the DataSet travels in ViewState, so later postbacks of the same
        // page reuse it and skip the business-layer call.
        if (this.ViewState["MyDataset"] != null)
        {
            dsRights = (DataSet)this.ViewState["MyDataset"];
        }
        else
        {
            // Convert.ToInt32 turns a missing "UserID" session entry (null) into 0. The result is
            // stored in ViewState, so the whole DataSet is serialized into the page.
            dsRights = objBusiness.checkRights(248, Convert.ToInt32(Session["UserID"]), "TimeSheetCreation_Approval");
            this.ViewState["MyDataset"] = dsRights;
        }

        // Only the first table's row count decides access. Zero rows means no rights, whether the
        // set came from the cache or was just loaded.
        if (dsRights.Tables[0].Rows.Count == 0)
        {
            // Response.Redirect with one argument ends the current response, so code after the
            // CheckRights call does not run for this request.
            Response.Redirect("~/NoRights.aspx");
        }
    }

    /// <summary>
    /// Each recognized code sets all six divs, so no panel keeps its visibility from an earlier
    /// call. A value outside "0" to "6", including null, matches no case and leaves the styles as
    /// they were.
    /// </summary>
    void FilterByDate(string value)
    {
        switch (value)
        {

            // Even codes "0", "2" and "4" show the leave, permission and on-duty single-view
            // panels. Odd codes "1", "3" and "5" show the matching bulk panels.
            case "0":

                divLeaveSanction.Style.Add("display", "block");
                divLeaveSanctionBulk.Style.Add("display", "none");
                divPermissionSanction.Style.Add("display", "none");
                divPermissionSanctionBulk.Style.Add("display", "none");
                divOndutySanction.Style.Add("display", "none");
                divOndutySanctionBulk.Style.Add("display", "none");
                break;
            case "1":

                divLeaveSanction.Style.Add("display", "none");
                divLeaveSanctionBulk.Style.Add("display", "block");
                divPermissionSanction.Style.Add("display", "none");
                divPermissionSanctionBulk.Style.Add("display", "none");
                divOndutySanction.Style.Add("display", "none");
                divOndutySanctionBulk.Style.Add("display", "none");
                break;
            case "2":

                divLeaveSanction.Style.Add("display", "none");
                divLeaveSanctionBulk.Style.Add("display", "none");
                divPermissionSanction.Style.Add("display", "block");
                divPermissionSanctionBulk.Style.Add("display", "none");
                divOndutySanction.Style.Add("display", "none");
                divOndutySanctionBulk.Style.Add("display", "none");
                break;
            case "3":

                divLeaveSanction.Style.Add("display", "none");
                divLeaveSanctionBulk.Style.Add("display", "none");
                divPermissionSanction.Style.Add("display", "none");
                divPermissionSanctionBulk.Style.Add("display", "block");
                divOndutySanction.Style.Add("display", "none");
                divOndutySanctionBulk.Style.Add("display", "none");
                break;
            case "4":

                divLeaveSanction.Style.Add("display", "none");
                divLeaveSanctionBulk.Style.Add("display", "none");
                divPermissionSanction.Style.Add("display", "none");
                divPermissionSanctionBulk.Style.Add("display", "none");
                divOndutySanction.Style.Add("display", "block");
                divOndutySanctionBulk.Style.Add("display", "none");
                break;
            case "5":

                divLeaveSanction.Style.Add("display", "none");
                divLeaveSanctionBulk.Style.Add("display", "none");
                divPermissionSanction.Style.Add("display", "none");
                divPermissionSanctionBulk.Style.Add("display", "none");
                divOndutySanction.Style.Add("display", "none");
                divOndutySanctionBulk.Style.Add("display", "block");
                break;
            // Code "6" hides all six panels, so nothing is shown.
            case "6":

                divLeaveSanction.Style.Add("display", "none");
                divLeaveSanctionBulk.Style.Add("display", "none");
                divPermissionSanction.Style.Add("display", "none");
                divPermissionSanctionBulk.Style.Add("display", "none");
                divOndutySanction.Style.Add("display", "none");
                divOndutySanctionBulk.Style.Add("display", "none");
                break;
        }

    }
    #endregion
}
