/*
 * A Web Forms page that collects employee filters (name, id, category, type, date range and a
 * flexible-hours choice) and shows the matching results in a popup page loaded into an iframe
 * inside a modal. Page_Load runs on every request: on the first load it also binds the category
 * and type lists. On every request it rebuilds the resource manager, relabels the controls,
 * registers client alert texts and rechecks the user's rights. Custom validators check the dates
 * against today and against each other. The view button then checks the selected company's shift
 * settings before building the popup URL.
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
using System.Security.Cryptography;
using System.Text;
using System.Net.Mail;
using Microsoft.Reporting.WebForms;
using System.Reflection;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Web.Services;
using System.Web.UI.DataVisualization.Charting;
public partial class Organization_Settings_Organization_EmployeeFlexiEligible : Base.BasePage
{
    /// <summary>
    /// Used only by UserRights, which runs on every request and redirects users who lack the right.
    /// </summary>
    private Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    HeaderInformation hdrTable = new HeaderInformation();
    GetReports rptEmp = new GetReports();
    Rpt_Common rptcommon = new Rpt_Common();
    cls_Common objCommon = new cls_Common();
    EmployeeEventData objEmployee = new EmployeeEventData();
    /// <summary>
    /// rm and ci are set in Page_Load on every request; button handlers run after Page_Load, so
    /// they can rely on both being ready.
    /// </summary>
    private System.Resources.ResourceManager rm;
    /// <summary>
    /// Scratch values shared by the three date validators; each validator overwrites them, so
    /// nothing carries over between calls.
    /// </summary>
    private string strFromdate, gstrDateFormat, strTodate;
    private CultureInfo ci;
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        if (!Page.IsPostBack)
        {
            // Copies the session date format into a hidden field so it reaches the rendered page.
            Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
            base.CheckPages(0);
            // Binding only on the first load lets postbacks keep the user's selections through
            // view state instead of resetting the lists.
            BindingEmployeeCategoryandType();
            txtEmployeeName.Focus();
            objCommon.menu("EmployeeMaster", "103");
        }

        String str = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource set is chosen by the language name held in session, so LoadStrings and
        // every alert text below depend on this line running first.
        rm = new System.Resources.ResourceManager(str, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // Runs on every request, so labels follow a language change at once; it indexes Items[0]
        // of both lists, which must therefore hold at least one item.
        LoadStrings(ci);
        string scriptString = "";
        scriptString += "<script language='javascript'>";
        scriptString = scriptString + "SetAlertMessages('" + rm.GetString("Alert_EnterToDate", ci) + "');";
        scriptString = scriptString + "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','" + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','" + rm.GetString("Alert_Invalidyearentry", ci) + "','" + rm.GetString("Alert_Invalidmonthentry", ci) + "','" + rm.GetString("Alert_Invaliddateentry", ci) + "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','" + rm.GetString("Alert_Entertime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "','" + rm.GetString("Alert_Invalidtimeformat1", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "');";
        scriptString += "</script>";
        Page.RegisterStartupScript("SetAlertMessages", scriptString);
        // Placed after the script registration, so a user without rights is redirected on any
        // request, postback or not.
        UserRights();
    }

    private void UserRights()
    {
        // Asks for the add privilege on module 103, the same module number passed to the menu call
        // on first load.
        ds_Checkuser = objCheckUser.checkRights(103, Convert.ToInt32(Session["userGroup_Id"]), "addPrv");

        // Assumes checkRights returns at least one table; an empty first table means no right was
        // granted.
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {

            Response.Redirect("OrganizationLandingPage.aspx");

        }
    }
    private void LoadStrings(CultureInfo ci)
    {
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);
        lblEmployeeDetailsReport.Text = rm.GetString("Flexi_Heading", ci);
        lblEmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lblEmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblEmpCategory.Text = rm.GetString("Master_Category", ci);
        lblEmpType.Text = rm.GetString("Master_Type", ci);
        lblTimePeriod.Text = rm.GetString("Reports_TimePeriod", ci);
        lblFrom.Text = rm.GetString("email_FromDate", ci);
        lblTo.Text = rm.GetString("email_ToDate", ci);

        cus_FromDate.ErrorMessage = rm.GetString("", ci);
        cus_ToDate.ErrorMessage = rm.GetString("", ci);
        cus_ComToDate.ErrorMessage = rm.GetString("", ci);
        // Item 0 acts as the placeholder entry; it is relabelled with the localized "Select" text.
        ddlEmpCatagory.Items[0].Text = rm.GetString("Select", ci);
        ddlEmpType.Items[0].Text = rm.GetString("Select", ci);
        lblFilter.Text = rm.GetString("lblFilter", ci);
        lblSelect.Text = rm.GetString("FlexibleTimings", ci);
        rdby2n.Text = rm.GetString("ShiftSetting_Yes", ci);
        rdbn2y.Text = rm.GetString("ShiftSetting_No", ci);
        rdbAll.Text = rm.GetString("ExportData_All", ci);
        lbl_FlexibleHours.Text = rm.GetString("Caption_FlexibleHoursApplicability", ci);
    }

    /// <summary>
    /// Fills the category and type lists from the employee data layer. A null data set or an empty
    /// table leaves a list with its declared items. Each item then gets a title attribute equal to
    /// its text, which browsers show as a tooltip.
    /// </summary>
    private void BindingEmployeeCategoryandType()
    {

        DataSet dsEmplanguages = new DataSet();
        dsEmplanguages = objEmployee.SelectCategoryDetailsEmployee("");

        if (dsEmplanguages != null)
        {
            if (dsEmplanguages.Tables[0].Rows.Count > 0)
            {
                ddlEmpCatagory.DataSource = dsEmplanguages;
                ddlEmpCatagory.DataTextField = "CategoryName";
                ddlEmpCatagory.DataValueField = "CategoryId";
                ddlEmpCatagory.DataBind();
            }
            dsEmplanguages.Dispose();
            foreach (ListItem li in ddlEmpCatagory.Items)
            {
                li.Attributes.Add("title", li.Text);
            }
        }

        DataSet ds = new DataSet();
        ds = objEmployee.SelectTypeDetailsEmployee("");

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
            foreach (ListItem li in ddlEmpType.Items)
            {
                li.Attributes.Add("title", li.Text);
            }
        }
    }
    /// <summary>
    /// Rejects a from date later than today. The text is first converted from the session's
    /// MDateFormat by DateConvertion, then parsed. If today is the 10th and the from date is the
    /// 12th, Days is 2 and the date fails. Any exception leaves e.IsValid as the validator set it.
    /// </summary>
    public void ValidateFromDate(object s, ServerValidateEventArgs e)
    {
        try
        {

            strFromdate = txtFromDate.Text;
            gstrDateFormat = Session["MDateFormat"].ToString();
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            DateTime datefrom = Convert.ToDateTime(DateTime.Today.Date);
            DateTime dateTo = DateTime.Parse(strFromdate);
            TimeSpan dt = dateTo.Subtract(datefrom);
            int seldateFrom = dt.Days;
            if (seldateFrom > 0)
                e.IsValid = false;
            else
                e.IsValid = true;
        }
        catch
        {
        }
    }

    /// <summary>
    /// Same rule as ValidateFromDate, applied to the to date: a date after today fails and today
    /// itself passes.
    /// </summary>
    public void ValidateToDate(object s, ServerValidateEventArgs e)
    {

        try
        {
            gstrDateFormat = Session["MDateFormat"].ToString();
            strTodate = txtToDate.Text;
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            DateTime datefrom = Convert.ToDateTime(DateTime.Today.Date);
            DateTime dateTo = DateTime.Parse(strTodate);
            TimeSpan ts = dateTo.Subtract(datefrom);
            int days = ts.Days;
            if (days > 0)
                e.IsValid = false;
            else
                e.IsValid = true;





        }
        catch
        {
        }
    }
    /// <summary>
    /// Requires the to date on or after the from date. From the 5th to the 5th gives 0 days and
    /// passes; from the 5th to the 3rd gives -2 and fails. A parse or conversion error leaves
    /// e.IsValid unchanged.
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
            DateTime dateTo = DateTime.Parse(strTodate);
            DateTime datefrom = DateTime.Parse(strFromdate);
            TimeSpan dt = dateTo.Subtract(datefrom);

            int seldateFrom = dt.Days;
            if (seldateFrom >= 0)
                e.IsValid = true;
            else
                e.IsValid = false;
        }
        catch
        {
        }
    }

    protected void btn_View_Click(object sender, EventArgs e)
    {

        // Page.IsValid is false when any validator above set IsValid to false, so no popup is
        // opened for bad dates.
        if (!Page.IsValid)
        {
            return;
        }
        bool blnCompany = true;
        int isFlexible = 0;
        // A missing or zero parentLevelId means no company is selected; the user only gets an
        // alert.
        if (Session["parentLevelId"] == null)
        {
            blnCompany = false;


        }
        else if (Convert.ToInt32(Session["parentLevelId"]) == 0)
        {
            blnCompany = false;


        }





        if (!blnCompany)
        {
            string scriptString1 = "<script language='javascript'>";
            scriptString1 = scriptString1 + "alert('" + rm.GetString("Alert_SelectCompany", ci) + "');";
            scriptString1 += "</script>";
            Page.RegisterStartupScript("SelectCompany", scriptString1);
        }
        else
        {
            // isFlexible becomes 1 for Yes and 2 for No, and stays 0 when neither is checked,
            // which is the All choice.
            if (rdby2n.Checked)
            {
                isFlexible = 1;
            }
            if (rdbn2y.Checked)
            {
                isFlexible = 2;
            }

            String Node = "";

            rptcommon = new Rpt_Common();
            Node = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
            org_levelsEventData org = new org_levelsEventData();

            // Loads the parent levels of the selected level; LevelID of the first row is taken as
            // the company id, and stays 0 when no row comes back.
            org.GetOrgParentLevels_FromID(Convert.ToInt16(Session["parentLevelId"]));
            DataSet dtlevel = new DataSet();
            dtlevel = org.GetOrgParentLevels();
            int intcompid = 0;
            if (dtlevel != null)
            {
                if (dtlevel.Tables[0].Rows.Count > 0)
                {
                    intcompid = Convert.ToInt32(dtlevel.Tables[0].Rows[0]["LevelID"].ToString());

                }
            }
            int intisFlexible = 0, intCompshift = 0;
            ShiftSettingsEventData objshift = new ShiftSettingsEventData();
            DataSet ds = new DataSet();
            ds = objshift.GetShiftSettingsByComId(intcompid);
            // intisFlexible becomes 1 only when the first settings row has IsFlexible whose text
            // is "True"; a missing row, DBNull or any other value leaves it 0.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows[0]["IsFlexible"] != DBNull.Value)
                {
                    if (Convert.ToString(ds.Tables[0].Rows[0]["IsFlexible"]) == "True")
                    {
                        intisFlexible = 1;
                    }
                }
            }

            // Only the Yes choice is blocked when the company has no flexible hours; No and All
            // still open the popup.
            if (intisFlexible == 0 && isFlexible == 1)
            {
                string scriptString = "<script language='javascript' type='text/javascript'>";
                scriptString = scriptString + "alert('" + rm.GetString("Alert_Flexible_hours_not_set_to_the_Company", ci) + "');";
                scriptString += " </script>";
                Page.RegisterStartupScript("closeScript", scriptString);
            }
            else
            {
                string scriptString = "<script language='javascript'>";


                // Points the iframe, found by its rendered client id, at the popup page and passes
                // every filter in the query string. Free-text fields are URL-encoded; the list
                // values and parentLevelId go in as they are.
                scriptString += "document.getElementById('ctl00_BodyContentPH_iframePopup').src = 'Organization_EmployeeFlexiPopup.aspx?isFlexible="
                        + isFlexible
                       + "&EmpId="
                              + HttpUtility.UrlEncode(txtEmployeeId.Text)
                        + "&EmpName="
                             + HttpUtility.UrlEncode(txtEmployeeName.Text)
                           + "&EmpCategory="
                             + ddlEmpCatagory.SelectedValue
                           + "&EmpType="
                             + ddlEmpType.SelectedValue
                           + "&FromDate="
                             + HttpUtility.UrlEncode(txtFromDate.Text)
                           + "&ToDate="
                             + HttpUtility.UrlEncode(txtToDate.Text)

                         + "&parentLevelId="
                             + Session["parentLevelId"]
                         + "';";

                // Opens the modal only after the DOM is ready, so the iframe and the modal markup
                // exist when the script runs.
                scriptString += "$(document).ready(function(){$('#myModal').modal('show');});";
                scriptString += "</script>";
                // Shares the "SelectCompany" key with the alert branch, but only one of the two
                // branches registers on a given request.
                Page.RegisterStartupScript("SelectCompany", scriptString);
            }



        }
    }


    /// <summary>
    /// Registers through ScriptManager rather than Page, so Loaddropdown() also runs after a
    /// partial postback.
    /// </summary>
    protected void btnPageButton_Click(object sender, EventArgs e)
    {

        System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "Loaddropdown();"
      , true);


    }
}
