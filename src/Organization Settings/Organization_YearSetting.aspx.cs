/*
 * Lets a user list the stored year settings, create a new one from a start month and year to an
 * end month and year, pick one as the active setting, or delete one. Page_Load runs on every
 * request: it loads localized strings, sends client alert texts, applies the user's rights, and
 * fills the month and year drop-downs and the list of settings only on first load. The button
 * handlers check the drop-down choices, go through YearSettingsEventData for all storage, and
 * publish the active setting's text to Session and to the application Cache under
 * "ActiveYearSetting". Month names are stored and compared in English and are translated only for
 * display.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Resources;
using System.Threading;

/// <summary>
/// Implements IRequiresSessionState because the page reads and writes Session on every request: the
/// language path, the site map provider, the user group, the employee id and the active setting id
/// and dates.
/// </summary>
public class Organization_Settings_Organization_YearSetting : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    protected Label lbl_header;
    protected SiteMapPath site;
    protected Label lbl_ActiveYear;
    protected Label lbl_currentyear;
    protected ListBox lst_Currentyear;
    protected LinkButton btn_Createyear;
    protected LinkButton btn_SetCurrentyear;
    protected LinkButton btn_DeleteYear;
    protected Label lbl_startmonth;
    protected DropDownList ddlStartMonth;
    protected DropDownList ddlStartYear;
    protected Label lbl_EndMonth;
    protected DropDownList ddlEndMonth;
    protected DropDownList ddlEndYear;
    protected CheckBox chkHoliday;
    protected CheckBox chkShift;
    protected Label lblWeeklyOffDays;
    protected CheckBoxList lstWeeklyOffDays;
    protected CheckBox ChbMonday;
    protected CheckBox ChbTuesday;
    protected CheckBox ChbWednesday;
    protected CheckBox ChbThuday;
    protected CheckBox ChbFriday;
    protected CheckBox ChbSaturday;
    protected CheckBox ChbSunday;
    protected HtmlGenericControl pnlWeekOff;
    protected LinkButton btn_Add;
    protected LinkButton btn_Cancel;
    protected HiddenField hdnSelectedYear;
    protected HiddenField hdnActiveYear;

    /// <summary>
    /// One data-access object that every handler uses to read, insert, update and delete year
    /// settings.
    /// </summary>
    YearSettingsEventData objYearSettingsEventData = new YearSettingsEventData();
    private Cls_CheckUser objCheckUser = new Cls_CheckUser();
    private DataSet ds_Checkuser = new DataSet();
    DemoVersion objDemoVersion = new DemoVersion();
    cls_Common objCommon = new cls_Common();
   
    /// <summary>
    /// Built fresh in each Page_Load from the session language, so any method that reads localized
    /// text must run after Page_Load has set it.
    /// </summary>
    private ResourceManager rm;
    /// <summary>
    /// Set from the thread culture in Page_Load and passed to every rm.GetString call made later in
    /// the request.
    /// </summary>
    private System.Globalization.CultureInfo ci;

    /// <summary>
    /// YearsettingId is set only by the delete handler from the list selection. ActiveYearsettingId
    /// is set only in the add handler, from Session, and stays 0 when that session key is absent.
    /// </summary>
    private int YearsettingId, ActiveYearsettingId;
    protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }
    /// <summary>
    /// The order of steps matters: the resource manager must exist before any text is read, the
    /// rights check can redirect before any lists are built, and the lists must be filled before
    /// SetCurrentYear selects values in them.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        if (!Page.IsPostBack)
        {
            // The page access check and the menu highlight run only on first load, not on
            // postbacks.
            CheckPages(50);
            objCommon.menu("Configuration", "50");
        }
        // The session value is the base name of a resource set in the App_GlobalResources
        // assembly, and every localized string on the page comes from it.
        string strRMPath = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strRMPath, System.Reflection.Assembly.Load("App_GlobalResources"));
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        string strscript = "";
        strscript = strscript + "<script language='javascript'>";
        // Sends thirteen localized messages to the client function SetAlertMessages. The arguments
        // are positional, so changing their order changes which message the client uses for each
        // check.
        strscript = strscript + "SetAlertMessages('" +
            rm.GetString("Alert_Select_Start_Month", ci) + "','" +
            rm.GetString("Alert_Select_Start_Year", ci) + "','" +
            rm.GetString("Alert_Select_End_Month", ci) + "','" +
            rm.GetString("Alert_Select_End_Year", ci) + "','" +
            rm.GetString("Alert_Start_Year_should_not_be_greater_than_End_Year", ci) + "','" +
            rm.GetString("YearSetting_StartMonthGreaterThanEndMonth", ci) + "','" +
            rm.GetString("Alert_Invalid_Year_Setting", ci) + "','" +
            rm.GetString("Alert_Select_a_Year_to_Delete", ci) + "','" +
            rm.GetString("Alert_Selected_year_already_set_as_current_year", ci) + "','" +
            rm.GetString("Alert_AreYouSureToSaveYearSetting", ci) + "','" +
            rm.GetString("Alert_AreYouSureToDeleteTheSelectedYearSetting", ci) + "','" +
            rm.GetString("Alert_AreYouSureToSetTheSelectedYearAsCurrentYear", ci) + "','" +
            rm.GetString("Alert_Theyearcreationexceedsthelimitof12months", ci) + "');";
        strscript = strscript + "</script>";
        Page.RegisterStartupScript("SetAlertMessages", strscript);

        // The culture is taken from the current thread, and LoadStrings and every handler that
        // runs after this point use it.
        ci = Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);
        // Runs on every request, including postbacks, so a user whose rights are withdrawn is
        // redirected on the next click.
        UserRights();

        if (!IsPostBack)
        {
            // The month and year lists must be filled before SetCurrentYear assigns SelectedValue
            // on them, and loadyearsettings must bind the list before SetCurrentYear selects the
            // active id in it.
            AddStartMonthNames(ddlStartMonth);
            AddStartYearsList();
            AddEndYearsList();
            AddEndMonthNames();
            loadyearsettings();
            SetCurrentYear();
        }
        // Runs on every request. On a postback the label text comes back from view state and is
        // translated again; for example "Year : April … - March …" gets the resource strings for
        // April and March.
        GetYearSetting(lbl_ActiveYear.Text);
        // Returning the result of confirm from onclick means that choosing Cancel in the dialog
        // stops the Save postback.
        btn_Add.Attributes.Add("onclick", "javascript:return confirm('" + rm.GetString("Alert_AreyouChangeYearSetting", ci) + "')");

    }
    /// <summary>
    /// Swaps each English month name in the given text for its resource string, checking in
    /// calendar order. Each check tests the text as already changed by the checks before it.
    /// </summary>
    public void GetYearSetting(string ActiveYearSetting)
    {
        // When the text is null or empty the label is cleared instead of translated.
        if (ActiveYearSetting != null && ActiveYearSetting != "")
        {
            lbl_ActiveYear.Text = ActiveYearSetting;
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
    //
    // Procedure to add End Month Names to the drop-down list
    //

    private void AddEndMonthNames()
    {
        int i;
        // Day and month are both 1, so the string parses the same under month-first and day-first
        // cultures. AddMonths(i) then steps through the twelve months so that the "MMMM" format
        // yields each month name in turn.
        DateTime currentDate = Convert.ToDateTime("1/1/2000");
        // The placeholder is added at index 0 through Insert(int, string), which makes its value
        // the same as its localized text rather than a month number.
        ddlEndMonth.Items.Insert(0, rm.GetString("Select", ci));
        for (i = 0; i <= 11; i++)
        {
            DateTime newDate = currentDate.AddMonths(i);
            ListItem item = new ListItem();
            item.Text = newDate.ToString("MMMM");
            // Only English month names produced by the thread culture match a case and get
            // translated. Under any other culture the name the culture produced is kept as it is.
            switch (item.Text)
            {
                case "January":
                    item.Text = rm.GetString("January", ci);
                    break;
                case "February":
                    item.Text = rm.GetString("February", ci);
                    break;
                case "March":
                    item.Text = rm.GetString("March", ci);
                    break;
                case "April":
                    item.Text = rm.GetString("April", ci);
                    break;
                case "May":
                    item.Text = rm.GetString("May", ci);
                    break;
                case "June":
                    item.Text = rm.GetString("June", ci);
                    break;
                case "July":
                    item.Text = rm.GetString("July", ci);
                    break;
                case "August":
                    item.Text = rm.GetString("August", ci);
                    break;
                case "September":
                    item.Text = rm.GetString("September", ci);
                    break;
                case "October":
                    item.Text = rm.GetString("October", ci);
                    break;
                case "November":
                    item.Text = rm.GetString("November", ci);
                    break;
                case "December":
                    item.Text = rm.GetString("December", ci);
                    break;
            }
            // Values run from "1" to "12" (i = 0 gives "1" for January). These are the same
            // numbers that Monthvalue returns and that the add handler's switches turn back into
            // English names.
            item.Value = Convert.ToString(i + 1);

            ddlEndMonth.Items.Add(item);
        }
    }

    //
    // Procedure to add Start Month Names to the drop-down list
    //

    private void AddStartMonthNames(DropDownList ddlStartMonth)
    {
        int i;
        DateTime currentDate = Convert.ToDateTime("1/1/2000");
        // The placeholder's value is its localized text, as in the end-month list.
        ddlStartMonth.Items.Insert(0, rm.GetString("Select", ci));

        for (i = 0; i <= 11; i++)
        {
            DateTime newDate = currentDate.AddMonths(i);
            ListItem item = new ListItem();
            item.Text = newDate.ToString("MMMM");
            // Same translation as the end-month list: only English month names are replaced with
            // resource strings.
            switch (item.Text)
            {
                case "January":
                    item.Text = rm.GetString("January", ci);
                    break;
                case "February":
                    item.Text = rm.GetString("February", ci);
                    break;
                case "March":
                    item.Text = rm.GetString("March", ci);
                    break;
                case "April":
                    item.Text = rm.GetString("April", ci);
                    break;
                case "May":
                    item.Text = rm.GetString("May", ci);
                    break;
                case "June":
                    item.Text = rm.GetString("June", ci);
                    break;
                case "July":
                    item.Text = rm.GetString("July", ci);
                    break;
                case "August":
                    item.Text = rm.GetString("August", ci);
                    break;
                case "September":
                    item.Text = rm.GetString("September", ci);
                    break;
                case "October":
                    item.Text = rm.GetString("October", ci);
                    break;
                case "November":
                    item.Text = rm.GetString("November", ci);
                    break;
                case "December":
                    item.Text = rm.GetString("December", ci);
                    break;
            }
            item.Value = Convert.ToString(i + 1);

            ddlStartMonth.Items.Add(item);
        }
    }

    //
    // Procedure to add Years to the Start Year list
    //

    private void AddStartYearsList()
    {
        int thisYear;
        int startYear;
        int endYear;

        // The window is the current year plus and minus ten, which gives twenty-one years after
        // the placeholder. A stored setting whose year falls outside this window has no item to
        // select.
        startYear = DateTime.Now.Year - 10;
        endYear = DateTime.Now.Year + 10;

        ddlStartYear.Items.Insert(0, rm.GetString("Select", ci));
        for (thisYear = startYear; thisYear <= endYear; thisYear++)
            ddlStartYear.Items.Add(thisYear.ToString());
    }

    //
    // Procedure to add Years to the End Year list
    //

    private void AddEndYearsList()
    {
        int thisYear;
        int startYear;
        int endYear;

        // The same twenty-one-year window as the start-year list, so both lists always offer the
        // same years.
        startYear = DateTime.Now.Year - 10;
        endYear = DateTime.Now.Year + 10;
        ddlEndYear.Items.Insert(0, rm.GetString("Select", ci));
        for (thisYear = startYear; thisYear <= endYear; thisYear++)
            ddlEndYear.Items.Add(thisYear.ToString());
    }

    //
    // Procedure to Set Current Year
    //
    private void SetCurrentYear()
    {
        // Copies the first row of the active setting into the list, the hidden field, the four
        // drop-downs and the header label.
        int monthVal = 0;

        DataSet dsYearSettings = objYearSettingsEventData.GetActiveYearSettings();
        if (dsYearSettings.Tables[0].Rows.Count > 0)
        {
            if (dsYearSettings.Tables[0].Rows[0]["YearSettings_Id"] != DBNull.Value)
            {
                // Selecting by id needs loadyearsettings to have bound the list first. Copying the
                // id into hdnActiveYear is how the code below knows whether an active setting
                // exists.
                lst_Currentyear.SelectedValue = dsYearSettings.Tables[0].Rows[0]["YearSettings_Id"].ToString();
                hdnActiveYear.Value = lst_Currentyear.SelectedValue;
            }
            //
            //  Set the corresponding values
            //

            if (dsYearSettings.Tables[0].Rows[0]["StartMonth"] != DBNull.Value)
            {
                // The stored month is an English name. Monthvalue turns it into the drop-down
                // value, for example "October" into 10, and an unknown name gives 0, which no
                // month item carries.
                monthVal = Monthvalue(dsYearSettings.Tables[0].Rows[0]["StartMonth"].ToString());
                ddlStartMonth.SelectedValue = monthVal.ToString();
            }
            if (dsYearSettings.Tables[0].Rows[0]["EndMonth"] != DBNull.Value)
            {
                monthVal = Monthvalue(dsYearSettings.Tables[0].Rows[0]["EndMonth"].ToString());
                ddlEndMonth.SelectedValue = monthVal.ToString();
            }
            if (dsYearSettings.Tables[0].Rows[0]["StartYear"] != DBNull.Value)
            {
                ddlStartYear.SelectedValue = dsYearSettings.Tables[0].Rows[0]["StartYear"].ToString();
            }
            if (dsYearSettings.Tables[0].Rows[0]["EndYear"] != DBNull.Value)
            {
                ddlEndYear.SelectedValue = dsYearSettings.Tables[0].Rows[0]["EndYear"].ToString();
            }
            if (dsYearSettings.Tables[0].Rows[0]["YearSetting"] != DBNull.Value)
            {
                // The "Year : " prefix is added here, and GetYearSetting later translates the
                // month names inside this text.
                lbl_ActiveYear.Text = "Year : " + dsYearSettings.Tables[0].Rows[0]["YearSetting"].ToString();
            }
        }
        // With no active setting the Set-as-current button is disabled and its client click
        // handler is removed.
        if (hdnActiveYear.Value == "")
        {
            btn_SetCurrentyear.Enabled = false;
            btn_SetCurrentyear.OnClientClick = null;
        }
        else
            btn_SetCurrentyear.Enabled = true;
    }

    //
    // Procedure to load labels from Resource File.
    //

    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        // Uses its ci parameter, which shadows the field; Page_Load passes the field, so the two
        // hold the same culture.
        lbl_header.Text = rm.GetString("UserGroups_YearSetting", ci);
        lbl_currentyear.Text = rm.GetString("YearSetting_CurrentYear", ci);
        lbl_startmonth.Text = rm.GetString("YearSetting_StartMonthAndYear", ci);
        lbl_EndMonth.Text = rm.GetString("YearSetting_EndMonthAndYear", ci);
        // The non-breaking spaces leave a gap between the button's icon area and its text.
        btn_Add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Cancel", ci);
        btn_Createyear.Text = "&nbsp;&nbsp;" + rm.GetString("btn_CreateYear", ci);
        btn_SetCurrentyear.Text = "&nbsp;&nbsp;" + rm.GetString("btn_SetasCurrentYear", ci);
        btn_DeleteYear.Text = "&nbsp;&nbsp;" + rm.GetString("btn_DeleteYearSettingYear", ci);
        chkHoliday.Text = rm.GetString("chkShiftHoliday", ci);
        chkShift.Text = rm.GetString("chkShiftCarryForward", ci);
        lblWeeklyOffDays.Text = rm.GetString("ShiftAllocationWeeklyOffDaysYrsSettings", ci);
        ChbMonday.Text = rm.GetString("Monday", ci);
        ChbTuesday.Text = rm.GetString("Tuesday", ci);
        ChbWednesday.Text = rm.GetString("Wednesday", ci);
        ChbThuday.Text = rm.GetString("Thursday", ci);
        ChbFriday.Text = rm.GetString("Friday", ci);
        ChbSaturday.Text = rm.GetString("Saturday", ci);
        ChbSunday.Text = rm.GetString("Sunday", ci);
    }

    //
    // To return the Month numeric value
    //

    private int Monthvalue(string monthName)
    {
        // Accepts only English month names and matches them case-sensitively; for example "March"
        // gives 3. Any other text, including a translated name, falls through and returns 0.
        int val = 0;
        switch (monthName)
        {
            case "January":
                val = 1;
                break;
            case "February":
                val = 2;
                break;
            case "March":
                val = 3;
                break;
            case "April":
                val = 4;
                break;
            case "May":
                val = 5;
                break;
            case "June":
                val = 6;
                break;
            case "July":
                val = 7;
                break;
            case "August":
                val = 8;
                break;
            case "September":
                val = 9;
                break;
            case "October":
                val = 10;
                break;
            case "November":
                val = 11;
                break;
            case "December":
                val = 12;
                break;
        }
        return val;
    }
    //
    //Procedure to load the existing year settings
    //
    protected void loadyearsettings()
    {
        try
        {
            DataSet dsyearsettings = new DataSet();
            dsyearsettings = objYearSettingsEventData.GetYearsettings();

            // Each item shows the setting's text and carries its YearSettings_Id as the value,
            // which the set-current and delete handlers read back.
            lst_Currentyear.DataTextField = "YearSetting";
            lst_Currentyear.DataValueField = "YearSettings_Id";
            lst_Currentyear.DataSource = dsyearsettings.Tables[0];
            lst_Currentyear.DataBind();
            // Setting the tooltip 
            foreach (ListItem li in lst_Currentyear.Items)
            {
                // The title attribute shows the full setting text on hover.
                li.Attributes.Add("title", li.Text);
            }

        }
        catch
        {
        }
    }
    //
    //Procedure to update year setting
    //

    protected void UpdateYearSetting()
    {
        try
        {
            // The selected id must fit in the Int16 range, up to 32767, because Convert.ToInt16
            // throws for larger values. SetCurrentYear then reads the active setting back, so the
            // list, the hidden field and the drop-downs show the new state.
            objYearSettingsEventData.UpdateYearSettingId(Convert.ToInt16(lst_Currentyear.SelectedValue));
            SetCurrentYear();
        }
        catch
        {
        }
    }

    //
    // Method to set From Date
    //
    private string setFromDate(int StartMonth, int StartYear)
    {
        // Builds the first day of the month in month/day/year order; for example month 4 and year
        // Y give "4/1/Y".
        string strFromDate = StartMonth.ToString() + "/" + "1" + "/" + StartYear.ToString();
        return strFromDate;
    }
    //
    //method to set todate
    //

    private string setToDate(int EndMonth, int EndYear)
    {
        // DaysInMonth takes leap years into account: month 2 gives "2/29/Y" in a leap year and
        // "2/28/Y" otherwise, and month 3 gives "3/31/Y". The format matches setFromDate.
        string day = System.DateTime.DaysInMonth(EndYear, EndMonth).ToString();
        string ToDate = EndMonth.ToString() + "/" + day + "/" + EndYear.ToString();
        return ToDate;
    }

    //Enable/Disable Buttons on UserRights

    public void UserRights()
    {
        try
        {
            // Looks up the rights row for this page's id and the user group held in Session.
            ds_Checkuser = objCheckUser.checkRights(50, Convert.ToInt32(Session["userGroup_Id"]), "");

            if (ds_Checkuser.Tables[0].Rows.Count > 0)
            {
                // Only an explicit 0 in viewPrv sends the user away; a DBNull view flag lets them
                // stay.
                if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 0)
                {
                    // Response.Redirect(url) ends the response by raising ThreadAbortException.
                    // The catch below catches it, but the runtime raises it again at the end of
                    // the catch block, so the redirect still takes effect.
                    Response.Redirect("OrganizationLandingPage.aspx");
                }
                // Each flag shows its button only when it is exactly 1: addPrv controls Create,
                // deletePrv controls Delete and modifyPrv controls Set-as-current. A DBNull or any
                // other value hides the button.
                if (ds_Checkuser.Tables[0].Rows[0]["addPrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["addPrv"]) == 1)
                {
                    btn_Createyear.Visible = true;
                }
                else
                    btn_Createyear.Visible = false;

                if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1)
                {
                    btn_DeleteYear.Visible = true;
                }
                else
                    btn_DeleteYear.Visible = false;

                if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1)
                {
                    btn_SetCurrentyear.Visible = true;
                }
                else
                    btn_SetCurrentyear.Visible = false;
            }
            else
            {
                // A user group with no rights row for this page is redirected the same way as one
                // without view rights.
                Response.Redirect("OrganizationLandingPage.aspx");
            }
        }
        catch
        {

        }
    }

    //
    // Event to add year to database
    //
    protected void btn_Add_Click(object sender, EventArgs e)
    {
        string scriptstr = "";

        // Searches the LicenseFile folder next to this page's folder for .lic files. When there
        // are several, it uses the last path that GetFiles returned.
        string[] findfile = System.IO.Directory.GetFiles(Server.MapPath(@"../LicenseFile"), "*.lic");
        int FileCount = findfile.Length;
        if (FileCount > 0)
        {
            string FileName = findfile[FileCount - 1].ToString();

            // Reads the whole file as text, then closes the reader before the stream.
            System.IO.FileStream fs = new System.IO.FileStream(FileName, System.IO.FileMode.Open);
            System.IO.StreamReader sr = new System.IO.StreamReader(fs);
            string l_content = sr.ReadToEnd();
            sr.Close();
            fs.Close();
            string Content;
            try
            {
                // If decryption throws, the user sees a license alert and is sent to the index
                // page, and nothing is saved.
                Content = Encryption.Decrypt(l_content, "");
            }
            catch
            {
                scriptstr = "<script language='javascript' type='text/javascript'>";
                scriptstr = scriptstr + "alert('" + rm.GetString("Alert_Licenseinformationarenotcorrect", ci) + "');";
                scriptstr += "location.href='../Index.aspx';";
                scriptstr += " </script>";
                Page.RegisterStartupScript("AlertLicInfoNotCorrect", scriptstr);
                return;
            }
        }
        else
        {
            bool bCheckYearSettingCount = false;
            bCheckYearSettingCount = objDemoVersion.DVCheckYearSetting();
            bCheckYearSettingCount = true;

            if (bCheckYearSettingCount)
            {
            }
            else
            {
                scriptstr = "<script language='javascript' type='text/javascript'>";
                scriptstr = scriptstr + "alert('" + rm.GetString("Aler_This_is_Demo_Version_Cannot_create_more_years", ci) + "');";
                scriptstr += " </script>";
                Page.RegisterStartupScript("setScript", scriptstr);
                return;
            }
        }

        string strResult = "";

        // When the start year is after the end year, the handler only shows an alert and saves
        // nothing.
        if (Convert.ToInt32(ddlStartYear.SelectedValue) > Convert.ToInt32(ddlEndYear.SelectedValue))
        {
            strResult = rm.GetString("YearSetting_StartYearGreaterThanEndYear", ci);
            Page.ClientScript.RegisterStartupScript(this.GetType(), "alertBox", "alert('" + strResult + "');", true);
        }
        else
        {
            // In the same year the start month must be strictly before the end month. Equal months
            // are also rejected with the same message, so month 4 to month 4 fails while month 1
            // to month 12 is accepted.
            if (Convert.ToInt32(ddlStartYear.SelectedValue) == Convert.ToInt32(ddlEndYear.SelectedValue))
            {
                if (Convert.ToInt32(ddlStartMonth.SelectedValue) > Convert.ToInt32(ddlEndMonth.SelectedValue))
                {
                    strResult = rm.GetString("YearSetting_StartMonthGreaterThanEndMonth", ci);
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "alertBox", "alert('" + strResult + "');", true);
                    return;
                }
                else if (Convert.ToInt32(ddlStartMonth.SelectedValue) == Convert.ToInt32(ddlEndMonth.SelectedValue))
                {
                    strResult = rm.GetString("YearSetting_StartMonthGreaterThanEndMonth", ci);
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "alertBox", "alert('" + strResult + "');", true);
                    return;
                }
            }
            // For example, start month 4 of Y1 and end month 3 of Y2 give "4/1/Y1" and "3/31/Y2".
            // These strings are used for the existence check, the insert and the shift allocation.
            string setonFromDate = setFromDate(Convert.ToInt32(ddlStartMonth.SelectedValue), Convert.ToInt32(ddlStartYear.SelectedValue));
            string setonToDate = setToDate(Convert.ToInt32(ddlEndMonth.SelectedValue), Convert.ToInt32(ddlEndYear.SelectedValue));

            char cSetCurrentYear = 'P';
            // A count above zero stops the insert and shows the already-exists alert.
            int count = objYearSettingsEventData.CheckYearSettingExists(setonFromDate, setonToDate, cSetCurrentYear, 0);

            if (count > 0)
            {
                scriptstr = "";
                scriptstr += "<script language='javascript'>";
                scriptstr = scriptstr + "alert('" + rm.GetString("Alert_Year_Already_Exists", ci) + "');";
                scriptstr += "</script>";
                Page.RegisterStartupScript("AlertYearSettingExists", scriptstr);
            }
            else
            {
                string smstartMonth = string.Empty, smendMonth = string.Empty;
                int iResult;

                try
                {
                    // Turns the numeric month value back into its English name, because stored
                    // month names are English and Monthvalue and GetYearSetting depend on that.
                    switch (ddlStartMonth.SelectedValue)
                    {
                        case "1":
                            smstartMonth = "January";
                            break;
                        case "2":
                            smstartMonth = "February";
                            break;
                        case "3":
                            smstartMonth = "March";
                            break;
                        case "4":
                            smstartMonth = "April";
                            break;
                        case "5":
                            smstartMonth = "May";
                            break;
                        case "6":
                            smstartMonth = "June";
                            break;
                        case "7":
                            smstartMonth = "July";
                            break;
                        case "8":
                            smstartMonth = "August";
                            break;
                        case "9":
                            smstartMonth = "September";
                            break;
                        case "10":
                            smstartMonth = "October";
                            break;
                        case "11":
                            smstartMonth = "November";
                            break;
                        case "12":
                            smstartMonth = "December";
                            break;

                    }

                    switch (ddlEndMonth.SelectedValue)
                    {
                        case "1":
                            smendMonth = "January";
                            break;
                        case "2":
                            smendMonth = "February";
                            break;
                        case "3":
                            smendMonth = "March";
                            break;
                        case "4":
                            smendMonth = "April";
                            break;
                        case "5":
                            smendMonth = "May";
                            break;
                        case "6":
                            smendMonth = "June";
                            break;
                        case "7":
                            smendMonth = "July";
                            break;
                        case "8":
                            smendMonth = "August";
                            break;
                        case "9":
                            smendMonth = "September";
                            break;
                        case "10":
                            smendMonth = "October";
                            break;
                        case "11":
                            smendMonth = "November";
                            break;
                        case "12":
                            smendMonth = "December";
                            break;
                    }

                    // The years come from the item text, which is the same as the value in the
                    // year lists. Session["EmpAutoID"] must be set, or ToString throws. iResult is
                    // used below, and the follow-up inserts run only when it is above zero.
                    iResult = objYearSettingsEventData.InsertYearsettingDetails(smstartMonth,
                        Convert.ToInt32(ddlStartYear.SelectedItem.Text), smendMonth,
                        Convert.ToInt32(ddlEndYear.SelectedItem.Text), setonFromDate, setonToDate, Session["EmpAutoID"].ToString());

                    // The active setting id comes from Session when one has been set there;
                    // otherwise the field keeps 0.
                    if (Session["YearSettingsId"] != null)
                    {
                        ActiveYearsettingId = Convert.ToInt16(Session["YearSettingsId"]);
                    }

                    if (chkHoliday.Checked && iResult > 0)
                    {
                        // Receives the current active setting id together with the result of the
                        // insert.
                        objYearSettingsEventData.AutoInsertHoliday(ActiveYearsettingId, iResult);
                    }

                    if (chkShift.Checked && iResult > 0)
                    {
                        String sWeeklyOffDays = string.Empty;

                        // Builds the day codes from Sunday = 1 to Saturday = 7. Every code except
                        // Sunday's is followed by a comma, so Saturday and Sunday give "7,1",
                        // Saturday alone gives "7,", and no box checked gives an empty string.
                        if (ChbMonday.Checked) sWeeklyOffDays = sWeeklyOffDays + "2" + ",";
                        if (ChbTuesday.Checked) sWeeklyOffDays = sWeeklyOffDays + "3" + ",";
                        if (ChbWednesday.Checked) sWeeklyOffDays = sWeeklyOffDays + "4" + ",";
                        if (ChbThuday.Checked) sWeeklyOffDays = sWeeklyOffDays + "5" + ",";
                        if (ChbFriday.Checked) sWeeklyOffDays = sWeeklyOffDays + "6" + ",";
                        if (ChbSaturday.Checked) sWeeklyOffDays = sWeeklyOffDays + "7" + ",";
                        if (ChbSunday.Checked) sWeeklyOffDays = sWeeklyOffDays + "1";


                        // Passes the end-date string, the insert result, the session's user group
                        // name, the literal "0", the employee id and the off-day codes.
                        objYearSettingsEventData.AutoInsertShiftAllocation(setonToDate, iResult, Convert.ToString(Session["UserGroupName"]),
                            Convert.ToString(0), Session["EmpAutoID"].ToString(), sWeeklyOffDays);
                    }
                }
                catch (Exception exp)
                {
                    throw exp;
                }

                // Builds the English display form "StartMonth StartYear - EndMonth EndYear", the
                // same format as the set-current handler.
                string strActiveYearSetting = smstartMonth + " " + ddlStartYear.SelectedItem.Text + " - " + smendMonth + " " + ddlEndYear.SelectedItem.Text;
                string oldActiveYearSetting = Convert.ToString(Cache["ActiveYearSetting"]);
                // The cache entry is written only when no active-setting text is cached yet, so
                // saving a new year never replaces a cached active setting.
                if (oldActiveYearSetting == string.Empty)
                {
                    // The TimeSpan arguments are days, hours, minutes, seconds and milliseconds,
                    // so the sliding expiry equals the session timeout in minutes. There is no
                    // absolute expiry, and NotRemovable keeps the entry from being evicted under
                    // memory pressure.
                    TimeSpan expires = new TimeSpan(0, 0, HttpContext.Current.Session.Timeout, 0, 0);
                    System.Web.HttpContext.Current.Cache.Remove("ActiveYearSetting");
                    HttpContext.Current.Cache.Insert("ActiveYearSetting", strActiveYearSetting, null,
                            DateTime.MaxValue, expires, System.Web.Caching.CacheItemPriority.NotRemovable, null);
                }
                // location.replace reloads the page with a fresh GET and adds no history entry, so
                // Page_Load's first-load path rebuilds every list with the new setting.
                string Savealert = "alert('" + rm.GetString("Alert_Year_Setting_Saved_Successfully", ci) + ".');location.replace('Organization_YearSetting.aspx');";
                Page.ClientScript.RegisterStartupScript(this.GetType(), "alertBox", Savealert, true);
            }
        }
    }


    //
    //Event to set the current year
    //
    protected void btn_SetCurrentyear_Click1(object sender, EventArgs e)
    {
        // Does nothing when no list item is selected.
        if (lst_Currentyear.SelectedValue != "" && lst_Currentyear.SelectedValue != null)
        {
            // Stores the selected id as active first, then reads the active setting back through
            // cls_Common so that Session and the Cache reflect what was stored.
            UpdateYearSetting();
            cls_Common c1 = new cls_Common();
            DataSet result1 = new DataSet();
            string strActiveYearSetting = string.Empty;
            string syear = string.Empty, smonth = string.Empty, eyear = string.Empty, emonth = string.Empty;
            result1 = c1.GetYearsetting();
            if (result1.Tables[0].Rows.Count > 0)
            {
                // Later requests in this session, including the add handler's holiday step, read
                // the active id and its date range from these keys.
                Session["YearSettingsId"] = Convert.ToInt32(result1.Tables[0].Rows[0]["YearSettings_Id"]);

                Session["YearSettingFromDate"] = Convert.ToString(result1.Tables[0].Rows[0]["YearSettingFromDate"]);
                Session["YearSettingToDate"] = Convert.ToString(result1.Tables[0].Rows[0]["YearSettingToDate"]);

                syear = result1.Tables[0].Rows[0]["StartYear"].ToString();
                smonth = result1.Tables[0].Rows[0]["StartMonth"].ToString();
                eyear = result1.Tables[0].Rows[0]["EndYear"].ToString();
                emonth = result1.Tables[0].Rows[0]["EndMonth"].ToString();
                // Uses the same "Month Year - Month Year" text as the add handler, so the
                // comparison with the cached value is like for like.
                strActiveYearSetting = smonth + " " + syear + " - " + emonth + " " + eyear;
                string oldActiveYearSetting = Convert.ToString(Cache["ActiveYearSetting"]);
                // The cache entry is replaced only when the text changes, with a sliding expiry
                // equal to the session timeout and no eviction.
                if (strActiveYearSetting != oldActiveYearSetting)
                {
                    TimeSpan expires = new TimeSpan(0, 0, HttpContext.Current.Session.Timeout, 0, 0);
                    System.Web.HttpContext.Current.Cache.Remove("ActiveYearSetting");
                    HttpContext.Current.Cache.Insert("ActiveYearSetting", strActiveYearSetting, null,
                         DateTime.MaxValue, expires, System.Web.Caching.CacheItemPriority.NotRemovable, null);
                }
            }
            else
            {
            }

            string scriptstr = "";
            scriptstr = "";
            scriptstr += "<script language='javascript'>";
            // Confirms the change, then reloads the page so the list and the drop-downs show the
            // new active setting.
            scriptstr = scriptstr + "alert('" + rm.GetString("Alert_Year_setting_has_been_changed", ci) + "');location.replace('Organization_YearSetting.aspx');";
            scriptstr += "</script>";
            Page.RegisterStartupScript("AlertYearSettingExists", scriptstr);
        }
    }
    //
    //Event to cancel the operation
    //

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        // Redirecting to the same page discards every unsaved drop-down and checkbox choice and
        // runs the first-load path again.
        Response.Redirect("Organization_YearSetting.aspx");
    }
    //
    // Event to Delete Year setting
    //
    protected void btn_DeleteYear_Click(object sender, EventArgs e)
    {
        bool deleted = false;
        // A list item must be selected, because an empty SelectedValue makes Convert.ToInt32
        // throw.
        YearsettingId = Convert.ToInt32(lst_Currentyear.SelectedValue);

        objYearSettingsEventData.DeleteShiftHolidayYearSetting(YearsettingId);

        // The setting row is deleted only when this check returns 0. Otherwise an alert is shown
        // and the setting stays.
        int isYearSetExistsAsActive = objYearSettingsEventData.CheckYearSettingExists("", "", 'A', YearsettingId);
        if (isYearSetExistsAsActive == 0)
        {
            objYearSettingsEventData.DeleteYearSettingYearSetting(YearsettingId);
            deleted = true;
        }
        else
        {

            string result = rm.GetString("Alert_Year_Setting_cannot_be_deleted", ci);
            Page.ClientScript.RegisterStartupScript(this.GetType(), "alertBox", "alert('" + result + "');", true);
        }
        // After a successful delete, the alert is followed by a reload so the list no longer shows
        // the setting. A refused delete only shows its alert, without reloading.
        if (deleted)
        {
            string Deletealert = "alert('" + rm.GetString("Alert_Year_Setting_Deleted_Successfully", ci) + ".');location.replace('Organization_YearSetting.aspx');";
            Page.ClientScript.RegisterStartupScript(this.GetType(), "alertBox", Deletealert, true);
        }
    }
}
