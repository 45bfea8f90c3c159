/*
 * Serves a localized filter form headed as overtime sanction, with employee name, id and card
 * fields, category and type lists, a date range, a status list and sanction type options. Each
 * request loads resource strings for the session language, fills labels and validator messages,
 * checks view rights for page 97 and writes a startup script that hands alert texts to client
 * functions. The category and type lists are bound only on the first request. Three server
 * validators read the date text boxes through the session date format and accept dates up to today
 * and To on or after From.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using System.Data.OleDb;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Reflection;

public partial class Transactions_TA_UI_Transactions_OverTimeSanction : Base.BasePage
{
 
    cls_Common objCommon = new cls_Common();
    EmployeeEventData objEmployee = new EmployeeEventData();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    Rpt_Common rptcommon = new Rpt_Common();

    int intIndividualUser = 0;    

    private ResourceManager objResourceManager;
    private CultureInfo objCultureInfo;
    /// <summary>
    /// The validators below share these three fields as scratch space, but each one reloads them
    /// from the text boxes and session, so the order in which they run does not matter.
    /// </summary>
    private string strFromdate;
    private string gstrDateFormat;
    private string strTodate;
    
    #region pageEvents
    protected override void Page_Load(object sender, EventArgs e)
    {
        // The base page load runs first, before any session value is read here.
        base.Page_Load(sender, e);
        string UserCulture = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource set is chosen by the session's active language, and LoadStrings and the
        // script below depend on this manager, so it has to be created before either runs.
        objResourceManager = new ResourceManager(UserCulture,Assembly.Load("App_GlobalResources"));
        objCultureInfo = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider =Convert.ToString(Session["SiteMapProvider"]);    
        LoadStrings(objCultureInfo);
        if (!Page.IsPostBack)
        {
            // The page check runs only on the first request, not on postbacks.
            base.CheckPages(Convert.ToInt32(0));
        }
        // Written on every request, so the client scripts always see the current session date
        // format.
        Hidden1.Value = Convert.ToString(Session["IDateFormat"]);

        // The lists are bound only once, and postbacks keep the items they already hold.
        if (!IsPostBack)
        {
            BindingEmployeeCategoryandType();
            objCommon.menu("OverTime", "97");
        }
        // This runs on every request, postbacks included, so a group without view rights for page
        // 97 is redirected even in the middle of a postback.
        UserRights();
        string DeleteConfirm = "";
        DeleteConfirm += "<script language='javascript'>";
        // Arguments are positional, so their order must match the parameter order of the client
        // functions MaxLengthh, SetAlertMessages and SetAlertCheckDate.
        DeleteConfirm += "MaxLengthh('" + objResourceManager.GetString("Alert_MaximumLengthis", objCultureInfo) + "');";
        DeleteConfirm += "SetAlertMessages('" + objResourceManager.GetString("Alert_PleaseselectFromDate", objCultureInfo) + "','" + objResourceManager.GetString("Alert_PleaseselectToDate", objCultureInfo) + "','" + objResourceManager.GetString("Alert_SelectStatus", objCultureInfo) + "','" + objResourceManager.GetString("Msg_GrearterThanFrmDate", objCultureInfo) + "');";
        DeleteConfirm += "SetAlertCheckDate('" + objResourceManager.GetString("Alert_Validdatemonthfourdigit", objCultureInfo) + "','" + objResourceManager.GetString("Alert_Invalidyearentry", objCultureInfo) + "','" + objResourceManager.GetString("Alert_Invalidmonthentry", objCultureInfo);
        DeleteConfirm += "','" + objResourceManager.GetString("Alert_Invaliddateentry", objCultureInfo) + "','" + objResourceManager.GetString("Alert_IncorrectdateformatDDMONYYYY", objCultureInfo) + "','" + objResourceManager.GetString("Alert_Entertime", objCultureInfo) + "','" + objResourceManager.GetString("Alert_Invalidvalueforhours", objCultureInfo) + "','" + objResourceManager.GetString("Alert_Invalidvalueforminites", objCultureInfo) + "','" + objResourceManager.GetString("Alert_Invalidtimeformat1", objCultureInfo) + "','" + objResourceManager.GetString("Alert_PleaseentervalidDateandTime", objCultureInfo) + "','" + objResourceManager.GetString("Alert_ValiddatemonthMMDDYYHHMM", objCultureInfo) + "','" + objResourceManager.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", objCultureInfo) + "','" + objResourceManager.GetString("Alert_PleaseentervalidDateandTime", objCultureInfo) + "','" + objResourceManager.GetString("Alert_Invalidvalueforhours", objCultureInfo) + "','" + objResourceManager.GetString("Alert_Invalidvalueforminites", objCultureInfo) + "');";

        DeleteConfirm += "</script>";
        // The "SetAlertMessages" key registers the block once per page render.
        Page.RegisterStartupScript("SetAlertMessages", DeleteConfirm);
    }
    #endregion


    #region EventLoadAndDataBinding
    /// <summary>
    /// Fills the texts of controls declared in the markup. The status list is addressed by index
    /// and must already hold five items in the order All, Approved, Forwarded, Pending, Reject, or
    /// the indexer throws.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        btnView.Text = "&nbsp;&nbsp;" + objResourceManager.GetString("btn_View", ci);

        lblEmployeeName.Text = objResourceManager.GetString("email_EmployeeName", ci);
        lblEmployeeId.Text = objResourceManager.GetString("email_EmployeeId", ci);
        lblEmpCategory.Text = objResourceManager.GetString("Master_Category", ci);
        lblEmpType.Text = objResourceManager.GetString("Master_Type", ci);
        lblFrom.Text = objResourceManager.GetString("email_FromDate", ci);
        lblTo.Text = objResourceManager.GetString("email_ToDate", ci);
        lblStatus.Text = objResourceManager.GetString("email_Status", ci);
        lblOverTimeSanction.Text = objResourceManager.GetString("Transaction_OverTime_Sanction", ci);
        lblEmpSwipe.Text = objResourceManager.GetString("TerminalDataType_Card_No", ci);
        ddlOTStatus.Items[0].Text = objResourceManager.GetString("ExportData_All", ci);
        ddlOTStatus.Items[1].Text = objResourceManager.GetString("btn_Approved", ci);
        ddlOTStatus.Items[2].Text = objResourceManager.GetString("btn_Forwarded", ci);
        ddlOTStatus.Items[3].Text = objResourceManager.GetString("btn_Pending", ci);
        ddlOTStatus.Items[4].Text = objResourceManager.GetString("btn_Reject", ci);

        cvrFromDate.ErrorMessage = objResourceManager.GetString("Alert_SelectvalidFromDate", ci);
        cvrToDate.ErrorMessage = objResourceManager.GetString("Alert_SelectvalidToDate", ci);
        cvrComToDate.ErrorMessage = objResourceManager.GetString("Msg_SelectvaliddatecomparewithFromdate", ci);
        rfvFromDate.ErrorMessage = objResourceManager.GetString("Alert_PleaseselectFromDate", ci);
        rfvToDate.ErrorMessage = objResourceManager.GetString("Alert_PleaseselectToDate", ci);

        ddlEmpCatagory.Items[0].Text = objResourceManager.GetString("Select", ci);
        ddlEmpType.Items[0].Text = objResourceManager.GetString("Select", ci);
        lbl_IndicatesMandatoryFields.Text = objResourceManager.GetString("IndicatesMandatoryFields", ci);

       
        lblSanctionType.Text=objResourceManager.GetString("Caption_SanctionType",ci);
        rbtnOverTime.Text = objResourceManager.GetString("Menu_Reports_OverTime",ci);
        rbtnCompoff.Text = objResourceManager.GetString("Caption_CompOff",ci);
        rbtnOTCompOff.Text = objResourceManager.GetString("rbtn_OTCompOff",ci);
        lblFilter.Text = objResourceManager.GetString("lblFilter", ci);
        lbl_OT_Comp.Text = objResourceManager.GetString("Transaction_OverTime_Sanction", ci);

    }
    
    #endregion

    #region SupportFunctions
    /// <summary>
    /// Replaces the status items with five fixed English texts in the order All, Pending, Approved,
    /// Forwarded, Rejected. Each item's value equals its text, and this order differs from the one
    /// LoadStrings assumes.
    /// </summary>
    public void LoadLeaveStatus()
    {
        ddlOTStatus.Items.Clear();
        ddlOTStatus.Items.Insert(0, "All");
        ddlOTStatus.Items.Insert(1, "Pending");
        ddlOTStatus.Items.Insert(2, "Approved");
        ddlOTStatus.Items.Insert(3, "Forwarded");
        ddlOTStatus.Items.Insert(4, "Rejected");
    }
    #endregion

    #region Validatefromdate
    /// <summary>
    /// The From date is valid when it is today or earlier. For example, with today the 10th, a From
    /// date of the 11th gives ts.Days = 1 and fails, while the 10th gives 0 and passes.
    /// </summary>
    public void ValidateFromDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            strFromdate = txtFromDate.Text;
            // Throws a NullReferenceException if the session has no MDateFormat entry.
            gstrDateFormat = Session["MDateFormat"].ToString();
            // Converts the typed text from the user's format into a string that DateTime.Parse can
            // read.
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            DateTime frmDate1 = Convert.ToDateTime(DateTime.Today.Date);
            DateTime frmDate = DateTime.Parse(strFromdate);
            TimeSpan ts;
            ts = frmDate.Subtract(frmDate1);
            int i = ts.Days;
            if (i <= 0)
                e.IsValid = true;
            else
                e.IsValid = false;
        }
        catch (Exception ex)
        {
            // A date that cannot be parsed raises an exception here instead of marking the field
            // invalid.
            throw ex;
        }
    }
    #endregion

    #region ValidateToDate
    /// <summary>
    /// Applies the same rule to the To date: it passes only when the difference from today is 0
    /// days or less.
    /// </summary>
    public void ValidateToDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            gstrDateFormat = Session["MDateFormat"].ToString();
            strTodate = txtToDate.Text;
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            DateTime toDate1 = Convert.ToDateTime(DateTime.Today.Date);
            DateTime toDate = DateTime.Parse(strTodate);
            TimeSpan ts;
            ts = toDate.Subtract(toDate1);
            int i = ts.Days;
            if (i <= 0)
                e.IsValid = true;
            else
                e.IsValid = false;
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    #endregion

    #region Compare Todate
    /// <summary>
    /// Passes when To is on or after From, so equal dates give 0 and pass. For example, From the
    /// 5th and To the 4th gives -1 and fails. It only compares the two dates with each other, not
    /// with today.
    /// </summary>
    public void CompareDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            strFromdate = txtFromDate.Text;
            strTodate = txtToDate.Text;
            gstrDateFormat = Session["MDateFormat"].ToString();
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            DateTime toDate = DateTime.Parse(strTodate);
            DateTime frmDate = DateTime.Parse(strFromdate);
            TimeSpan ts;
            ts = toDate.Subtract(frmDate);
            int i = ts.Days;
            if (i >= 0)
                e.IsValid = true;
            else
                e.IsValid = false;
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    #endregion

    #region DataBind Dropdowns
    /// <summary>
    /// Binds the category list and then the type list in two separate blocks. If a result has no
    /// rows, the list keeps its markup items. Tables[0] is read without checking that a table
    /// exists.
    /// </summary>
    private void BindingEmployeeCategoryandType()
    {
        DataSet ds = new DataSet();
        try
        {
            ds = objEmployee.SelectCategoryDetailsEmployee("");
            if (ds != null)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddlEmpCatagory.DataSource = ds;
                    ddlEmpCatagory.DataTextField = "CategoryName";
                    ddlEmpCatagory.DataValueField = "CategoryId";
                    ddlEmpCatagory.DataBind();
                }
                ds.Dispose();
                // Each item, including any placeholder, gets its own text as a title attribute, so
                // long names show in full as a tooltip.
                foreach (ListItem Item in ddlEmpCatagory.Items)
                {
                    Item.Attributes.Add("title", Item.Text);
                }
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
        DataSet ds1 = new DataSet();
        try
        {
            ds1 = objEmployee.SelectTypeDetailsEmployee("");
            if (ds1 != null)
            {
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    ddlEmpType.DataSource = ds1;
                    ddlEmpType.DataTextField = "TypeName";
                    ddlEmpType.DataValueField = "TypeId";
                    ddlEmpType.DataBind();
                }
                ds1.Dispose();
                foreach (ListItem Item in ddlEmpType.Items)
                {
                    Item.Attributes.Add("title", Item.Text);
                }
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    #endregion

    #region UserRights
    private void UserRights()
    {
        // Asks for the view privilege on page 97 for the session's user group. A missing group id
        // converts to 0.
        DataSet ds = objCheckUser.checkRights(97, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");
        // An empty result means no view right, and Response.Redirect ends the current response, so
        // none of the page's later processing runs.
        if (ds.Tables[0].Rows.Count == 0)
            Response.Redirect("TransactionLandingPage.aspx");
    }
    #endregion
}
