/*
 * Code-behind for a page that edits an existing employee category identified by the CatID query
 * string. Every request checks modify rights for page 94, loads localized labels, and shows or
 * hides the Saturday and weekly-statutory hour fields depending on whether the licence includes
 * page 185. The first request fills the form from CategoryEventData.SelectCategory. Saving parses
 * and range-checks the hours, rejects a name that already exists, and calls InsertUpdate_Angler
 * with mode "U". After saving, a startup script alerts and returns to the category list.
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

public partial class Masters_TA_UI_Master_EmployeeCategoryModify_Angler : Base.BasePage
{
    #region Define
    /// <summary>
    /// Rights lookup object; UserRights fills ds_Checkuser from it on every request.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    cls_Common objcls_Common = new cls_Common();
    DataSet ds_Checkuser = new DataSet();
    /// <summary>
    /// Zero means the licence lacks page 185, which switches the form to the reduced set of three
    /// mandatory fields.
    /// </summary>
    int payrollConfig = 0;
    /// <summary>
    /// Built in Page_Load from the session's active language, so every GetString call below depends
    /// on Page_Load having run first.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
    /// <summary>
    /// Starts null on each request; the += in Page_Load works because concatenating null with a
    /// string yields the string.
    /// </summary>
    private string strSetAlert;
    #endregion

    /// <summary>
    /// Order matters: rm must exist before LoadStrings, and LoadStrings must reset the
    /// mandatory-fields label before the licence branch appends its count, or the suffix would
    /// repeat.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        string strActiveLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strActiveLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);
        // Runs on postbacks too, so a user without modify rights is redirected even when posting
        // back.
        UserRights();

        // This branch also runs on postback before btn_save_Click. Without the licence, the hidden
        // Saturday and weekly-statutory boxes are reset to "0" and "48" every time, so those
        // values are what get saved.
        payrollConfig = objcls_Common.CheckPageExistsInLicense(185);
        if (payrollConfig == 0)
        {
            divSatWorkHrs.Style.Add("display", "none");
            divArmisHrs.Style.Add("display", "none");

            lbl_IndicatesMandatoryFields.Text = lbl_IndicatesMandatoryFields.Text + " (3 No.)";
            lbl_MonToSatWorkHrs.Text = rm.GetString("Master_Category_MondayToSaturday", ci);
            txt_SatWorkHrs.Text = "0";
            txt_ArmisHrs.Text = "48";
        }
        else // For Payroll Management
        {
            lbl_IndicatesMandatoryFields.Text = lbl_IndicatesMandatoryFields.Text + " (5 No.)";
            lbl_MonToSatWorkHrs.Text = rm.GetString("Master_Category_MondayToSaturday_Angler", ci);
        }

        // Form values load only on the first request; on postback the view state keeps the user's
        // edits.
        if (!IsPostBack)
        {
            if (Request.QueryString["CatID"] != null)
            {
                int CatID = Convert.ToInt32(Request.QueryString["CatID"]);
                CategoryEventData ecd = new CategoryEventData();
                DataSet ds_emp = new DataSet();

                ds_emp = ecd.SelectCategory(CatID);

                if (ds_emp != null)
                {
                    if (ds_emp.Tables.Count > 0)
                    {
                        if (ds_emp.Tables[0].Rows.Count > 0)
                        {
                            // The form is filled only when the category name is not DBNull;
                            // otherwise the fields stay as set above.
                            if (ds_emp.Tables[0].Rows[0]["CategoryName"] != DBNull.Value)
                            {
                                txtCategory.Text = Convert.ToString(ds_emp.Tables[0].Rows[0]["CategoryName"]);
                                txt_MonToSatWorkHrs.Text = Convert.ToString(ds_emp.Tables[0].Rows[0]["MonToSat_WorkHrs"]);
                                txt_WeekdayWorkHrs.Text = Convert.ToString(ds_emp.Tables[0].Rows[0]["WeekDay_WorkHrs"]);
                                txt_SatWorkHrs.Text = Convert.ToString(ds_emp.Tables[0].Rows[0]["Sat_WorkHrs"]);
                                txt_ArmisHrs.Text = Convert.ToString(ds_emp.Tables[0].Rows[0]["ARMIS_WorkHrs"]);

                                if (Convert.ToBoolean(ds_emp.Tables[0].Rows[0]["IsFlexible"]))
                                {
                                    rbtnFlexibleYes.Checked = true;
                                }
                                else
                                {
                                    rbtnFlexibleNo.Checked = true;
                                }

                                // Registers a script built from txtCategory so the loaded name is
                                // selected when the page opens.
                                string strSelectScript = objcls_Common.SelectAll(txtCategory);
                                RegisterStartupScript("SelectScript", strSelectScript);
                            }
                        }
                    }
                }
            }

            txtCategory.Focus();
            // Registers the MaxLengthh client call with the localized maximum-length message.
            strSetAlert += "<script language='javascript'>";
            strSetAlert += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
            strSetAlert += "</script>";
            Page.RegisterStartupScript("MaxLengthh", strSetAlert);

            objcls_Common.menu("EmployeeMaster", "94");
        }
    }

    /// <summary>
    /// Checks modify privilege for page 94 and the session's user group; no returned rows means no
    /// access.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(94, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }

    /// <summary>
    /// Does nothing without CatID. Each failing path registers one "Alert" script and leaves the
    /// form as it is. Examples: Mon–Sat "0" gives the first alert, "170" gives the second, and
    /// weekday "25" gives the third; weekday hours have only an upper bound.
    /// </summary>
    protected void btn_save_Click(object sender, EventArgs e)
    {
        if (Request.QueryString["CatID"] != null)
        {
            int CatID = Convert.ToInt32(Request.QueryString["CatID"]);
            // Single quotes are doubled before the duplicate check. The save call repeats the same
            // trim and replacement on the raw text.
            string Name = Convert.ToString(txtCategory.Text.Trim().Replace("'", "''"));
            bool IsFlexible = false;
            string monSatWorkHrs = Convert.ToString(txt_MonToSatWorkHrs.Text.Trim());
            string weekDayWorkHrs = Convert.ToString(txt_WeekdayWorkHrs.Text.Trim());

            // A value such as "8:30" becomes 8.30 rather than 8.5, so the minutes are stored as
            // hundredths of an hour. Text that does not parse as a decimal in the current culture
            // shows an alert before any range check runs.
            decimal MonSatWorkHrs, WeekDayWorkHrs, SatWorkHrs, ARMIS;
            if (!decimal.TryParse(monSatWorkHrs.Replace(':', '.'), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture, out MonSatWorkHrs)
                || !decimal.TryParse(weekDayWorkHrs.Replace(':', '.'), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture, out WeekDayWorkHrs)
                // Saturday and weekly-statutory hours take the same ':' replacement but are never
                // range-checked, unlike the two fields above.
                || !decimal.TryParse(txt_SatWorkHrs.Text.Trim().Replace(':', '.'), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture, out SatWorkHrs)
                || !decimal.TryParse(txt_ArmisHrs.Text.Trim().Replace(':', '.'), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture, out ARMIS))
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('Please enter valid numeric Work Hrs');", true);
                return;
            }

            if (MonSatWorkHrs <= 0)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('Minimum Mandatory Cumulative Work Hrs Per Week should not be Lesser than 0');", true);
            }
            else if (MonSatWorkHrs > 168)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('Minimum Mandatory Cumulative Work Hrs Per Week should be Lesser than 168 Hrs');", true);
            }
            else
            {
                if (WeekDayWorkHrs > 24)
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('Daily Minimum Working Hrs should be lesser than 24 Hrs');", true);
                }
                else
                {
                    if (rbtnFlexibleYes.Checked == true)
                    {
                        IsFlexible = true;
                    }

                    DataSet dsDuplicate = new DataSet();
                    CategoryEventData ce = new CategoryEventData();
                    // Duplicate check in update mode; passing CatID lets the service tell this
                    // category apart from others with the same name.
                    dsDuplicate = ce.CheckDuplicate("U", Name, CatID);
                    // If the call returns no tables, nothing is saved and no message is shown.
                    if (dsDuplicate.Tables.Count > 0)
                    {
                        if (dsDuplicate.Tables[0].Rows.Count > 0)
                        {
                            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Alert_EmployeeCategoryalreadyexists", ci) + "');", true);
                        }
                        else
                        {
                            // Session EmpAutoID is passed as the employee making the change.
                            ce.InsertUpdate_Angler("U", txtCategory.Text.Trim().Replace("'", "''"), Convert.ToString(Session["EmpAutoID"]), CatID, IsFlexible,
                                MonSatWorkHrs, SatWorkHrs, WeekDayWorkHrs, ARMIS);

                            // This local hides the strSetAlert field. The script carries its own
                            // tags, so it is registered with addScriptTags false, and
                            // location.replace returns to the list after the alert.
                            string strSetAlert = "";
                            strSetAlert += "<script language='javascript'>";
                            strSetAlert += "alert('" + rm.GetString("Alert_EmployeeCategorysavedsuccessfully", ci) + "');";
                            strSetAlert += "location.replace('TA_UI_Master_EmployeeCategorylist.aspx');";
                            strSetAlert += "</script>";
                            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strSetAlert, false);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets every translatable label. It must run before Page_Load appends the mandatory count,
    /// because it overwrites lbl_IndicatesMandatoryFields.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_Category.Text = rm.GetString("Master_Category", ci);
        lbl_WeekdayWorkHrs.Text = rm.GetString("Master_Category_WeekDay", ci);
        lbl_Header.Text = rm.GetString("Master_Category", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        // The two non-breaking spaces pad the button text.
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btn_save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        RequiredFieldValidator3.ErrorMessage = rm.GetString("Validator_EnterCategory", ci);
        lblFlexibleTimings.Text = rm.GetString("FlexibleTimings", ci);

        rbtnFlexibleYes.Text = rm.GetString("Yes", ci);
        // The "No" option takes its text from the Grid_False resource key.
        rbtnFlexibleNo.Text = rm.GetString("Grid_False", ci);

        lbl_SatWorkHrs.Text = rm.GetString("Master_Category_Saturday", ci);
        lblArmisHrs.Text = rm.GetString("Master_Category_ArmisMinWorkHrs", ci);
    }

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        // Leaves without saving; any edits on the form are discarded.
        Response.Redirect("TA_UI_Master_EmployeeCategorylist.aspx");
    }
}
