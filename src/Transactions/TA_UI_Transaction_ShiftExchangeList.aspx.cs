/*
 * Lists shift exchange records in a DevExpress grid, with labels taken from a resource set chosen
 * by the session language. Each load sets labels and grid captions, then registers a startup
 * script that passes localised date and time alert texts to the client. It then binds the grid: to
 * the stored search result in Session["ShiftExchangeSearch"] when a postback follows a search, and
 * otherwise to the full active-year list, which is also cached in Session["ShiftExchange"]. Search
 * checks the date range and stores its result under the search key, so later postbacks keep
 * showing it. Clear drops that key and rebinds the cached list, and sorting rebinds the cached
 * list using sort keys held in ViewState.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Resources;
using System.Threading;
using Resources;
using System.Globalization;
using System.Reflection;
using TA.Settings;
using TA;
using Spring.Context;
using Spring.Context.Support;
using DevExpress.Web;
using DevExpress.Web.Data;
public partial class Transactions_TA_UI_Transaction_ShiftExchangeList : Base.BasePage
{
    /// <summary>
    /// Data access object that serves both the full list (mode "A") and the date-range search (mode
    /// "S").
    /// </summary>
    ShiftExchangeEventData obj = new ShiftExchangeEventData();
    cls_Common objClassCommon = new cls_Common();
    /// <summary>
    /// Holds the sorted view built by ShiftExchangeSorting_bind.
    /// </summary>
    DataView dv;


    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }

    #region "Application Instance"
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }
    #endregion
    /// <summary>
    /// rm and ci are set again in every Page_Load. LoadStrings, FillGridSearchDetails and
    /// GetEmptyText read them, so these must only run after Load.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
       
        grvShiftExchange.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
        if (!Page.IsPostBack)
        {
             
            // The page check and menu setup run only on the first request, not on postbacks.
            base.CheckPages(0);
            objClassCommon.menu("ShiftTransaction", "60");
        }
        #region  DateTimeFormat
        // The session date format is written to the hidden field on every request, so it stays
        // present after postbacks.
        Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
        #endregion
        string strCulture;
        strCulture = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource set is named by the session language, but lookups use the thread's current
        // culture, not the session language.
        rm = new ResourceManager(strCulture, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
       
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // This must follow the creation of rm, because LoadStrings reads every text through it.
        LoadStrings(ci);
        string strTChk;
        strTChk = "";
        strTChk += "<script language='javascript'>";
        // The arguments are positional. Some keys appear twice because each position takes its own
        // text, so changing the order changes which alert the client shows.
        strTChk += "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','" + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','" + rm.GetString("Alert_Invalidyearentry", ci) + "','" + rm.GetString("Alert_Invalidmonthentry", ci) + "','" + rm.GetString("Alert_Invaliddateentry", ci) + "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','" + rm.GetString("Alert_Entertime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "','" + rm.GetString("Alert_Invalidtimeformat1", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "');";
        strTChk += "</script>";
        Page.RegisterStartupScript("SetAlertMessages", strTChk);

        // On a postback after a search the grid is rebound to the stored search result, otherwise
        // to the full active-year list, before any Search or Clear handler runs; those handlers
        // then rebind over it.
        if (Page.IsPostBack && Session["ShiftExchangeSearch"] != null)
        {
            grvShiftExchange.DataSource = (DataSet)Session["ShiftExchangeSearch"];
            grvShiftExchange.DataBind();
        }
        else
        {
            // Clearing here keeps the stored search result from coming back on a later postback
            // once the full list has been shown.
            Session["ShiftExchangeSearch"] = null;
            ShiftExchangeEmployeeDetails();
        }


    }

    /// <summary>
    /// Captions are set by column index: 0 company, 1 date, 2 first employee, 3 its shift, 4 second
    /// employee, 5 its shift. Reordering the grid columns would put captions on the wrong columns.
    /// </summary>
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        lbl_Header.Text = rm.GetString("UserGroups_ShiftExchange", ci);
        lblTimePeriod.Text = rm.GetString("ShiftExchange_DateRange", ci);
        lblStartDate.Text = rm.GetString("email_FromDate", ci);
        lblEndDate.Text = rm.GetString("email_ToDate", ci);
        grvShiftExchange.Columns[1].Caption = rm.GetString("Reports_Date", ci);
        grvShiftExchange.Columns[2].Caption = rm.GetString("ShiftExchange_Employee1", ci);
        grvShiftExchange.Columns[3].Caption = rm.GetString("ShiftTiming_ShiftName", ci);
        grvShiftExchange.Columns[4].Caption = rm.GetString("ShiftExchange_Employee2", ci);
        grvShiftExchange.Columns[5].Caption = rm.GetString("ShiftTiming_ShiftName", ci);
        grvShiftExchange.Columns[0].Caption = rm.GetString("EntranceMaster_Company", ci);
        btn_Search.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Search", ci);
        btn_Clear.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Clear", ci);
        btn_Add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add", ci);
        lblFilter.Text = rm.GetString("lblFilter", ci); ;
        
    }

    protected void ShiftExchangeEmployeeDetails()
    {

        DataSet dsTarget = new DataSet();
        string FrmDate = string.Empty;
        string TooDate = string.Empty;
        YearSettingsEventData yEdata = new YearSettingsEventData();
        DataSet ds = new DataSet();
       
        string strFromDate = string.Empty;
        string strToDate = string.Empty;

        // Only the first row of the active year settings supplies the range. With no active year
        // the method returns without binding.
        ds = yEdata.GetActiveYearSettings();
        if (ds.Tables[0].Rows.Count > 0)
        {
            strFromDate = ds.Tables[0].Rows[0]["FromDate"].ToString();
            strToDate = ds.Tables[0].Rows[0]["ToDate"].ToString();
        }
        else
        {
            return;
        }
       
        // Requires EmpAutoID, GradeLevel, LevelRights and parentLevelId in session. GradeLevel and
        // LevelRights are read with ToString, so a missing value throws here.
        dsTarget = obj.SelectShiftExchangeDetails(Convert.ToInt32(Session["EmpAutoID"]), "A", strFromDate,strToDate, Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(), Session["LevelRights"].ToString(), Convert.ToInt32(Session["parentLevelId"]));
        // This cache is the source for sorting and for Clear, so neither of them queries again.
        Session["ShiftExchange"] = dsTarget;
        // Both branches bind the same data set. An empty result still binds, so the grid shows its
        // empty text.
        if (dsTarget.Tables[0].Rows.Count > 0)
        {
            grvShiftExchange.DataSource = dsTarget;
            grvShiftExchange.DataBind();
        }
        else
        {
            
            grvShiftExchange.DataSource = dsTarget;
            grvShiftExchange.DataBind();
        }
    }

    /// <summary>
    /// Sorting rebinds the cached list. If ViewState["sort"] holds "ColumnX" and sort_direction
    /// holds "DESC", dv.Sort becomes "ColumnX DESC". It needs Session["ShiftExchange"] to be
    /// filled, and sort_direction to be set whenever sort is set.
    /// </summary>
    public void ShiftExchangeSorting_bind()
    {
        DataSet scordata = new DataSet();
        scordata = (DataSet)Session["ShiftExchange"];

        if (ViewState["sort"] != null)
        {
            dv = new DataView(scordata.Tables[0]);
            dv.Sort = ViewState["sort"].ToString() + " " + ViewState["sort_direction"].ToString();
        }
        else
        {
            dv = scordata.Tables[0].DefaultView;
        }

        grvShiftExchange.DataSource = dv;
        grvShiftExchange.DataBind();
    }


    /// <summary>
    /// Grid RestoreDefault
    /// </summary>
    
    private void grid_RestoreDefault()
    {
        // Resets the date boxes and returns the grid to page 0, then rebinds the cached list
        // without a new query.
        DataSet shftData = new DataSet();

        shftData = (DataSet)Session["ShiftExchange"];
        txtStartDate.Text = string.Empty;
        txtEndDate.Text = string.Empty;
        grvShiftExchange.PageIndex = 0;
        grvShiftExchange.DataSource = shftData;
        grvShiftExchange.DataBind();
    }

    private void FillGridSearchDetails()
    {

        string FromDate = txtStartDate.Text;
        string ToDate = txtEndDate.Text;

        bool result = true;
        string dateFormat = Session["MDateFormat"].ToString();
        // Both texts are converted from the session's entry format. The checks below compare the
        // converted strings with empty.
        FromDate = objClassCommon.DateConvertion(dateFormat, FromDate);
        ToDate = objClassCommon.DateConvertion(dateFormat, ToDate);


        // Both dates empty shows the prompt. Exactly one empty falls to the Alert_FillFromToDate
        // branch.
        if (FromDate == string.Empty && ToDate == string.Empty)
        {
            base.Message(rm.GetString("Msg_PleaseEnterFromDateandToDate", ci));
            txtStartDate.Focus();
            result = true;
        }
        else
        {
            if (FromDate != string.Empty && ToDate != string.Empty)
            {

                // Only the date parts are compared. For example, From 10 Mar and To 9 Mar shows
                // the message, while equal dates pass.
                if (Convert.ToDateTime(ToDate).Date < Convert.ToDateTime(FromDate).Date)
                {
                   
                    base.Message(rm.GetString("Alert_FromdateshouldbelessthantoTodate", ci));
                    result = true;
                }
                else
                {
                    result = false;
                }
            }

            else
            {
                base.Message(rm.GetString("Alert_FillFromToDate", ci));
                result = true;
            }
        }


        if (result)
        {
            // On failed validation the grid rebinds whatever DataSource Page_Load already set, so
            // it keeps showing the previous list.
            grvShiftExchange.DataSourceID = "";

            grvShiftExchange.DataBind();
        }
        else
        {
            lbl_Error.Text = string.Empty;
            grvShiftExchange.PageIndex = 0;
            // Mode "S" queries the entered range with the same session scoping as the full list.
            DataSet dsSearch = obj.SelectShiftExchangeDetails(Convert.ToInt32(Session["EmpAutoID"]), "S", FromDate, ToDate, Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(), Session["LevelRights"].ToString(), Convert.ToInt32(Session["parentLevelId"]));
            // Stored so that Page_Load rebinds this result on later postbacks such as paging.
            Session["ShiftExchangeSearch"] = dsSearch;
            grvShiftExchange.DataSource = dsSearch;
            grvShiftExchange.DataBind();
        }
    }

    
    public void GetEmptyText(object sender, EventArgs e)
    {
        // The sender must be a Label, or the cast throws.
        Label lb1 = (Label)sender;
        lb1.Text = rm.GetString("Alert_Norecordsfound", ci);
    }
    protected void grvShiftExchange_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
    }

   
    protected void btn_Add_Click(object sender, EventArgs e)
    {

        Response.Redirect("TA_UI_Transaction_ShiftExchange.aspx");
    }
    protected void btn_Clear_Click(object sender, EventArgs e)
    {
        // The search key is cleared first, so the next Page_Load goes back to the full list.
        Session["ShiftExchangeSearch"] = null;
        grid_RestoreDefault();
        lbl_Error.Text = string.Empty;
    }
    protected void btn_Search_Click(object sender, EventArgs e)
    {

        FillGridSearchDetails();
    }
}
