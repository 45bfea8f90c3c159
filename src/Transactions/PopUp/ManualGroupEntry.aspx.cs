/*
 * A popup page where the user picks a shift and a date, sees the employees returned for group
 * manual entry, and sends the chosen employees back to the window that opened it. Page_Load reads
 * the user group and login id from session and builds the localized ResourceManager. On first load
 * it clears the handoff keys and fills the shift list, and on every load it rebinds the grid.
 * butGo refuses future dates before binding. btn_done1 stores the selection in session and reloads
 * the opener. Sorting and paging re-sort the table cached in ViewState using a direction kept in
 * session.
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
using System.Net.Mail;
using System.Globalization;
using System.Threading;
using System.Resources;
using System.Reflection;
using Base;

public partial class Transactions_PopUp_ManualGroupEntry : BasePage
{
    ManualEntryEventData objManual = new ManualEntryEventData();
    DataSet ds = new DataSet();
    ShiftAllocationEvendata obj = new ShiftAllocationEvendata();

    /// <summary>
    /// Session user group name; the value "SuperAdmin" lets CheckDate accept any date.
    /// </summary>
    string gstrUserGroupName = string.Empty;
    cls_Common objClassCommon = new cls_Common();
    string strAlert = string.Empty;
    /// <summary>
    /// Set in Page_Load before LoadStrings, fillShift and every alert text use it, so none of those
    /// may run earlier.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    int loginEmployeeId = 0;
    bool checkRecordExists = false;
    bool checkLevel = true;
    string gstrDateFormat;

  
   protected override void Page_Load(object sender, EventArgs e)
    {
        try
        {
            base.Page_Load(sender, e);
            String strLanuage;
            if (Session["UserGroupName"] != null)
            {
                gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
            }
            checkRecordExists = true;
            // A missing or non-numeric EmpAutoID throws here, and the catch shows only the
            // exception message, so no later setup in this method runs.
            loginEmployeeId = int.Parse(Session["EmpAutoID"].ToString());
            strLanuage = Convert.ToString(Session["Session_ActiveLanguage"]);
            // The resource base name is the active language taken from session, resolved against
            // the App_GlobalResources assembly.
            rm = new ResourceManager(strLanuage, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;

            LoadStrings(ci);

            if (!IsPostBack)
            {
                // Clearing both keys stops the opener from picking up a selection left over from
                // an earlier use of this popup.
                Session["GroupEntryDate"] = null;
                Session["GroupEmployees"] = null;
                // Hidden1 carries the session's date format to the page's client script.
                Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
                btn_done1.Visible = false;
                
                fillShift();
                
                Session["EmployeeIds"] = string.Empty;
            }

            // Runs on postbacks too, so the grid has its rows again before paging or sorting
            // handlers run; with an empty date box it does nothing.
            EmployeeBind();

            checkRecordExists = true;
            string strScript;
            strScript = "";
            strScript += "<script language='javascript'>";
            // Localized texts are passed by position to the client-side date and time checks, so
            // adding or reordering one means changing the script's parameter order to match.
            strScript += "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','" + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','" + rm.GetString("Alert_Invalidyearentry", ci) + "','" + rm.GetString("Alert_Invalidmonthentry", ci) + "','" + rm.GetString("Alert_Invaliddateentry", ci) + "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','" + rm.GetString("Alert_Entertime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "','" + rm.GetString("Alert_Invalidtimeformat1", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTTT", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "');";
           
            strScript += "SetAlertMessages('" + rm.GetString("Alert_EnterValidFromDate", ci) + "');";

            strScript += "MaxLen('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";

            strScript += "</script>";

            Page.RegisterStartupScript("SetAlertMessages", strScript);
            
        }
        catch (Exception ex)
        {
            Message(ex.Message);
        }
    }

    private void LoadStrings(CultureInfo ci)
    {

        butGo.Text = rm.GetString("btn_Go", ci);
        btn_done1.Text = rm.GetString("btn_Ok", ci);

        grv_Shift.Columns[1].Caption = rm.GetString("email_EmployeeId", ci);
        grv_Shift.Columns[2].Caption = rm.GetString("email_EmployeeName", ci); 

        lblShift.Text = rm.GetString("ShiftTiming_ShiftName", ci);
        lblDate.Text = rm.GetString("Permission_PermissionDate", ci);

    }

    /// <summary>
    /// Rows come from SelectShift filtered by the session group and level rights; the "No Shift"
    /// row gets its localized caption before binding.
    /// </summary>
    public void fillShift()
    {
        ShiftEvenData objEven = new ShiftEvenData();

        DataSet dsShift = new DataSet();

        string strImages = string.Empty;
        dsShift = objEven.SelectShift(Convert.ToString(Session["UserGroupName"]), Session["LevelRights"].ToString(), 0);
                      
        foreach (DataRow drShit in dsShift.Tables[0].Rows)        
        {           
            switch (drShit["Shift_Name"].ToString())
            {
                    
            case "No Shift":
                    drShit["Shift_Name"] = rm.GetString("Caption_NoShift", ci);

                    break;

                default:
                    break;
            }
        }       

        // With no rows the dropdown is not bound, so SelectedValue stays empty for later calls.
        if (dsShift.Tables[0].Rows.Count > 0)
        {
            ddlShift.DataSource = dsShift;
            ddlShift.DataTextField = "Shift_Name";
            ddlShift.DataValueField = "Shift_Id";
            ddlShift.DataBind();
        }

        // Each item's text is copied to its title so long shift names show as a tooltip.
        foreach (System.Web.UI.WebControls.ListItem i in ddlShift.Items)
        {
            i.Attributes.Add("title", i.Text);
        }

    }
    /// <summary>
    /// Users outside SuperAdmin and special rights may not choose a past day. Example: a date of
    /// yesterday with the time now at 10:00 gives a difference of 1 day 10 hours, Days is 1 and the
    /// check fails. Today gives 0 and passes, and future dates give negative values and pass. Text
    /// shorter than 10 characters is let through here unchecked.
    /// </summary>
    public void CheckDate(Object s, ServerValidateEventArgs e)
    {
        if (gstrUserGroupName == "SuperAdmin" || Convert.ToString(Session["HasSpecialRights"]) == "True")
        {
            e.IsValid = true;
        }
        else
        {
            if (txt_Date.Text != string.Empty)
            {
                if (txt_Date.Text.Length >= 10)
                {
                    string strdate = string.Empty;
                    gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
                    // Converts the entered text from the session's MDateFormat into a string
                    // DateTime.Parse can read.
                    strdate = objClassCommon.DateConvertion(gstrDateFormat, txt_Date.Text);


                    DateTime Date1;
                    DateTime Date2;
                    System.TimeSpan Diff_dates;
                    int DaysDiff;
                    Date1 = DateTime.Now;
                    Date2 = DateTime.Parse(strdate);
                    Diff_dates = Date1.Subtract(Date2);
                    DaysDiff = Diff_dates.Days;

                    if (DaysDiff <= 0)
                        e.IsValid = true;
                    else
                    {
                        strAlert = string.Empty;
                        strAlert = "alert('" + rm.GetString("Validator_ShiftAllocation_ScheduleFrom", ci) + "')";
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strAlert, true);
                        e.IsValid = false;
                    }
                }
                else
                {
                    e.IsValid = true;
                }

            }
            else
            {
                e.IsValid = true;

            }
        }
    }

    /// <summary>
    /// Queries employees for the entered date's year, month and day plus the selected shift id.
    /// Returns an empty DataSet when the date box is blank.
    /// </summary>
    public DataSet EmployeeBind()
    {
        DataSet ds = new DataSet();


        if (txt_Date.Text.Trim() != string.Empty)
        {
            string strDate;

            DateTime dtDate;

            strDate = txt_Date.Text.Trim();
            dtDate = System.DateTime.Parse(strDate);

            ds = objManual.SelectEmployeeForGroupManual(Convert.ToString(dtDate.Year), Convert.ToString(dtDate.Month), Convert.ToString(dtDate.Day), Convert.ToInt32(ddlShift.SelectedValue));

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {

                grv_Shift.DataSource = ds.Tables[0];
                grv_Shift.DataBind();
                btn_done1.Visible = true;

                // Row count shared through session for use outside this page.
                Session["TotalEmployees"] = ds.Tables[0].Rows.Count;
                // The table is cached in ViewState so SortGrid can re-sort it without querying
                // again.
                this.ViewState["DataEmployee"] = ds.Tables[0];                     


            }
            else
            {
                grv_Shift.DataSource = null;
                grv_Shift.DataBind();
                btn_done1.Visible = false;
                 this.ViewState["DataEmployee"] = null;

            }
        }
        
        return ds;
    }
    /// <summary>
    /// Sorts the cached table through a DataView; SortColumn must name a column of that table and
    /// SortOrder must be Asc or Desc.
    /// </summary>
    public void SortGrid(string SortColumn, string SortOrder)
    {       
        

        DataTable DataTable1 = new DataTable();
        DataView DataView1 = new DataView();

        DataTable1 = (DataTable)ViewState["DataEmployee"];
       
        DataView1.Table = DataTable1;
       
        DataView1.Sort = SortColumn + " " + SortOrder;
        grv_Shift.DataSource = DataView1;
        grv_Shift.DataBind();



    }
    protected void butGo_Click(object sender, EventArgs e)
    {
        try
        {
            // Resets the selection state kept in session before a new search.
            Session["SelectAllStatus"] = "False";

            Session["EmployeeIds"] = "";

            Session["currentSession"] = Session["parentLevelId"];

            if (txt_Date.Text.Trim() != string.Empty)
            {
                string strDate, strDatecheck;

                DateTime dtDate, dtDatecheck;

                strDate = txt_Date.Text.Trim();
                // Builds "now" from the short date and time strings, so seconds are dropped. A
                // date typed without a time parses as midnight and so never counts as later than
                // now on the same day.
                strDatecheck = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString(); ;
                dtDatecheck = System.DateTime.Parse(strDatecheck);

                dtDate = System.DateTime.Parse(strDate);

                if (dtDate > dtDatecheck)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_ShiftDategreater", ci) + "');", true);
                    txt_Date.Focus();

                    grv_Shift.DataSource = null;
                    grv_Shift.DataBind();
                    btn_done1.Visible = false;

                    return;
                }
                                

                // Binding is repeated here because the date or shift may have changed since
                // Page_Load bound the grid.
                EmployeeBind();
            }
            else
            {
                 grv_Shift.DataSource = null;
                    grv_Shift.DataBind();
                    btn_done1.Visible = false;
            }
        }
        catch (Exception ex)
        {
            Message(ex.Message);
        }

       
    }
    protected void btn_done1_Click(object sender, EventArgs e)
    {
        try
        {
      
            // hdnId holds the ids chosen in the grid on the client and is passed on to
            // SelectEmployeesByIds unchanged.
            string strIds = hdnId.Value;
            
            DataSet dsEmp = objManual.SelectEmployeesByIds(strIds);

            dsEmp.Tables[0].Columns.Add("LoginEmployeeId");

            for (int i = 0; i < dsEmp.Tables[0].Rows.Count; i++)
            {
                // Index 3 is the added LoginEmployeeId column only when SelectEmployeesByIds
                // returns exactly three columns.
                dsEmp.Tables[0].Rows[i][3] = Convert.ToString(Session["EmpAutoID"]);
            }

            // Marks the stamped rows as unchanged before the set is handed over through session.
            dsEmp.Tables[0].AcceptChanges();

            Session["GroupEmployees"] = dsEmp;
            Session["GroupEntryDate"] = txt_Date.Text.Trim();

            // Moves focus to the opener, reloads it with fl=1 appended so it reads GroupEmployees
            // and GroupEntryDate, then closes this popup.
            string strJavaScript = "<script language=\"javascript\">";
            strJavaScript += "opener.focus();"; 
            strJavaScript += "opener.location.href = opener.location + '?fl=1';";
            strJavaScript += "self.close();";
            strJavaScript += "</script>";
            Response.Write(strJavaScript);
        }
        catch (Exception ex)
        {
            Message(ex.Message);
        }
    }
    protected void grv_Shift_PageIndexChanged(object sender, EventArgs e)
    {
        try
        {            

            // Without a stored sort expression the page keeps the order bound by EmployeeBind in
            // Page_Load.
            if (ViewState["SortExpression"] != null)
            {
                string SortColumn = Convert.ToString(ViewState["SortExpression"]);
                string SortOrder = Convert.ToString(Session["SortOrderEmployee"]);

                SortGrid(SortColumn, SortOrder);
            }
            
        }
        catch (Exception Ex)
        {
            throw Ex;
        }
    }
   
    /// <summary>
    /// The direction alternates on every click, whatever the column: empty becomes Asc, Asc becomes
    /// Desc, and Desc becomes Asc again.
    /// </summary>
    protected void grv_Shift_Sorting(object sender, GridViewSortEventArgs e)
    {
        ViewState["SortExpression"] = e.SortExpression;

        if (Convert.ToString(Session["SortOrderEmployee"]) == string.Empty)
        {
           Session["SortOrderEmployee"] = "Asc";
        }
        else
        {
            if (Convert.ToString(Session["SortOrderEmployee"]) == "Asc")
            {
                Session["SortOrderEmployee"] = "Desc";

            }
            else
            {
                Session["SortOrderEmployee"] = "Asc";
            }
        }

        SortGrid(e.SortExpression, Convert.ToString(Session["SortOrderEmployee"]));
    }
}
