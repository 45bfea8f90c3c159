/*
 * Lets a user filter employees, see each one's bonus leave quota, taken count and available count
 * for the current year setting, and edit and save the quotas. Page_Load checks rights, localizes
 * the page and fills the category and type lists on first load. btn_View_Click queries the
 * employees, computes taken and available per employee, and keeps the result table in ViewState
 * under "DataBonusLeave" for later postbacks. Paging, sorting and saving each call ReloadGrid
 * first, which copies the quotas typed on the visible grid page back into that table so edits
 * survive rebinding. btn_Save_Click validates the visible rows, then writes every table row's
 * quota and an effective date through BonusLeave.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Globalization;
using System.Threading;

public partial class Transactions_TA_UI_Transactions_BonusLeaveAllocation : Base.BasePage
{
    /// <summary>
    /// Resource set and culture for all label and alert text. They are rebuilt on every request in
    /// Page_Load, before LoadStrings or any event handler reads them.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
    cls_Common objCommon = new cls_Common();
    Rpt_Common rptcommon = new Rpt_Common();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    EmployeeEventData objEmployee = new EmployeeEventData();
    BonusLeave objBonusLeave = new BonusLeave();
    /// <summary>
    /// Filled by UserRights on each request with the rights row it checks.
    /// </summary>
    DataSet ds_Checkuser = new DataSet();
    /// <summary>
    /// Year bounds stay at DateTime.MinValue until GetCurrentYearSettingId runs in the same
    /// request. Both handlers that read them call it first.
    /// </summary>
    DateTime gdtmCurrYrStartDate = new DateTime();
    DateTime gdtmCurrYrEndDate = new DateTime();

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // The view-rights check runs only on the first GET, not on postbacks.
        if (!Page.IsPostBack)
        {
            CheckPages(clsUserRights.enumRights.View);//---------Check for View Rights
            objCommon.menu("LeaveTransaction", "96"); 
        }
        string strCookieName;
        strCookieName = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strCookieName, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);
        // Hands two localized texts to the page's client-side functions. The script is registered
        // on every request, so it is present after each postback too.
        string strPopUpConf = "";
        strPopUpConf += "<script language='javascript'>";
        strPopUpConf += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        strPopUpConf += "SetAlertMessages('" + rm.GetString("Alert_BonusLeaveQuotashouldnotbelessthanBonusLeaveTaken", ci) + "');";
        strPopUpConf += "</script>";
        Page.RegisterStartupScript("SetAlertMessages", strPopUpConf);
        // Runs on every request and may redirect away, ending the request before any click handler
        // runs.
        UserRights();

        if (!Page.IsPostBack)
        {
            BindingEmployeeCategoryandType();
        }

        // Save stays hidden until btn_View_Click finds at least one employee.
        if (!Page.IsPostBack)
        {
            btn_Save.Visible = false;
        }
    }

    /// <summary>
    /// A null DataSet skips a list entirely. An empty table leaves the list with only its markup
    /// items. LoadStrings runs before this on first load and sets Items[0], so each list must
    /// already have an item at index 0 from the markup. The title attribute repeats each item's
    /// text so long names show in full on hover.
    /// </summary>
    private void BindingEmployeeCategoryandType()
    {
        DataSet DS = new DataSet();
        DS = objEmployee.SelectCategoryDetailsEmployee(string.Empty);
        if (DS != null)
        {
            if (DS.Tables[0].Rows.Count > 0)
            {
                ddlEmpCatagory.DataSource = DS;
                ddlEmpCatagory.DataTextField = "CategoryName";
                ddlEmpCatagory.DataValueField = "CategoryId";
                ddlEmpCatagory.DataBind();
            }
            DS.Dispose();

            foreach (ListItem item in ddlEmpCatagory.Items)
            {
                item.Attributes.Add("title", item.Text);
            }
        }
        DataSet ds = new DataSet();
        
        ds = objEmployee.SelectTypeDetailsEmployee(string.Empty);

        if (ds != null)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddlEmpType.DataSource = ds;
                ddlEmpType.DataTextField = "TypeName";
                ddlEmpType.DataValueField = "TypeId";
                ddlEmpType.DataBind();
            }
            ds.Dispose();

            foreach (ListItem item in ddlEmpType.Items)
            {
                item.Attributes.Add("title", item.Text);
            }
        }
    }

    /// <summary>
    /// Reads only the first row of the year settings. It returns 0 and leaves both year bounds
    /// unchanged when the DataSet is null or empty. Otherwise it sets gdtmCurrYrStartDate and
    /// gdtmCurrYrEndDate as a side effect, which later steps depend on.
    /// </summary>
    private int GetCurrentYearSettingId()
    {
        DataSet dsYearSetting = new DataSet();
        int intYearSettingId = 0;
        dsYearSetting = objCommon.GetYearsetting();
        if (dsYearSetting != null)
        {
            if (dsYearSetting.Tables[0].Rows.Count > 0)
            {
                intYearSettingId = int.Parse(dsYearSetting.Tables[0].Rows[0]["YearSettings_Id"].ToString());
                gdtmCurrYrStartDate = DateTime.Parse(dsYearSetting.Tables[0].Rows[0]["FromDate"].ToString());
                gdtmCurrYrEndDate = DateTime.Parse(dsYearSetting.Tables[0].Rows[0]["ToDate"].ToString());
            }
        }
        return intYearSettingId;
    }
    private void LoadStrings(CultureInfo ci)
    {
        lblBonusLeave.Text = rm.GetString("Transaction_BonusLeave_Title", ci);
        lblEmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lblEmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblEmpCategory.Text = rm.GetString("Master_Category", ci);
        lblEmpType.Text = rm.GetString("Master_Type", ci);
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);
        btn_Save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        gvEmpBonusLeave.Columns[1].HeaderText = rm.GetString("email_EmployeeId", ci);
        gvEmpBonusLeave.Columns[2].HeaderText = rm.GetString("email_EmployeeName", ci);
        gvEmpBonusLeave.Columns[3].HeaderText = rm.GetString("LeaveSanction_Department", ci);
        gvEmpBonusLeave.Columns[4].HeaderText = rm.GetString("BonusLeaveAllocation_BonusLeavequota", ci);
        gvEmpBonusLeave.Columns[5].HeaderText = rm.GetString("BonusLeaveAllocation_LeaveTaken", ci);
        gvEmpBonusLeave.Columns[6].HeaderText = rm.GetString("BonusLeaveAllocation_LeaveAvailable", ci);
        ddlEmpCatagory.Items[0].Text = rm.GetString("Select", ci);
        ddlEmpType.Items[0].Text = rm.GetString("Select", ci);
        lblEmpSwipe.Text = rm.GetString("TerminalDataType_Card_No", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lblLoading.Text = rm.GetString("ProgressBarText", ci);
        lblFilter.Text = rm.GetString("lblFilter", ci);
    }


    private void UserRights()
    {
        // A result with no rows means the group has no entry for this page and the user is sent to
        // the landing page. With a row, a null viewPrv or a value of 1 shows View, and any other
        // value hides it.
        ds_Checkuser = objCheckUser.checkRights(96, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1)
            {
                btn_View.Visible = true;
                
            }
            else
            {
                btn_View.Visible = false;
            }
        }
        else
        {
            Response.Redirect("TransactionLandingPage.aspx");
        }
    }

    /// <summary>
    /// ReloadGrid must run before the table is read so that quotas typed on the current page are
    /// not lost. With SortColumn "EmployeeName" and SortOrder "Asc", the DataView sort string
    /// becomes "EmployeeName Asc"; the column must exist in the stored table.
    /// </summary>
    public void SortGrid(String SortColumn, String SortOrder)
    {
        DataTable dt = new DataTable();
        DataView dv = new DataView();
        
            ReloadGrid();
            dt = (DataTable)ViewState["DataBonusLeave"];

        dv.Table = dt;
        dv.Sort = SortColumn + " " + SortOrder;
        gvEmpBonusLeave.DataSource = dv;
        gvEmpBonusLeave.DataBind();
    }

    /// <summary>
    /// Only rows on the currently bound grid page are read. Quotas on other pages keep whatever
    /// earlier calls stored. Every table row whose EmployeeId matches the label gets the typed
    /// value. A quota box that is empty, or not a whole number within Int16 range, makes
    /// Convert.ToInt16 throw.
    /// </summary>
    private void ReloadGrid()
    {
        DataTable dt = new DataTable();
        dt = (DataTable)ViewState["DataBonusLeave"];
        foreach (GridViewRow gvr in gvEmpBonusLeave.Rows)
        {
            int intBonusQuota = 0;
            string EmpId = Convert.ToString(((Label)gvr.FindControl("email_EmployeeId")).Text);
            intBonusQuota = Convert.ToInt16(((TextBox)gvr.FindControl("txt_BonusLeaveQuota")).Text);
            foreach (DataRow dr in dt.Rows)
            {
                if (dr["EmployeeId"].ToString() == EmpId)
                {
                    dr["BonusLeaveQuota"] = intBonusQuota;
                }
            }
        }
        // Marks the edits as unchanged rows before the table goes back into ViewState for the next
        // postback.
        dt.AcceptChanges();
        ViewState["DataBonusLeave"] = dt;
    }

    /// <summary>
    /// Replaces the sending label's text with the localized no-records message.
    /// </summary>
    public void GetEmptyText(object sender, EventArgs e)
    {
        Label head = (Label)sender;
        head.Text = rm.GetString("Alert_Norecordsfound", ci);
    }

    protected void btn_View_Click(object sender, EventArgs e)
    {
        DataSet DS_BonusLeaveVeiw = new DataSet();
        int intCategory = 0, intType = 0, intYearSettingId;
        string strTknEmpId = string.Empty, strTknEmpName = string.Empty, nodes = string.Empty, SwipeCardNo=string.Empty;
        // A missing or zero parentLevelId stops the search and shows the select-company alert
        // instead.
        if (Session["parentLevelId"] == null || Convert.ToInt32(Session["parentLevelId"]) == 0)
        {
            string strPopUpConfiMessage = string.Empty;
            strPopUpConfiMessage = "<script language='javascript'>";
            strPopUpConfiMessage = strPopUpConfiMessage + "alert('" + rm.GetString("Alert_SelectCompany", ci) + "');";
            strPopUpConfiMessage += "</script>";
            Page.RegisterStartupScript("AlertSelectCompany", strPopUpConfiMessage);
        }
        else
        {
            int intLevelId = Convert.ToInt32(Session["parentLevelId"]);

            // The first list item is expected to carry the value 0, meaning no filter. The value
            // must be numeric or Convert.ToInt32 throws.
            if (Convert.ToInt32(ddlEmpCatagory.SelectedValue) != 0)
            {
                intCategory = Convert.ToInt32(ddlEmpCatagory.SelectedValue);
            }
            else
            {
                intCategory = 0;
            }

            if (Convert.ToInt32(ddlEmpType.SelectedValue) != 0)
            {
                intType = Convert.ToInt32(ddlEmpType.SelectedValue);
            }
            else
            {
                intType = 0;
            }

            strTknEmpId = txtEmployeeId.Text.Trim().ToString();
            // Quotes are doubled and spaces become %. For example, "Ann O'Neil" is passed as
            // "Ann%O''Neil".
            strTknEmpName = txtEmployeeName.Text.Replace("'", "''");
            strTknEmpName = strTknEmpName.Replace(' ', '%');
            SwipeCardNo = "";
            SwipeCardNo = txtSwipeCard.Text.ToString().Trim().Replace("'", "''");
            
            nodes = rptcommon.getNodes(intLevelId, Convert.ToString(Session["LevelRights"]));

            // Must run before the loop below, because it sets the year bounds used to count leave
            // taken.
            intYearSettingId = GetCurrentYearSettingId();

            DS_BonusLeaveVeiw = objBonusLeave.SelectBonusLeaveDetails(Convert.ToInt32(Session["EmpAutoId"]), strTknEmpId, strTknEmpName, nodes, intCategory, intType, Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(), intYearSettingId, SwipeCardNo, intLevelId);

            DataTable DT_Bonus = new DataTable();

            // For each employee, the taken count comes from process data between the year bounds.
            // With a quota of 10 and a count of 3, taken becomes 3 and available becomes 7. With
            // no process rows, available equals the quota and taken keeps the value the query
            // returned.
            foreach (DataRow drBonus in DS_BonusLeaveVeiw.Tables[0].Rows)
            {
                
                    DT_Bonus = objBonusLeave.SelectProcessDataBonusLeaveDetails(drBonus["EmployeeId"].ToString(), gdtmCurrYrStartDate, gdtmCurrYrEndDate);

                    if (DT_Bonus.Rows.Count > 0)
                    {
                        drBonus["BonusLeaveTaken"] = Convert.ToInt32(DT_Bonus.Rows[0]["BonusLeaveCount"]);
                        drBonus["BonusLeaveAvailable"] = Convert.ToInt32(drBonus["BonusLeaveQuota"]) - Convert.ToInt32(DT_Bonus.Rows[0]["BonusLeaveCount"]);
                    
                    }
                    else
                    {
                        drBonus["BonusLeaveAvailable"] = drBonus["BonusLeaveQuota"];                    
                    }
            }

           
            if (DS_BonusLeaveVeiw.Tables[0].Rows.Count > 0)
            {
                divEmployeeGrid.Visible = true;
                btn_Save.Visible = true;
            }
            else
            {
                divEmployeeGrid.Visible = false;
                btn_Save.Visible = false;
              
            }

            gvEmpBonusLeave.DataSource = DS_BonusLeaveVeiw;
            // The full result, covering all pages, is kept in ViewState. Paging, sorting and
            // saving all work from this copy rather than querying again.
            ViewState["DataBonusLeave"] = DS_BonusLeaveVeiw.Tables[0];
            gvEmpBonusLeave.DataBind();
        }

        
    }

    protected void btn_Save_Click(object sender, EventArgs e)
    {
        DataTable DT_BonusDetails = new DataTable();
        DateTime dtJoinDate = new DateTime(); 
        int YearSetting = 0;

        // Checks only the rows on the grid page now shown. The first failing row shows an alert,
        // takes the focus and returns before anything is saved.
        foreach (GridViewRow Gr_Gridrow in gvEmpBonusLeave.Rows)
        {
            TextBox Txt_BonusQuota = (TextBox)Gr_Gridrow.FindControl("txt_BonusLeaveQuota");
            Label Lbl_BonusTaken = (Label)Gr_Gridrow.FindControl("lbl_BonusLeaveTaken");
            if (Txt_BonusQuota.Text == "")
            {
                string strPopUpConfiMessage = "";

                strPopUpConfiMessage += "<script language='javascript'>";
                strPopUpConfiMessage = strPopUpConfiMessage + "alert('" + rm.GetString("Alert_FillBonusLeaveQuota", ci) + "');";
                strPopUpConfiMessage += "</script>";

                ScriptManager.RegisterStartupScript(Page, GetType(), "Alert", strPopUpConfiMessage, false);
                ((ScriptManager)Master.FindControl("scTransaction")).SetFocus(Txt_BonusQuota);
                return;
            }
            else 
            {
                // Text that does not convert to Int32, such as "5.5" or "abc", lands in the catch.
                // The catch alerts and stops the save.
                try
                {
                    if (Convert.ToInt32(Txt_BonusQuota.Text) == 0)
                    {
                    }

                }
                catch
                {
                    string strPopUpConfiMessage = "";

                    strPopUpConfiMessage += "<script language='javascript'>";
                    strPopUpConfiMessage = strPopUpConfiMessage + "alert('" + rm.GetString("Alert_EnterValidBonusLeaveQuota", ci) + "');";
                    strPopUpConfiMessage += "</script>";

                    ((ScriptManager)Master.FindControl("scTransaction")).SetFocus(Txt_BonusQuota);
                    ScriptManager.RegisterStartupScript(Page, GetType(), "Alert", strPopUpConfiMessage, false);

                    return;
                }

                // Accepts 0 to 365 inclusive. The alert reuses an existing resource key for its
                // text.
                if (Convert.ToInt32(Txt_BonusQuota.Text) < 0 || Convert.ToInt32(Txt_BonusQuota.Text) > 365)
                {
                    string strPopUpConfiMessage = "";

                    strPopUpConfiMessage += "<script language='javascript'>";
                    strPopUpConfiMessage = strPopUpConfiMessage + "alert('" + rm.GetString("RngOver_TimeOnHolidays", ci) + "');";
                    strPopUpConfiMessage += "</script>";

                    ((ScriptManager)Master.FindControl("scTransaction")).SetFocus(Txt_BonusQuota);
                    ScriptManager.RegisterStartupScript(Page, GetType(), "Alert", strPopUpConfiMessage, false);

                    return;
                }

                // Rejects a quota below the leave already taken. Taken 4 with quota 3 fails, and
                // taken 4 with quota 4 passes.
                if (Convert.ToInt32(Lbl_BonusTaken.Text) > Convert.ToInt32(Txt_BonusQuota.Text))
                {   
                    Txt_BonusQuota.Focus();
                    string strPopUpConfiMessage = "";

                    strPopUpConfiMessage += "<script language='javascript'>";
                    strPopUpConfiMessage = strPopUpConfiMessage + "alert('" + rm.GetString("Alert_BonusLeaveQuotashouldnotbelessthanBonusLeaveTaken", ci) + "');";
                    strPopUpConfiMessage += "</script>";

                    ((ScriptManager)Master.FindControl("scTransaction")).SetFocus(Txt_BonusQuota);
                    ScriptManager.RegisterStartupScript(Page, GetType(), "Alert", strPopUpConfiMessage, false);

                    return;
                }
            }
        }
            
        // Copies the validated quotas into the stored table before saving. GetCurrentYearSettingId
        // then sets the year start that the date comparison below uses.
        ReloadGrid();
        YearSetting = GetCurrentYearSettingId();
        DT_BonusDetails = (DataTable)ViewState["DataBonusLeave"];
        // Iterates the whole stored table, so rows on other grid pages are saved with the quotas
        // last stored for them.
        foreach (DataRow DR_Record in DT_BonusDetails.Rows)
        {
            objBonusLeave.InsertUpdateBonusLeave(YearSetting, Convert.ToInt32(DR_Record["EmpAutoId"].ToString()),Convert.ToInt32(DR_Record["BonusLeaveQuota"].ToString()), Convert.ToInt32(Session["EmpAutoId"]));
            // The effective date is the later of the joining date and the year start. An employee
            // who joined after the year began uses the joining date; anyone earlier uses the year
            // start.
            if (DateTime.Parse(DR_Record["DateOfJoining"].ToString()) > gdtmCurrYrStartDate)
            {
                dtJoinDate = DateTime.Parse(DR_Record["DateOfJoining"].ToString());
            }
            else
            {
                dtJoinDate = gdtmCurrYrStartDate;
            }
            // The date is passed as a string formatted with the current thread culture.
            objBonusLeave.UpdateProcessFlagForBonusLeave(DR_Record["EmployeeId"].ToString(), Convert.ToString(dtJoinDate));
        }
        string strPopUpConfirmMessage = "";
        strPopUpConfirmMessage += "<script language='javascript'>";
        strPopUpConfirmMessage = strPopUpConfirmMessage + "alert('" + rm.GetString("Alert_BonusLeavehasbeensuccessfullyallocated", ci) + "');";
        // After the alert, the page reloads fresh, which discards the ViewState table and the
        // grid.
        strPopUpConfirmMessage += "location.replace('TA_UI_Transactions_BonusLeaveAllocation.aspx');";
        strPopUpConfirmMessage += "</script>";
        ScriptManager.RegisterStartupScript(Page, GetType(), "Alert", strPopUpConfirmMessage, false);
    }
    protected void gvEmpBonusLeave_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // The grid's Rows still hold the page being left, so ReloadGrid captures its typed quotas
        // before the new page is bound. This bind is unsorted; the PageIndexChanged handler
        // reapplies any sort.
        gvEmpBonusLeave.PageIndex = e.NewPageIndex;

        DataTable dt = new DataTable();
        DataView dv = new DataView();

        ReloadGrid();
        dt = (DataTable)ViewState["DataBonusLeave"];

        dv.Table = dt;
        gvEmpBonusLeave.DataSource = dv;
        gvEmpBonusLeave.DataBind();
    }
    protected void gvEmpBonusLeave_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Remembered so that a later page change can repeat the same sort.
        ViewState["SortExpression"] = e.SortExpression;

        // The direction toggles in Session: empty becomes Asc, Asc becomes Desc, and Desc becomes
        // Asc. Because it lives in Session, the last direction carries over between requests.
        if (Convert.ToString(Session["SortOrderBonusLeave"]) == string.Empty)
        {
            Session["SortOrderBonusLeave"] = "Asc";
        }
        else if (Convert.ToString(Session["SortOrderBonusLeave"]) == "Asc")
        {
            Session["SortOrderBonusLeave"] = "Desc";
        }
        else
        {
            Session["SortOrderBonusLeave"] = "Asc";
        }

        SortGrid(e.SortExpression, Convert.ToString(Session["SortOrderBonusLeave"]));

    }
    /// <summary>
    /// Runs after PageIndexChanging has bound the new page unsorted. If a sort column was chosen
    /// earlier, it rebinds with that column and the stored direction.
    /// </summary>
    protected void gvEmpBonusLeave_PageIndexChanged(object sender, EventArgs e)
    {
        try
        {
            if (ViewState["SortExpression"] != null)
            {
                string sortExpression = Convert.ToString(ViewState["SortExpression"]);
                string sortDirection = Convert.ToString(Session["SortOrderBonusLeave"]);
                SortGrid(sortExpression, sortDirection);
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
}
