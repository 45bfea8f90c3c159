/*
 * Lets a user view and save two yearly caps, the maximum number of global holidays and of
 * restricted holidays, for the active year. Page_Load builds the resource manager from the session
 * language, localizes the page text, fills the inputs on first load, reads the active year and its
 * id, translates month names in the year label and then applies the user group's rights. The
 * fields rm and ci are set in Page_Load on every request, and every later method reads them. A
 * save goes through btn_Add_Click, which checks the entered caps against holidays already defined
 * before inserting them under the YearSettingId read earlier in the same request.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Globalization;
using System.Threading;
using System.Resources;
using System.Reflection;
using BusinessAccessLayer;


public partial class Organization_Settings_Organization_HolidaySetting : Base.BasePage
{
    HolidaySettingsEventData objHolidaysettings = new HolidaySettingsEventData();
    YearSettingsEventData objYearSettingsEventData = new YearSettingsEventData();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    DataSet ds_HolidaySetting = new DataSet();
    cls_Common objcommon = new cls_Common();
    /// <summary>
    /// Set in Page_Load, which runs before the click handler, so a save uses the year that is
    /// active now; stays 0 when there is no active year row or its id is null.
    /// </summary>
    int YearSettingId;
    /// <summary>
    /// Written only in btn_Add_Click, with the number of restricted holidays already defined.
    /// </summary>
    int count;

    ResourceManager rm;
    CultureInfo ci;

    protected override void Page_Load(object sender, System.EventArgs e)
    {

        base.Page_Load(sender, e);
        if (!IsPostBack)
        {
            // The same page number is passed to checkRights in UserRights, so the two must stay in
            // step.
            CheckPages(52);//to perform PageVisisblity Check
            objcommon.menu("Configuration", "52");//menu path
        }
        //To Retrieve Resource file
        string strActiveLangResource = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strActiveLangResource, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);
        // Rebuilt on every request because the confirm text depends on the session language. Page
        // validators run first; if they pass, the postback happens only when the user confirms,
        // and otherwise it is cancelled.
        btn_Add.OnClientClick = "if(Page_ClientValidate()) return confirm('" + rm.GetString("Alert_AreyousureChangeHolidaySettings", ci) + "');return false;";
        // Filled only on first load so that values a user typed are not overwritten on postback.
        if (!IsPostBack)
            HolidaySettings();
        txt_GolbalHoliday.Focus();
        //Get ActiveYearSetting Id for Save (holiday Settings)
        DataSet dsYearSettingActiveFlag = objYearSettingsEventData.GetActiveYearSettings();
        // Server processing goes on when no active year exists; the startup script alerts and then
        // sends the browser to the year settings page, and YearSettingId stays 0.
        if (dsYearSettingActiveFlag.Tables[0].Rows.Count > 0)
        {
            if (dsYearSettingActiveFlag.Tables[0].Rows[0]["YearSetting"] != DBNull.Value)
            {
                lbl_ActiveYear.Text = "Year : " + dsYearSettingActiveFlag.Tables[0].Rows[0]["YearSetting"].ToString();
            }
            if (dsYearSettingActiveFlag.Tables[0].Rows[0]["YearSettings_Id"] != DBNull.Value)
            {
                YearSettingId = Convert.ToInt32(dsYearSettingActiveFlag.Tables[0].Rows[0]["YearSettings_Id"]);
            }
        }
        else
        {
            string alert = "";
            alert += "<script language='javascript'>";
            alert += "alert('" + rm.GetString("Alert_DefineYearSettinginOrganizationSettings", ci) + "');location.replace('../Organization Settings/Organization_YearSetting.aspx')";
            alert += "</script>";
            Page.RegisterStartupScript("AlertHolidaySetting", alert);
        }
        // The label's own text is passed back, so the month names are translated in place.
        GetYearSetting(lbl_ActiveYear.Text);
        //set the user rights
        UserRights();
    }

   
    #region getyearsetting
    /// <summary>
    /// Each English month name found in the text is replaced in turn, January through December,
    /// with that month's resource string for the current culture. Replace swaps every occurrence,
    /// so "Year : April - March" becomes the prefix followed by both localized names. The "Year : "
    /// prefix is not translated. A null or empty input clears the label.
    /// </summary>
    public void GetYearSetting(string ActiveYearSetting)
    {
        string ActiveYear = ActiveYearSetting;
        if (ActiveYear != null && ActiveYear != "")
        {
            lbl_ActiveYear.Text = ActiveYear;
            //for switching language of the year
            if (lbl_ActiveYear.Text.Contains("January"))
            {
                lbl_ActiveYear.Text = lbl_ActiveYear.Text.Replace("January", rm.GetString("January", ci));
            }

            if (lbl_ActiveYear.Text.Contains("February"))
            {
                lbl_ActiveYear.Text = lbl_ActiveYear.Text.Replace("February", rm.GetString("February", ci));
            }

            if (lbl_ActiveYear.Text.Contains("March"))
            {
                lbl_ActiveYear.Text = lbl_ActiveYear.Text.Replace("March", rm.GetString("March", ci));
            }

            if (lbl_ActiveYear.Text.Contains("April"))
            {
                lbl_ActiveYear.Text = lbl_ActiveYear.Text.Replace("April", rm.GetString("April", ci));
            }
            
            if (lbl_ActiveYear.Text.Contains("May"))
            {
                lbl_ActiveYear.Text = lbl_ActiveYear.Text.Replace("May", rm.GetString("May", ci));
            }

            if (lbl_ActiveYear.Text.Contains("June"))
            {
                lbl_ActiveYear.Text = lbl_ActiveYear.Text.Replace("June", rm.GetString("June", ci));
            }
            
            if (lbl_ActiveYear.Text.Contains("July"))
            {
                lbl_ActiveYear.Text = lbl_ActiveYear.Text.Replace("July", rm.GetString("July", ci));
            }

            if (lbl_ActiveYear.Text.Contains("August"))
            {
                lbl_ActiveYear.Text = lbl_ActiveYear.Text.Replace("August", rm.GetString("August", ci));
            }

            if (lbl_ActiveYear.Text.Contains("September"))
            {
                lbl_ActiveYear.Text = lbl_ActiveYear.Text.Replace("September", rm.GetString("September", ci));
            }

            if (lbl_ActiveYear.Text.Contains("October"))
            {
                lbl_ActiveYear.Text = lbl_ActiveYear.Text.Replace("October", rm.GetString("October", ci));
            }

            if (lbl_ActiveYear.Text.Contains("November"))
            {
                lbl_ActiveYear.Text = lbl_ActiveYear.Text.Replace("November", rm.GetString("November", ci));
            }

            if (lbl_ActiveYear.Text.Contains("December"))
            {
                lbl_ActiveYear.Text = lbl_ActiveYear.Text.Replace("December", rm.GetString("December", ci));
            }
        }
        else
        {
            lbl_ActiveYear.Text = string.Empty;
        }
    }
    #endregion getyearsetting

    #region Holiday Settings
    /// <summary>
    /// Shows how many global and yearly holidays are already defined, then copies the stored
    /// maximums from the first row into the inputs. Any exception is swallowed, so the labels and
    /// inputs keep their earlier text. btn_Add_Click later parses lbl_GlobalHoliday as an integer.
    /// </summary>
    private void HolidaySettings()
    {
        try
        {
            lbl_GlobalHoliday.Text = Convert.ToString(objHolidaysettings.GetNumberofGlobalHolidays());
            lbl_Yearly.Text =Convert.ToString(objHolidaysettings.GetNumberofYearlyHolidays());
            //Get the Data Set 
            ds_HolidaySetting = objHolidaysettings.GetHolidaySettings();
            //set the values in the textbox
            if (ds_HolidaySetting.Tables[0].Rows.Count > 0)
            {
                //assign the dataset value to textbox
                txt_GolbalHoliday.Text = Convert.ToString(ds_HolidaySetting.Tables[0].Rows[0]["Global_Maxdays"]);
                txt_YearlyHoliday.Text = Convert.ToString(ds_HolidaySetting.Tables[0].Rows[0]["Yearly_Maxdays"]);
            }
            
        }
        catch
        {
        }
    }
    #endregion Holiday Settings

    #region COMMON methods

    /// <summary>
    /// Empties both inputs and puts focus back on the global field.
    /// </summary>
    private void ClearTextbox()
    {
        txt_GolbalHoliday.Text = "";
        txt_YearlyHoliday.Text = "";
        txt_GolbalHoliday.Focus();
    }

    //set the resource values
    private void LoadStrings(CultureInfo ci)
    {
        lbl_Header.Text = rm.GetString("Menu_OrganizationSettings_HolidaySetting", ci);
        lbl_maxGolbalHoliday.Text = rm.GetString("HolidaySetting_MaxNoOfGlobalHolidays", ci);
        lbl_MaxRestrictedHoliday1.Text = rm.GetString("HolidaySetting_MaxNoOfRestrictedHolidays", ci);
        lbl_definedGlobalholiday.Text = rm.GetString("HolidaySetting_NoOfDefinedGlobalHolidays", ci);
        lbl_definedRestrictedHoliday.Text = rm.GetString("HolidaySetting_NoOfDefinedRestrictedHolidays", ci);
        lblPerYear.Text = rm.GetString("Label_PerYear", ci);
        lblPerYear2.Text = rm.GetString("Label_PerYear", ci);
        // The resource text is prefixed with two non-breaking spaces.
        btn_Add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        rngValidateGlobalHoliday.ErrorMessage = rm.GetString("Validator_rngValidateGlobalHoliday", ci);
        rngValidateRestrictedHoliday.ErrorMessage = rm.GetString("Validator_rngValidateRestrictedHoliday", ci);
        //Req Field
        RequiredFieldValidator1.ErrorMessage = rm.GetString("ReqField_GlobalHoliday_HolidaySettings", ci);
        RequiredFieldValidator2.ErrorMessage = rm.GetString("ReqField_RestrictedHoliday_HolidaySettings", ci);
        // Range Field
        rngValidateGlobalHoliday.ErrorMessage = rm.GetString("Validator_rngValidateGlobalHoliday", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);

    }
    #endregion COMMON methods

    #region SetUserRights
    /// to set the user rights if only view its set in visible as true to other buttons visible as false
   
    public void UserRights()
    {
        try
        {
            // A missing userGroup_Id in session converts to 0.
            ds_Checkuser = objCheckUser.checkRights(52, Convert.ToInt32(Session["userGroup_Id"]), "");

                if (ds_Checkuser.Tables[0].Rows.Count > 0)
                {
                    // A null or zero view right sends the user to the landing page. So does the
                    // case with no rights row at all.
                    if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 0)
                    {
                        Response.Redirect("OrganizationLandingPage.aspx");
                    }
                    // Save is shown only when the add right is exactly 1; null or any other value
                    // hides it.
                    if (ds_Checkuser.Tables[0].Rows[0]["addPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["addPrv"]) == 1)
                    {
                        btn_Add.Visible = true;
                    }
                    else
                    {
                        btn_Add.Visible = false;
                    }
                }
                else
                {
                    Response.Redirect("OrganizationLandingPage.aspx");
                }
        }
        catch
        {

        }
    }
    #endregion

    /// <summary>
    /// Nothing is saved when either cap is below what is already defined. For example, with 10
    /// global holidays defined and 8 entered, the first check fails and only the error text is
    /// shown. The restricted count comes fresh from the business layer on every click, not from the
    /// label.
    /// </summary>
    protected void btn_Add_Click(object sender, EventArgs e)
    {
        string ConSuccessAlert;
        if (Convert.ToInt32(lbl_GlobalHoliday.Text) > Convert.ToInt32(txt_GolbalHoliday.Text))
        {
            lblError.Text = rm.GetString("HolidaySetting_NoOfMaxGlobalHolidays_NoOfDefinedGlobalHolidays", ci);
            
        }
        // if setting is less than defined restricted holidays then not save
        else if ((count = objHolidaysettings.GetNumberOfRestrictedHolidaysCount()) > Convert.ToInt32(txt_YearlyHoliday.Text))
        {
            lblError.Text = rm.GetString("HolidaySetting_Restricted_Holidays_InUse", ci);
           
        }
        else
        {
          
            // Convert.ToInt16 throws OverflowException for values outside the Int16 range; this
            // catch turns that, or any insert failure, into the error label text.
            try
            {
                //For save and update the Holidaysetting 
                objHolidaysettings.InsertHolidaySettings((int)Convert.ToInt16(txt_GolbalHoliday.Text), (int)Convert.ToInt16(txt_YearlyHoliday.Text),YearSettingId);

                // Clears an error left by an earlier failed attempt.
                lblError.Text = "";

                //Alert when successfullySaved
                ConSuccessAlert = "alert('" + rm.GetString("Alert_Holiday_Setting_Saved_Successfully", ci) + "');location.replace('Organization_HolidaySetting.aspx');";
                Page.ClientScript.RegisterStartupScript(this.GetType(), "alertBox", ConSuccessAlert, true);
                
            }
            catch (Exception ex)
            {
                lblError.Text = ex.Message;
            }
        }
    }

   

    
}
