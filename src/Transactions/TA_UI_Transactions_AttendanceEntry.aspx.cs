/*
 * Shows a monthly attendance grid filtered by card number, name, employee id, category, type,
 * designation, gender, month and year, and lets a row's present and other days be edited. The
 * first request fills the year list and the category, type and designation lists, then LoadGrid
 * fetches rows through GetAttendanceReport with the "Select" action and keeps the first table in
 * ViewState["AttendenceData"]. Paging and sorting rebind from that ViewState copy without a new
 * query, while edit, cancel and a finished update query again through LoadGrid. An update calls
 * the same report method with the row key, the edited values and the "Update" action.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using System.Resources;
using System.Reflection;
using System.Threading;
using System.Globalization;

public partial class Transactions_TA_UI_Transactions_AttendanceEntry : Base.BasePage
{

    /// <summary>
    /// Filled by LoadGrid and paging. A new page instance is built on every request, so these hold
    /// nothing across postbacks; ViewState["AttendenceData"] carries the grid data instead.
    /// </summary>
    DataSet dsAttendanceData = new DataSet();
    DataTable dtAttendanceData = new DataTable();

    /// <summary>
    /// Set only when the session holds an active language. The session value is the resource base
    /// name, looked up in the App_GlobalResources assembly.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;

    #region Page Load

    /// <summary>
    /// Used both to read the grid rows and to save an edited row.
    /// </summary>
    AttendanceEntry ar = new AttendanceEntry();
    string id = string.Empty;
    Rpt_Common rptcommon = new Rpt_Common();

    /// <summary>
    /// Source of the designation list in FillDesignation.
    /// </summary>
    EmployeeEventData objEmployee = new EmployeeEventData();

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        // Without this session value rm stays null, so every localized text on the page depends on
        // it.
        if (Session["Session_ActiveLanguage"] != null)
        {
            String strDDD = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(strDDD, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;
        }
       
        if (!(IsPostBack))
        {
            // For current year Y the list runs from Y down to Y-20, giving 21 entries with the
            // newest first.
            int maxYear = Convert.ToInt32(DateTime.Now.Year);
            int minYear = Convert.ToInt32(DateTime.Now.Year) - 20;

            for (int i = maxYear; i >= minYear; i--)
            {
                ListItem li1 = new ListItem();
                li1.Value = Convert.ToString(i);
                li1.Text = Convert.ToString(i);
                ddlYear.Items.Add(li1);
            }
            // Goes in at index 0 so it sits above the years. Its text is left empty when no
            // resource manager was created.
            ListItem li2 = new ListItem();
            li2.Value = "Select";
            if (rm != null)
            {
                li2.Text = rm.GetString("Select", ci);
            }
            ddlYear.Items.Insert(0, li2);
            // LoadStrings runs before FillDesignation, so ddlDesignation.Items[0] refers to the
            // item already declared in the markup at that point.
            LoadStrings(ci);

            BindingEmployeeCategoryandType();
            FillDesignation();
        }


    }

    #endregion

    /// <summary>
    /// Reads the resource manager from the field, but takes the culture as a parameter.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
           lblEmpSwipeCard.Text = rm.GetString("TerminalDataType_Card_No", ci);
           lbl_EmployeeName.Text = rm.GetString("email_EmployeeName", ci);
           lblEmployeeId.Text = rm.GetString("email_EmployeeId", ci);
           lblEmpCategory.Text = rm.GetString("lblEmpCategory", ci);
           lblEmpType.Text = rm.GetString("lblEmpType", ci);
                lblDesignation.Text = rm.GetString("EmployeeMaster_Designation", ci);
                lblGender.Text = rm.GetString("EmployeeMaster_Gender", ci);
                btn_View.Text = rm.GetString("btn_View", ci);
                ddlDesignation.Items[0].Text = rm.GetString("ExportData_All", ci);
                RequiredFieldValidator3.ErrorMessage = rm.GetString("Alert_SelectYear", ci);
                RequiredFieldValidator2.ErrorMessage = rm.GetString("Alert_SelectMonth", ci);
    }

    #region Binding Employee Category and Type

    /// <summary>
    /// Binds the category list to CategoryName/CategoryId and the type list to TypeName/TypeId.
    /// When a query returns no rows, the list is not rebound and keeps whatever items it had.
    /// </summary>
    private void BindingEmployeeCategoryandType()
    {
        EmployeeEventData EmplCategory = new EmployeeEventData();
        DataSet dsCommon = new DataSet();
        dsCommon = EmplCategory.SelectCategoryDetailsEmployee("");
        if (dsCommon != null)
        {
            if (dsCommon.Tables[0].Rows.Count > 0)
            {
                ddlEmpCatagory.DataSource = (dsCommon);
                ddlEmpCatagory.DataTextField = "CategoryName";
                ddlEmpCatagory.DataValueField = "CategoryId";
                ddlEmpCatagory.DataBind();
            }
            // Safe to dispose here because DataBind has already copied the rows into list items.
            dsCommon.Dispose();
            foreach (ListItem lit in ddlEmpCatagory.Items)
            {
                // Putting the text in a title attribute lets the browser show the full name as a
                // tooltip when the list is too narrow.
                lit.Attributes.Add("title", lit.Text);
            }
        }

        DataSet dsCommon1 = new DataSet();
        dsCommon1 = EmplCategory.SelectTypeDetailsEmployee("");
        if (dsCommon1 != null)
        {
            if (dsCommon1.Tables[0].Rows.Count > 0)
            {
                ddlEmpType.DataSource = (dsCommon1);
                ddlEmpType.DataTextField = "TypeName";
                ddlEmpType.DataValueField = "TypeId";
                ddlEmpType.DataBind();
            }
            dsCommon1.Dispose();
            foreach (ListItem lit in ddlEmpType.Items)
            {
                lit.Attributes.Add("title", lit.Text);
            }
        }
    }

    #endregion

    #region
    /// <summary>
    /// Binds designations as TitleName/TitleId and, like the category and type lists, skips binding
    /// when no rows come back.
    /// </summary>
    private void FillDesignation()
    {
        DataSet ds1 = new DataSet();

        ds1 = objEmployee.select_CommonDesignation();
        if (ds1 != null)
        {
            if (ds1.Tables[0].Rows.Count > 0)
            {

                ddlDesignation.DataSource = (ds1);
                ddlDesignation.DataTextField = "TitleName";
                ddlDesignation.DataValueField = "TitleId";
                ddlDesignation.DataBind();
            }
            ds1.Dispose();
            foreach (ListItem lit in ddlDesignation.Items)
            {
                lit.Attributes.Add("title", lit.Text);
            }
        }

    }

    #endregion

    /// <summary>
    /// The dropdown values are converted to integers, and GradeLevel is read with ToString, so a
    /// missing session value throws. The last four arguments take the row key, present days, other
    /// days and action; here they are "0", 0, 0 and "Select", and the update path fills them with
    /// the edited row's values and "Update".
    /// </summary>
    public void LoadGrid()
    {
        dsAttendanceData = ar.GetAttendanceReport(txtSwipeCard.Text.Trim().ToString(),txtEmployeeName.Text.Trim().ToString(),txtEmployeeId.Text.Trim().ToString(),
                                                    Convert.ToInt32(ddlEmpCatagory.SelectedValue),Convert.ToInt32(ddlEmpType.SelectedValue),
                                                    Convert.ToInt32(ddlDesignation.SelectedValue), ddlGender.SelectedValue.ToString(),
                                                    Convert.ToInt32(ddlMonth.SelectedValue),Convert.ToInt32(ddlYear.SelectedValue),
                                                    Convert.ToString(Session["UserGroupName"]),Session["GradeLevel"].ToString(),
                                                    Convert.ToInt16(Session["parentLevelId"]),"0",0,0,"Select");
        grv_AttendenceEntry.DataSource = dsAttendanceData.Tables[0];
        // Keeps the unsorted result so that paging and sorting can rebind without querying again.
        ViewState["AttendenceData"] = dsAttendanceData.Tables[0];
        grv_AttendenceEntry.DataBind();
    }

    #region
    /// <summary>
    /// Each data row's present-days text box is filled from its hidden field, so the grid shows the
    /// stored value.
    /// </summary>
    protected void grv_AttendenceEntry_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label lblEmpNo = (Label)e.Row.Cells[5].FindControl("lblEmpId");
            
            TextBox text = (TextBox)e.Row.FindControl("txtPresentDays");
            HiddenField hf = (HiddenField)e.Row.FindControl("htnPresentday");
            if (text != null && hf != null)
            {
                text.Text = hf.Value;
            }
            
        }
    }

    /// <summary>
    /// Queries again rather than using the ViewState copy, so the edit row shows current data.
    /// </summary>
    protected void grv_AttendenceEntry_RowEditing(object sender, GridViewEditEventArgs e)
    {
        grv_AttendenceEntry.EditIndex = e.NewEditIndex;
        LoadGrid();
    }

    protected void grv_AttendenceEntry_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // Because sortgridview stores its sorted table back into ViewState, the chosen order is
        // kept when the page changes.
        dtAttendanceData = (DataTable)ViewState["AttendenceData"];
        grv_AttendenceEntry.DataSource = dtAttendanceData;
        grv_AttendenceEntry.PageIndex = e.NewPageIndex;

        grv_AttendenceEntry.DataBind();
    }

    /// <summary>
    /// Saves an edited row only when present days, the OD, EL, CL, SL and LOP labels and other days
    /// add up to exactly the number of days in the selected month. For example in a 31-day month
    /// 20 + 1 + 2 + 1 + 1 + 2 + 4 = 31 is saved, while a total of 30 is rejected. Any conversion or
    /// lookup exception is swallowed, so the row simply stays as
    /// it was.
    /// </summary>
    protected void grv_AttendenceEntry_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        DataSet ds = new DataSet();
        try
        {
            // The target is the number of days in the selected month and year.
            Decimal TotalDays = DateTime.DaysInMonth(Convert.ToInt32(ddlYear.SelectedValue), Convert.ToInt32(ddlMonth.SelectedValue));
            // The grid's data key for the row is passed to the update call as its uid argument.
            string uid = grv_AttendenceEntry.DataKeys[e.RowIndex].Value.ToString();
            TextBox txtPresentDays = (TextBox)grv_AttendenceEntry.Rows[e.RowIndex].FindControl("txtPresentDays");
            Label lbl_OD = (Label)grv_AttendenceEntry.Rows[e.RowIndex].FindControl("lblOD");
            Label lbl_EL = (Label)grv_AttendenceEntry.Rows[e.RowIndex].FindControl("lblEL");
            Label lbl_CL = (Label)grv_AttendenceEntry.Rows[e.RowIndex].FindControl("lblCL");
            Label lbl_SL = (Label)grv_AttendenceEntry.Rows[e.RowIndex].FindControl("lblSL");
            Label lbl_Lop = (Label)grv_AttendenceEntry.Rows[e.RowIndex].FindControl("lblLOP");
            TextBox txtOtherDays = (TextBox)grv_AttendenceEntry.Rows[e.RowIndex].FindControl("txtDifferentdays");
            if (txtPresentDays.Text.Length != 0)
            {
                if (txtOtherDays.Text.Length != 0)
                {
                    Decimal Total = Convert.ToDecimal(txtPresentDays.Text) + Convert.ToDecimal(lbl_OD.Text) + Convert.ToDecimal(lbl_EL.Text) + Convert.ToDecimal(lbl_CL.Text) + Convert.ToDecimal(lbl_SL.Text) + Convert.ToDecimal(lbl_Lop.Text) + Convert.ToDecimal(txtOtherDays.Text);
                    if (Total == TotalDays)
                    {
                        ds = ar.GetAttendanceReport(txtSwipeCard.Text.Trim().ToString(), txtEmployeeName.Text.Trim().ToString(), txtEmployeeId.Text.Trim().ToString(),
                                                    Convert.ToInt32(ddlEmpCatagory.SelectedValue), Convert.ToInt32(ddlEmpType.SelectedValue),
                                                    Convert.ToInt32(ddlDesignation.SelectedValue), ddlGender.SelectedValue.ToString(),
                                                    Convert.ToInt32(ddlMonth.SelectedValue), Convert.ToInt32(ddlYear.SelectedValue),
                                                    Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(),
                                                    Convert.ToInt16(Session["parentLevelId"]), uid, Convert.ToDecimal(txtPresentDays.Text), Convert.ToDecimal(txtOtherDays.Text), "Update");
                        // The first cell of the first returned row is "0" on success. Any other
                        // value leaves the row in edit mode and shows no message.
                        if (ds.Tables[0].Rows[0][0].ToString() == "0")
                        {
                            string strMessage = "<script language='javascript'>";
                            strMessage = strMessage + "alert('" + rm.GetString("Alert_UpdateAttendance", ci)  + "');";
                            strMessage += "</script>";
                            Page.RegisterStartupScript("Display Message", strMessage); 
                            // EditIndex must be reset before LoadGrid so the rebind leaves edit
                            // mode.
                            grv_AttendenceEntry.EditIndex = -1;
                            LoadGrid();
                            return;
                        }
                    }
                    else
                    {
                        string strMessage = "<script language='javascript'>";
                        strMessage = strMessage + "alert('" + rm.GetString("Alert_Totaldays", ci) + "');";
                        strMessage += "</script>";
                        Page.RegisterStartupScript("Display Message", strMessage);
                        // On a mismatch the edit is closed and the grid reloaded, so the values
                        // just typed are thrown away.
                        grv_AttendenceEntry.EditIndex = -1;
                        LoadGrid();
                        return;
                    }
                }
                else
                {
                    string strMessage = "<script language='javascript'>";
                    strMessage = strMessage + "alert('" + rm.GetString("Alert_Differentdays", ci) + "');";
                    strMessage += "</script>";
                    // Other days is empty: the row stays in edit mode and focus moves to that box
                    // so it can be filled in.
                    Page.RegisterStartupScript("Display Message", strMessage);
                    txtOtherDays.Focus();
                    return;
                }
            }
            else
            {
                // Present days is empty: only an alert is shown, and EditIndex is unchanged, so
                // the row stays editable.
                string strMessage = "<script language='javascript'>";
                strMessage = strMessage + "alert('" + rm.GetString("Alert_PresentDays", ci) + "');";
                strMessage += "</script>";
                Page.RegisterStartupScript("Display Message", strMessage);
            }
        }
        catch
        {
        }
    }

    protected void grv_AttendenceEntry_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        grv_AttendenceEntry.EditIndex = -1;
        LoadGrid();
    }

    /// <summary>
    /// Defaults to Ascending the first time it is read. One direction is shared by every column, so
    /// clicks keep toggling even after the sort column changes.
    /// </summary>
    public SortDirection gridviewsortdirection
    {
        get
        {
            if (ViewState["sortdirection"] == null)
            {
                ViewState["sortdirection"] = SortDirection.Ascending;
            }

            return (SortDirection)ViewState["sortdirection"];
        }
        set { ViewState["sortdirection"] = value; }
    }

    protected void grv_AttendenceEntry_Sorting(object sender, GridViewSortEventArgs e)
    {
        try
        {

            // Sorting does nothing until View has loaded data into ViewState.
            if (ViewState["AttendenceData"] != null)
            {


                string sortexpression = e.SortExpression;

                // Because the stored direction starts as Ascending, the first click sorts DESC and
                // the second ASC.
                if (gridviewsortdirection == SortDirection.Ascending)
                {
                    gridviewsortdirection = SortDirection.Descending;

                    sortgridview(sortexpression, "DESC");
                }
                else
                {
                    gridviewsortdirection = SortDirection.Ascending;
                    sortgridview(sortexpression, "ASC");
                }

            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Builds a DataView sort string from the column name and direction, for example "EmpName
    /// DESC". The sorted table goes back into ViewState so later paging and sorting start from this
    /// order.
    /// </summary>
    public void sortgridview(string sortexpression, string direction)
    {
        DataTable dt = new DataTable();
        dt = ViewState["AttendenceData"] as DataTable;

        DataView dv = new DataView(dt);
        dv.Sort = sortexpression + " " + direction;

        ViewState["AttendenceData"] = dv.ToTable();
        grv_AttendenceEntry.DataSource = dv;
        grv_AttendenceEntry.DataBind();

    }
    

    #endregion
    /// <summary>
    /// LoadGrid runs only when the page validators pass, which include the year and month checks
    /// set up in LoadStrings.
    /// </summary>
    protected void btn_View_Click(object sender, EventArgs e)
    {
        if (IsValid)
        {
            LoadGrid();
        }

    }

}
