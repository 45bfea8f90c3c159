/*
 * A popup that lists employees' overtime and comp-off records for a date range and lets the user
 * change each row's modified extra hours, then approve or reject the rows they tick. On the first
 * request Page_Load checks the license, loads language resources and client alert texts, and fills
 * the grid through CompOffAndOTEmployeeDetails, which caches the query result in
 * Session["OTEmployee"]. Editing, cancelling, paging and sorting all rebind from that cached
 * DataSet, not the database. ViewState["EditMode"] is "True" while a row is being edited, and the
 * approve and reject buttons refuse to run until the row is updated or cancelled. Approve and
 * reject copy the cached data, mark the selected rows, send the whole table as XML to
 * UpdateEmployeeCompOffOTStatus, and then close the modal and reload the top window.
 */
using System;
using System.Data;
using System.Web;
using System.Reflection;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Globalization;
using System.Resources;
using System.Threading;
using DayPilot.Web.Ui.Events;
using System.Text;
using System.IO;

public partial class Transactions_PopUp_EmployeeOTCompOffSanction : Base.BasePage
{
    /// <summary>
    /// Data-access helpers. ASP.NET builds a new page instance for each request, so these hold no
    /// state between postbacks.
    /// </summary>
    cls_Common objCommon = new cls_Common();
    EmployeeEventData objEmployee = new EmployeeEventData();
    ShiftAllocationEvendata obj = new ShiftAllocationEvendata();
    YearSettingsEventData objYearSettingsEventData = new YearSettingsEventData();
    Rpt_Common rptcommon = new Rpt_Common();
    OTEventData objOT = new OTEventData();


    DataTable dtLeaveOTDetails = new DataTable();
    DataTable dtLeaveApplicationOTHrs = new DataTable();
    DataSet ds = new DataSet();
    DataSet dsOtEmployee = new DataSet();

    /// <summary>
    /// Set in Page_Load. Every alert, header and status text below is read through them, so
    /// handlers that run after Page_Load depend on them.
    /// </summary>
    System.Resources.ResourceManager rm;
    CultureInfo ci;
    int intCount;
    DataView dv;
    int loginEmployeeId;
    /// <summary>
    /// Total minutes, filled by RowUpdating. intUpOTHrs holds the modified value typed by the user
    /// and intOTHrs holds the actual value from the row label.
    /// </summary>
    int intUpOTHrs;
    int intOTHrs;
    /// <summary>
    /// Status filter taken from the query string. It also decides which of the approve and reject
    /// buttons stay visible.
    /// </summary>
    string OTStatus;
    /// <summary>
    /// Runs before every postback event handler, so the license check, resources and alert scripts
    /// are set up again on every request.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        int intCheckPageExists = 0;
        loadcss();
        // License check for page 97. When it returns 0, the host page's modal is hidden and
        // nothing else on this page is set up.
        intCheckPageExists = objCommon.CheckPageExistsInLicense(97);
        if (intCheckPageExists == 0)
        {
            string strPopupMsg = "";
            strPopupMsg = "<script language='javascript'>";
            strPopupMsg += "parent.$('#myModal').modal('hide');</script>";
            this.Page.RegisterStartupScript("AlertManualApproval", strPopupMsg);
            return;
        }


