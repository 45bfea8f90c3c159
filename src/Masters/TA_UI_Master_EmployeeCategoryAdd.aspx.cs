/*
 * Handles the page for adding an employee category: it checks the user's add rights, labels the
 * controls in the session's language and then saves a new category with its working-hour limits.
 * Page_Load runs on every request before the button events. It sets the resource manager and
 * culture that LoadStrings and btn_save_Click read later, and it picks either a three-field or a
 * five-field form depending on a license check. On save, the category name is checked for a
 * duplicate, the hour fields are parsed and range-checked, and only then is the row inserted and
 * the browser sent back to the category list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Reflection;
using System.Resources;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Base;
public class Masters_TA_UI_Master_EmployeeCategoryAdd_Angler : Base.BasePage
{
    protected Label lbl_Header;
    protected SiteMapPath site;
    protected Label lbl_IndicatesMandatoryFields;
    protected Label lblLoading;
    protected Panel pnlLoading;
    protected Panel pnlProgress;
    protected HiddenField hdnProgress;
    protected AjaxControlToolkit.ModalPopupExtender popupProgress;
    protected UpdatePanel upLeave;
    protected Label lbl_Category;
    protected TextBox txtCategory;
    protected RequiredFieldValidator RequiredFieldValidator3;
    protected Label lbl_MonToSatWorkHrs;
    protected TextBox txt_MonToSatWorkHrs;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected Label lbl_SatWorkHrs;
    protected TextBox txt_SatWorkHrs;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected HtmlGenericControl divSatWorkHrs;
    protected Label lbl_WeekdayWorkHrs;
    protected TextBox txt_WeekdayWorkHrs;
    protected RequiredFieldValidator RequiredFieldValidator4;
    protected Label lblArmisHrs;
    protected TextBox txt_ArmisHrs;
    protected RequiredFieldValidator RequiredFieldValidator5;
    protected HtmlGenericControl divArmisHrs;
    protected Label lblFlexibleTimings;
    protected RadioButton rbtnFlexibleYes;
    protected RadioButton rbtnFlexibleNo;
    protected LinkButton btn_save;
    protected LinkButton btn_Cancel;
    protected ValidationSummary ValidationSummary1;

    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    cls_Common objcommon = new cls_Common();
    int payrollConfig = 0;

    /// <summary>
    /// Set on each request in Page_Load from the session's language name and read by LoadStrings
    /// and by the save handler's alerts.
    /// </summary>
    ResourceManager rm;
    string strSetAlert = "";
    System.Globalization.CultureInfo ci;
    protected override void Page_Load(object sender, EventArgs e)
    {
        // The base page's load logic runs before this page's own setup.
        base.Page_Load(sender, e);

        string strLanguageSession = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strLanguageSession, Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // LoadStrings resets the mandatory-fields label on every request, so the count appended
        // below does not pile up across postbacks; it must stay before the license branch.
        LoadStrings(ci);
        // UserRights redirects a user who lacks add rights, which ends the request before the rest
        // of the setup runs.
        UserRights();
        txtCategory.Focus();

        if (!IsPostBack)
        {

            strSetAlert = strSetAlert + "<script language='javascript'>";
            strSetAlert = strSetAlert + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
            strSetAlert = strSetAlert + "</script>";
            // Passes the localized maximum-length message to the client function MaxLengthh, and
            // does so only on the first load.
            Page.RegisterStartupScript("MaxLengthh", strSetAlert);
            objcommon.menu("EmployeeMaster", "94");
        }

        // A result of 0 gives the reduced form with three mandatory fields. Any other value shows
        // all five fields.
        payrollConfig = objcommon.CheckPageExistsInLicense(185);
        if (payrollConfig == 0)
        {
            divSatWorkHrs.Style.Add("display", "none");
            divArmisHrs.Style.Add("display", "none");
            lbl_IndicatesMandatoryFields.Text = lbl_IndicatesMandatoryFields.Text + " (3 No.)";
            lbl_MonToSatWorkHrs.Text = rm.GetString("Master_Category_MondayToSaturday", ci);
            // The hidden Saturday and Armis fields are filled with 0 and 48 so that their TryParse
            // calls in btn_save_Click still succeed even though the user cannot see or edit them.
            txt_SatWorkHrs.Text = "0";
            txt_ArmisHrs.Text = "48";
        }
        else
        {
            lbl_IndicatesMandatoryFields.Text = lbl_IndicatesMandatoryFields.Text + " (5 No.)";
            lbl_MonToSatWorkHrs.Text = rm.GetString("Master_Category_MondayToSaturday_Angler", ci);
        }
    }
    private void UserRights()
    {
        // The same code, 94, is used for the menu call, and "addPrv" asks for add rights only. An
        // empty first table means no rights.
        ds_Checkuser = objCheckUser.checkRights(94, Convert.ToInt32(Session["userGroup_Id"]), "addPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("MasterLandingPage.aspx");
        }

    }
    protected void btn_save_Click(object sender, EventArgs e)
    {
        int catid = 0;
        // When the query string has no CatID, Convert.ToInt32 of null gives 0. Text that is not a
        // number throws.
        catid = Convert.ToInt32(Request.QueryString["CatID"]);
        // Doubles each single quote before the name is passed to the duplicate check. The insert
        // call repeats the same replacement on its own.
        string strcategory = Convert.ToString(txtCategory.Text.Trim().Replace("'", "''"));
        DataSet ds = new DataSet();
        CategoryEventData objEventData = new CategoryEventData();
        // The duplicate check runs before any field is validated, but its result is only used once
        // all range checks pass.
        ds = objEventData.CheckDuplicate("I", strcategory, catid);
        bool flexibleTimings = false;
        string minWorkHrs = Convert.ToString(txt_MonToSatWorkHrs.Text.Trim());
        string minWorkHrsPerDay = Convert.ToString(txt_WeekdayWorkHrs.Text.Trim());
        string[] words;
        // A colon is swapped for a dot, not converted to minutes, so "7:30" becomes 7.30, not 7.5.
        // Parsing follows the current thread culture, and empty or non-numeric text shows an alert.
        decimal minWorkHrsPerWeek, minimumWorkHrsPerDay, minArmisWorkHrsPerWeek, minSaturdayWorkHrsPerDay;
        if (!decimal.TryParse(minWorkHrs.Replace(':', '.'), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture, out minWorkHrsPerWeek)
            || !decimal.TryParse(minWorkHrsPerDay.Replace(':', '.'), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture, out minimumWorkHrsPerDay)
            || !decimal.TryParse(txt_ArmisHrs.Text.Trim(), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture, out minArmisWorkHrsPerWeek)
            || !decimal.TryParse(txt_SatWorkHrs.Text.Trim(), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture, out minSaturdayWorkHrsPerDay))
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('Please enter valid numeric Work Hrs');", true);
            return;
        }
        string strSetAlert;
        // Only the weekly total has a lower bound. For example, 170 fails the upper check, while
        // 168 is accepted.
        if (minWorkHrsPerWeek <= 0)
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('Minimum Mandatory Cumulative Work Hrs Per Week should not be Lesser than 0');", true);
           
        }
        else if (minWorkHrsPerWeek > 168)
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('Minimum Mandatory Cumulative Work Hrs Per Week should be Lesser than 168 Hrs');", true);
           
        }
        else
        {
            words = Convert.ToString(txt_WeekdayWorkHrs.Text.Trim()).Split(':');
            // The daily value has only an upper bound of 24, so 0 or a negative number passes. The
            // Saturday and Armis values are not range-checked at all.
            if (minimumWorkHrsPerDay > 24)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('Daily Minimum Working Hrs should be lesser than 24 Hrs');", true);
               
            }
            else
            {
                if (rbtnFlexibleYes.Checked == true)
                {
                    flexibleTimings = true;
                }

                // If the duplicate check returns no tables, neither the alert nor the save
                // happens, and the page returns silently.
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Alert_EmployeeCategoryalreadyexists", ci) + "');", true);
                        
                    }
                    else
                    {
                        // Sends the parsed decimals, the Yes radio state and the logged-in
                        // employee's session id. The order of the decimal arguments differs from
                        // the order they are parsed in, so keep it aligned with
                        // InsertUpdate_Angler.
                        objEventData.InsertUpdate_Angler("I", txtCategory.Text.Trim().Replace("'", "''"), Convert.ToString(Session["EmpAutoID"]), catid, flexibleTimings, minWorkHrsPerWeek, minSaturdayWorkHrsPerDay, minimumWorkHrsPerDay,minArmisWorkHrsPerWeek);

                        strSetAlert = "";
                        strSetAlert = strSetAlert + "<script language='javascript'>";
                        strSetAlert = strSetAlert + "alert('" + rm.GetString("Alert_EmployeeCategorysavedsuccessfully", ci) + "');";
                        strSetAlert = strSetAlert + "location.replace('TA_UI_Master_EmployeeCategorylist.aspx');";
                        strSetAlert = strSetAlert + "</script>";
                        
                        // The script already contains its own script tags, so addScriptTags is
                        // false. location.replace moves to the list page without adding the form
                        // to the browser history.
                        System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strSetAlert, false);

                    }
                }

            }

        }

        
    }
    /// <summary>
    /// Every label, button and validator text comes from rm in the given culture. The two buttons
    /// get leading non-breaking spaces before their text.
    /// </summary>
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        lbl_Category.Text = rm.GetString("Master_Category", ci);
        lbl_Header.Text = rm.GetString("Master_Category", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        lbl_WeekdayWorkHrs.Text = rm.GetString("Master_Category_WeekDay", ci);
        btn_save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        RequiredFieldValidator3.ErrorMessage = rm.GetString("Validator_EnterCategory", ci);
        lblFlexibleTimings.Text = rm.GetString("FlexibleTimings", ci);
        rbtnFlexibleYes.Text = rm.GetString("Yes", ci);
        // The No option uses the "Grid_False" resource string rather than its own key.
        rbtnFlexibleNo.Text = rm.GetString("Grid_False", ci);
        lbl_SatWorkHrs.Text = rm.GetString("Master_Category_Saturday", ci);
        lblArmisHrs.Text = rm.GetString("Master_Category_ArmisMinWorkHrs", ci);

    }
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        // Leaves the form without saving or validating; any values already typed are discarded.
        Response.Redirect("TA_UI_Master_EmployeeCategorylist.aspx");
    }
}
