/*
 * Lets an authorised user add a holiday over a date range, either for the whole company or for
 * organisation levels ticked in a tree. Every request loads localised text, checks add rights and
 * reads the active year setting into fields. The first request also builds the level tree. On
 * save, three server validators compare the dates with each other and with today, with the
 * SuperAdmin group exempt from the today checks. Button1_Click then checks the year range, the
 * holiday type, duplicates, a temporary-weekday clash and the global maximum. It inserts the
 * holiday with the ticked levels written as XML and returns to the holiday list.
 */
using System;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.IO;
using System.Data;
using System.Web.UI;
using System.Collections;


/// <summary>
/// Page state lives only in fields for one request, so values Button1_Click needs, such as the year
/// bounds and policy year id, are re-read by Page_Load on every postback before the click handler
/// runs.
/// </summary>
public class Masters_TA_UI_Master_HolidayAdd : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    protected Label lbl_HeaderHolidays;
    protected SiteMapPath site;
    protected Label lblLoading;
    protected Panel pnlLoading;
    protected Panel pnlProgress;
    protected HiddenField hdnProgress;
    protected AjaxControlToolkit.ModalPopupExtender popupProgress;
    protected UpdatePanel upLeave;
    protected Label lbl_Year;
    protected HiddenField Hidden1;
    protected Label lbl_IndicatesMandatoryFields;
    protected Label lblCompanyWise;
    protected RadioButtonList rbReportType;
    protected TreeView tvLevel;
    protected HtmlGenericControl divTreeview;
    protected Label lbl_HolidayType;
    protected DropDownList ddl_Holidaytype;
    protected Label lbl_From;
    protected TextBox txt_HFromDate;
    protected CustomValidator CustomValidator1;
    protected Label lbl_To;
    protected TextBox txt_HToDate;
    protected CustomValidator cus_ComDate;
    protected CustomValidator CustomValidator2;
    protected Label lbl_HolidayDescription;
    protected TextBox txt_HDescription;
    protected LinkButton btn_save;
    protected LinkButton btn_cancel;

    AddlWeekOffEventData objAddlWeekOff = new AddlWeekOffEventData();
    cls_Common objcommon = new cls_Common();
    /// <summary>
    /// Taken from YearSettings_Id in Page_Load and passed as text to InsertHoliday; stays 0 when no
    /// year setting row exists.
    /// </summary>
    private int intPolicyYear = 0;
    DataSet ds = new DataSet();
    HolidayEventData objHolidayDeatails = new HolidayEventData();
    LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    cls_Common objCommon = new cls_Common();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    private ResourceManager rm;
    private CultureInfo ci;
    /// <summary>
    /// Holds Session["MDateFormat"], the format DateConvertion reads entered dates in; each handler
    /// reloads it before converting.
    /// </summary>
    private string strHolidaytype, gstrDateFormat;
    private string strFromdate, strTodate;
    /// <summary>
    /// Inclusive bounds of the active year setting, stored as the text the year query returned; the
    /// save handler parses them with DateTime.Parse.
    /// </summary>
    private string strHolidayFromdate, strHolidayTodate;
    private int count;
    /// <summary>
    /// Number of existing holidays of the chosen type from HoildayCount, to which the new range's
    /// day span is added before comparing with GlobalMax.
    /// </summary>
    private int holidaycount;
    private int GlobalMax;
    private int StartYear, EndYear;
    private int Emp_Id;
    private int HolidayID;
    private int gintTempWeekdayCount = 0;
    /// <summary>
    /// Nothing assigns this, so the level-rights lookup in GetNodes and getChildNodes is always
    /// called with 0.
    /// </summary>
    private int AddWeekOffId = 0;
    TempWeekdayEvendata obj = new TempWeekdayEvendata();
    /// <summary>
    /// Typed view of the request's profile object.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return ((ASP.global_asax)(this.Context.ApplicationInstance)); }
    }
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // The session language is a resource base name such as "Resources.Resource_AR"; it both
        // selects the resource set and decides right-to-left tree images.
        string ActiveLang = Convert.ToString(Session["Session_ActiveLanguage"]);
        Emp_Id = Convert.ToInt32(Session["EmpAutoID"]);
        // Every label and alert text on the page comes from this manager, so it must be created
        // before LoadStrings and before any validator or click handler runs.
        rm = new System.Resources.ResourceManager(ActiveLang, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        // Arabic needs mirrored tree connector images so the lines match right-to-left layout.
        if ((ActiveLang == "Resources.Resource_AR"))
        {
            tvLevel.LineImagesFolder = "../dist/img/TreeLineImage_RTL";
        }

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // Labels are localised on every request, not only the first, so postbacks keep the active
        // language.
        LoadStrings(ci);
        // Runs on postbacks too, so a user who loses the add right is redirected even mid-edit.
        UserRights();
        // The tree is built once; view state carries its nodes and check marks across postbacks,
        // so rebuilding here would add every node a second time.
        if (!Page.IsPostBack)
        {
            ddl_Holidaytype.Focus();
            // Exposes the input date format to client script, which reads this hidden field to
            // validate typed dates.
            Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
            GetNodes();
            objCommon.menu("Configuration", "16");
        }
        // Passes localised messages to client functions MaxLengthh, SetAlertMessages and
        // SetAlertCheckDate; the argument order must match those functions' parameter lists.
        string strAlert = "";
        strAlert = @"<script language='javascript'>";
        strAlert += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        strAlert += "SetAlertMessages('" + rm.GetString("Alert_Holiday_SelectHolidayType", ci) + "','" + rm.GetString("Alert_Fromdate", ci) + "','" + rm.GetString("Alert_ToDate", ci) + "','" + rm.GetString("Alert_Holiday_FillDescription", ci) + "','" + rm.GetString("Alert_EnterToDate", ci) + "','" + rm.GetString("Alert_ConfirmSave", ci) + "');";
        strAlert += "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','" + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','" + rm.GetString("Alert_Invalidyearentry", ci) + "','" + rm.GetString("Alert_Invalidmonthentry", ci) + "','" + rm.GetString("Alert_Invaliddateentry", ci) + "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','" + rm.GetString("Alert_Entertime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "','" + rm.GetString("Alert_Invalidtimeformat1", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "');";
        strAlert += "</script>";
        Page.RegisterStartupScript("SetAlertMessages", strAlert);

        DataSet ds = new DataSet();
        ds = objCommon.GetYearsetting();
        // With no year setting the user is sent to the year setting page and the year fields below
        // stay at their defaults.
        if (ds.Tables[0].Rows.Count <= 0)
        {
            string strAlert2 = "";
            strAlert2 = @"<script language='javascript'>";
            strAlert2 += "alert('" + rm.GetString("Alert_DefineYearSettinginOrganizationSettings", ci) + " ');location.replace('../Organization Settings/Organization_YearSetting.aspx')";
            strAlert2 += "</script>";
            Page.RegisterStartupScript("AlertLeavePolicyYear", strAlert2);
        }
        else
        {
            // Only the first row is used; GetYearSetting then replaces the raw text with a
            // localised form.
            lbl_Year.Text = ds.Tables[0].Rows[0]["YearSetting"].ToString();
            GetYearSetting(lbl_Year.Text);
            intPolicyYear = Convert.ToInt32(ds.Tables[0].Rows[0]["YearSettings_Id"]);
            StartYear = Convert.ToInt32(ds.Tables[0].Rows[0]["StartYear"]);
            EndYear = Convert.ToInt32(ds.Tables[0].Rows[0]["EndYear"]);
            strHolidayFromdate = ds.Tables[0].Rows[0]["FromDate"].ToString();
            strHolidayTodate = ds.Tables[0].Rows[0]["ToDate"].ToString();
            ds.Dispose();
        }
        // Re-applies the client-side show or hide state of the level tree after every render.
        Page.RegisterStartupScript("displayLevel", "<script>DisplayLevel();</script>");
    }
    /// <summary>
    /// Replaces English month names in the year label with localised ones; a null or empty setting
    /// empties the label.
    /// </summary>
    public void GetYearSetting(String ActiveYearSetting)
    {
        String a = ActiveYearSetting;
        if ((a != null) && (a != ""))
        {
            lbl_Year.Text = a;
            // Each test is independent, so a setting such as "April - March" has both month names
            // replaced in turn.
            if (lbl_Year.Text.Contains("January") == true) { lbl_Year.Text = lbl_Year.Text.Replace("January", rm.GetString("January", ci)); }
            if (lbl_Year.Text.Contains("February") == true) { lbl_Year.Text = lbl_Year.Text.Replace("February", rm.GetString("February", ci)); }
            if (lbl_Year.Text.Contains("March") == true) { lbl_Year.Text = lbl_Year.Text.Replace("March", rm.GetString("March", ci)); }
            if (lbl_Year.Text.Contains("April") == true) { lbl_Year.Text = lbl_Year.Text.Replace("April", rm.GetString("April", ci)); }
            if (lbl_Year.Text.Contains("May") == true) { lbl_Year.Text = lbl_Year.Text.Replace("May", rm.GetString("May", ci)); }
            if (lbl_Year.Text.Contains("June") == true) { lbl_Year.Text = lbl_Year.Text.Replace("June", rm.GetString("June", ci)); }
            if (lbl_Year.Text.Contains("July") == true) { lbl_Year.Text = lbl_Year.Text.Replace("July", rm.GetString("July", ci)); }
            if (lbl_Year.Text.Contains("August") == true) { lbl_Year.Text = lbl_Year.Text.Replace("August", rm.GetString("August", ci)); }
            if (lbl_Year.Text.Contains("September") == true) { lbl_Year.Text = lbl_Year.Text.Replace("September", rm.GetString("September", ci)); }
            if (lbl_Year.Text.Contains("October") == true) { lbl_Year.Text = lbl_Year.Text.Replace("October", rm.GetString("October", ci)); }
            if (lbl_Year.Text.Contains("November") == true) { lbl_Year.Text = lbl_Year.Text.Replace("November", rm.GetString("November", ci)); }
            if (lbl_Year.Text.Contains("December") == true) { lbl_Year.Text = lbl_Year.Text.Replace("December", rm.GetString("December", ci)); }

        }
        else
        {
            lbl_Year.Text = string.Empty;
        }
    }

    /// <summary>
    /// Validator for the To date against the From date. Both boxes are converted from the session
    /// format and parsed, and the range is valid when To minus From is zero or more whole days. For
    /// example, From the 10th and To the 10th gives 0, which is valid.
    /// </summary>
    public void CompareDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            strFromdate = txt_HFromDate.Text;
            strTodate = txt_HToDate.Text;
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            DateTime c1 = DateTime.Parse(strTodate);
            DateTime c2 = DateTime.Parse(strFromdate);
            TimeSpan tsDays = c1.Subtract(c2);
            int totDays = tsDays.Days;
            if (totDays >= 0)
                e.IsValid = true;
            else
            {
                // ScriptManager registration makes the alert appear after a partial postback
                // inside the update panel as well as a full one.
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_GrearterThanFrmDate", ci) + "');", true);
                e.IsValid = false;
            }
        }
        catch { }
    }

    /// <summary>
    /// From date must be today or later. Today is midnight, so a From date of yesterday gives -1
    /// days and fails, while today gives 0 and passes.
    /// </summary>
    public void CompareCurrentdate(object s, ServerValidateEventArgs e)
    {
        try
        {
            strFromdate = txt_HFromDate.Text;
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            DateTime c1 = Convert.ToDateTime(System.DateTime.Today.Date);
            DateTime c2 = DateTime.Parse(strFromdate);
            TimeSpan tsDays = c2.Subtract(c1);
            int totDays = tsDays.Days;
            // SuperAdmin may declare holidays with past dates; the group is checked after parsing,
            // so a bad date still ends in the catch first.
            if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin")
            {
                e.IsValid = true;
                return;
            }
            if (totDays >= 0)
                e.IsValid = true;
            else
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Validator_Holidays_FromDate", ci) + "');", true);
                e.IsValid = false;
            }
        }
        catch { }
    }

    /// <summary>
    /// Same today-or-later rule as CompareCurrentdate, applied to the To date.
    /// </summary>
    public void CompareTodate(object s, ServerValidateEventArgs e)
    {
        try
        {
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            strTodate = txt_HToDate.Text;
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            DateTime c1 = Convert.ToDateTime(System.DateTime.Today.Date);
            DateTime c2 = DateTime.Parse(strTodate);
            TimeSpan tsDays = c2.Subtract(c1);
            int totDays = tsDays.Days;
            if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin")
            {
                e.IsValid = true;
                return;
            }
            if (totDays >= 0)
                e.IsValid = true;
            else
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Validator_Holidays_ToDate2", ci) + "');", true);
                e.IsValid = false;
            }
        }
        catch { }
        // Repeated after the try block so SuperAdmin is valid even when converting or parsing the
        // To date threw.
        if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin")
        {
            e.IsValid = true;
        }

    }


    /// <summary>
    /// Sets display text only; called on every request from Page_Load.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_HolidayType.Text = rm.GetString("Holidays_Holiday_Type", ci);
        lbl_HolidayDescription.Text = rm.GetString("Holidays_Desc", ci);
        lbl_From.Text = rm.GetString("OnDuty_InDate", ci);
        lbl_To.Text = rm.GetString("OnDuty_OutDate", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);

        CustomValidator1.ErrorMessage = rm.GetString("Validator_Holidays_FromDate", ci);
        cus_ComDate.ErrorMessage = rm.GetString("Msg_GrearterThanFrmDate", ci);
        CustomValidator2.ErrorMessage = rm.GetString("Validator_Holidays_ToDate2", ci);
        lbl_HeaderHolidays.Text = rm.GetString("Masters_Holidays_Holidays", ci);
        // Button captions are padded with two non-breaking spaces ahead of the localised word.
        btn_save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        // The holiday type list must hold at least three items in markup, indexed as the select
        // prompt, global and restricted entries.
        ddl_Holidaytype.Items[0].Text = rm.GetString("Select", ci);
        ddl_Holidaytype.Items[1].Text = rm.GetString("Holiday_GlobalHoliday", ci);
        ddl_Holidaytype.Items[2].Text = rm.GetString("Holiday_RestrictedHoliday", ci);
        ddl_Holidaytype.Items[0].Text = rm.GetString("Select", ci);
        lblCompanyWise.Text = rm.GetString("Holiday_CompanyWise", ci);
        
    }
    /// <summary>
    /// Checks the add privilege for menu 16 for the session user group; an empty first result table
    /// means no right.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(16, Convert.ToInt32(Session["userGroup_Id"]), "addPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            // Response.Redirect with a single argument ends the response, so the rest of Page_Load
            // does not run for a user without rights.
            Response.Redirect("MasterLandingPage.aspx");
        }
    }

    /// <summary>
    /// Builds the root level nodes, those whose parentid is 0, from the levels the session user
    /// group may see, then fills each subtree through getChildNodes. Any exception is written into
    /// the response instead of failing the page.
    /// </summary>
    public void GetNodes()
    {
        try
        {
            userRightsEventData Objeventdata = new userRightsEventData();
            DataSet ds4 = new DataSet();

            string strstrLevelID = string.Empty;

            // Level ids read here come back as a comma-separated string in LevelId; a null LevelId
            // leaves the string empty.
            ds4 = objAddlWeekOff.SelectAdditionalWeekOffLevelRights(AddWeekOffId);

            if (ds4 != null)
                if (ds4.Tables.Count > 0)
                    if (ds4.Tables[0].Rows.Count > 0)
                    {
                        if (ds4.Tables[0].Rows[0]["LevelId"] != System.DBNull.Value)
                        {

                            strstrLevelID = Convert.ToString(ds4.Tables[0].Rows[0]["LevelId"]);
                        }
                    }

            string[] idsplit;
            string Id;
            Id = strstrLevelID;

            char[] splitter = { ',' };
            idsplit = Id.Split(splitter);

            DataSet dset = new DataSet();
            // Session["OrgLevels"] must hold a DataSet with at least one table; otherwise the
            // Tables[0] lookup below throws and the catch writes the exception out.
            if (Session["OrgLevels"] != null)
                dset = (DataSet)Session["OrgLevels"];


            GetReports Obj = new GetReports();
            DataSet ds5 = new DataSet();
            ds5 = Obj.SelectLevelDetailsBasedOnRights(Convert.ToString(Session["UserGroupName"]));

            for (int i = 0; i <= ds5.Tables[0].Rows.Count - 1; i++)
            {
                TreeNode tn = new TreeNode();
                // Ids and parent ids are converted to Int16, so they must lie within -32768 to
                // 32767 or the conversion throws.
                if (Convert.ToInt16(ds5.Tables[0].Rows[i]["parentid"]) == 0)
                {
                    DropDownList ddlLeveldisplay = new DropDownList();
                    ddlLeveldisplay.DataTextField = Convert.ToString(ds5.Tables[0].Rows[i]["Name"]);
                    ddlLeveldisplay.DataBind();
                    tn.Text = Convert.ToString(ds5.Tables[0].Rows[i]["Name"]);
                    tn.Value = Convert.ToString(ds5.Tables[0].Rows[i]["Id"]);
                    tn.NavigateUrl = "";
                    getChildNodes(tn, Convert.ToInt16(ds5.Tables[0].Rows[i]["id"]), strstrLevelID);
                    tvLevel.Nodes.Add(tn);


                    // Levels missing from the session's OrgLevels table still appear in the tree,
                    // but their SelectAction is set to None so clicking the text does nothing.
                    DataRow[] rows = dset.Tables[0].Select("id='" + Convert.ToString(ds5.Tables[0].Rows[i]["Id"]) + "'");
                    if (rows.Length > 0)
                    {
                        if (Convert.ToString(rows[0].ItemArray[0]) != string.Empty)
                        {
                        }
                    }
                    else
                    {
                        tn.SelectAction = TreeNodeSelectAction.None;
                    }
                }
            }
            ds5.Dispose();
        }
        catch (Exception ex)
        {
            Response.Write(ex);
        }
    }

    /// <summary>
    /// Adds, under the given parent, every level whose parentId equals menuNo, recursing into each
    /// new node. The levels query is repeated at every call, so a deep tree makes one query per
    /// node visited. The parentId links must form a tree, because a cycle would recurse without
    /// end.
    /// </summary>
    public void getChildNodes(TreeNode parent, short menuNo, string strstrLevelID)
    {
        DataSet dsWO = new DataSet();
        string strWoLevelID = string.Empty;
        dsWO = objAddlWeekOff.SelectAdditionalWeekOffLevelRights(AddWeekOffId);

        if (dsWO != null)
            if (dsWO.Tables.Count > 0)
                if (dsWO.Tables[0].Rows.Count > 0)
                {
                    if (dsWO.Tables[0].Rows[0]["LevelId"] != System.DBNull.Value)
                    {
                        strWoLevelID = Convert.ToString(dsWO.Tables[0].Rows[0]["LevelId"]);
                    }

                    string[] idsplit;
                    string wkId;
                    wkId = strWoLevelID;

                    char[] splitter = { ',' };
                    idsplit = wkId.Split(splitter);
                }


        DataSet dset = new DataSet();
        if (Session["OrgLevels"] != null)
            dset = (DataSet)Session["OrgLevels"];


        GetReports Obj = new GetReports();
        DataSet ds6 = new DataSet();
        ds6 = Obj.SelectLevelDetailsBasedOnRights(Convert.ToString(Session["UserGroupName"]));
        int temp = 0;

        // First pass only counts children; when the count is 0 the node is a leaf and no second
        // pass or recursion happens.
        for (int k = 0; k <= ds6.Tables[0].Rows.Count - 1; k++)
        {
            if (Convert.ToInt16(ds6.Tables[0].Rows[k]["parentId"]) == menuNo)
            {

                temp = temp + 1;
            }
        }
        if (temp != 0)
        {
            for (int j = 0; j <= ds6.Tables[0].Rows.Count - 1; j++)
            {
                if (Convert.ToInt16(ds6.Tables[0].Rows[j]["parentId"]) == menuNo)
                {
                    TreeNode tn1 = new TreeNode();
                    tn1.Text = Convert.ToString(ds6.Tables[0].Rows[j]["Name"]);
                    tn1.Value = Convert.ToString(ds6.Tables[0].Rows[j]["Id"]);
                    tn1.NavigateUrl = "";
                    // The child is attached before recursing, so grandchildren are added under a
                    // node that is already in the tree.
                    parent.ChildNodes.Add(tn1);

                    DataRow[] rows = dset.Tables[0].Select("id='" + Convert.ToString(ds6.Tables[0].Rows[j]["Id"]) + "'");
                    if (rows.Length > 0)
                    {
                        if (Convert.ToString(rows[0].ItemArray[0]) != string.Empty)
                        {
                        }
                    }
                    else
                    {
                        tn1.SelectAction = TreeNodeSelectAction.None;
                    }
                    getChildNodes(tn1, Convert.ToInt16(ds6.Tables[0].Rows[j]["id"]),strWoLevelID);

                }
            }
        }
        ds6.Dispose();
    }

    protected void Button1_Click(object sender, EventArgs e)
    {

        // Collects the XML of ticked levels; it stays empty unless a level-wise save writes to it,
        // and its text is what InsertHoliday receives.
        StringWriter TempLevel = new StringWriter();

        // Page.IsValid reflects the three custom validators, so nothing below runs when the dates
        // fail those rules.
        if (Page.IsValid)
        {
            strFromdate = txt_HFromDate.Text;
            strTodate = txt_HToDate.Text;
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            // Dates are converted from the session format to a form DateTime.Parse accepts before
            // any comparison or save.
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);

            int Fromyear, Toyear;
            Fromyear = DateTime.Parse(strFromdate).Year;
            Toyear = DateTime.Parse(strTodate).Year;
            // Both dates must fall inside the year setting bounds inclusive. For example, with
            // bounds January 1 to December 31, a range of December 30 to January 2 fails because
            // its To date lies outside.
            if (DateTime.Parse(strFromdate) >= DateTime.Parse(strHolidayFromdate) && DateTime.Parse(strFromdate) <= DateTime.Parse(strHolidayTodate) && DateTime.Parse(strTodate) >= DateTime.Parse(strHolidayFromdate) && DateTime.Parse(strTodate) <= DateTime.Parse(strHolidayTodate))
            {
            }
            else
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Master_Holiday_Select_Valid_Year", ci) + "');", true);
                return;
            }


            // The value "Global Holiday" maps to "G" and every other value to "Y". The "-Select-"
            // value also maps to "Y" but is rejected by the next test.
            strHolidaytype = ddl_Holidaytype.SelectedValue == "Global Holiday" ? "G" : "Y";
            if (ddl_Holidaytype.SelectedValue != "-Select-")
            {
                // Global_Maxdays from holiday settings caps global holidays; with no settings row
                // the user is sent to the holiday setting page.
                ds = objHolidayDeatails.MaxHoliday();
                if (ds.Tables[0].Rows.Count > 0)
                {
                    GlobalMax = Convert.ToInt16(ds.Tables[0].Rows[0]["Global_Maxdays"]);
                                      
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_DefineHolidaysettingsinOrganisationSettings", ci) + "');location.replace('../Organization%20Settings/Organization_HolidaySetting.aspx');", true);
                    return;
                }
                holidaycount = objHolidayDeatails.HoildayCount(strHolidaytype);
                DateTime date1 = DateTime.Parse(strFromdate);
                DateTime date2 = DateTime.Parse(strTodate);
                TimeSpan o = date2.Subtract(date1);
                // k is the difference in days, not an inclusive count. For example, the 1st to the
                // 3rd gives 2.
                int k = o.Days;

                       
                DataSet ds2 = new DataSet();
                // Value "0" means level-wise. Each ticked node, leaf or parent, is checked for an
                // existing holiday, and the first clash stops the save.
                if (rbReportType.SelectedValue == "0")
                {
                    TreeNodeCollection nodes = tvLevel.CheckedNodes;
                    if (nodes.Count > 0)
                    {
                        TreeNode[] myPointerTable = new TreeNode[nodes.Count];
                        nodes.CopyTo(myPointerTable, 0);
                        foreach (TreeNode tn in myPointerTable)
                        {
                            if (tn.ChildNodes.Count == 0)
                            {
                                count = objHolidayDeatails.checkHoliday(strHolidaytype, strFromdate, strTodate, txt_HDescription.Text.Trim().Replace("'", "''"), Convert.ToInt32(tn.Value));
                                if (count > 0)
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_Holidayhasbeendeclaredalready", ci) + "');", true);
                                    return;
                                }
                            }
                            else
                            {

                                count = objHolidayDeatails.checkHoliday(strHolidaytype, strFromdate, strTodate, txt_HDescription.Text.Trim().Replace("'", "''"), Convert.ToInt32(tn.Value));
                                if (count > 0)
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_Holidayhasbeendeclaredalready", ci) + "');", true);
                                    return;
                                }
                            }
                            

                        }
                    }
                    else
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_Organizationdetailscannotbeempty", ci) + "');", true);
                        return;
                    }
                }
                else
                    count = objHolidayDeatails.checkHoliday(strHolidaytype, strFromdate, strTodate, txt_HDescription.Text.Trim().Replace("'", "''"),0);

                // A global holiday is blocked on a temporary weekday only for level-wise saves;
                // company-wise and "Y" holidays ignore this count.
                gintTempWeekdayCount = objHolidayDeatails.checkHolidayTempWeekDay(strFromdate, strTodate); 
                if (strHolidaytype == "G" && rbReportType.SelectedValue == "0")
                {
                    if (gintTempWeekdayCount > 0)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_CannotcreateGlobalholidayonTemporaryWeekday", ci) + "');", true);
                        return;
                    }
                }
                switch (strHolidaytype)
                {
                    case "G":
                        // Adds the span to the existing total and requires the sum to stay below
                        // GlobalMax. For example, 8 existing plus a span of 2 gives 10, and with a
                        // maximum of 10 the test 10 < 10 fails, so the save is refused.
                        holidaycount = holidaycount + k;

                        if (holidaycount < GlobalMax)
                        {
                            if (count == 0)
                            {
                                if (rbReportType.SelectedValue == "0")
                                {
                                    TreeNodeCollection nodes = tvLevel.CheckedNodes;
                                    if (nodes.Count > 0)
                                    {
                                        TreeNode[] myPointerTable = new TreeNode[tvLevel.CheckedNodes.Count];
                                        tvLevel.CheckedNodes.CopyTo(myPointerTable, 0);
                                        // The table name becomes the row element name in the XML,
                                        // so it forms part of the text InsertHoliday receives.
                                        DataTable dt = new DataTable("TA_Tbl_Holiday_Levels");
                                        DataColumn dc = new DataColumn("LevelId", System.Type.GetType("System.Int32"));
                                        dt.Columns.Add(dc);
                                        foreach (TreeNode tn in myPointerTable)
                                        {
                                            DataRow parentrow = dt.NewRow();
                                            parentrow.BeginEdit();
                                            // The node value is text stored in an Int32 column;
                                            // DataRow converts it, so a non-numeric node value
                                            // would throw here.
                                            parentrow["LevelId"] = tn.Value;
                                            parentrow.EndEdit();
                                            dt.Rows.Add(parentrow);
                                        }
                                        if (dt.Rows.Count > 0)
                                        {
                                            // CheckedNodes can repeat a level id, and removing
                                            // duplicates keeps one row per level in the XML.
                                            dt=RemoveDuplicateRows(dt,"LevelId");
                                        dt.WriteXml(TempLevel);
                                        }
                                    }
                                    // Convert.ToString on the StringWriter returns the XML written
                                    // so far, or an empty string when nothing was ticked.
                                    objHolidayDeatails.InsertHoliday(strHolidaytype, strFromdate, strTodate, txt_HDescription.Text.Replace("'", "''"), intPolicyYear.ToString(), Emp_Id.ToString(), Convert.ToString(TempLevel));
                                }
                                else
                                    objHolidayDeatails.InsertHoliday(strHolidaytype, strFromdate, strTodate, txt_HDescription.Text.Trim().Replace("'", "''"), intPolicyYear.ToString().Replace("'", "''"), Emp_Id.ToString(), "0");

                                // Holidays starting today or earlier can affect data already
                                // processed, so the processed-data flag is updated for the range.
                                if (DateTime.Parse(strFromdate) <= DateTime.Parse(System.DateTime.Now.ToShortDateString()))
                                {
                                    objHolidayDeatails.UpdateProcessedDataFlag(strFromdate, strTodate);
                                }
                                string strScript;
                                strScript = @"<script language='javascript'>";
                                strScript += "alert('" + rm.GetString("Alert_Holidaysavedsuccessfully", ci) + "');";
                                strScript += "location.replace('TA_UI_Master_Holiday.aspx');";
                                strScript += "</script>";
                                // addScriptTags is false because strScript already carries its own
                                // script tags; the alert is followed by navigation to the holiday
                                // list.
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strScript, false);
                            }
                            else
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Master_Holiday_Already_Declared", ci) + "');", true);
                        }
                        else
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Master_Holiday_Global_Reaches_Max_Nos", ci) + "');", true);

                        break;

                    // Holidays of type "Y" skip the maximum and temporary-weekday checks and need
                    // only the duplicate count to be 0.
                    case "Y":

                        if (count == 0)
                        {
                            if (rbReportType.SelectedValue == "0")
                            {
                                TreeNodeCollection nodes = tvLevel.CheckedNodes;
                                if (nodes.Count > 0)
                                {
                                    TreeNode[] myPointerTable = new TreeNode[tvLevel.CheckedNodes.Count];
                                    tvLevel.CheckedNodes.CopyTo(myPointerTable, 0);
                                    DataTable dt = new DataTable("TA_Tbl_Holiday_Levels");
                                    DataColumn dc = new DataColumn("LevelId", System.Type.GetType("System.Int32"));
                                    dt.Columns.Add(dc);

                                    foreach (TreeNode tn in myPointerTable)
                                    {
                                        DataRow parentrow = dt.NewRow();
                                        parentrow.BeginEdit();
                                        parentrow["LevelId"] = tn.Value;
                                        parentrow.EndEdit();
                                        dt.Rows.Add(parentrow);
                                    }
                                    if (dt.Rows.Count > 0)
                                    {
                                        dt = RemoveDuplicateRows(dt, "LevelId");
                                        dt.WriteXml(TempLevel);
                                    }
                                   
                                   
                                }
                                else
                                {
                                    Message("Organization details cannot be empty");
                                    return;
                                }
                                objHolidayDeatails.InsertHoliday(strHolidaytype, strFromdate, strTodate, txt_HDescription.Text.Replace("'", "''"), intPolicyYear.ToString(), Emp_Id.ToString(), Convert.ToString(TempLevel));
                            }
                            else
                                objHolidayDeatails.InsertHoliday(strHolidaytype, strFromdate, strTodate, txt_HDescription.Text.Replace("'", "''"), intPolicyYear.ToString(), Emp_Id.ToString(), "0");

                            // Same past-date rule as the global branch: ranges starting today or
                            // earlier update the processed-data flag.
                            if (DateTime.Parse(strFromdate) <= DateTime.Parse(System.DateTime.Now.ToShortDateString()))
                            {
                                objHolidayDeatails.UpdateProcessedDataFlag(strFromdate, strTodate);
                            }
                            string strScript;
                            strScript = @"<script language='javascript'>";
                            strScript += "alert('" + rm.GetString("Alert_Holidaysavedsuccessfully", ci) + "');";
                            strScript += "location.replace('TA_UI_Master_Holiday.aspx');";
                            strScript += "</script>";
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strScript, false);
                        }
                        else
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Master_Holiday_Already_Declared", ci) + "');", true);
                        break;
                }
            }
            else
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_Holiday_SelectHolidayType", ci) + "');", true);
            }
        }
    }

    protected void btn_cancel_Click(object sender, EventArgs e)
    {

        // Returns to the holiday list without saving; no validation runs unless the button's
        // markup requests it.
        Response.Redirect("TA_UI_Master_Holiday.aspx");
    }
    /// <summary>
    /// Switching to level-wise shows and rebuilds the tree; switching away hides it and clears its
    /// nodes, so ticked levels are lost.
    /// </summary>
    protected void rbReportType_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (rbReportType.SelectedValue == "0")
        {
            divTreeview.Attributes.Add("style", "width: 450; overflow: auto;height:300");
            tvLevel.Visible = true;
            GetNodes();
        }
        else
        {
            // display:none hides the tree's container on the client as well as making the tree
            // invisible on the server.
            divTreeview.Attributes.Add("style", "width: 450; overflow: auto;display:none");
            tvLevel.Visible = false;
            tvLevel.Nodes.Clear();
        }
    }

    /// <summary>
    /// Keeps the first row for each value of colName and removes the later ones. For example,
    /// LevelId values 3, 5, 3 become 3, 5. The same table is changed and returned.
    /// </summary>
    public DataTable RemoveDuplicateRows(DataTable dTable, string colName)
    {
        Hashtable hTable = new Hashtable();
        ArrayList duplicateList = new ArrayList();
        foreach (DataRow drow in dTable.Rows)
        {
            // Hashtable keys use the boxed column values, so Int32 3 in two rows counts as a
            // duplicate, and DBNull values are all treated as one key.
            if (hTable.Contains(drow[colName]))
                duplicateList.Add(drow);
            else
                hTable.Add(drow[colName], string.Empty);
        }
        // Rows are removed after the scan, because removing them inside the first loop would
        // change Rows while it is being enumerated and throw.
        foreach (DataRow dRow in duplicateList)
            dTable.Rows.Remove(dRow);
        return dTable;
    }
}
