/*
 * Builds the page for adding one month-closure period for a company. Each load checks the session
 * language, loads the localized resources and the first year-settings row, and passes localized
 * alert texts to client script. The first load also fills the company and year lists. Save
 * converts and checks the dates, asks the data layer whether the company already has a closure for
 * that range, and inserts only when the count is zero. Both buttons end on the month-closure list
 * page.
 */
using System;
using System.Globalization;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Transactions_TA_UI_Transactions_MonthClosureAdd : Base.BasePage
{
    /// <summary>
    /// Data-layer object used only by the save handler, first for the existence check and then for
    /// the insert.
    /// </summary>
    MonthClosureEventData objMonthClosure = new MonthClosureEventData();
    EmployeeEventData objEmployee = new EmployeeEventData();
    cls_Common objClassCommon = new cls_Common();

    /// <summary>
    /// The month, year and date fields are filled only inside btn_Save_Click. They are rebuilt on
    /// every postback, so no value carries over between requests.
    /// </summary>
    string strMonth = "";
    int intYear = 0;
    string strStartDate = "";
    string strEndDate = "";
    string strClosingDate = "";
    /// <summary>
    /// Read from the session on every load and passed to SelectCompany, so the company list follows
    /// the user's group.
    /// </summary>
    string gstrUserGroupName = string.Empty;
    string gstrDateFormat = string.Empty;
    DataSet ds_Year = new DataSet();

    // ResourceManager object
    System.Resources.ResourceManager rm;

    //CultureInfo object
    System.Globalization.CultureInfo ci;

    int gintUserId;

    /// <summary>
    /// Runs on every request, including postbacks. The language resources are set up before
    /// anything calls rm, and the year-settings id is stored before a save can read it from
    /// ViewState.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        hdn_DateFormat.Value = Convert.ToString(Session["IDateFormat"]);
        
        #region "Language"
        // Without an active language no ResourceManager can be built, so the user is sent back to
        // the start page before any rm lookup runs.
        if (Session["Session_ActiveLanguage"] == null)
        {
            Response.Redirect("../index.aspx");
        }
        else
        {
            string currentLang = Convert.ToString(Session["Session_ActiveLanguage"]);
            // The session language value is used as the resource base name inside the
            // App_GlobalResources assembly, and strings are looked up with the thread's current
            // culture.
            rm = new System.Resources.ResourceManager(currentLang, System.Reflection.Assembly.Load("App_GlobalResources"));
            ci = System.Threading.Thread.CurrentThread.CurrentCulture;
            LoadStrings(ci);
        }
        #endregion

        ds_Year = objClassCommon.GetYearsetting();
        // With no year settings defined, the page cannot save a closure. The client is alerted and
        // sent on to the organization year-setting page.
        if (ds_Year.Tables[0].Rows.Count <= 0)
        {
            string _msg;
            _msg = "";
            _msg += "<script language='javascript'>";
            _msg += "alert('" + rm.GetString("Msg_DefineYearSettinginOrganizationSettings", ci) + "');location.replace('../Organization Settings/Organization_YearSetting.aspx')";
            _msg += "</script>";
            Page.RegisterStartupScript("AlertLeavePolicyYear", _msg);
        }
        else
        {
            // Only the first row's id is kept. ViewState carries it to the postback, where
            // Convert.ToInt32 turns it into the insert's year-settings argument.
            ViewState["YearSettings_Id"] = ds_Year.Tables[0].Rows[0]["YearSettings_Id"].ToString();
            ds_Year.Dispose();
        }

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        System.GC.Collect();

        // The save postback goes ahead only if the client-side dateValidation() returns true.
        btn_Save.Attributes.Add("onclick", "return dateValidation();");

        #region ReadRights

        // int.Parse throws if EmpAutoID is missing or not numeric. This id is recorded as the
        // creating user on insert.
        gintUserId = int.Parse(Session["EmpAutoID"].ToString());

        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);

        #endregion ReadRights
        // The lists are bound only on the first load, and ViewState keeps their items and
        // selections across postbacks.
        if (!IsPostBack)
        {
            objClassCommon.menu("ExportTran", "27");

            #region FillStaticControls
            CompanyBinding();
            FillYearDropdown();
            #endregion
        }

        #region SetAlertMessages
        string Msg;
        Msg = "";
        Msg += "<script language='javascript'>";
        // Hands the localized texts, in a fixed order, to the client-side SetAlertMessages and
        // SetAlertCheckDate functions. The order of the arguments must match the order of their
        // parameters. Calls without ci use the thread's UI culture.
        Msg += "SetAlertMessages('" + rm.GetString("Alert_SelectCompany", ci) + "','" + rm.GetString("Alert_SelectMonth", ci) + "','" + rm.GetString("Alert_SelectYear", ci) + "','" + rm.GetString("Alert_SelectStartDate", ci) + "','" + rm.GetString("Alert_SelectEndDate") + "','" + rm.GetString("Alert_SelectClosedDate") + "','" + rm.GetString("Alert_SelectCorrectYearinStartdate") + "','" + rm.GetString("Alert_SelectCorrectMonthinStartdate") + "','" + rm.GetString("Alert_SelectCorrectYearinEnddate") + "','" + rm.GetString("Alert_SelectCorrectMonthinEnddate") + "','" + rm.GetString("Alert_Are_you_sure_to_Save", ci) + "','" + rm.GetString("Alert_EnterStartDate") + "','" + rm.GetString("Alert_EnterEndDate") + "','" + rm.GetString("Alert_EnterClosedDate") + "');";
        Msg += "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','" + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','" + rm.GetString("Alert_Invalidyearentry", ci) + "','" + rm.GetString("Alert_Invalidmonthentry", ci) + "','" + rm.GetString("Alert_Invaliddateentry", ci) + "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','" + rm.GetString("Alert_Entertime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites") + "','" + rm.GetString("Alert_Invalidtimeformat1") + "','" + rm.GetString("Alert_PleaseentervalidDateandTime") + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM") + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT") + "','" + rm.GetString("Alert_PleaseentervalidDateandTime") + "','" + rm.GetString("Alert_Invalidvalueforhours") + "','" + rm.GetString("Alert_Invalidvalueforminites") + "');";
        Msg += "</script>";

        Page.RegisterStartupScript("SetAlertMessages", Msg);
        #endregion
    }

    #region CompanyBinding
    /// <summary>
    /// Fills the company list from SelectCompany. If the result is null or has no rows, the list
    /// keeps whatever items it already had.
    /// </summary>
    private void CompanyBinding()
    {
        DataSet DS_CompanyName = new DataSet();
        ShiftEvenData objShifts = new ShiftEvenData();
        DS_CompanyName = objShifts.SelectCompany(gstrUserGroupName, Convert.ToString(Session["LevelRights"]), 0);

        if (DS_CompanyName != null)
        {
            if (DS_CompanyName.Tables[0].Rows.Count > 0)
            {
                ddlCompany.DataSource = DS_CompanyName;
                ddlCompany.DataTextField = "CompanyName";
                ddlCompany.DataValueField = "CompanyId";
                ddlCompany.DataBind();

                foreach (ListItem item in ddlCompany.Items)
                {
                    // Puts each company name in a title attribute as well, so that long names show
                    // in full as a tooltip.
                    item.Attributes.Add("title", item.Text);
                }
            }
        }
    }
    #endregion

    protected void btn_Save_Click(object sender, EventArgs e)
    {
        int par_intCompanyId = 0;

        // The value "0" stands for no company chosen. The error goes to the label, and nothing is
        // checked or saved.
        if (ddlCompany.SelectedValue != "0")
        {
            par_intCompanyId = Convert.ToInt32(ddlCompany.SelectedValue);
        }
        else
        {
            lbl_Error.Text = rm.GetString("Alert_Select_Company", ci);
            return;
        }

        // Maps the two-digit month value to the English month name that is stored. Any other
        // value, such as the Select entry, leaves strMonth empty.
        switch (ddl_Month.SelectedValue)
        {
            case "01":
                strMonth = "January";
                break;
            case "02":
                strMonth = "February";
                break;
            case "03":
                strMonth = "March";
                break;
            case "04":
                strMonth = "April";
                break;
            case "05":
                strMonth = "May";
                break;
            case "06":
                strMonth = "June";
                break;
            case "07":
                strMonth = "July";
                break;
            case "08":
                strMonth = "August";
                break;
            case "09":
                strMonth = "September";
                break;
            case "10":
                strMonth = "October";
                break;
            case "11":
                strMonth = "November";
                break;
            case "12":
                strMonth = "December";
                break;
        }

        intYear = Convert.ToInt32(ddl_Year.Text);
        strStartDate = txt_StartDate.Text;
        strEndDate = txt_EndDate.Text;
        // The closing date is taken from the end-date box here and again after conversion, so
        // Closeat always equals Endat.
        strClosingDate = txt_EndDate.Text;

        int RecordCount = 0;

        gstrDateFormat = Session["MDateFormat"].ToString();
        // DateConvertion reshapes the entered text using the session's MDateFormat, and
        // DateTime.Parse then reads the result with the current culture.
        strStartDate = objClassCommon.DateConvertion(gstrDateFormat, txt_StartDate.Text);
        strEndDate = objClassCommon.DateConvertion(gstrDateFormat, txt_EndDate.Text);
        strClosingDate = objClassCommon.DateConvertion(gstrDateFormat, txt_EndDate.Text);

        // Round-tripping through the short date string drops the time of day, so Cmdat is today at
        // midnight. A start or end date of today compares as 0 and is allowed.
        DateTime Cmdat = DateTime.Parse(System.DateTime.Now.ToShortDateString());
        DateTime Stdat = DateTime.Parse(strStartDate);
        DateTime Endat = DateTime.Parse(strEndDate);
        DateTime Closeat = DateTime.Parse(strClosingDate);

        int result = 0;

        result = Cmdat.CompareTo(Stdat);

        if (result < 0)
        {
            Message(rm.GetString("Msg_StartDateshouldnotbegreaterthanCurrentDate", ci));
            txt_StartDate.Focus();
            return;
        }

        result = 0;
        result = Cmdat.CompareTo(Endat);
        if (result < 0)
        {
            Message(rm.GetString("Msg_EndDateshouldnotbegreaterthanCurrentDate", ci));
            txt_EndDate.Focus();
            return;

        }

        result = 0;
        // A range where the end equals the start passes this check. For example, a start and end
        // of the same day gives CompareTo 0 and does not fail.
        result = Endat.CompareTo(Stdat);
        if (result < 0)
        {
            Message(rm.GetString("Msg_EndDateshouldnotbelessthantheStartDate", ci));
            txt_StartDate.Focus();
            return;
        }

        int resultcloseandenddate = Closeat.CompareTo(Endat);

        int resultcloseandstartdate = Closeat.CompareTo(Stdat);
        
        try
        {
            // A count of zero is the only outcome that inserts. Any other value shows the
            // duration-exists message and leaves the page as it is.
            RecordCount = objMonthClosure.CheckMonthClosure_Insert(par_intCompanyId,strStartDate, strEndDate);

            if (RecordCount == 0)
            {
                // The creation time is sent as text in the MM/dd/yyyy HH:mm:ss tt format, along
                // with the year-settings id kept from Page_Load.
                objMonthClosure.InsertMonthClosureDetails(par_intCompanyId,strMonth, intYear, strStartDate, strEndDate, strClosingDate, gintUserId, System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss tt"), Convert.ToInt32(ViewState["YearSettings_Id"]));
                MessageWithRedirect(rm.GetString("Msg_MonthClosureAddedSuccessfully", ci), "TA_UI_Transactions_MonthClosure.aspx");
            }

            else
            {             
                Message(rm.GetString("Msg_MonthClosureDurationAlreadyExists", ci));             
            }

        }
        catch (Exception ex)
        {
            // Any failure in the check or insert is logged and a general error is shown, and no
            // success redirect happens.
            System.Diagnostics.Trace.TraceError(ex.ToString());
            lbl_Error.Text = "The month closure could not be saved. Please try again later.";
        }
     }

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        // Returns to the month-closure list without saving anything.
        Response.Redirect("TA_UI_Transactions_MonthClosure.aspx");
    }
    /// <summary>
    /// Adds ten years, starting at last year. With current year Y the entries are Y-1 through Y+8.
    /// They are appended after any items the list already holds.
    /// </summary>
    private void FillYearDropdown()
    {
        int cnt = DateTime.Now.Year;
        cnt--;
        for (int i = 1; i <= 10; i++)
        {
            ddl_Year.Items.Add(cnt.ToString());
            cnt++;
        }
    }

    #region "LoadStrings"
    /// <summary>
    /// Sets the labels and list texts by fixed index. The month list must hold at least 13 items,
    /// with Select at index 0 and January through December at 1 to 12. The company and year lists
    /// each need an item at index 0, or the indexing throws.
    /// </summary>
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        lbl_Header.Text = rm.GetString("UserGroups_MonthClosure", ci);

        lbl_ClosedDate.Text = rm.GetString("PayrollProcess_ClosedDate", ci);
        lbl_EndDate.Text = rm.GetString("PayrollProcess_EndDate", ci);
        lbl_Month.Text = rm.GetString("PayrollProcess_Month", ci);
        lbl_StartDate.Text = rm.GetString("PayrollProcess_StartDate", ci);

        lbl_Year.Text = rm.GetString("PayrollProcess_Year", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        RequiredFieldValidator7.ErrorMessage = rm.GetString("Alert_SelectMonth", ci);
        RequiredFieldValidator8.ErrorMessage = rm.GetString("Alert_SelectYear", ci);
        lblCompany.Text = rm.GetString("EntranceMaster_Company", ci);

        // The non-breaking spaces give the button text its leading padding.
        btn_Save.Text = "&nbsp;" + rm.GetString("btn_Save", ci);

        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);

        ddl_Month.Items[0].Text = rm.GetString("Select", ci);
        ddl_Month.Items[1].Text = rm.GetString("January", ci);
        ddl_Month.Items[2].Text = rm.GetString("February", ci);
        ddl_Month.Items[3].Text = rm.GetString("March", ci);
        ddl_Month.Items[4].Text = rm.GetString("April", ci);
        ddl_Month.Items[5].Text = rm.GetString("May", ci);
        ddl_Month.Items[6].Text = rm.GetString("June", ci);
        ddl_Month.Items[7].Text = rm.GetString("July", ci);
        ddl_Month.Items[8].Text = rm.GetString("August", ci);
        ddl_Month.Items[9].Text = rm.GetString("September", ci);
        ddl_Month.Items[10].Text = rm.GetString("October", ci);
        ddl_Month.Items[11].Text = rm.GetString("November", ci);
        ddl_Month.Items[12].Text = rm.GetString("December", ci);

        ddlCompany.Items[0].Text = rm.GetString("Select", ci);
        ddl_Year.Items[0].Text = rm.GetString("Select", ci);
    }
    #endregion
}