        // No active language in the session means the page cannot be localised. The opener is
        // reloaded with ?fl=1 and this window closes, but execution continues to the first-request
        // block below.
        if (this.Session["Session_ActiveLanguage"] == null)
        {
            string strScript = "<script language=\"javascript\">";
            strScript += "opener.focus();";
            strScript = strScript + "opener.location.href = opener.location + '?fl=1';";
            strScript += "self.close();";
            strScript += "</script>";
            Response.Write(strScript);
        }
        else
        {
            // Assumes EmpAutoID is set whenever the language is set. A missing value makes
            // ToString throw a NullReferenceException.
            loginEmployeeId = int.Parse(this.Session["EmpAutoID"].ToString());

            string culture = System.Convert.ToString(this.Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(culture, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;
            // The "Direction" resource value is applied to the form as its text direction.
            aspnetForm.Attributes.CssStyle.Add("Direction", rm.GetString("Direction", ci));
            LoadStrings(ci);
            string alerts = "";
            alerts += "<script language='javascript'>";
            // Seven localised messages are passed by position to the client function, each placed
            // inside a single-quoted JavaScript literal.
            alerts += "SetAlertMessages_DeleteRestore('"
                + rm.GetString("Alert_ConfirmDelete")
                + "','"
                + rm.GetString("Alert_SelectItemsToDelete")
                + "','"
                + rm.GetString("Alert_ConfirmDeletePermanent")
                + "','"
                + rm.GetString("Alert_Areyousuretorestore")
                + "','"
                + rm.GetString("Alert_SelectItemsToRestore")
                + "','"
                + rm.GetString("Alert_SelectItemToForwarded")
                + "','"
                + rm.GetString("Alert_SelectItemToApproved")
                + "');";
            // The client gets the same "CheckedOtCompOff" text that the approve and reject
            // handlers use when a selected row has neither OT nor comp-off ticked.
            alerts += "SetAlert('" + rm.GetString("CheckedOtCompOff") + "');";
            alerts += "</script>";
            this.Page.RegisterStartupScript("SetAlertMessages", alerts);
        }

        // Only the first request queries the database. Postbacks rebuild the grid from
        // Session["OTEmployee"].
        if (!IsPostBack)
        {
            string popupScript = "<script language='javascript'>";

            // A parentLevelId of 0 means no company is selected. The sanction panel is hidden, an
            // alert is shown and the modal closes without any data being loaded.
            if (Convert.ToInt32(this.Session["parentLevelId"]) == 0)
            {
                string strSelectCompany = rm.GetString("Alert_SelectCompany", ci);
                dvSanction.Visible = false;
                popupScript += "alert('" + strSelectCompany + "');parent.$('#myModal').modal('hide');";
                popupScript += "</" + "script>";

                this.Page.RegisterStartupScript("AlertManualApproval", popupScript);
                return;
            }

            // Loads and binds the data, then clears Session["EmployeeIds"] for this popup.
            CompOffAndOTEmployeeDetails();
            this.Session["EmployeeIds"] = "";
        }
    }

    /// <summary>
    /// Picks the right-to-left stylesheet set only when the session culture is exactly
    /// "Resources.Resource_AR", and the left-to-right set otherwise. The dir attribute comes from
    /// the same resource file.
    /// </summary>
    private void loadcss()
    {
        string culture = Convert.ToString(this.Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(culture, Assembly.Load("App_GlobalResources"));
        // This local ci hides the field, so the field is not set here; Page_Load sets it.
        CultureInfo ci = Thread.CurrentThread.CurrentCulture;

        htmlEmpOTcomp.Attributes.Add("dir", rm.GetString("Direction", ci));
        if (culture == "Resources.Resource_AR")
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";
            stylecustom.Href = "../dist/css/custom-rtl.css";
            styledatepicker3.Href = "../plugins/datepicker/datepicker3-rtl.css";
            styledaterangepicker.Href = "../plugins/daterangepicker/daterangepicker-bs3-rtl.css";
        }
        else
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min.css";
            stylecustom.Href = "../dist/css/custom.css";
            stylefonts.Href = "../dist/css/fonts.css";
            styledatepicker3.Href = "../plugins/datepicker/datepicker3.css";
            styledaterangepicker.Href = "../plugins/daterangepicker/daterangepicker-bs3.css";
        }
    }

