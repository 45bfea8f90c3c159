/*
 * Lists leave applications for administrators. Every request first sends a session whose group is
 * not SuperAdmin to the ordinary leave page, then loads localized labels and checks add rights. On
 * first load it picks one of two object data sources for the grid, from the employee's database
 * group or a special-rights session flag, and stores "SuperAdmin" or "Normal" in ViewState.
 * Search, clear and the visibility of the filter rows all read that ViewState value. While rows
 * bind, consecutive rows with the same LeaveApplication_Id are merged by widening the first row's
 * date cell.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Resources;
using System.Reflection;
using System.Threading;
using System.Globalization;

public partial class Transactions_TA_UI_Transactions_LeaveApplicationAdmin : Base.BasePage
{
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();

    LeaveApplicationEventData objLeaveHolidays = new LeaveApplicationEventData();
    cls_Common objClassCommon = new cls_Common();
    DataSet dsLeaveHolidays = new DataSet();
    LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    /// <summary>
    /// Grouping state shared between RowDataBound calls: the id of the current run of rows and the
    /// index of its first row, with -1 meaning no run has started. Both start fresh on each request
    /// because each request gets a new page instance.
    /// </summary>
    string previousCat="";
    int firstRow = -1;
    #region Profile Properties

    /// <summary>
    /// Typed access to the request's profile, cast from Context.Profile.
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    #endregion

    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    /// <summary>
    /// Built on every request in Page_Load, before LoadStrings uses it, from the resource set named
    /// by the session language.
    /// </summary>
    ResourceManager rm;
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        if (!Page.IsPostBack)
        {
            Hidden1.Value =Convert.ToString(Session["IDateFormat"]);
            // CheckPages runs only on first load, after the base page has loaded.
            base.CheckPages(0);
        }
        if (Convert.ToString(Session["UserGroupName"]) != "SuperAdmin")
        {
            // Any group other than SuperAdmin leaves here, before labels or rights are processed.
            Response.Redirect("TA_UI_Transactions_LeaveApplication.aspx");
        }
        string strLangName = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strLangName, Assembly.Load("App_GlobalResources"));
        CultureInfo ci = Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);
        // Runs on every request, so the add button follows the current rights on postbacks too.
        UserRights();
        if (!Page.IsPostBack)
        {

            btn_Add.Focus();
            
            dsLeaveHolidays = objLeaveHolidays.SelectRestrictedHolidayDetails(Convert.ToInt32(Session["EmpAutoId"]));

            DataSet dsGroup = new DataSet();
            dsGroup = objLeaveApplicationEventData.GetEmployeeGroupName(Convert.ToInt32(Session["EmpAutoId"]));
            if (dsGroup.Tables[0].Rows.Count > 0)
            {
                // Full view needs either the group name stored for the employee or the session
                // flag, which is compared as the exact string "True".
                if (dsGroup.Tables[0].Rows[0]["GroupName"].ToString() == "SuperAdmin" || Convert.ToString(Session["HasSpecialRights"]) == "True" )
                {
                    grv_LeaveApplication.DataSourceID = "";
                    grv_LeaveApplication.DataSourceID = ObjectDataSource2.ID;
                    this.ViewState["GroupName"] = "SuperAdmin";
                }
                else
                {
                    grv_LeaveApplication.DataSourceID = ObjectDataSource1.ID;
                    // Columns 2 and 3 hold employee name and level, which LoadStrings labels; the
                    // limited view hides them.
                    grv_LeaveApplication.Columns[2].Visible = false;
                    grv_LeaveApplication.Columns[3].Visible = false;
                    this.ViewState["GroupName"] = "Normal";
                }
            }
            else
            {
                grv_LeaveApplication.DataSourceID = ObjectDataSource1.ID;
                grv_LeaveApplication.Columns[2].Visible = false;
                grv_LeaveApplication.Columns[3].Visible = false;
                this.ViewState["GroupName"] = "Normal";
            }
        }
        // Postbacks skip the block above and rely on the value saved on first load, so employee
        // and swipe-card filters stay hidden for Normal users.
        if (this.ViewState["GroupName"].ToString() == "Normal")
        {
            trSwipeCardNo.Visible = false;
            trEmployeeDetails.Visible = false;
        }
    }

    protected void btn_Add_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Transactions_MultipleLeaveApplicationAdd.aspx");
    }

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Column 5 gets no localized header, and columns 6 and 7 both receive the status text.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_Header.Text = rm.GetString("Transactions_LeaveApplication", ci);
        lbl_EmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lbl_EmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblTimePeriod.Text = rm.GetString("ShiftExchange_DateRange", ci);
        lblLeaveStartDate.Text = rm.GetString("email_FromDate", ci);
        lblLeaveEndDate.Text = rm.GetString("email_ToDate", ci);
        // The two non-breaking spaces put a gap before the caption, probably for an icon, on the
        // search, clear and add buttons.
        btn_Search.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Search", ci);
        btn_Clear.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Clear", ci);
        btn_Add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add", ci);

        grv_LeaveApplication.Columns[1].HeaderText = rm.GetString("LeaveApplication_LeaveApplicationDate", ci);
        grv_LeaveApplication.Columns[1].HeaderText = rm.GetString("LeaveApplication_LeaveApplicationDate", ci);
        grv_LeaveApplication.Columns[2].HeaderText = rm.GetString("email_EmployeeName", ci);
        grv_LeaveApplication.Columns[3].HeaderText = rm.GetString("LevelDetails_LevelName", ci);
        grv_LeaveApplication.Columns[4].HeaderText = rm.GetString("Report_Duration", ci);
        grv_LeaveApplication.Columns[6].HeaderText = rm.GetString("email_Status", ci);
        grv_LeaveApplication.Columns[7].HeaderText = rm.GetString("email_Status", ci);
        grv_LeaveApplication.Columns[8].HeaderText = rm.GetString("email_Remarks", ci);
        lblEmpSwipe.Text = rm.GetString("TerminalDataType_Card_No", ci);
    }

    protected void grv_LeaveApplication_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label lb1 = (Label)e.Row.Cells[1].FindControl("AppDate1");
            // The bound date text is parsed with the server culture and rewritten in the session's
            // MDateFormat.
            lb1.Text = Convert.ToDateTime(lb1.Text.ToString()).ToString(Session["MDateFormat"].ToString());
            e.Row.Cells[1].Controls.Add(lb1);
            Label Duration = (Label)e.Row.Cells[4].FindControl("lbl_Duration");
            // Splitting on the characters space and hyphen separately turns "A - B" into ["A", "",
            // "", "B"], so index 3 is the end date. This holds only while neither date contains a
            // space or hyphen.
            string[] dts = Duration.Text.Split(" - ".ToCharArray());
            string dt1 = Convert.ToDateTime(dts[0]).ToString(Session["MDateFormat"].ToString());
            string dt2 = Convert.ToDateTime(dts[3]).ToString(Session["MDateFormat"].ToString());
            // A one-day leave shows a single date instead of "A To A".
            if (dt1 == dt2)
            {
                Duration.Text = dt1;
            }
            else
            {
                Duration.Text = dt1 + "&nbsp; To &nbsp;" + dt2;
            }

        DataRowView row = (DataRowView)e.Row.DataItem;

        // Rows.Count here counts only rows already added, not the current one. For three rows with
        // the same id, the first records firstRow = 0, the second sets RowSpan to 2, and the third
        // raises it to 3.
        if (previousCat == row["LeaveApplication_Id"].ToString())
        {

            if (grv_LeaveApplication.Rows.Count >= 1)
            {

                if (firstRow < grv_LeaveApplication.Rows.Count)
                {

                    // RowSpan 0 means no span yet, so the first merge spans the original row plus
                    // this one.
                    if (grv_LeaveApplication.Rows[firstRow].Cells[1].RowSpan == 0)
                    {
                        grv_LeaveApplication.Rows[firstRow].Cells[1].RowSpan = 2;
                    }
                    else
                    {

                        grv_LeaveApplication.Rows[firstRow].Cells[1].RowSpan += 1;
                    }
                    //This hides the Cell in the current row that displays the duplicate data.
                    e.Row.Cells.RemoveAt(1);

                }

                else
                {

                    // If firstRow is out of range, the run is dropped and this row keeps its own
                    // cell.
                    e.Row.VerticalAlign = VerticalAlign.Middle;
                    previousCat = "";
                    firstRow = -1;

                }


            }
        }
        else
        {
            e.Row.VerticalAlign = VerticalAlign.Middle;
            // A new id starts a run at this row.
            previousCat = row["LeaveApplication_Id"].ToString();
            firstRow = e.Row.RowIndex;
        }


    }
    }

    private void UserRights()
    {
        // Rights for page 22 and the session's user group. No rows means no access and a redirect.
        // Add stays visible only when addPrv is non-null and equals 1.
        ds_Checkuser = objCheckUser.checkRights(22, Convert.ToInt32(Session["userGroup_Id"]), "");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            if (ds_Checkuser.Tables[0].Rows[0]["addPrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["addPrv"]) == 1)
                btn_Add.Visible = true;
            else
                btn_Add.Visible = false;
        }
        else
        {
            Response.Redirect("TransactionLandingPage.aspx");
        }
    }

    protected void btn_Clear_Click(object sender, EventArgs e)
    {
        grid_RestoreDefault();
        lbl_Error.Text = string.Empty;
    }
    /// <summary>
    /// Empties every filter box, returns to page 0 and reassigns the data source for the stored
    /// group, so the grid binds again without filters.
    /// </summary>
    private void grid_RestoreDefault()
    {
        txt_EmpName.Text = string.Empty;
        txtEmployeeId.Text = string.Empty;
        txtLeaveStartDate.Text = string.Empty;
        txtLeaveEndDate.Text = string.Empty;
        txtSwipeCard.Text = string.Empty;

        grv_LeaveApplication.PageIndex = 0;
        if (this.ViewState["GroupName"].ToString() == "SuperAdmin")
        {
            grv_LeaveApplication.DataSourceID = ObjectDataSource2.ID;
        }
        else
        {
            grv_LeaveApplication.DataSourceID = ObjectDataSource1.ID;
        }
    }

    protected void btn_Search_Click(object sender, EventArgs e)
    {

        FillGrid_Search();
    }
    private void FillGrid_Search()
    {
        // Trimmed values are written back so the boxes show what was searched.
        string EmpName = txt_EmpName.Text.Trim();
        txt_EmpName.Text = EmpName;
        string EmpID = txtEmployeeId.Text.Trim();
        txtEmployeeId.Text = EmpID;
        string FromDate = txtLeaveStartDate.Text;
        string ToDate = txtLeaveEndDate.Text;
        Boolean flag = true;
        
        string MyDateFormat = Session["MDateFormat"].ToString();
        FromDate = objClassCommon.DateConvertion(MyDateFormat, FromDate);
        ToDate = objClassCommon.DateConvertion(MyDateFormat, ToDate);
        string Card = "";
        // Single quotes are doubled.
        Card = txtSwipeCard.Text.ToString().Trim().Replace("'", "''");
       
        // A full-view search with every filter empty unbinds the grid, so nothing is listed
        // instead of every application.
        if (EmpName == string.Empty && EmpID == string.Empty && FromDate == string.Empty && ToDate == string.Empty && Card == string.Empty && this.ViewState["GroupName"].ToString() == "SuperAdmin")
        {
            grv_LeaveApplication.DataSourceID = "";
            txt_EmpName.Focus();
            flag = true;
        }
        else
        {
            if (FromDate == string.Empty && ToDate == string.Empty)
            {
                flag = false;
            }
            else if (FromDate != string.Empty && ToDate != string.Empty)
            {
                // An equal from and to date passes because the check is strict. Only a to date
                // earlier than the from date is rejected.
                if (Convert.ToDateTime(ToDate).Date < Convert.ToDateTime(FromDate).Date)
                {
                    Message("From date should be smaller than To date");
                    grv_LeaveApplication.DataSourceID = "";
                    return;
                }
                flag = false;
            }
            else
            {
                // When only one of the two dates is given, the grid is unbound and no message is
                // shown.
                grv_LeaveApplication.DataSourceID = "";
                return;
            }
            if (flag)
            {
                grid_RestoreDefault();
            }
            else
            {
                // Clears any earlier message and rebinds from page 0 to the source matching the
                // stored group.
                lbl_Error.Text = string.Empty;
                grv_LeaveApplication.PageIndex = 0;
                if (this.ViewState["GroupName"].ToString() == "SuperAdmin")
                {
                    grv_LeaveApplication.DataSourceID = ObjectDataSource2.ID;
                }
                else
                {
                    grv_LeaveApplication.DataSourceID = ObjectDataSource1.ID;
                }
            }
        }
    }
}
