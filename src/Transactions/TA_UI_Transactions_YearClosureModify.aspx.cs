/*
 * Shows year-closure leave balances and lets a user correct the carry-forward days for one row at
 * a time. Page_Load builds a ResourceManager from the session language and localises labels, grid
 * headers and client alert text on every request. On first load it either hides the filter area
 * for individual users or fills the category and type dropdowns. The View button copies the
 * filters into ViewState, and every rebind (edit, cancel, update, paging) reads them back from
 * there, so those grid actions depend on View having stored them first. Row updating recomputes
 * available leave from the edited carry-forward value and saves only when encashment does not
 * exceed it.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

public class Transactions_TA_UI_Transactions_YearClosureModify : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.UI.WebControls.Label lbl_Header;
    protected System.Web.UI.WebControls.SiteMapPath site;
    protected System.Web.UI.WebControls.Label lblEmpSwipe;
    protected System.Web.UI.WebControls.TextBox txtSwipeCard;
    protected AjaxControlToolkit.AutoCompleteExtender acSwipeCardNo;
    protected System.Web.UI.WebControls.Label lblEmployeeName;
    protected System.Web.UI.WebControls.TextBox txtEmployeeName;
    protected AjaxControlToolkit.AutoCompleteExtender acEmpName;
    protected System.Web.UI.WebControls.Label lblEmployeeId;
    protected System.Web.UI.WebControls.TextBox txtEmployeeId;
    protected AjaxControlToolkit.AutoCompleteExtender acEmployeeId;
    protected System.Web.UI.WebControls.Label lblEmpCategory;
    protected System.Web.UI.WebControls.DropDownList ddlEmpCatagory;
    protected System.Web.UI.WebControls.Label lblEmpType;
    protected System.Web.UI.WebControls.DropDownList ddlEmpType;
    protected System.Web.UI.HtmlControls.HtmlGenericControl divEmployeeDetails;
    protected UserControls_TA_uc_OrgLevelFilter_Updated TA_uc_OrgLevel_Filter1;
    protected System.Web.UI.WebControls.PlaceHolder PlaceHolderYearClosure;
    protected System.Web.UI.WebControls.LinkButton btn_View;
    protected System.Web.UI.WebControls.LinkButton btn_Back;
    protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
    protected System.Web.UI.WebControls.Label lblError;
    protected System.Web.UI.WebControls.GridView grv_YearClosure;

    private EmployeeEventData objEmployee = new EmployeeEventData();
    private Cls_CheckUser objCheckUser = new Cls_CheckUser();
    private YearClosureEventdata objYearClosureEventdata = new YearClosureEventdata();
    private Rpt_Common rptcommon = new Rpt_Common();
    /// <summary>
    /// Holds the dataset from the latest bind only; it is not kept across postbacks, so each bind
    /// fetches the rows again.
    /// </summary>
    DataSet dsYearClosure = new DataSet();
    /// <summary>
    /// Set only on first load from CheckIndividualUser; a value of 1 or more is treated as an
    /// individual user.
    /// </summary>
    int intIndividualUser = 0;
    int myCount = 0;
    private cls_Common objcls_Common = new cls_Common();
    /// <summary>
    /// Created in Page_Load on every request; RowDataBound uses them too, which works because
    /// control event handlers run after Page_Load.
    /// </summary>
    System.Resources.ResourceManager rm;
    System.Globalization.CultureInfo ci;

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }

    protected override void Page_Load(object sender, System.EventArgs e)
    {
        base.Page_Load(sender, e);
        string SessionContractNo = System.Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name is the session's active-language value, loaded from
        // App_GlobalResources; the culture used for lookups is the current thread culture.
        rm = new System.Resources.ResourceManager(SessionContractNo, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = System.Convert.ToString(Session["SiteMapProvider"]);
        // Called before the IsPostBack check, so texts are reapplied on every request; it indexes
        // grid columns 1 to 9 and item 0 of both dropdowns, so the markup must declare them.
        LoadStrings(ci);
        String strAlertMessages = "";
        // Builds a startup script that hands localised alert texts to the client functions
        // MaxLengthh and SetAlertMessages; the fixed key registers it once per page.
        strAlertMessages += "<script language='javascript'>";
        strAlertMessages = strAlertMessages + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        strAlertMessages = strAlertMessages + "SetAlertMessages('" + rm.GetString("Alert_MaximumValueis365", ci) + "','" + rm.GetString("Alert_Invalidentry", ci) + "','" + rm.GetString("Alert_Availableleavesshouldnotbeempty", ci) + "');";
        strAlertMessages += "</script>";
        Page.RegisterStartupScript("SetAlertMessages", strAlertMessages);
        if (!IsPostBack)
        {
            objcls_Common.menu("ExportTran", "62");
            // Starting value only; btn_View_Click overwrites it with the session's parentLevelId
            // before any bind.
            ViewState["parentLevelId"] = 0;
            // Clearing DataSourceID lets bindGridYearClosure assign DataSource, since a GridView
            // rejects having both set.
            grv_YearClosure.DataSourceID = "";

            intIndividualUser = objCheckUser.CheckIndividualUser((System.Convert.ToString(Session["UserGroupName"])));
            // Individual users get no filter panel and no dropdown binding.
            if (intIndividualUser >= 1)
            {
                PlaceHolderYearClosure.Controls.Clear();
                divEmployeeDetails.Visible = false;
            }
            else
            {
                BindingEmployeeCategoryandType();
            }
        }
    }

    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        //Buttons
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);
        btn_Back.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        //Labels
        lbl_Header.Text = rm.GetString("UserGroups_YearClosure", ci); ;
        lblEmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lblEmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblEmpCategory.Text = rm.GetString("Master_Category", ci);
        lblEmpType.Text = rm.GetString("Master_Type", ci);

        //Grid
        grv_YearClosure.Columns[1].HeaderText = rm.GetString("email_EmployeeId", ci);
        grv_YearClosure.Columns[2].HeaderText = rm.GetString("email_EmployeeName", ci);
        grv_YearClosure.Columns[3].HeaderText = rm.GetString("lbl_leavetype", ci);
        grv_YearClosure.Columns[4].HeaderText = rm.GetString("YearClosure_CarryPrevYear", ci);
        grv_YearClosure.Columns[5].HeaderText = rm.GetString("YearClosure_CurrentQuota", ci);
        grv_YearClosure.Columns[6].HeaderText = rm.GetString("YearClosure_BorrowNextYear", ci);
        grv_YearClosure.Columns[7].HeaderText = rm.GetString("BonusLeaveAllocation_LeaveTaken", ci);
        grv_YearClosure.Columns[8].HeaderText = rm.GetString("LeaveApplication_RemainingNumberOfLeave", ci);
        grv_YearClosure.Columns[9].HeaderText = rm.GetString("Transaction_Encashment", ci);
       

        lblEmpSwipe.Text = rm.GetString("TerminalDataType_Card_No", ci);
        ddlEmpCatagory.Items[0].Text = rm.GetString("Select", ci);
        ddlEmpType.Items[0].Text = rm.GetString("Select", ci);
    }

    private void BindingEmployeeCategoryandType()
    {
        System.Data.DataSet dsEmployee = new DataSet();
        // If the first table has no rows, the list is left with its declared items such as the
        // "Select" entry; a null dataset skips binding and tooltips entirely.
        dsEmployee = objEmployee.SelectCategoryDetailsEmployee("");
        if (dsEmployee != null)
        {
            if (dsEmployee.Tables[0].Rows.Count > 0)
            {
                ddlEmpCatagory.DataSource = dsEmployee;
                ddlEmpCatagory.DataTextField = "CategoryName";
                ddlEmpCatagory.DataValueField = "CategoryId";
                ddlEmpCatagory.DataBind();
            }
            dsEmployee.Dispose();

            // A title attribute per item shows the full text as a tooltip when it is too long for
            // the list width.
            foreach (ListItem item in ddlEmpCatagory.Items)
            {
                item.Attributes.Add("title", item.Text);
            }
        }
        System.Data.DataSet dsEmployeeType = new DataSet();
        dsEmployeeType = objEmployee.SelectTypeDetailsEmployee("");
        if (dsEmployeeType != null)
        {
            if (dsEmployeeType.Tables[0].Rows.Count > 0)
            {
                ddlEmpType.DataSource = dsEmployeeType;
                ddlEmpType.DataTextField = "TypeName";
                ddlEmpType.DataValueField = "TypeId";
                ddlEmpType.DataBind();
            }
            dsEmployeeType.Dispose();

            foreach (ListItem item in ddlEmpType.Items)
            {
                item.Attributes.Add("title", item.Text);
            }
        }
    }

    protected void btn_View_Click(object sender, System.EventArgs e)
    {
        string strEmployeeName = string.Empty;
        string strEmployeeId = string.Empty;
        string strEmployeeCategory = string.Empty;
        string strEmployeeType = string.Empty;
        string strEmployeeLevel = string.Empty;
        // Single quotes are doubled for the query built from these values; name and id are not
        // trimmed, unlike the swipe card below.
        strEmployeeName = txtEmployeeName.Text.Replace("'", "''");
        strEmployeeId = txtEmployeeId.Text.Replace("'", "''");
        strEmployeeCategory = ddlEmpCatagory.SelectedValue;
        strEmployeeType = ddlEmpType.SelectedValue;
        // The level filter is derived from the session's parentLevelId and LevelRights;
        // Convert.ToInt16 throws on values outside the short range.
        strEmployeeLevel = rptcommon.getNodes((int)System.Convert.ToInt16(Session["parentLevelId"]), System.Convert.ToString(Session["LevelRights"]));

        string strSearchSwipeCard = "";
        strSearchSwipeCard = txtSwipeCard.Text.ToString().Trim().Replace("'", "''");
        // Saving the filters in ViewState keeps later edits, cancels and page changes on the same
        // result set even if the filter fields are changed without pressing View.
        ViewState["vsSwipeCard"] = strSearchSwipeCard;
        ViewState["vsEmployeeName"] = strEmployeeName;
        ViewState["employeeCodeId"] = strEmployeeId;
        ViewState["employeeCategory"] = strEmployeeCategory;
        ViewState["employeeType"] = strEmployeeType;
        ViewState["employeeLevel"] = strEmployeeLevel;
        ViewState["parentLevelId"] = Session["parentLevelId"];
        bindGridYearClosure();
    }

    protected void grv_YearClosure_RowUpdating(object sender, System.Web.UI.WebControls.GridViewUpdateEventArgs e)
    {
        // Controls are located by ID in the row being updated; only carry-forward is a TextBox, so
        // it is the only value the user can change, and the rest come back as displayed.
        System.Web.UI.WebControls.Label lblId = (System.Web.UI.WebControls.Label)grv_YearClosure.Rows[e.RowIndex].FindControl("lblYearClosureId");
        System.Web.UI.WebControls.Label lblEmpCode = (System.Web.UI.WebControls.Label)grv_YearClosure.Rows[e.RowIndex].FindControl("lblEmployee_code_Id");
        System.Web.UI.WebControls.TextBox txtCarryPrevYear = (System.Web.UI.WebControls.TextBox)grv_YearClosure.Rows[e.RowIndex].FindControl("txt_Carry_PrevYear");
        System.Web.UI.WebControls.HiddenField hdncarryPrevYear = (System.Web.UI.WebControls.HiddenField)grv_YearClosure.Rows[e.RowIndex].FindControl("hdnCarryPrevYear");
        System.Web.UI.WebControls.Label lblCurrentQuota = (System.Web.UI.WebControls.Label)grv_YearClosure.Rows[e.RowIndex].FindControl("lblCurrent_Quota");
        System.Web.UI.WebControls.Label lblBorrowNextYear = (System.Web.UI.WebControls.Label)grv_YearClosure.Rows[e.RowIndex].FindControl("lblBorrow_NextYear");
        System.Web.UI.WebControls.Label lblLeavesTaken = (System.Web.UI.WebControls.Label)grv_YearClosure.Rows[e.RowIndex].FindControl("lblLeave_Taken");
        System.Web.UI.WebControls.Label lblAvailableLeaves = (System.Web.UI.WebControls.Label)grv_YearClosure.Rows[e.RowIndex].FindControl("lblAvailable_Leaves");
        System.Web.UI.WebControls.Label lblEncashment = (System.Web.UI.WebControls.Label)grv_YearClosure.Rows[e.RowIndex].FindControl("lblEncashment");
        // Convert.ToSingle throws FormatException on empty or non-numeric text here and on the
        // next line.
        float flEncashment = Convert.ToSingle(lblEncashment.Text);
        float flAvailDays= 0;
            // Example: carry 5 + quota 20 + borrow 2 − taken 10 gives 17 available days; with
            // encashment 3 the saved available value is 14.
            flAvailDays = (Convert.ToSingle(txtCarryPrevYear.Text) + Convert.ToSingle(lblCurrentQuota.Text) + Convert.ToSingle(lblBorrowNextYear.Text)) - Convert.ToSingle(lblLeavesTaken.Text);
        // With encashment 20 against 17 available, only the message is set; nothing is saved and
        // the row stays in edit mode because EditIndex is untouched and there is no rebind.
        if (flEncashment > flAvailDays)
            lblError.Text = "Encashment days should not be greater than calculated available leaves (" + flAvailDays +")";
        else
        {
            flAvailDays = flAvailDays - flEncashment;
        lblError.Text = "";
            // The available value saved is after the encashment deduction, while encashment itself
            // is passed unchanged from its label.
            objYearClosureEventdata.updateYearClosureModify(Convert.ToInt32(lblId.Text), Convert.ToSingle(txtCarryPrevYear.Text), Convert.ToSingle(lblCurrentQuota.Text), Convert.ToSingle(lblBorrowNextYear.Text), Convert.ToSingle(lblLeavesTaken.Text), flAvailDays,Convert.ToSingle(lblEncashment.Text));
            // Resetting EditIndex before rebinding returns the row to read-only display with the
            // refreshed values.
            grv_YearClosure.EditIndex = -1;
            bindGridYearClosure();
        }
    }
    protected void grv_YearClosure_RowEditing(object sender, System.Web.UI.WebControls.GridViewEditEventArgs e)
    {
        // The grid renders edit templates only after a rebind, so EditIndex is set first and the
        // data reloaded; clearing lblError drops any earlier validation message.
        grv_YearClosure.EditIndex = e.NewEditIndex;
        lblError.Text = "";
        bindGridYearClosure();
    }

    private void bindGridYearClosure()
    {
        // All filters except user group and grade level come from ViewState set by btn_View_Click,
        // so the result matches the last View even after the filter fields change.
        dsYearClosure = objYearClosureEventdata.selectYearclosureDetailsForModify(ViewState["vsEmployeeName"].ToString(), ViewState["employeeCodeId"].ToString(), ViewState["employeeLevel"].ToString(), ViewState["employeeCategory"].ToString(), ViewState["employeeType"].ToString(), System.Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(), ViewState["vsSwipeCard"].ToString(), (int)System.Convert.ToInt16(ViewState["parentLevelId"]));
        grv_YearClosure.DataSource = dsYearClosure;
        grv_YearClosure.DataBind();
    }

    protected void grv_YearClosure_RowCancelingEdit(object sender, System.Web.UI.WebControls.GridViewCancelEditEventArgs e)
    {
        grv_YearClosure.EditIndex = -1;
        lblError.Text = "";
        bindGridYearClosure();
    }
    protected void grv_YearClosure_PageIndexChanging(object sender, System.Web.UI.WebControls.GridViewPageEventArgs e)
    {
        // The new page is shown only after rebinding; EditIndex is not reset here, so a row index
        // in edit mode carries over to the new page.
        grv_YearClosure.PageIndex = e.NewPageIndex;
        lblError.Text = "";
        bindGridYearClosure();
    }
    protected void btn_Back_Click(object sender, System.EventArgs e)
    {
        // Leaves this page for the year-closure add page.
        Response.Redirect("TA_UI_Transactions_YearClosureAdd.aspx");
    }
    protected void grv_YearClosure_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
    {
        // Applied to every row type, header and footer included, so the command column always has
        // a white one-pixel border.
        e.Row.Cells[0].BorderColor = System.Drawing.Color.White;
        e.Row.Cells[0].BorderWidth = System.Web.UI.WebControls.Unit.Pixel(1);
        e.Row.Cells[0].BorderStyle = System.Web.UI.WebControls.BorderStyle.Solid;

        //Change Language for Grid
        if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
        {
            System.Web.UI.WebControls.LinkButton ledit = new System.Web.UI.WebControls.LinkButton();
            // The command column's first control is the Edit link, or Update in edit mode; the
            // English default texts are matched and replaced with localised ones.
            ledit = (System.Web.UI.WebControls.LinkButton)e.Row.Cells[0].Controls[0];
            if (ledit.Text == "Edit")
            {
                ledit.Text = rm.GetString("Grid_Edit", ci);
            }
            else if (ledit.Text == "Update")
            {
                ledit.Text = rm.GetString("Grid_Update", ci);

                System.Web.UI.WebControls.LinkButton lcancel = new System.Web.UI.WebControls.LinkButton();
                // In edit mode Cancel is the third control in the cell, after Update and the
                // spacer between them.
                lcancel = (System.Web.UI.WebControls.LinkButton)e.Row.Cells[0].Controls[2];
                if (lcancel.Text == "Cancel")
                {
                    lcancel.Text = rm.GetString("btn_Cancel", ci);
                }

            }        
          }
    }
}
