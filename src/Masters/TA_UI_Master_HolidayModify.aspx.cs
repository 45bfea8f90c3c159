/*
 * Edits one existing holiday, chosen by the Holiday_Id query value, and writes it back through
 * HolidayEventData. On first load the form is filled from the stored record and the
 * organisation-level tree is built, with the holiday's stored levels checked. Every request
 * rereads the active year setting into fields, because the click handler runs after Page_Load in
 * the same request and relies on them. Saving needs the server validators to pass first. It then
 * checks the year window, duplicates, temporary weekdays and, for global holidays, the global day
 * cap before updating and returning to TA_UI_Master_Holiday.aspx.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Text;
using System.IO;
using System.Net.Mail;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls.Expressions;
using System.Collections;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Reflection;
/// <summary>
/// Class Masters_TA_UI_HolidayModify
/// </summary>
public class Masters_TA_UI_HolidayModify : Base.BasePage, IRequiresSessionState
{
    #region " controls"

    /// <summary>
    /// Header label; LoadStrings rewrites its text from the resource set on every request.
    /// </summary>
    protected Label lbl_HeaderHolidays;
    protected SiteMapPath site;
    protected Label lblLoading;
    protected Panel pnlLoading;
    protected Panel pnlProgress;
    protected HiddenField hdnProgress;
    protected AjaxControlToolkit.ModalPopupExtender popupProgress;
    protected UpdatePanel upLeave;
    protected Label lbl_Year;
    /// <summary>
    /// Gets the session's IDateFormat only on first load; as a hidden field its value is posted
    /// back with the form on later requests.
    /// </summary>
    protected HiddenField Hidden1;
    protected Label lbl_IndicatesMandatoryFields;
    protected Label lblCompanyWise;
    /// <summary>
    /// When checked, the save path reads the levels checked in tvLevel and sends them as XML;
    /// otherwise it sends "0" as the level data.
    /// </summary>
    protected RadioButton rbYes;
    protected RadioButton rbNo;
    /// <summary>
    /// Tree of organisation levels built by GetNodes and getChildNodes; node values are level ids,
    /// and its CheckedNodes feed the level XML on save.
    /// </summary>
    protected TreeView tvLevel;
    protected HtmlGenericControl divTreeview;
    protected Label lbl_HolidayType;
    /// <summary>
    /// LoadStrings and GetHolidayDetails assume at least three items, in this order: the select
    /// prompt, the global type, then the other type.
    /// </summary>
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
    /// <summary>
    /// Page_Load disables this button and clears its client click when GetRestrictedHolidayCount
    /// reports a count above zero for this holiday.
    /// </summary>
    protected LinkButton btn_modify;
    protected LinkButton btn_cancel;

    #endregion

    #region " private variables"
    /// <summary>
    /// Additional weekoff data object
    /// </summary>
	private AddlWeekOffEventData objAddlWeekOff = new AddlWeekOffEventData();
    /// <summary>
    /// Cls_Check UserObject
    /// </summary>
    private Cls_CheckUser objCheckUser = new Cls_CheckUser();
    /// <summary>
    /// Data Set ds_check user
    /// </summary>
    private DataSet ds_Checkuser = new DataSet();
    /// <summary>
    ///  Common helper object
    /// </summary>
    private cls_Common objcommon = new cls_Common();

    /// <summary>
    ///  rm
    /// </summary>
    private ResourceManager rm;
    /// <summary>
    /// Culture info object
    /// </summary>
    private CultureInfo ci;


    /// <summary>
    /// holiday id integer variable
    /// </summary>
    private int HolidayID;

    /// <summary>
    /// Variable  count
    /// </summary>
    private int count;

    /// <summary>
    /// GlobalMax
    /// </summary>
    private int GlobalMax;

    /// <summary>
    /// holiday count
    /// </summary>
    private int holidaycount;

    /// <summary>
    /// Start Year
    /// </summary>
    private int StartYear;

    /// <summary>
    /// EndYear
    /// </summary>
    private int EndYear;

    /// <summary>
    /// holiday type
    /// </summary>
    private string strHolidaytype;

    /// <summary>
    /// Global  Date format
    /// </summary>
    private string gstrDateFormat;

    /// <summary>
    /// Previous FromDate
    /// </summary>
    private string gstrPrevFromDate;

    /// <summary>
    /// Previous ToDate
    /// </summary>
    private string gstrPrevToDate;

    /// <summary>
    /// From  date
    /// </summary>
    private string strFromdate;

    /// <summary>
    /// To date
    /// </summary>
    private string strTodate;

    /// <summary>
    /// Holiday From date
    /// </summary>
    private string strHolidayFromdate;

    /// <summary>
    /// Holiday To  date
    /// </summary>
    private string strHolidayTodate;

    /// <summary>
    /// Policy year id
    /// </summary>
    private int intPolicyYear = 0;

    #endregion

    #region " public variables"



    #endregion

    /// <summary>
    /// variable of type DefaultProfile
    /// </summary>
    protected new DefaultProfile Profile
    {
        get
        {
            // A direct cast, so a profile of any other type throws InvalidCastException here
            // rather than returning null.
            return (DefaultProfile)this.Context.Profile;
        }
    }

    /// <summary>
    /// variable of type global_asax
    /// </summary>
    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            // Direct cast of the running application object to the site's global_asax type.
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }
    #region " private variables"

    /// <summary>
    /// Eployee Id 
    /// </summary>
    private int Emp_Id;


    /// <summary>
    /// HolidayEventData Object
    /// </summary>
    private HolidayEventData objHoliday = new HolidayEventData();

    /// <summary>
    /// ds_Holiday Details
    /// </summary>
    private System.Data.DataSet ds_HolidayDetails;
    /// <summary>
    /// Leave ApplicationEvent Data Object
    /// </summary>
    private LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();

    /// <summary>
    ///  Common helper object
    /// </summary>
    private cls_Common objCommon = new cls_Common();

    /// <summary>
    ///  ds
    /// </summary>
    private DataSet ds;

    /// <summary>
    ///  gintTempWeekdayCount
    /// </summary>
    private Int32 gintTempWeekdayCount = 0;

    #endregion
    #region " Page Events"
            
    /// <summary>
    /// This method executes whenever this page is loaded
    /// </summary>
    /// <param name="sender">Sender is the event sender</param>
    /// <param name="e">EventArgs is the event argument</param>
    protected override void Page_Load(object sender, EventArgs e)
    {
        // The base page's load logic runs before anything this page reads from the session.
        base.Page_Load(sender, e);
        // Holds the resource base name, such as Resources.Resource_AR, and is used both to load
        // strings and to pick the tree's line images.
        string GetPageName = Convert.ToString(Session["Session_ActiveLanguage"]);

        // Get session value from Session veriable
        Emp_Id = Convert.ToInt32(Session["EmpAutoID"]);


        Thread thisthread = Thread.CurrentThread;
        // Resources come from the App_GlobalResources assembly under the session's base name;
        // GetString returns null for any key the set lacks.
        rm = new ResourceManager(GetPageName, Assembly.Load("App_GlobalResources"));
        ci = thisthread.CurrentCulture;
        

        // The site map provider name comes from the session, so breadcrumbs follow whichever
        // provider the login stored.
        this.site.SiteMapProvider = System.Convert.ToString(Session["SiteMapProvider"]);
        if ((GetPageName == "Resources.Resource_AR"))
        {
            // The Resources.Resource_AR set gets the right-to-left tree line images; every other
            // resource set keeps the default images.
            this.tvLevel.LineImagesFolder = "../dist/img/TreeLineImage_RTL";
        }


        // Labels are localised on every request, postbacks included, so a language switch takes
        // effect without a fresh load.
        this.LoadStrings(this.ci);
        //set user rights for particular user
        this.UserRights();
        DataSet ds_Yearsetting = new DataSet();
        ds_Yearsetting = objCommon.GetYearsetting();
        if (ds_Yearsetting.Tables.Count > 0)
        {
            if (ds_Yearsetting.Tables[0].Rows.Count > 0)
            {
                // Must be stored before GetHolidayDetails, which reads YearSettings_Id from
                // ViewState to choose the year the holiday is looked up in.
                this.ViewState["YearSettings_Id"] = Convert.ToString(ds_Yearsetting.Tables[0].Rows[0]["YearSettings_Id"]);
            }
        }

        // A missing query value converts to 0, which makes the tree code skip pre-checking. A
        // value beyond the Int16 range throws, and Page_Load does not catch it.
        HolidayID = Convert.ToInt16(Request.QueryString["Holiday_Id"]);

        // The form is filled only on first load; on postback the controls keep the user's edits
        // and are not reset from the database.
        if (!this.Page.IsPostBack)
        {
            this.Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
            // Has to run before GetNodes, because GetNodes and getChildNodes read
            // ds_HolidayDetails to decide which tree nodes start checked.
            this.GetHolidayDetails();
            this.GetNodes();
            ddl_Holidaytype.Focus();

            // Builds one startup script that passes the localised alert texts to the client
            // functions MaxLengthh, SetAlertMessages and SetAlertCheckDate. Each text sits between
            // single quotes, so the argument order must match what those functions expect.
            string script = "";
            script += "<script language='javascript'>";
            script = script + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
            script = script + "SetAlertMessages('";
            script = script + rm.GetString("Alert_Holiday_SelectHolidayType", ci);
            script = script + "','";
            script = script + rm.GetString("Alert_Fromdate", ci);
            script = script + "','";
            script = script + rm.GetString("Alert_ToDate", ci);
            script = script + "','";
            script = script + rm.GetString("Alert_Holiday_FillDescription", ci);
            script = script + "','";
            script = script + rm.GetString("Alert_EnterToDate", ci);
            script = script + "','";
            script = script + rm.GetString("Alert_ConfirmSave", ci);
            script = script + "');";
		    
        	    
            script = script + "SetAlertCheckDate('";
            script = script + rm.GetString("Alert_Validmonthdatefourdigit", ci);
            script = script + "','";
            script = script + rm.GetString("Alert_Validdatemonthfourdigit", ci);
            script = script + "','";
            script = script + rm.GetString("Alert_Invalidyearentry", ci);
            script = script + "','";
            script = script + rm.GetString("Alert_Invalidmonthentry", ci);
            script = script + "','";
            script = script + rm.GetString("Alert_Invaliddateentry", ci);
            script = script + "','";
            script = script + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci);
            script = script + "','";
            script = script + rm.GetString("Alert_Entertime", ci);
            script = script + "','";
            script = script + rm.GetString("Alert_Invalidvalueforhours", ci);
            script = script + "','";
            script = script + rm.GetString("Alert_Invalidvalueforminites", ci);
            script = script + "','";
            script = script + rm.GetString("Alert_Invalidtimeformat1", ci);
            script = script + "','";
            script = script + rm.GetString("Alert_PleaseentervalidDateandTime", ci);
            script = script + "','";
            script = script + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci);
            script = script + "','";
            script = script + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci);
            script = script + "','";
            script = script + rm.GetString("Alert_PleaseentervalidDateandTime", ci);
            script = script + "','";
            script = script + rm.GetString("Alert_Invalidvalueforhours", ci);
            script = script + "','";
            script = script + rm.GetString("Alert_Invalidvalueforminites", ci);
            script = script + "');";
        
            script = script + "</script>";

            // The script already carries its own script tags, so it is registered as is under the
            // key SetAlertMessages.
            RegisterStartupScript("SetAlertMessages", script);
            objCommon.menu("Configuration", "16");
        }

        // Reads row 0 outside the earlier row-count guard, so it assumes the year-settings query
        // returns at least one row. It runs on every request because page fields do not survive
        // between requests.
        lbl_Year.Text = Convert.ToString(ds_Yearsetting.Tables[0].Rows[0]["YearSetting"]);
        // Overwrites the raw year text with its localised form, month names included.
        GetYearSetting(lbl_Year.Text);
        intPolicyYear = Convert.ToInt32(ds_Yearsetting.Tables[0].Rows[0]["YearSettings_Id"]);
        StartYear = Convert.ToInt32(ds_Yearsetting.Tables[0].Rows[0]["StartYear"]);
        EndYear = Convert.ToInt32(ds_Yearsetting.Tables[0].Rows[0]["EndYear"]);
        // The year window bounds are kept as text and parsed with DateTime.Parse in
        // btn_modify_Click, so their format must be one the current culture can parse.
        strHolidayFromdate = Convert.ToString(ds_Yearsetting.Tables[0].Rows[0]["FromDate"]);
        strHolidayTodate = Convert.ToString(ds_Yearsetting.Tables[0].Rows[0]["ToDate"]);
        ds_Yearsetting.Dispose();

        // Queried on every request, so the button stays disabled on postbacks too; a disabled
        // LinkButton renders without a postback link.
        if (objHoliday.GetRestrictedHolidayCount(HolidayID) > 0)
        {
            this.btn_modify.Enabled = false;
            btn_modify.OnClientClick = null;
        }
    }
    
    #region Year Setting

    /// <summary>
    /// This method is called when Getting the Year setting
    /// </summary>
    /// <param name="ActiveYearSetting">ActiveYearSetting parameter specifies the about active year setting</param>
    public void GetYearSetting(string ActiveYearSetting)
    {
        // Month names are swapped one by one for their resource strings; for example "April -
        // March" becomes the two localised names. A missing resource key makes GetString return
        // null, and String.Replace with null simply removes that month name.
        string ActivePayrollPeriod = ActiveYearSetting;
        if (ActivePayrollPeriod != null && ActivePayrollPeriod != "")
        {
            lbl_Year.Text = ActivePayrollPeriod;
            // Every check runs against the text as already rewritten, so a localised name that
            // contains a later English month name would be replaced again.
            if (lbl_Year.Text.Contains("January"))
            {
                lbl_Year.Text = lbl_Year.Text.Replace("January", rm.GetString("January", ci));
            }
            if (lbl_Year.Text.Contains("February"))
            {
                lbl_Year.Text = lbl_Year.Text.Replace("February", rm.GetString("February", ci));
            }
            if (lbl_Year.Text.Contains("March"))
            {
                lbl_Year.Text = lbl_Year.Text.Replace("March", rm.GetString("March", ci));
            }
            if (lbl_Year.Text.Contains("April"))
            {
                lbl_Year.Text = lbl_Year.Text.Replace("April", rm.GetString("April", ci));
            }
            if (lbl_Year.Text.Contains("May"))
            {
                lbl_Year.Text = lbl_Year.Text.Replace("May", rm.GetString("May", ci));
            }
            if (lbl_Year.Text.Contains("June"))
            {
                lbl_Year.Text = lbl_Year.Text.Replace("June", rm.GetString("June", ci));
            }
            if (lbl_Year.Text.Contains("July"))
            {
                lbl_Year.Text = lbl_Year.Text.Replace("July", rm.GetString("July", ci));
            }
            if (lbl_Year.Text.Contains("August"))
            {
                lbl_Year.Text = lbl_Year.Text.Replace("August", rm.GetString("August", ci));
            }
            if (lbl_Year.Text.Contains("September"))
            {
                lbl_Year.Text = lbl_Year.Text.Replace("September", rm.GetString("September", ci));
            }
            if (lbl_Year.Text.Contains("October"))
            {
                lbl_Year.Text = lbl_Year.Text.Replace("October", rm.GetString("October", ci));
            }
            if (lbl_Year.Text.Contains("November"))
            {
                lbl_Year.Text = lbl_Year.Text.Replace("November", rm.GetString("November", ci));
            }
            if (lbl_Year.Text.Contains("December"))
            {
                lbl_Year.Text = lbl_Year.Text.Replace("December", rm.GetString("December", ci));
            }
        }
        else
        {
            // A null or empty setting leaves the year label blank and not the raw value.
            this.lbl_Year.Text = string.Empty;
        }
    }


    #endregion

    /// <summary>
    /// This  Method btn_modify click event is executes  when Update button is click
    /// </summary>
    /// <param name="sender">source of the event</param>
    /// <param name="e">An  EventArgs that contains no event data</param>
    protected void btn_modify_Click(object sender, EventArgs e)
    {

        // Collects the XML of checked levels; it stays empty if no table is written, and it is
        // passed as text to UpdateHolidayDetails.
        StringWriter StrWriter = new StringWriter();

        // Server validators such as CompareDate, CompareCurrentdate and CompareTodate run before
        // this handler, so any failing one skips the whole save.
        if (Page.IsValid)
        {
            try
            {
                strFromdate = txt_HFromDate.Text;
                strTodate = txt_HToDate.Text;

                // to convert the date into App SettingDate Format
                gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
                // Converts the typed text from the session's MDateFormat into a form
                // DateTime.Parse accepts; the parses below depend on this step.
                strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
                strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);

                int iStartYear = DateTime.Parse(strFromdate).Year;

                int iEndYear = DateTime.Parse(strTodate).Year;

                // Both dates must fall inside the active year window, with both ends included. A
                // holiday that starts on the window's last day and ends the day after fails,
                // because its to date lies outside. That case alerts and returns before any
                // database write.
                if (((DateTime.Parse(strFromdate) >= DateTime.Parse(strHolidayFromdate)) && (DateTime.Parse(strFromdate) <= DateTime.Parse(strHolidayTodate))) && ((DateTime.Parse(strTodate) >= DateTime.Parse(strHolidayFromdate)) && (DateTime.Parse(strTodate) <= DateTime.Parse(strHolidayTodate))))
                {
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Master_Holiday_Select_Valid_Year", ci) + "');", true);
                    return;
                }

                // Any other value, including the select prompt, maps to Y here; the prompt is then
                // caught by the check that follows.
                if (this.ddl_Holidaytype.SelectedValue == "Global Holiday")
                {
                    strHolidaytype = "G";
                }
                else
                {
                    strHolidaytype = "Y";
                }

                if (ddl_Holidaytype.SelectedValue != "-Select-")
                {
                    ds = objHoliday.MaxHoliday();
                    // The global cap comes from the first row of MaxHoliday's first table, and a
                    // value above the Int16 range throws into the catch below.
                    GlobalMax = Convert.ToInt16(ds.Tables[0].Rows[0]["Global_Maxdays"]);

                    // The existing count for this type, as computed by HoildayCountUpdate for this
                    // holiday id; the global branch adds this edit's span to it.
                    holidaycount = objHoliday.HoildayCountUpdate(HolidayID, strHolidaytype);

                    DateTime _oldfromDate = DateTime.Parse(strFromdate);
                    DateTime _oldToDate = DateTime.Parse(strTodate);

                    TimeSpan result = _oldToDate.Subtract(_oldfromDate);
                    // Counts whole days between the dates without adding one, so a holiday running
                    // from the 10th to the 12th gives 2 and a single-day holiday gives 0.
                    int holidaydays = result.Days;

                    System.Web.UI.WebControls.TreeNodeCollection myNodes = null;
                    System.Web.UI.WebControls.TreeNode[] ntsa = null;

                    if (rbYes.Checked == true)
                    {
                        myNodes = this.tvLevel.CheckedNodes;
                        if (myNodes.Count > 0)
                        {
                            ntsa = new TreeNode[myNodes.Count];
                            // Copies the checked nodes into an array before the loop runs over
                            // them.
                            myNodes.CopyTo(ntsa, 0);

                            foreach (TreeNode Node in ntsa)
                            {

                                if (Node.ChildNodes.Count == 0)
                                {

                                    // Both branches make the same call with the session's
                                    // ParentLevelId and not the node's value, so each node gets
                                    // the same result; a count above zero stops the save.
                                    count = objHoliday.checkHolidayUp(HolidayID, strHolidaytype, strFromdate, strTodate, txt_HDescription.Text.Replace("'", "''"), Convert.ToInt32(Session["ParentLevelId"]));
                                    if (count > 0)
                                    {
                                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_Holidayhasbeendeclaredalready", ci) + "');", true);
                                        return;
                                    }

                                }
                                else
                                {

                                    count = objHoliday.checkHolidayUp(HolidayID, strHolidaytype, strFromdate, strTodate, txt_HDescription.Text.Replace("'", "''"), Convert.ToInt32(Session["ParentLevelId"]));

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
                            // Company-wise with no level checked cannot be saved; the user is
                            // alerted and nothing is written.
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_Organizationdetailscannotbeempty", ci) + "');", true);
                            return;
                        }


                    }
                    else
                    {
                        // Without company-wise levels the duplicate check runs once; in the
                        // company-wise path count keeps the last value from the loop, which is 0
                        // if it got this far.
                        count = objHoliday.checkHolidayUp(HolidayID, strHolidaytype, strFromdate, strTodate, txt_HDescription.Text.Replace("'", "''"), Convert.ToInt32(Session["ParentLevelId"]));
                    }

                    // Global holiday cannot be created on a temporary weekday
                    gintTempWeekdayCount = objHoliday.checkHolidayTempWeekDay(strFromdate, strTodate);
                    // The temporary-weekday count is fetched for both types, but only a global
                    // holiday is blocked by it.
                    if (strHolidaytype == "G")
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
                            // Worked case: an existing count of 8 plus a span of 2 gives 10. With
                            // a Global_Maxdays of 10 that is rejected, because the test is
                            // strictly less than.
                            holidaycount += holidaydays;

                            if (holidaycount < GlobalMax)
                            {
                                if (count == 0)
                                {
                                    if (rbYes.Checked == true)
                                    {
                                        myNodes = this.tvLevel.CheckedNodes;

                                        if (myNodes.Count > 0)
                                        {
                                            ntsa = new TreeNode[myNodes.Count];
                                            myNodes.CopyTo(ntsa, 0);

                                            // Each checked node's value becomes a row of an Int32
                                            // LevelId column. A non-numeric value fails on
                                            // assignment and lands in the catch, which shows the
                                            // message.
                                            System.Data.DataTable dt = new System.Data.DataTable("TA_Tbl_Holiday_Levels");
                                            DataColumn column = new DataColumn("LevelId", System.Type.GetType("System.Int32"));
                                            dt.Columns.Add(column);

                                            foreach (TreeNode Node in ntsa)
                                            {
                                                DataRow row = dt.NewRow();
                                                row.BeginEdit();
                                                row["LevelId"] = Node.Value;
                                                row.EndEdit();
                                                dt.Rows.Add(row);
                                            }

                                            if (dt.Rows.Count > 0)
                                            {
                                                // Collapses repeated LevelId values before the table
                                                // is serialised, so each level appears once in the
                                                // XML.
                                                dt = RemoveDuplicateRows(dt, "LevelId");
                                                dt.WriteXml(StrWriter);
                                            }
                                        }

                                        // The description is trimmed and its single quotes are
                                        // doubled before it is passed; the level XML goes as text,
                                        // and "0" is sent when company-wise is off.
                                        objHoliday.UpdateHolidayDetails(HolidayID, strHolidaytype, strFromdate, strTodate, txt_HDescription.Text.Trim().Replace("'", "''"), Convert.ToString(intPolicyYear), Convert.ToString(Emp_Id), Convert.ToString(StrWriter));
                                    }
                                    else
                                    {
                                        objHoliday.UpdateHolidayDetails(HolidayID, strHolidaytype, strFromdate, strTodate, txt_HDescription.Text.Trim().Replace("'", "''"), Convert.ToString(intPolicyYear), Convert.ToString(Emp_Id), "0");
                                    }
                                    // For a global holiday the processed-data flag is reset when
                                    // the from date is today or earlier. DateTime.Now goes through
                                    // a short-date string round trip to get today at midnight.
                                    if (DateTime.Parse(strFromdate) <= DateTime.Parse(DateTime.Now.ToShortDateString()))
                                    {
                                        objLeaveApplicationEventData.UpdateProcessedDataFlag(0, strFromdate, strTodate, 0);
                                    }

                                    string script = "";
                                    script += "<script language='javascript'>";
                                    script = script + "alert('" + rm.GetString("Alert_Holidaymodifiedsuccessfully", ci) + "');";
                                    script += "location.replace('TA_UI_Master_Holiday.aspx');";
                                    script += "</script>";
                                    // Registered without added script tags because the text brings
                                    // its own. The alert shows first, then location.replace loads
                                    // the list page in place of this one.
                                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", script, false);
                                }
                                else
                                {
                                    // Reached when the duplicate check found an existing holiday,
                                    // so the record is left unchanged.
                                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Master_Holiday_Already_Declared", ci) + "');", true);
                                }
                            }
                            else
                            {
                                // Reached when the existing count plus this span reaches or passes
                                // the global cap.
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Master_Holiday_Global_Reaches_Max_Nos", ci) + "');", true);
                            }
                            break;

                        case "Y":
                            // The other type skips the cap and temporary-weekday checks and needs
                            // only the duplicate count to be zero.
                            if (count == 0)
                            {
                                if (rbYes.Checked == true)
                                {
                                    myNodes = this.tvLevel.CheckedNodes;

                                    if (myNodes.Count > 0)
                                    {
                                        ntsa = new TreeNode[myNodes.Count];
                                        myNodes.CopyTo(ntsa, 0);

                                        System.Data.DataTable dt = new System.Data.DataTable("TA_Tbl_Holiday_Levels");
                                        DataColumn column = new DataColumn("LevelId", System.Type.GetType("System.Int32"));
                                        dt.Columns.Add(column);

                                        foreach (TreeNode Node in ntsa)
                                        {
                                            DataRow row = dt.NewRow();
                                            row.BeginEdit();
                                            row["LevelId"] = Node.Value;
                                            row.EndEdit();
                                            dt.Rows.Add(row);
                                        }

                                        if (dt.Rows.Count > 0)
                                        {
                                            dt = RemoveDuplicateRows(dt, "LevelId");
                                            dt.WriteXml(StrWriter);
                                        }
                                    }

                                    objHoliday.UpdateHolidayDetails(HolidayID, strHolidaytype, strFromdate, strTodate, txt_HDescription.Text.Trim().Replace("'", "''"), Convert.ToString(intPolicyYear), Convert.ToString(Emp_Id), Convert.ToString(StrWriter));
                                }
                                else
                                {
                                    objHoliday.UpdateHolidayDetails(HolidayID, strHolidaytype, strFromdate, strTodate, txt_HDescription.Text.Trim().Replace("'", "''"), Convert.ToString(intPolicyYear), Convert.ToString(Emp_Id), "0");
                                }
                                // Unlike the global branch, this one resets the processed-data
                                // flag only when the from date is exactly today.
                                if (DateTime.Parse(strFromdate) == DateTime.Parse(DateTime.Now.ToShortDateString()))
                                {
                                    objLeaveApplicationEventData.UpdateProcessedDataFlag(0, strFromdate, strTodate, 0);
                                }

                                string script;
                                string path;
                                path = "TA_UI_Master_Holiday.aspx";
                                script = "";
                                script += "<script language='javascript'>";
                                script = script + "alert('" + rm.GetString("Alert_Holidaymodifiedsuccessfully", ci) + "');";
                                script = script + "location.replace('" + path + "');";
                                script += "</script>";
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", script, false);
                            }
                            else
                            {
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Master_Holiday_Already_Declared", ci) + "');", true);
                            }
                            break;
                    }
                }
                else
                {
                    // Reached when the select prompt is still chosen, and that prompt was mapped
                    // to Y above.
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_Holiday_SelectHolidayType", ci) + "');", true);
                }
            }
            catch (Exception ex)
            {
                // Any exception thrown after validation, including parse failures and conversion
                // errors, shows up as an alert with its message encoded for a JavaScript string.
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + HttpUtility.JavaScriptStringEncode(ex.Message) + "');", true);
            }
        }
    }
    /// <summary>
    /// This  Method btn_cancel_Click event is executes  when cancel button is click
    /// </summary>
    /// <param name="sender">source of the event</param>
    /// <param name="e">An  EventArgs that contains no event data</param>
    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        // Leaves the edit page with no save; Response.Redirect ends the response here.
        Response.Redirect("TA_UI_Master_Holiday.aspx");
    }
    /// <summary>
    /// Loads the details of the holiday being modified
    /// </summary>
    private void GetHolidayDetails()
    {

        string strWhere = string.Empty;


        // The year id comes from ViewState, which Page_Load fills before this method is called; a
        // missing value converts to 0.
        ds_HolidayDetails = objHoliday.SelectHolidayDetailsById(HolidayID, strWhere, Convert.ToInt32(ViewState["YearSettings_Id"]));



        if (ds_HolidayDetails.Tables.Count > 0)
        {
            if (ds_HolidayDetails.Tables[0].Rows.Count > 0)
            {
                strHolidaytype = Convert.ToString(ds_HolidayDetails.Tables[0].Rows[0]["Holiday_Type"]);
                // Stored type G selects the second dropdown item and any other type selects the
                // third, by setting Text to that item's value.
                ddl_Holidaytype.Text = (strHolidaytype == "G") ? ddl_Holidaytype.Items[1].Value : ddl_Holidaytype.Items[2].Value;

                DateTime FromDate = Convert.ToDateTime(ds_HolidayDetails.Tables[0].Rows[0]["Holiday_FromDate"]);
                DateTime ToDate = Convert.ToDateTime(ds_HolidayDetails.Tables[0].Rows[0]["Holiday_ToDate"]);

                // Dates are shown in the session's MDateFormat, the same format btn_modify_Click
                // and the validators later convert back from.
                txt_HFromDate.Text = FromDate.ToString(Convert.ToString(Session["MDateFormat"]));
                txt_HToDate.Text = ToDate.ToString(Convert.ToString(Session["MDateFormat"]));

                gstrPrevFromDate = txt_HFromDate.Text;
                gstrPrevToDate = txt_HToDate.Text;

                txt_HDescription.Text = Convert.ToString(ds_HolidayDetails.Tables[0].Rows[0]["Holiday_Description"]);


                // A stored LevelId of "0" marks a holiday that is not company-wise. The radio
                // choice and the session's parentLevelId_modify are set to match.
                if (Convert.ToString(ds_HolidayDetails.Tables[0].Rows[0]["LevelId"]) == "0")
                {
                    rbNo.Checked = true;
                    Session["parentLevelId_modify"] = null;
                }
                else
                {
                    rbYes.Checked = true;
                    Session["parentLevelId_modify"] = Convert.ToString(ds_HolidayDetails.Tables[0].Rows[0]["LevelId"]);
                }

            }
        }
    }
    /// <summary>
    /// Validates that the to date is not before the from date
    /// </summary>
    /// <param name="s">source of the event</param>
    /// <param name="e">e parameter is the server validate eventargs</param>
    public void CompareDate(object s, ServerValidateEventArgs e)
    {

        try
        {

            // The validator converts the typed dates on its own because it runs before
            // btn_modify_Click does its conversion.
            strFromdate = txt_HFromDate.Text;
            strTodate = txt_HToDate.Text;

            // to convert the date into App SettingDate Format
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);


            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);

            DateTime Todate = DateTime.Parse(strTodate);
            DateTime Fromdate = DateTime.Parse(strFromdate);
            TimeSpan ts = Todate.Subtract(Fromdate);
            Int32 iDays = ts.Days;
            // Same-day ranges are valid: a to date equal to the from date gives 0 days. Any parse
            // failure drops into the empty catch, so e.IsValid keeps the value it had when the
            // handler was called.
            if (iDays >= 0)
                e.IsValid = true;
            else
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_GrearterThanFrmDate", ci) + "');", true);
                e.IsValid = false;
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Validates that the from date is not in the past
    /// </summary>
    /// <param name="s">source of the event</param>
    /// <param name="e">e param is the the server validate event</param>
    public void CompareCurrentdate(object s, ServerValidateEventArgs e)
    {

        try
        {

            strFromdate = txt_HFromDate.Text;

            // to convert the date into App SettingDate Format
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);


            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);


            // Today at midnight, so whole-day differences come out exact.
            DateTime currDate = Convert.ToDateTime(System.DateTime.Today.Date);


            DateTime Fromdate = DateTime.Parse(strFromdate);
            TimeSpan ts = Fromdate.Subtract(currDate);
            // A from date of yesterday gives -1 and fails, while today gives 0 and passes.
            Int32 iDays = ts.Days;


            // SuperAdmin users may keep or set past from dates; they pass before the day count is
            // tested.
            if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin")
            {
                e.IsValid = true;
                return;
            }

            if (iDays >= 0)
                e.IsValid = true;
            else
            {
                e.IsValid = false;
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Validator_Holidays_FromDate", ci) + "');", true);
            }
        }
        catch
        {
        }

        // Repeats the SuperAdmin pass after the catch, so a date that fails to parse still
        // validates for SuperAdmin.
        if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin")
        {
            e.IsValid = true;
        }
    }
    /// <summary>
    /// Validates that the to date is not in the past
    /// </summary>
    /// <param name="s">source of the event</param>
    /// <param name="e">e param is the server validate event args</param>
    public void CompareTodate(object s, ServerValidateEventArgs e)
    {

        try
        {

            // to convert the date into App SettingDate Format
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);

            // The field named Fromdate below holds the parsed to date.
            strTodate = txt_HToDate.Text;


            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);


            DateTime currDate = Convert.ToDateTime(System.DateTime.Today.Date);


            DateTime Fromdate = DateTime.Parse(strTodate);
            TimeSpan ts = Fromdate.Subtract(currDate);
            Int32 iDays = ts.Days;

            // Unlike CompareCurrentdate, this handler has no SuperAdmin pass after the catch, so a
            // parse failure leaves e.IsValid as it was given.
            if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin")
            {
                e.IsValid = true;
                return;
            }

            // A to date of today or later passes; an earlier one alerts Validator_Holidays_ToDate2
            // and fails.
            if (iDays >= 0)
                e.IsValid = true;
            else
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Validator_Holidays_ToDate2", ci) + "');", true);
                e.IsValid = false;
            }
        }
        catch
        {
        }
    }
    #endregion
    #region " private Functions"

    /// <summary>
    /// To Load strings from ResourceFile
    /// </summary>
    /// <param name="ci">ci gets Culture Info</param>
    private void LoadStrings(CultureInfo ci)
    {
        this.lbl_HolidayType.Text = rm.GetString("Holidays_Holiday_Type", ci);
        this.lbl_HolidayDescription.Text = rm.GetString("Holidays_Desc", ci);

        this.lbl_From.Text = rm.GetString("email_FromDate", ci);
        this.lbl_To.Text = rm.GetString("email_ToDate", ci);
        this.lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        this.lbl_HeaderHolidays.Text = rm.GetString("Masters_Holidays_Holidays", ci);
        // Two non-breaking spaces go in front of the button captions, so the text is set as raw
        // HTML.
        this.btn_modify.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        this.btn_cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);

        // Writes over the texts of the first three dropdown items in place; their values stay the
        // same, which is what the type mapping in btn_modify_Click compares against.
        this.ddl_Holidaytype.Items[0].Text = rm.GetString("Select", ci);
        this.ddl_Holidaytype.Items[1].Text = rm.GetString("Holiday_GlobalHoliday", ci);
        this.ddl_Holidaytype.Items[2].Text = rm.GetString("Holiday_RestrictedHoliday", ci);
        ddl_Holidaytype.Items[0].Text = rm.GetString("Select", ci);

        this.lblCompanyWise.Text = rm.GetString("Holiday_CompanyWise", ci);
        this.rbYes.Text = rm.GetString("ShiftSetting_Yes", ci);
        this.rbNo.Text = rm.GetString("ShiftSetting_No", ci);


    }
    /// <summary>
    /// This method hold the user Rights
    /// </summary>
    private void UserRights()
    {
        // Asks for modifyPrv rights for the user's group against 16, the same number Page_Load
        // passes to objCommon.menu. A first table with no rows means no right.
        ds_Checkuser = objCheckUser.checkRights(16, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv");

        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            // Response.Redirect ends the response, so Page_Load stops here for users without the
            // right.
            Response.Redirect("MasterLandingPage.aspx");
        }
    }

    /// <summary>
    /// Builds the organisation level tree
    /// </summary>
    public void GetNodes()
    {
        try
        {
            userRightsEventData clsUser = new userRightsEventData();
            DataSet ds = new DataSet();


            string strLevelId = string.Empty;
            // Only the first detail row's LevelId is read; a null LevelId or a missing row leaves
            // strLevelId empty.
            if (ds_HolidayDetails != null)
                if (ds_HolidayDetails.Tables.Count > 0)
                    if (ds_HolidayDetails.Tables[0].Rows.Count > 0)
                        if (ds_HolidayDetails.Tables[0].Rows[0]["LevelId"] != DBNull.Value)
                        {
                            strLevelId = Convert.ToString(ds_HolidayDetails.Tables[0].Rows[0]["LevelId"]);
                        }



            string strEmpLevels = strLevelId;
            char[] Delimiters = { ',' };
            string[] strLevels = strEmpLevels.Split(Delimiters);
            DataSet ds_OrgLevel = new DataSet();

            // The level lookups below read Tables[0] of the session's OrgLevels. Without it the
            // new DataSet has no table, that access throws, and the catch writes the exception to
            // the page.
            if (Session["OrgLevels"] != null) ds_OrgLevel = (DataSet)Session["OrgLevels"];
            GetReports rConfig = new GetReports();
            DataSet ds_RoleName = new DataSet();
            // The level rows allowed for the user's group; rows whose parentid is 0 become the
            // roots of the tree.
            ds_RoleName = rConfig.SelectLevelDetailsBasedOnRights(Convert.ToString(Session["UserGroupName"]));

            for (int j = 0; j <= ds_RoleName.Tables[0].Rows.Count - 1; j++)
            {
                System.Web.UI.WebControls.TreeNode menuNode = new System.Web.UI.WebControls.TreeNode();
                if (Convert.ToInt16(ds_RoleName.Tables[0].Rows[j]["parentid"]) == 0)
                {

                    DropDownList cmb = new DropDownList();
                    cmb.DataTextField = Convert.ToString(ds_RoleName.Tables[0].Rows[j]["Name"]);
                    cmb.DataBind();
                    menuNode.Text = Convert.ToString(ds_RoleName.Tables[0].Rows[j]["Name"]);
                    menuNode.Value = Convert.ToString(ds_RoleName.Tables[0].Rows[j]["id"]);
                    menuNode.NavigateUrl = "";
                    // Children are attached before the root is added to the tree, so the whole
                    // branch under it is built first.
                    getChildNodes(menuNode, Convert.ToInt16(ds_RoleName.Tables[0].Rows[j]["id"]), strLevelId);

                    // A root is checked when any holiday detail row carries its id as LevelId,
                    // which lets several stored levels each check their own node.
                    if (HolidayID != 0)
                    {
                        foreach (DataRow row in ds_HolidayDetails.Tables[0].Rows)
                        {

                            if (row["LevelId"].ToString() == menuNode.Value)
                            {

                                menuNode.Checked = true;
                            }
                        }
                    }




                    tvLevel.Nodes.Add(menuNode);

                    // Looks up the level in the session's OrgLevels by id. A node with no matching
                    // row is made non-selectable, while its checkbox still works.
                    DataRow[] drLevel = ds_OrgLevel.Tables[0].Select("id='" + Convert.ToString(ds_RoleName.Tables[0].Rows[j]["Id"]) + "'");

                    if (drLevel.Length > 0)
                    {
                        if (Convert.ToString(drLevel[0].ItemArray[0]) != string.Empty)
                        {

                        }
                    }

                    else
                    {
                        menuNode.SelectAction = System.Web.UI.WebControls.TreeNodeSelectAction.None;
                    }

                }
            }
            ds_RoleName.Dispose();
        }
        catch (Exception ex)
        {
            // Any failure while building the tree is written into the response, and the page goes
            // on with whatever nodes were already added.
            Response.Write(ex);
        }
    }

    #endregion

    #region "TreeView"

    /// <summary>
    /// This method holds the all get childnodes
    /// </summary>
    /// <param name="parent">parent parameter specifies the about treenode </param>
    /// <param name="menuNo">menuNo parameter specifies the About short structure</param>
    /// <param name="strstrLevelID">strstrLevelID parameter specifies the about string</param>
    public void getChildNodes(TreeNode parent, Int16 menuNo, string strstrLevelID)
    {
        DataSet ds = new DataSet();

        string strLevelId = string.Empty;
        // Detail rows are read only when a holiday id was given, because the checking below also
        // depends on HolidayID not being 0.
        if (HolidayID != 0)
            if (ds_HolidayDetails != null)
                if (ds_HolidayDetails.Tables.Count > 0)
                    if (ds_HolidayDetails.Tables[0].Rows.Count > 0)
                        if (ds_HolidayDetails.Tables[0].Rows[0]["LevelId"] != DBNull.Value)
                        {
                            strLevelId = Convert.ToString(ds_HolidayDetails.Tables[0].Rows[0]["LevelId"]);
                        }



        string strEmpLevels = strLevelId;
        char[] Delimiters = { ',' };
        string[] strLevels = strEmpLevels.Split(Delimiters);


        DataSet ds_OrgLevel = new DataSet();

        if (Session["OrgLevels"] != null) ds_OrgLevel = (DataSet)Session["OrgLevels"];

        GetReports rConfig = new GetReports();
        DataSet ds_RoleName = new DataSet();
        // Called again for every node visited, so building the tree makes one level query per
        // node.
        ds_RoleName = rConfig.SelectLevelDetailsBasedOnRights(Convert.ToString(Session["UserGroupName"]));


        int count = 0;
        int i;
        // A first pass counts the rows whose parentId equals menuNo; when none match, the node is
        // a leaf and no child is built.
        for (i = 0; i <= ds_RoleName.Tables[0].Rows.Count - 1; i++)
        {
            if (Convert.ToInt16(ds_RoleName.Tables[0].Rows[i]["parentId"]) == menuNo)
            {
                count++;
            }

        }

        if (count != 0)
        {
            for (i = 0; i <= ds_RoleName.Tables[0].Rows.Count - 1; i++)
            {
                if (Convert.ToInt16(ds_RoleName.Tables[0].Rows[i]["parentId"]) == menuNo)
                {

                    TreeNode childNode = new TreeNode();

                    childNode.Text = Convert.ToString(ds_RoleName.Tables[0].Rows[i]["Name"]);
                    childNode.Value = Convert.ToString(ds_RoleName.Tables[0].Rows[i]["Id"]);
                    childNode.NavigateUrl = "";

                    if (HolidayID != 0)
                    {
                        // Checks the child when any detail row's LevelId matches its id, the same
                        // rule GetNodes uses for roots.
                        foreach (DataRow row in ds_HolidayDetails.Tables[0].Rows)
                        {
                            if (row["LevelId"].ToString() == childNode.Value)
                            {
                                childNode.Checked = true;
                            }
                        }
                    }





                    parent.ChildNodes.Add(childNode);

                    DataRow[] drLevel = ds_OrgLevel.Tables[0].Select("id='" + Convert.ToString(ds_RoleName.Tables[0].Rows[i]["Id"]) + "'");

                    if (drLevel.Length > 0)
                    {
                        if (Convert.ToString(drLevel[0].ItemArray[0]) != string.Empty)
                        {

                        }
                    }

                    else
                    {
                        childNode.SelectAction = System.Web.UI.WebControls.TreeNodeSelectAction.None;
                    }

                    // Recurses with this child's id as the new parent, so the depth of the tree
                    // follows the parentId chain in the level rows.
                    getChildNodes(childNode, Convert.ToInt16(ds_RoleName.Tables[0].Rows[i]["id"]), strLevelId);
                }
            }
        }
        ds_RoleName.Dispose();
    }

    #endregion

    #region "Validations"

    /// <summary>
    /// This method holds removeDuplicateRows
    /// </summary>
    /// <param name="dTable">dTable parameter specifies the Table</param>
    /// <param name="colName">colName parameter specifies the col name</param>
    /// <returns>returning the the Removed duplicate row</returns>
    public System.Data.DataTable RemoveDuplicateRows(System.Data.DataTable dTable, string colName)
    {



        // Keys are the column values already seen. Boxed Int32 values compare by value, so two
        // rows holding 3 count as duplicates.
        Hashtable hTable = new Hashtable();



        ArrayList duplicateList = new ArrayList();



        foreach (DataRow drow in dTable.Rows)
        {

            // Level ids 3, 5, 3 keep the first 3 and the 5; the second 3 goes on the list for
            // removal.
            if (hTable.Contains(drow[colName]))

                duplicateList.Add(drow);

            else

                hTable.Add(drow[colName], string.Empty);

        }
        // Rows are removed only after the scan is over, because changing Rows while a foreach runs
        // over it throws InvalidOperationException.
        foreach (DataRow dRow in duplicateList)

            dTable.Rows.Remove(dRow);

        // Returns the same table it was given, now changed in place, and not a copy.
        return dTable;

    }


    #endregion
}