    /// <summary>
    /// Reads every filter from the query string. EmpId, EmpName, EmpCategory, EmpType, FromDate,
    /// ToDate, SanctionType and Status must be present, because ToString on a missing value throws.
    /// SwipeCard goes through Convert.ToString, which turns a missing value into an empty string.
    /// </summary>
    protected void CompOffAndOTEmployeeDetails()
    {
        DataSet dsYearSettings = new DataSet();

        string empId = Request.QueryString["EmpId"].ToString();
        string cmpyName = Request.QueryString["EmpName"].ToString();
        int empCategory = Convert.ToInt32(Request.QueryString["EmpCategory"].ToString());
        int empType = Convert.ToInt32(Request.QueryString["EmpType"].ToString());
        string dateFormat = this.Session["MDateFormat"].ToString();
        string fromDate = Request.QueryString["FromDate"].ToString();
        string toDate = Request.QueryString["ToDate"].ToString();
        string sanctionType = Request.QueryString["SanctionType"].ToString();
        string swipeCard = Convert.ToString(Request.QueryString["SwipeCard"]);

        // Without an active year setting the method returns early: nothing is bound, and the
        // buttons keep the visibility they already have.
        dsYearSettings = objYearSettingsEventData.GetActiveYearSettings();
        if (dsYearSettings.Tables[0].Rows.Count <= 0)
        {
            return;
        }

        string dtFrom = dsYearSettings.Tables[0].Rows[0]["FromDate"].ToString();
        string dtTo = dsYearSettings.Tables[0].Rows[0]["ToDate"].ToString();
        // An empty date falls back to the active year's bound. Otherwise it is converted from the
        // session date format. For example, FromDate="" becomes the year's FromDate string, while
        // ToDate stays converted from user input.
        fromDate = fromDate == string.Empty ? dtFrom : objCommon.DateConvertion(dateFormat, fromDate);
        toDate = toDate == string.Empty ? dtTo : objCommon.DateConvertion(dateFormat, toDate);
        // The reporting nodes are derived from the session's parentLevelId and LevelRights, which
        // limits the query to the levels the user may see.
        string reportingNodes = rptcommon.getNodes(Convert.ToInt32(this.Session["parentLevelId"]), Convert.ToString(this.Session["LevelRights"]));
        OTStatus = Request.QueryString["Status"].ToString();

        dsOtEmployee =
            objOT.SelectCompOffAndOTEmployee(fromDate, toDate, empId, cmpyName, reportingNodes, empCategory, empType,
                Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(), OTStatus, swipeCard, Convert.ToInt32(this.Session["parentLevelId"]), Convert.ToString(Session["EmpAutoID"]));
        // Caches the result for every later rebind and for approve and reject. RowUpdating calls
        // this method again so the cache matches the database after an edit.
        Session["OTEmployee"] = dsOtEmployee;

        // Stays true when the query returns no tables, so the buttons are then shown subject only
        // to the status rule below.
        bool btnById = true;
        if (dsOtEmployee.Tables.Count > 0)
        {
            grv_EmployeeOverTimeDetails.DataSource = dsOtEmployee;
            grv_EmployeeOverTimeDetails.DataBind();

            btn_Approved.Visible = btn_Reject.Visible = (dsOtEmployee.Tables[0].Rows.Count > 0);
            btnById = (dsOtEmployee.Tables[0].Rows.Count > 0);
        }
        // These two lines set the final visibility. For example, Status=Approved with 3 rows hides
        // Approve and shows Reject, and any status with 0 rows hides both.
        btn_Approved.Visible = (OTStatus == "Approved" ? false : btnById);
        btn_Reject.Visible = (OTStatus == "Rejected" ? false : btnById);
    }

    /// <summary>
    /// Rebinds the cached rows using the sort column and direction stored by the Sorting handler.
    /// For example, sort "X" with direction "Desc" gives the sort string "X Desc".
    /// </summary>
    public void EmployeeSorting()
    {
        DataSet Ds = new DataSet();
        Ds = (DataSet)Session["OTEmployee"];

        if (ViewState["sort"] != null)
        {
            // A new DataView applies the sort without touching the table's DefaultView, which is
            // used when no sort has been chosen.
            dv = new DataView(Ds.Tables[0]);
            dv.Sort = ViewState["sort"].ToString() + " " +
            ViewState["sort_direction"].ToString();
        }
        else
        {
            dv = Ds.Tables[0].DefaultView;
        }
        grv_EmployeeOverTimeDetails.DataSource = dv;
        grv_EmployeeOverTimeDetails.DataBind();
    }

    /// <summary>
    /// Headers are set by column index, so the indices must match the column order in the markup.
    /// Columns 0 and 1 keep their markup headers.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        // The approve button is labelled with both the approved and forwarded texts.
        btn_Approved.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Approved", ci) + "/" + rm.GetString("btn_Forwarded", ci);

        btn_Reject.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Reject", ci);

        grv_EmployeeOverTimeDetails.Columns[2].HeaderText = rm.GetString("Reports_Date", ci);
        grv_EmployeeOverTimeDetails.Columns[3].HeaderText = rm.GetString("email_EmployeeId", ci);
        grv_EmployeeOverTimeDetails.Columns[4].HeaderText = rm.GetString("email_EmployeeName", ci);
        grv_EmployeeOverTimeDetails.Columns[5].HeaderText = rm.GetString("LevelDetails_LevelName", ci);
        grv_EmployeeOverTimeDetails.Columns[6].HeaderText = "Actual Extra Hours Worked";
        grv_EmployeeOverTimeDetails.Columns[7].HeaderText = "Modified Extra Hours Worked";
        grv_EmployeeOverTimeDetails.Columns[8].HeaderText = rm.GetString("lbl_OT_Selection", ci);
        grv_EmployeeOverTimeDetails.Columns[9].HeaderText = rm.GetString("lbl_CompOff_Selection", ci);
        grv_EmployeeOverTimeDetails.Columns[10].HeaderText = rm.GetString("email_Status", ci);
        grv_EmployeeOverTimeDetails.Columns[11].HeaderText = "";
        lblheader.Text = rm.GetString("lblOTCompOffApproval", ci);
    }

    /// <summary>
    /// Intended for a Label event: the sender is cast to Label, so any other sender throws. It uses
    /// the field ci set in Page_Load.
    /// </summary>
    public void GetEmptyText(object sender, System.EventArgs e)
    {
        Label lblcrtl = (Label)(sender);
        lblcrtl.Text = rm.GetString("Alert_Norecordsfound", ci);
    }

    //Get Approval Status
    public string GetApprovalStatus(int intCompanyId, string strModule)
    {
        // When license page 228 is absent, the result is always "ApprovalRequired". Otherwise the
        // company's approval settings are read and the boolean column named by strModule decides
        // the result: false gives "ApprovalNotRequired" and true gives "ApprovalRequired". No rows
        // gives "NotDefined", and a null DataSet or no tables gives an empty string. A DBNull in
        // that column makes Convert.ToBoolean throw.
        int intCheckPageExists = 0;
        intCheckPageExists = objCommon.CheckPageExistsInLicense(228);

        string result = string.Empty;
        if (intCheckPageExists == 1)
        {
            DataSet dsApprovalSettings = new DataSet();
            ShiftEvenData objShiftData = new ShiftEvenData();
            dsApprovalSettings = objShiftData.SelectApprovalSettings(intCompanyId);
            if (dsApprovalSettings != null)
            {
                if (dsApprovalSettings.Tables.Count > 0)
                {
                    if (dsApprovalSettings.Tables[0].Rows.Count > 0)
                    {
                        if (Convert.ToBoolean(dsApprovalSettings.Tables[0].Rows[0][strModule]) == false)
                        {
                            result = "ApprovalNotRequired";
                        }
                        else
                        {
                            result = "ApprovalRequired";
                        }
                    }
                    else
                    {
                        result = "NotDefined";
                    }
                }
            }
        }
        else
        {
            result = "ApprovalRequired";
        }
        return result;
    }

    public int getParentCompany(int iEmployeeLevelID)
    {
        // The call made with the level ID comes first, and its return value is not used. The
        // LevelID in the first row of GetOrgParentLevels is returned, or 0 when the DataSet is
        // null or has no rows.
        org_levelsEventData objParent = new org_levelsEventData();
        objParent.GetOrgParentLevels_FromID(iEmployeeLevelID);
        DataSet dsCheck = new DataSet();
        dsCheck = objParent.GetOrgParentLevels();
        int iLevel = 0;
        if (dsCheck != null)
        {
            if (dsCheck.Tables[0].Rows.Count > 0)
            {
                iLevel = Convert.ToInt32(dsCheck.Tables[0].Rows[0]["LevelID"].ToString());
            }
        }
        return iLevel;
    }

    protected void grv_EmployeeOverTimeDetails_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        // Leaves edit mode and rebinds from the session cache without reading the database.
        grv_EmployeeOverTimeDetails.EditIndex = -1;
        grv_EmployeeOverTimeDetails.DataSource = (DataSet)Session["OTEmployee"];
        grv_EmployeeOverTimeDetails.DataBind();

        // Any value other than "True" lets the approve and reject buttons proceed again.
        ViewState["EditMode"] = "Fales";
    }

    protected void grv_EmployeeOverTimeDetails_RowEditing(object sender, GridViewEditEventArgs e)
    {
        // Binding with the new EditIndex first renders the row's edit template, so the FindControl
        // calls below can find the textbox.
        grv_EmployeeOverTimeDetails.EditIndex = e.NewEditIndex;
        grv_EmployeeOverTimeDetails.DataSource = (DataSet)Session["OTEmployee"];
        grv_EmployeeOverTimeDetails.DataBind();

        TextBox txtOTHoures = (TextBox)grv_EmployeeOverTimeDetails.Rows[e.NewEditIndex].FindControl("txtHoursOT");
        Label lblOTHoures = (Label)grv_EmployeeOverTimeDetails.Rows[e.NewEditIndex].FindControl("lblHoursOT");
        Label lblStatus = (Label)grv_EmployeeOverTimeDetails.Rows[e.NewEditIndex].FindControl("lblOTStatus");

        // This compares the status text as RowDataBound has localised it. Approved rows are
        // refused with an alert and the grid leaves edit mode.
        if (lblStatus.Text != "Approved" && lblStatus.Text != rm.GetString("btn_Approved", ci))
        {
            // When both the actual and modified values are "00:00", there is nothing to adjust, so
            // the textbox is disabled and greyed out.
            if ((txtOTHoures.Text == "00:00") && lblOTHoures.Text == "00:00")
            {
                txtOTHoures.Enabled = false;
                txtOTHoures.Style.Add("background-color", "#D3DBE7");
            }
            else
            {
                txtOTHoures.Enabled = true;
                txtOTHoures.Style.Add("background-color", "#FFF");
            }
        }
        else
        {
            string script = "<script language=\"javascript\">";
            script = script + "alert('" + rm.GetString("OT_Approved", ci) + "');";
            script += "</script>";

            this.Page.RegisterStartupScript("alert", script);

            // Rebinding with EditIndex -1 puts the approved row back into read-only display.
            grv_EmployeeOverTimeDetails.EditIndex = -1;
            grv_EmployeeOverTimeDetails.DataSource = (DataSet)Session["OTEmployee"];
            grv_EmployeeOverTimeDetails.DataBind();

            return;
        }

        // Blocks approve and reject until this row is updated or cancelled.
        ViewState["EditMode"] = "True";
    }

    protected void grv_EmployeeOverTimeDetails_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        // The record ID identifies the row for the database update. The employee ID is carried in
        // the tooltip of the actual-hours label.
        int intRecordId = Convert.ToInt32(((Label)grv_EmployeeOverTimeDetails.Rows[e.RowIndex].FindControl("lblProc_RecordId")).Text);

        string strOTHours = Convert.ToString(((TextBox)grv_EmployeeOverTimeDetails.Rows[e.RowIndex].FindControl("txtHoursOT")).Text);
        string strActOTHours = Convert.ToString(((Label)grv_EmployeeOverTimeDetails.Rows[e.RowIndex].FindControl("lblHoursOT")).Text);
        string empID = Convert.ToString(((Label)grv_EmployeeOverTimeDetails.Rows[e.RowIndex].FindControl("lblHoursOT")).ToolTip);

        string Hrs;
        DataSet dsOTEmployee = (DataSet)Session["OTEmployee"];

        // An empty value shows an alert and keeps the row in edit mode with focus on the textbox.
        if (strOTHours == "")
        {
            string Script = "<script language=\"javascript\">";
            Script = Script + "alert('" + rm.GetString("Alert_ModifiedMissed", ci) + "');";
            Script += "</script>";
            this.Page.RegisterStartupScript("alert", Script);
            ((TextBox)grv_EmployeeOverTimeDetails.Rows[e.RowIndex].FindControl("txtHoursOT")).Focus();
            return;
        }

        Hrs = strOTHours;
        // The modified value must be HH:MM, with each part exactly two characters. For example,
        // "03:30" gives 3*60+30 = 210 minutes, while "3:30", "003:30" and "0330" show
        // Alert_HoursIncorrect. Non-digit parts such as "ab:cd" make Convert.ToInt32 throw a
        // FormatException.
        string[] strArrHrs = Hrs.Split(':');
        if (strArrHrs.Length == 2)
        {
            if (strArrHrs[0].Length == 2)
            {
                // This assignment replaces any earlier value, and the minutes are added to it
                // next.
                intUpOTHrs = Convert.ToInt32(strArrHrs[0]) * 60;
            }
            else
            {

                string Script = "<script language=\"javascript\">";
                Script = Script + "alert('" + rm.GetString("Alert_HoursIncorrect", ci) + "');";
                Script += "</script>";
                this.Page.RegisterStartupScript("alert", Script);
                ((TextBox)grv_EmployeeOverTimeDetails.Rows[e.RowIndex].FindControl("txtHoursOT")).Focus();

                return;
            }

            if (strArrHrs[1].Length == 2)
            {
                intUpOTHrs += Convert.ToInt32(strArrHrs[1]);
            }
            else
            {

                string Script = "<script language=\"javascript\">";
                Script = Script + "alert('" + rm.GetString("Alert_HoursIncorrect", ci) + "');";
                Script += "</script>";
                this.Page.RegisterStartupScript("alert", Script);
                ((TextBox)grv_EmployeeOverTimeDetails.Rows[e.RowIndex].FindControl("txtHoursOT")).Focus();
                return;
            }
        }
        else
        {

            string Script = "<script language=\"javascript\">";
            Script = Script + "alert('" + rm.GetString("Alert_HoursIncorrect", ci) + "');";
            Script += "</script>";
            this.Page.RegisterStartupScript("alert", Script);
            ((TextBox)grv_EmployeeOverTimeDetails.Rows[e.RowIndex].FindControl("txtHoursOT")).Focus();
            return;
        }

        // The actual hours are parsed without the length check. For example, "04:00" gives 240. If
        // the label is not in two parts, intOTHrs keeps its default of 0 for this request.
        Hrs = strActOTHours;
        string[] strActArrHrs = Hrs.Split(':');

        if (strActArrHrs.Length == 2)
        {
            intOTHrs = Convert.ToInt32(strActArrHrs[0]) * 60;
            intOTHrs += Convert.ToInt32(strActArrHrs[1]);
        }
        // The modified minutes may equal the actual minutes but not exceed them. For example,
        // actual 240 and modified 270 triggers the alert and nothing is saved.
        if (intOTHrs < intUpOTHrs)
        {

            string Script = "<script language=\"javascript\">";
            Script = Script + "alert('" + rm.GetString("Alert_ActOTHours", ci) + "');";
            Script += "</script>";
            this.Page.RegisterStartupScript("alert", Script);
            ((TextBox)grv_EmployeeOverTimeDetails.Rows[e.RowIndex].FindControl("txtHoursOT")).Focus();
            return;
        }

        //--- Update Query
        obj.UpdateOTHours(empID, intOTHrs, strOTHours, strActOTHours, intUpOTHrs, intRecordId);

        // Reloads from the database so the session cache holds the new hours. That reload binds
        // while the edit index is still set, so the rebind after EditIndex = -1 is what shows the
        // row read-only.
        CompOffAndOTEmployeeDetails();
        grv_EmployeeOverTimeDetails.EditIndex = -1;
        grv_EmployeeOverTimeDetails.DataSource = (DataSet)Session["OTEmployee"];
        grv_EmployeeOverTimeDetails.DataBind();
        ViewState["EditMode"] = "Fales";
    }

    /// <summary>
    /// Any exception while formatting a row is caught and ignored, and that row keeps whatever text
    /// it already had.
    /// </summary>
    protected void grv_EmployeeOverTimeDetails_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        try
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                Label lblStatus = (Label)e.Row.FindControl("lblOTStatus");
                Label lblOTHours = (Label)e.Row.FindControl("lblHoursOT");
                Label lblModifiedOTHours = (Label)e.Row.FindControl("lblHoursOT1");

                // Replaces the raw English status with localised text. RowEditing checks both
                // forms for this reason. "Rejected" uses the btn_Reject resource.
                if (lblStatus.Text == "Approved")
                {
                    lblStatus.Text = rm.GetString("btn_Approved", ci);
                }
                else if (lblStatus.Text == "Forwarded")
                {
                    lblStatus.Text = rm.GetString("btn_Forwarded", ci);
                }
                else if (lblStatus.Text == "Pending")
                {
                    lblStatus.Text = rm.GetString("btn_Pending", ci);
                }
                else if (lblStatus.Text == "Rejected")
                {
                    lblStatus.Text = rm.GetString("btn_Reject", ci);
                }
                // Convert.ToDateTime parses the bound text with the thread culture, and the result
                // is shown in the session's MDateFormat.
                Label lblOTDate = (Label)e.Row.Cells[2].FindControl("lblOTDate");
                if (lblOTDate.Text != "")
                {
                    lblOTDate.Text = Convert.ToDateTime(lblOTDate.Text.ToString()).ToString(this.Session["MDateFormat"].ToString());
                }

                // A null check lets rows without this label skip the colouring.
                if (lblModifiedOTHours != null)
                {
                    // The comparison is on text. For example, "02:00" and "02:00" is shown grey,
                    // while "02:00" against "01:30" shows the modified value in red.
                    if (lblOTHours.Text == lblModifiedOTHours.Text)
                    {
                        lblModifiedOTHours.Style.Add("color", "#333");
                    }
                    else
                    {
                        lblModifiedOTHours.Style.Add("color", "#F00");
                    }
                }
            }
        }
        catch (Exception exp)
        {
        }
    }

    protected void grv_EmployeeOverTimeDetails_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        try
        {
            // Paging rebinds from the session cache only; the database is not queried.
            grv_EmployeeOverTimeDetails.EnableViewState = true;
            grv_EmployeeOverTimeDetails.PageIndex = e.NewPageIndex;
            grv_EmployeeOverTimeDetails.DataSource = (DataSet)Session["OTEmployee"];
            grv_EmployeeOverTimeDetails.DataBind();
        }
        catch (Exception exp)
        { }
    }

    public void grv_EmployeeOverTimeDetails_Sorting(object sender, System.Web.UI.WebControls.GridViewSortEventArgs e)
    {
        try
        {
            ViewState["sort"] = e.SortExpression;
            ViewState["sort"] = e.SortExpression;

            // The direction flips on every click, whichever column is clicked. For example, A
            // sorts Asc, then clicking B sorts B Desc, and clicking A again sorts A Asc.
            if (ViewState["sort_direction"] == null)
            {
                ViewState["sort_direction"] = "Asc";
            }
            else
            {
                if (ViewState["sort_direction"].ToString() == "Asc")
                {
                    ViewState["sort_direction"] = "Desc";
                }
                else
                {
                    ViewState["sort_direction"] = "Asc";
                }
            }
            EmployeeSorting();
        }
        catch (Exception exp)
        {
        }
    }

    protected void btn_Approved_Click(object sender, System.EventArgs e)
    {
        try
        {
            // Approval is refused while a row is in edit mode, so unsaved hour changes cannot be
            // bypassed.
            if (Convert.ToString(ViewState["EditMode"]) == "True")
            {
                string strMessage = "<script language=\"javascript\">";
                strMessage += "alert('Update the OT hours and then proceed with approvals');";
                strMessage += "</script>";

                this.Page.RegisterStartupScript("alert", strMessage);
                return;
            }

            DataSet dsSession;

            // Works on a copy so the session cache is not changed. Renaming the table sets the
            // element name used for rows in the XML sent to the database.
            dsSession = (DataSet)Session["OTEmployee"];
            dsSession = dsSession.Copy();
            dsSession.Tables[0].TableName = "ColumnValues";

            // "IsUpdated" is set to "U" on rows the user selected; on all other rows it stays
            // null.
            if (!dsSession.Tables[0].Columns.Contains("IsUpdated"))
                dsSession.Tables[0].Columns.Add("IsUpdated");

            int intChecked = 0; bool boolOTCompOff = false;
            string strAlert = "Alert_SelectAnyRecord";
            string strScript = string.Empty;

            // GridView.Rows holds only the current page. Rows on other pages are sent with their
            // cached values and no "U" mark.
            foreach (GridViewRow grow in grv_EmployeeOverTimeDetails.Rows)
            {
                // Each grid row must match a cached row by Process_Rec_ID. If there is no match,
                // dataFound[0] throws an IndexOutOfRangeException.
                DataRow[] dataFound = dsSession.Tables[0].Select("Process_Rec_ID = " + Convert.ToString(((Label)grow.FindControl("lblProc_RecordId")).Text));
                CheckBox chkSelect = (CheckBox)grow.FindControl("chkChecked");

                CheckBox chkOT = (CheckBox)grow.FindControl("chkOTSelection");
                CheckBox chkCompOff = (CheckBox)grow.FindControl("chkCompOffSelection");

                // Rows whose select box is disabled are skipped entirely, including the status
                // reset below.
                if (chkSelect.Enabled == false)
                    continue;

                if (chkSelect.Checked == true)
                {
                    dataFound[0]["OTChecked"] = chkOT.Checked;
                    // Comp-off is forced to false when OT is ticked and the comp-off box is
                    // disabled. For example, OT checked and comp-off disabled but checked gives
                    // false.
                    dataFound[0]["CompOffChecked"] = (chkOT.Checked == true && chkCompOff.Enabled == false) ? false : chkCompOff.Checked;
                    dataFound[0]["IsUpdated"] = "U";

                    // A selected row with neither OT nor comp-off ticked stops the loop. The
                    // CheckedOtCompOff alert is shown and nothing is saved.
                    boolOTCompOff = (chkOT.Checked == false && chkCompOff.Checked == false);
                    if (boolOTCompOff == true)
                    {
                        strAlert = "CheckedOtCompOff";
                        break;
                    }
                    intChecked = intChecked + 1;
                }

                // Selected rows keep their current Status value. Unselected rows get the value of
                // their OverTimeStatus column.
                dataFound[0]["Status"] = chkSelect.Checked ? Convert.ToString(dataFound[0]["Status"]) : Convert.ToString(dataFound[0]["OverTimeStatus"]);
            }

            // With nothing selected, the Alert_SelectAnyRecord alert is shown instead.
            if ((intChecked <= 0) || (boolOTCompOff == true))
            {
                strScript = "<script language=\"javascript\">";
                strScript = strScript + "alert('" + rm.GetString(strAlert, ci) + "');";
                strScript += "</script>";
                this.Page.RegisterStartupScript("alert", strScript);
                return;
            }


            StringWriter writer = new StringWriter();
            // The whole table is serialised, including unselected rows and rows from other pages.
            dsSession.WriteXml(writer);

            objOT.UpdateEmployeeCompOffOTStatus(writer.ToString());

            strScript = "<script language=\"javascript\">";
            strScript = strScript + "alert('" + rm.GetString("Alert_SavedSuccessfully", ci) + "');";
            // After saving, the top window reloads with ?fl=1 appended and the modal is hidden.
            strScript = strScript + "window.top.location.href = window.top.location.href + '?fl=1';";
            strScript += "parent.$('#myModal').modal('hide');";
            strScript += "</script>";
            this.Page.RegisterStartupScript("alert", strScript);
        }
        catch (Exception exp)
        {
            // Exceptions are rethrown to the page's error handling.
            throw;
        }
    }

    protected void btn_Reject_Click(object sender, System.EventArgs e)
    {
        try
        {
            // Follows the same steps as approval; only the Status given to selected rows differs.
            if (Convert.ToString(ViewState["EditMode"]) == "True")
            {
                string strMessage = "<script language=\"javascript\">";
                strMessage += "alert('Update the OT hours and then proceed with rejected');";
                strMessage += "</script>";

                this.Page.RegisterStartupScript("alert", strMessage);
                return;
            }

            DataSet dsSession;

            dsSession = (DataSet)Session["OTEmployee"];
            dsSession = dsSession.Copy();
            dsSession.Tables[0].TableName = "ColumnValues";

            if (!dsSession.Tables[0].Columns.Contains("IsUpdated"))
                dsSession.Tables[0].Columns.Add("IsUpdated");

            int intChecked = 0; bool boolOTCompOff = false;
            string strAlert = "Alert_SelectAnyRecord";
            string strScript = string.Empty;

            foreach (GridViewRow grow in grv_EmployeeOverTimeDetails.Rows)
            {
                DataRow[] dataFound = dsSession.Tables[0].Select("Process_Rec_ID = " + Convert.ToString(((Label)grow.FindControl("lblProc_RecordId")).Text));
                CheckBox chkSelect = (CheckBox)grow.FindControl("chkChecked");

                CheckBox chkOT = (CheckBox)grow.FindControl("chkOTSelection");
                CheckBox chkCompOff = (CheckBox)grow.FindControl("chkCompOffSelection");

                if (chkSelect.Enabled == false)
                    continue;

                if (chkSelect.Checked == true)
                {
                    dataFound[0]["OTChecked"] = chkOT.Checked;
                    // Rejecting still requires OT or comp-off to be ticked on every selected row,
                    // and the same comp-off rule applies.
                    dataFound[0]["CompOffChecked"] = (chkOT.Checked == true && chkCompOff.Enabled == false) ? false : chkCompOff.Checked;
                    dataFound[0]["IsUpdated"] = "U";

                    boolOTCompOff = (chkOT.Checked == false && chkCompOff.Checked == false);
                    if (boolOTCompOff == true)
                    {
                        strAlert = "CheckedOtCompOff";
                        break;
                    }
                    intChecked = intChecked + 1;
                }

                // Selected rows are marked "Rejected". Unselected rows get the value of their
                // OverTimeStatus column.
                dataFound[0]["Status"] = chkSelect.Checked ? "Rejected" : Convert.ToString(dataFound[0]["OverTimeStatus"]);
            }

            if ((intChecked <= 0) || (boolOTCompOff == true))
            {
                strScript = "<script language=\"javascript\">";
                strScript = strScript + "alert('" + rm.GetString(strAlert, ci) + "');";
                strScript += "</script>";
                this.Page.RegisterStartupScript("alert", strScript);
                return;
            }


            StringWriter writer = new StringWriter();
            // As with approval, the whole copied table goes to UpdateEmployeeCompOffOTStatus as
            // one XML string.
            dsSession.WriteXml(writer);

            objOT.UpdateEmployeeCompOffOTStatus(writer.ToString());

            strScript = "<script language=\"javascript\">";
            strScript = strScript + "alert('" + rm.GetString("Alert_SavedSuccessfully", ci) + "');";
            strScript = strScript + "window.top.location.href = window.top.location.href + '?fl=1';";
            strScript += "parent.$('#myModal').modal('hide');";
            strScript += "</script>";
            this.Page.RegisterStartupScript("alert", strScript);
        }
        catch (Exception exp)
        {
            throw;
        }
    }
}
