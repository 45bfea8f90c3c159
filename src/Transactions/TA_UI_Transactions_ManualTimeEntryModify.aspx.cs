/*
 * Loads one manual time entry, chosen by the MID query value, into an edit form, and saves the
 * changes after a long chain of server-side checks. Page_Load localizes the page, passes alert
 * texts to client script and enforces modify rights. On first load it fills the entrance, terminal
 * and punch-type lists before reading the entry, so the stored values can be selected.
 * btn_Add_Click reads the hidden terminal and punch-type fields rather than the dropdowns, checks
 * the dates against the active year, payroll closure, the clock, shift allocation and the joining
 * date, then updates through ManualEntryEventData, reprocesses approved entries and sends the user
 * back to the manual time entry list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Reflection;
using System.Text;

public partial class Transactions_Transaction_ManualTimeEntryModify : Base.BasePage
{
    /// <summary>
    /// Used by UserRights for the modify check and by GetManualEntryDetails to tell whether the
    /// session's group counts as an individual user.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    
    /// <summary>
    /// Data-access objects are created with each page instance, so every request and postback gets
    /// fresh ones.
    /// </summary>
    ManualEntryEventData objManualTimeEntry = new ManualEntryEventData();
    EntranceEventData objEntrance = new EntranceEventData();
    PunchTypesEventdata objPunchTypes = new PunchTypesEventdata();
    EmployeeEventData objEmployee = new EmployeeEventData();
    ShiftExchangeEventData objShiftExchange = new ShiftExchangeEventData();

    /// <summary>
    /// Rebuilt in every Page_Load from the session language name. Every lookup also passes ci, the
    /// thread's current culture.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// Parsed from MID on every request, postbacks included, so the save updates the same entry
    /// that was loaded. A missing MID gives 0.
    /// </summary>
    int gintManualTimeEntryId;
    /// <summary>
    /// Result of the duplicate check in btn_Add_Click; only 0 lets the update run.
    /// </summary>
    int count;
    /// <summary>
    /// Set from Session EmpAutoID at the end of Page_Load and passed as the last argument of
    /// UpdateManualEntry.
    /// </summary>
    int gintUserId;

    cls_Common objCommon = new cls_Common();
    /// <summary>
    /// Set at the end of Page_Load, before any click handler runs; the value "SuperAdmin" skips
    /// both payroll closure checks.
    /// </summary>
    string gstrUserGroupName = String.Empty;

    /// <summary>
    /// Filled from Session MDateFormat just before each DateConvertion call, by the save handler
    /// and by both date validators.
    /// </summary>
    string gstrDateFormat;

    /// <summary>
    /// Starts as true on each request. btn_Add_Click lowers it to false when the stored IsOnDuty
    /// flag is missing, empty or "False", and it then picks both the future-time rule and the
    /// duplicate check that applies.
    /// </summary>
    bool IsOnDutyStatus = true;
    /// <summary>
    /// Set in Page_Load from the session time format: "HH:mm:ss" for 24-hour sessions, "hh:mm:ss
    /// tt" otherwise.
    /// </summary>
    string NewTimeFormat = String.Empty;

    /// <summary>
    /// Holds the SelectManualEntryById result; it is filled only on first load.
    /// </summary>
    DataSet dsManualTimeEntry;

    #region Page_Load

    /// <summary>
    /// The assignments at the end of this method run on every request, so the click handler and
    /// validators can rely on the entry id, user id and group name.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        #region Localization

        string strPreferedCulture = Convert.ToString(Session["Session_ActiveLanguage"]);

        // The resource base name comes from the session, while the culture passed to each lookup
        // comes from the current thread.
        rm = new ResourceManager(strPreferedCulture, Assembly.Load("App_GlobalResources"));

        ci = Thread.CurrentThread.CurrentCulture;

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        // Runs on postbacks too, so captions always follow the session language.
        LoadStrings(ci); //Loads Language Specific text strings

        // sets th alert box messages when records are having null values
        string strscr;
        // Builds one script block that hands localized messages to the client functions
        // MaxLengthh, SetAlertMessages and SetAlertCheckDate. It is registered under a fixed key,
        // so it is emitted once per response.
        strscr = "";
        strscr += "<script language='javascript'>";
        strscr = strscr + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "','" + rm.GetString("Select", ci) + "');";
        strscr = strscr + "SetAlertMessages('" + rm.GetString("Alert_SelectInTerminal", ci) + "','" + rm.GetString("Alert_SelectPunchType", ci) + "','" + rm.GetString("Alert_FillInDate", ci) + "','" + rm.GetString("Alert_FillInTime", ci) + "','" + rm.GetString("Alert_SelectOutTerminal", ci) + "','" + rm.GetString("Alert_SelectOutPunchTypes", ci) + "','" + rm.GetString("Alert_InTimeCorrectFormat", ci) + "','" + rm.GetString("Alert_InTimeCorrectFormat", ci) + "','" + rm.GetString("Alert_Are_you_sure_to_Save", ci) + "','" + rm.GetString("Alert_OutDate", ci) + "','" + rm.GetString("Alert_OutTime", ci) + "','" + rm.GetString("Alert_EntertheEmployeeID", ci) + "','" + rm.GetString("Validator_ManualTimeEntry_Reason", ci) + "');";
        strscr = strscr + "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','" + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','" + rm.GetString("Alert_Invalidyearentry", ci) + "','" + rm.GetString("Alert_Invalidmonthentry", ci) + "','" + rm.GetString("Alert_Invaliddateentry", ci) + "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','" + rm.GetString("Alert_Entertime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "','" + rm.GetString("Alert_Invalidtimeformat1", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "','" + rm.GetString("Alert_Norecordsfound", ci) + "','" + rm.GetString("Alert_Errorinretrivingdetails", ci) + "','" + rm.GetString("Alert_SelectEntranceID", ci) + "');";
        strscr = strscr + "</script>";

        Page.RegisterStartupScript("SetAlertMessages", strscr);

        //To decide the timeformat to be displayed
        string temp = string.Empty;
        // Session ITimeFormat must exist or ToString throws. Only the exact text "HH:mm" selects
        // 24-hour mode; any other value, for example "hh:mm tt", gives NewTimeFormat "hh:mm:ss
        // tt", hiddenTime "LT" and the alternative in/out time captions.
        temp = Session["ITimeFormat"].ToString();
        if (temp == "HH:mm")
        {
            NewTimeFormat = "HH:mm:ss";
            hiddenTime.Value = "HH:mm";
            lbl_InTime.Text = rm.GetString("ManualEntry_InTime", ci);
            lbl_OutTime.Text = rm.GetString("ManualEntry_OutTime", ci);
        }
        else
        {
            NewTimeFormat = "hh:mm:ss tt";
            hiddenTime.Value = "LT";
            lbl_InTime.Text = rm.GetString("ManualEntry_InTime1", ci);
            lbl_OutTime.Text = rm.GetString("ManualEntry_OutTime1", ci);
        }
        #endregion Localization

        // Runs before anything reads the entry. Without modify rights the redirect ends the
        // request, so nothing below it executes.
        UserRights();

        // Copies the session date and time formats into hidden fields rendered with the page. A
        // missing IDateFormat becomes an empty string, but a missing ITimeFormat has already
        // thrown above.
        Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
        Hidden2.Value = Session["ITimeFormat"].ToString();

        // Convert.ToInt32 returns 0 when MID is absent and throws FormatException for non-numeric
        // text.
        gintManualTimeEntryId = Convert.ToInt32(Request.QueryString["MID"]);

        // Lists and entry values load only on the first request. Postbacks keep control state, and
        // the hidden fields carry the terminal and punch-type choices that the save uses.
        if (!Page.IsPostBack)
        {
            txt_EmployeeId.Focus();
            FillEntranceDropDown();
            GetManualEntryDetails();
        }

        // int.Parse throws when EmpAutoID is missing from the session.
        gintUserId = int.Parse(Session["EmpAutoID"].ToString());
        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
    }

    #endregion Page_Load

    #region FillEntranceDropDown

    /// <summary>
    /// Binds every row from SelectEntranceDetailsForManualTimeEntry, selects the first entrance and
    /// cascades into FillTerminals, so the terminal and punch lists match it. With no rows, nothing
    /// is bound and no terminals are loaded.
    /// </summary>
    public void FillEntranceDropDown()
    {
        DataSet ds = new DataSet();

        ds = objEntrance.SelectEntranceDetailsForManualTimeEntry();

        string strEntranceId = string.Empty;

        if (ds.Tables[0].Rows.Count > 0)
        {
            strEntranceId = ds.Tables[0].Rows[0]["Entrance_Id"].ToString();

            ddlEntranceName.DataSource = ds;
            ddlEntranceName.DataTextField = "Entrance_Name";
            ddlEntranceName.DataValueField = "Entrance_Id";
            ddlEntranceName.DataBind();

            // This selection is the default; GetManualEntryDetails later replaces it with the
            // stored entrance when one exists.
            ddlEntranceName.SelectedValue = strEntranceId;
            FillTerminals(strEntranceId);
        }
        ds.Dispose();

        // Gives each item a title equal to its text, so long names show in full on hover.
        foreach (ListItem ls in ddlEntranceName.Items)
            ls.Attributes.Add("title", ls.Text);
    }

    #endregion FillEntranceDropDown

    #region FillPunchTypesDropDown

    /// <summary>
    /// Builds both punch lists from the hidden terminal ids, where an empty hidden field means
    /// terminal 0. PunchType is bound as both text and value, whereas FillInPunchTypes and
    /// FillOutPunchTypes bind PunchType_Value as the value.
    /// </summary>
    private void FillPunchTypesDropDown()
    {
        DataSet dsInPunch = new DataSet();
        DataSet dsOutPunch = new DataSet();
        int intInTerminal = 0, intOutTerminal = 0;

        if (hdn_InTerminal.Value != "")
        {
            intInTerminal = Convert.ToInt32(hdn_InTerminal.Value);
        }
        if (hdn_OutTerminal.Value != "")
        {
            intOutTerminal = Convert.ToInt32(hdn_OutTerminal.Value);
        }

        dsInPunch = objPunchTypes.Select_PunchTypeDetailsByTerminalId(intInTerminal, "I");
        // The placeholders are added before binding; when a query returns no rows, the placeholder
        // is the only item in that list.
        ddlInPunchTypes.Items.Add("-Select-");
        ddlOutPunchTypes.Items.Add("-Select-");

        if (dsInPunch.Tables[0].Rows.Count > 0)
        {
            ddlInPunchTypes.DataSource = dsInPunch;
            ddlInPunchTypes.DataTextField = "PunchType";
            ddlInPunchTypes.DataValueField = "PunchType";

            ddlInPunchTypes.DataBind();
            foreach (ListItem ls in ddlInPunchTypes.Items)
                ls.Attributes.Add("title", ls.Text);
        }

        dsOutPunch = objPunchTypes.Select_PunchTypeDetailsByTerminalId(intOutTerminal, "O");

        if (dsOutPunch.Tables[0].Rows.Count > 0)
        {
            ddlOutPunchTypes.DataSource = dsOutPunch;
            ddlOutPunchTypes.DataTextField = "PunchType";
            ddlOutPunchTypes.DataValueField = "PunchType";

            ddlOutPunchTypes.DataBind();
            foreach (ListItem ls in ddlOutPunchTypes.Items)
                ls.Attributes.Add("title", ls.Text);
        }

    }

    #endregion FillPunchTypesDropDown

    #region FillTerminals

    /// <summary>
    /// Loads the In and Out terminals of one entrance, fills the punch types for the first terminal
    /// of each list and copies each list's selection into its hidden field. The entrance id must be
    /// numeric text or Convert.ToInt32 throws.
    /// </summary>
    public void FillTerminals(string strEntranceId)
    {
        DataSet ds = new DataSet();

        ds = objEntrance.SelectEntranceINOUTDetailsByIDview(Convert.ToInt32(strEntranceId), "In");

        // Renaming the first table lets the next lines address it as "InTerminals"; the Out query
        // below does the same with "OutTerminals".
        ds.Tables[0].TableName = "InTerminals";

        string strInTerminalId = string.Empty;
        if (ds.Tables["InTerminals"].Rows.Count > 0)
        {
            strInTerminalId = ds.Tables["InTerminals"].Rows[0]["Reader_Id"].ToString();

            ddlInTerminals.DataSource = ds;
            ddlInTerminals.DataTextField = "Terminal_Name";
            ddlInTerminals.DataValueField = "Reader_Id";

            ddlInTerminals.DataBind();

            // Punch types follow the first In terminal, which is the item a freshly bound list
            // selects by default.
            FillInPunchTypes(strInTerminalId);
        }
        // btn_Add_Click saves this hidden value as the in reader id, so it is kept in step with
        // the list's current selection.
        hdn_InTerminal.Value = ddlInTerminals.SelectedItem.Value;

        ds.Dispose();

        DataSet ds1 = new DataSet();

        ds1 = objEntrance.SelectEntranceINOUTDetailsByIDview(Convert.ToInt32(strEntranceId), "Out");

        ds1.Tables[0].TableName = "OutTerminals";

        string strOutTerminalId = string.Empty;

        if (ds1.Tables[0].Rows.Count > 0)
        {
            strOutTerminalId = ds1.Tables["OutTerminals"].Rows[0]["Reader_Id"].ToString();

            ddlOutTerminals.DataSource = ds1;
            ddlOutTerminals.DataTextField = "Terminal_Name";
            ddlOutTerminals.DataValueField = "Reader_Id";

            ddlOutTerminals.DataBind();

            // Mirrors the In side: the out punch types follow the first Out terminal.
            FillOutPunchTypes(strOutTerminalId);
        }
        // Becomes the out reader id when the entry is saved.
        hdn_OutTerminal.Value = ddlOutTerminals.SelectedItem.Value;

        ds1.Dispose();
    }

    #endregion FillTerminals

    #region FillInPunchTypes

    /// <summary>
    /// The argument is a reader id: FillTerminals and GetManualEntryDetails both pass Reader_Id
    /// values. With zero rows the list is not rebound and keeps whatever items it held.
    /// </summary>
    public void FillInPunchTypes(string strEntranceId)
    {
        DataSet dsPunchType = new DataSet();

        dsPunchType = objPunchTypes.Select_PunchTypeDetailsByTerminalId(Convert.ToInt32(strEntranceId), "I");

        if (dsPunchType.Tables.Count > 0)
        {
            if (dsPunchType.Tables[0].Rows.Count > 0)
            {
                ddlInPunchTypes.DataSource = dsPunchType;
                ddlInPunchTypes.DataTextField = "PunchType";
                ddlInPunchTypes.DataValueField = "PunchType_Value";

                ddlInPunchTypes.DataBind();
            }
            dsPunchType.Dispose();
        }
    }

    #endregion FillInPunchTypes

    #region FillOutPunchTypes

    /// <summary>
    /// Same as FillInPunchTypes for direction "O", filling the Out punch list.
    /// </summary>
    public void FillOutPunchTypes(string strEntranceId)
    {
        DataSet dsPunchType = new DataSet();

        dsPunchType = objPunchTypes.Select_PunchTypeDetailsByTerminalId(Convert.ToInt32(strEntranceId), "O");

        if (dsPunchType.Tables.Count > 0)
        {
            if (dsPunchType.Tables[0].Rows.Count > 0)
            {
                ddlOutPunchTypes.DataSource = dsPunchType;
                ddlOutPunchTypes.DataTextField = "PunchType";
                ddlOutPunchTypes.DataValueField = "PunchType_Value";

                ddlOutPunchTypes.DataBind();
            }
        }
        dsPunchType.Dispose();
    }

    #endregion FillOutPunchTypes

    #region FillTerminalsDropDown

    /// <summary>
    /// Binds both terminal lists for an entrance and then inserts "-Select-" at index 0, so the
    /// placeholder comes first; with no rows it is the only item. The same DataSet variable is
    /// reused for the Out query.
    /// </summary>
    private void FillTerminalsDropDown(int intEntranceId)
    {
        DataSet ds = new DataSet();

        ds = objEntrance.SelectEntranceINOUTDetailsByIDview(intEntranceId, "In");

        if (ds.Tables[0].Rows.Count > 0)
        {
            ddlInTerminals.DataSource = ds;
            ddlInTerminals.DataTextField = "Terminal_Name";
            ddlInTerminals.DataValueField = "Reader_Id";

            ddlInTerminals.DataBind();
        }

        ddlInTerminals.Items.Insert(0, "-Select-");
        foreach (ListItem ls in ddlInTerminals.Items)
            ls.Attributes.Add("title", ls.Text);

        ds = objEntrance.SelectEntranceINOUTDetailsByIDview(intEntranceId, "Out");

        if (ds.Tables[0].Rows.Count > 0)
        {
            ddlOutTerminals.DataSource = ds;
            ddlOutTerminals.DataTextField = "Terminal_Name";
            ddlOutTerminals.DataValueField = "Reader_Id";

            ddlOutTerminals.DataBind();
        }

        ddlOutTerminals.Items.Insert(0, "-Select-");

        foreach (ListItem ls in ddlOutTerminals.Items)
            ls.Attributes.Add("title", ls.Text);
    }

    #endregion FillTerminalsDropDown

    #region GetManualEntryDetails

    /// <summary>
    /// Copies each non-null column of the entry into controls, ViewState and hidden fields; with no
    /// row the form keeps its defaults. The order matters: the entrance is set before its
    /// terminals, and each terminal before its punch types, because every selection needs the list
    /// refilled by the step above.
    /// </summary>
    private void GetManualEntryDetails()
    {
        dsManualTimeEntry = new DataSet();
        DataTable newDt = new DataTable();

        dsManualTimeEntry = objManualTimeEntry.SelectManualEntryById(gintManualTimeEntryId);
        newDt = dsManualTimeEntry.Tables[0];
        if (newDt.Rows.Count > 0)
        {
            // An individual user opens only their own employee's entries, as their list holds them.
            if (objCheckUser.CheckIndividualUser(Convert.ToString(Session["UserGroupName"])) >= 1 && Convert.ToString(newDt.Rows[0]["Employee_Auto_Id"]) != Convert.ToString(Session["EmpAutoID"]))
            {
                Response.Redirect("TransactionLandingPage.aspx");
            }
            // Each column is checked for DBNull, so a null value leaves the matching control as it
            // was.
            if (newDt.Rows[0]["Employee_Code_Id"] != System.DBNull.Value)
            {
                txt_EmployeeId.Text = Convert.ToString(newDt.Rows[0]["Employee_Code_Id"]);
            }

            if (newDt.Rows[0]["Employee_Name"] != System.DBNull.Value)
            {
                txt_Name.Text = Convert.ToString(newDt.Rows[0]["Employee_Name"]);
            }

            if (newDt.Rows[0]["Mdate"] != System.DBNull.Value)
            {
                lbl_EntryDate.Text = Convert.ToString(newDt.Rows[0]["Mdate"]);
            }

            if (newDt.Rows[0]["Entrance_Id"] != System.DBNull.Value)
            {
                // FillTerminals must follow the entrance choice so the In and Out lists hold that
                // entrance's terminals before the stored reader ids are selected below.
                ddlEntranceName.SelectedValue = newDt.Rows[0]["Entrance_Id"].ToString();
                FillTerminals(newDt.Rows[0]["Entrance_Id"].ToString());
            }

            if (newDt.Rows[0]["ManualTimeEntry_InReaderID"] != System.DBNull.Value)
            {
                ddlInTerminals.SelectedValue = newDt.Rows[0]["ManualTimeEntry_InReaderID"].ToString();
                // Reloads the punch types for the stored in terminal and overwrites the hidden
                // field, replacing the first-terminal value that FillTerminals put there.
                FillInPunchTypes(newDt.Rows[0]["ManualTimeEntry_InReaderID"].ToString());
                hdn_InTerminal.Value = newDt.Rows[0]["ManualTimeEntry_InReaderID"].ToString();
            }

            if (newDt.Rows[0]["ManualTimeEntry_OutReaderID"] != System.DBNull.Value)
            {
                ddlOutTerminals.SelectedValue = newDt.Rows[0]["ManualTimeEntry_OutReaderID"].ToString();
                FillOutPunchTypes(newDt.Rows[0]["ManualTimeEntry_OutReaderID"].ToString());
                hdn_OutTerminal.Value = newDt.Rows[0]["ManualTimeEntry_OutReaderID"].ToString();
            }

            if (newDt.Rows[0]["IsOnduty"] != System.DBNull.Value)
            {
                // Kept in ViewState because the save runs on a postback, where this method is not
                // called; btn_Add_Click reads it to pick the on-duty rules.
                ViewState["IsOnDuty"] = newDt.Rows[0]["IsOnduty"].ToString();
            }

            if (newDt.Rows[0]["InDate"] != System.DBNull.Value)
            {
                txt_InDate.Text = Convert.ToString(newDt.Rows[0]["InDate"]);
                // The loaded date text is also kept in ViewState under FromDate, and the out date
                // under ToDate.
                ViewState["FromDate"] = txt_InDate.Text;
            }

            if (newDt.Rows[0]["ManualTimeEntry_InTime"] != System.DBNull.Value)
            {
                txt_ShiftIn.Text = Convert.ToString(newDt.Rows[0]["ManualTimeEntry_InTime"]);
            }

            if (newDt.Rows[0]["ManualTimeEntry_InPunchType"] != System.DBNull.Value)
            {
                ddlInPunchTypes.SelectedValue = newDt.Rows[0]["ManualTimeEntry_InPunchType"].ToString();
                // The hidden field is set together with the dropdown because the save reads the
                // hidden value, not the list.
                hdn_InPunchType.Value = newDt.Rows[0]["ManualTimeEntry_InPunchType"].ToString();
            }

            if (newDt.Rows[0]["OutDate"] != System.DBNull.Value)
            {
                txt_OutDate.Text = Convert.ToString(newDt.Rows[0]["OutDate"]);
                ViewState["ToDate"] = txt_OutDate.Text;
            }

            if (newDt.Rows[0]["ManualTimeEntry_OutTime"] != System.DBNull.Value)
            {
                txt_ShiftOut.Text = Convert.ToString(newDt.Rows[0]["ManualTimeEntry_OutTime"]);
            }

            if (newDt.Rows[0]["ManualTimeEntry_OutPunchType"] != System.DBNull.Value)
            {
                ddlOutPunchTypes.SelectedValue = newDt.Rows[0]["ManualTimeEntry_OutPunchType"].ToString();
                // Same reasoning on the Out side: the hidden field is what gets saved.
                hdn_OutPunchType.Value = newDt.Rows[0]["ManualTimeEntry_OutPunchType"].ToString();
            }

            if (newDt.Rows[0]["ManualTimeEntry_Reason"] != System.DBNull.Value)
            {
                txt_Reason.Text = Convert.ToString(newDt.Rows[0]["ManualTimeEntry_Reason"]);
            }

            if (newDt.Rows[0]["ManualTimeEntry_Status"] != System.DBNull.Value)
            {
                if (newDt.Rows[0]["ManualTimeEntry_Status"].ToString() != String.Empty)
                {
                    // An empty status string leaves the label untouched; the save later compares
                    // this label with "Approved".
                    lbl_Status.Text = Convert.ToString(newDt.Rows[0]["ManualTimeEntry_Status"]);
                }
            }
            // Read without a DBNull check; a null converts to an empty string and shows as "Manual
            // Entry". Only the exact text "True" shows "On Duty".
            if (newDt.Rows[0]["IsOnDuty"].ToString() == "True")
            {
                lbl_EntryType.Text = "On Duty";
            }
            else
            {
                lbl_EntryType.Text = "Manual Entry";
            }
        }
    }

    #endregion GetManualEntryDetails

    #region btn_Add_Click

    /// <summary>
    /// Runs one ordered chain of checks. Each failure registers an alert, focuses the offending
    /// field and stops; success updates the entry, may reprocess it and sends the browser back to
    /// the list.
    /// </summary>
    protected void btn_Add_Click(object sender, EventArgs e)
    {
        lbl_Error.Text = "";
        DataSet ds = new DataSet();

        int intInReaderId = 0;
        int intOutReaderId = 0;

        // When any server validator has failed, nothing happens here and no alert is raised by
        // this method.
        if (Page.IsValid)
        {
            #region Already Process check

            int intCheckManEntry = 0;
            // SuperAdmin and sessions with HasSpecialRights "True" skip the processed-entry check;
            // for everyone else any positive result blocks the save.
            if (!(Convert.ToString(Session["UserGroupName"]) == "SuperAdmin") && !(Convert.ToString(Session["HasSpecialRights"]) == "True"))
            {
                intCheckManEntry = objManualTimeEntry.CheckProcessedManualEntry(gintManualTimeEntryId);
                if (intCheckManEntry > 0)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_RecordAlreadyProcessed", ci) + "');", true);
                    return;
                }
            }

            #endregion Already Process check
            // The else-if chain reports only the first problem. At least one of the four fields
            // must be filled, each date needs its time and each time its date, and a complete pair
            // needs a punch type in its hidden field, where "-Select-" or empty counts as none.
            if (txt_InDate.Text == "" && txt_ShiftIn.Text == "" && txt_OutDate.Text == "" && txt_ShiftOut.Text == "")
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_EitherInDateTime", ci) + "');", true);
                txt_InDate.Focus();
            }
            #region In Entry Vaildations            

            else if (txt_InDate.Text != "" && txt_ShiftIn.Text == "")
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_InTimeEmpty", ci) + "');", true);
                txt_ShiftIn.Focus();
            }
            else if (txt_InDate.Text == string.Empty && txt_ShiftIn.Text != string.Empty)
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_InDate", ci) + "');", true);
                txt_InDate.Focus();
            }          
            else if ((txt_InDate.Text != "" && txt_ShiftIn.Text != "") && (hdn_InPunchType.Value == "-Select-" || hdn_InPunchType.Value == ""))
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_SelectPunchType", ci) + "');", true);
                ddlInPunchTypes.Focus();
            }
            #endregion
            else if (txt_OutDate.Text != "" && txt_ShiftOut.Text == "")
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_OutTimeEmpty", ci) + "');", true);
                txt_ShiftOut.Focus();
            }
            else if (txt_OutDate.Text == "" && txt_ShiftOut.Text != "")
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_OutDateEmpty", ci) + "');", true);
                txt_OutDate.Focus();
            }
            else if ((txt_OutDate.Text != "" && txt_ShiftOut.Text != "") && (hdn_OutPunchType.Value == "-Select-" || hdn_OutPunchType.Value == ""))
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_SelectOutPunchType", ci) + "');", true);
                ddlOutPunchTypes.Focus();
            }
            else
            {
                #region datevalidations

                string strToday;
                string strDate;

                strToday = "";
                strDate = "";

                // Session MDateFormat must exist. Both boxes go through DateConvertion, but each
                // result is parsed only when its box has text.
                gstrDateFormat = Session["MDateFormat"].ToString();

                strToday = objCommon.DateConvertion(gstrDateFormat, txt_InDate.Text);
                strDate = objCommon.DateConvertion(gstrDateFormat, txt_OutDate.Text);

                // Both bounds start at DateTime.MinValue. If the year setting has no row or a null
                // column, that bound stays at MinValue, and a MinValue upper bound rejects every
                // entered date.
                DateTime dtFromDate = new DateTime(), dtToDate = new DateTime();
                DataSet dsyearsetting = new DataSet();
                dsyearsetting = objCommon.GetYearsetting();
                if (dsyearsetting != null)
                {
                    if (dsyearsetting.Tables[0].Rows.Count > 0)
                    {
                        if (dsyearsetting.Tables[0].Rows[0]["FromDate"] != System.DBNull.Value)
                        {
                            dtFromDate = DateTime.Parse(dsyearsetting.Tables[0].Rows[0]["FromDate"].ToString());
                        }
                        if (dsyearsetting.Tables[0].Rows[0]["ToDate"] != System.DBNull.Value)
                        {
                            dtToDate = DateTime.Parse(dsyearsetting.Tables[0].Rows[0]["ToDate"].ToString());
                        }
                    }
                }
                // An empty result means no closure date is known, and both closure checks are
                // skipped.
                string sPRDate = objManualTimeEntry.SelectMaxPayrollClosureDate();

                #region In Date Validations

                if (txt_InDate.Text != "")
                {
                    DateTime dtInDate = DateTime.Parse(strToday);

                    // The active-year window is inclusive, so a date equal to either bound passes.
                    if (dtFromDate <= dtInDate && dtInDate <= dtToDate)
                    {
                    }
                    else
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_ActiveYear", ci) + "');", true);
                        txt_InDate.Focus();
                        return;
                    }

                    if (gstrUserGroupName != "SuperAdmin")
                    {

                        if (sPRDate != "")
                        {


                            DateTime dtPRDateIn = DateTime.Parse(sPRDate);
                            // A date on or before the closure date is blocked, the closure day
                            // itself included.
                            if (dtInDate <= dtPRDateIn)
                            {
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_InDateProcessed", ci) + "');", true);
                                    txt_InDate.Focus();
                                    return;
                                }
                            }


                        }
                    }

                }
                #endregion In Date Validations
                #region Out Date Validations

                if (txt_OutDate.Text != "")
                {
                    DateTime dtOutDate = DateTime.Parse(strDate);

                    if (dtFromDate <= dtOutDate && dtOutDate <= dtToDate)
                    {
                    }
                    else
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_OutdateSetting", ci) + "');", true);
                        txt_OutDate.Focus();
                        return;
                    }

                    if (gstrUserGroupName != "SuperAdmin")
                    {

                        if (sPRDate != "")
                        {


                            DateTime dtPRDate = DateTime.Parse(sPRDate);
                            if (dtOutDate <= dtPRDate)
                            {
                                {
                                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_InvalidPayroll", ci) + "');", true);

                                    // Unlike the in-date failure, this path also runs the client
                                    // ManualTimeEntry() function and clears the four hidden
                                    // terminal and punch fields before returning.
                                    string strScr = "<script>ManualTimeEntry()</script>";
                                    Page.RegisterStartupScript("a", strScr);

                                    hdn_InPunchType.Value = "";
                                    hdn_OutPunchType.Value = "";
                                    hdn_InTerminal.Value = "";
                                    hdn_OutTerminal.Value = "";

                                    txt_OutDate.Focus();
                                    return;
                                }
                            }


                        }
                    }

                }
                #endregion Out Date Validations

                // Building now from its short date and time strings drops the seconds: 14:05:37
                // becomes 14:05, so an in time of 14:05 today is not treated as future.
                DateTime dtNow = DateTime.Parse(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString());
                DateTime dtInTime = new DateTime(), dtOutTime = new DateTime();
                string strInDatetime = String.Empty;
                string strOutDatetime = String.Empty;
                int intShiftId = 0;
                // strFlag becomes "Y" once the in pair is present; the out pair's shift lookup
                // then is skipped, so shift allocation is checked for a single date, the in date
                // when it exists.
                string strFlag = "N";
                int upFlag = 0;
                #region Future Date Validations
                if (txt_InDate.Text != "" && txt_ShiftIn.Text != "")
                {
                    strFlag = "Y";
                    strInDatetime = strToday + " " + txt_ShiftIn.Text;

                    dtInTime = DateTime.Parse(strInDatetime);

                    // Missing, empty or "False" stored flags mark the entry as not on duty, which
                    // forbids future times; on-duty entries may lie in the future. The out block
                    // repeats this test on the same field.
                    if (ViewState["IsOnDuty"] == null)
                    {
                        IsOnDutyStatus = false;
                    }
                    else
                    {
                        if (ViewState["IsOnDuty"].ToString() == String.Empty || ViewState["IsOnDuty"].ToString() == "False")
                        {
                            IsOnDutyStatus = false;
                        }
                    }
                    if (!(IsOnDutyStatus))
                    {
                        if (dtInTime > dtNow)
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_InDategreater", ci) + "');", true);
                            txt_ShiftIn.Focus();
                            return;
                        }
                    }
                    // A result of 0 blocks the save. Year, month and day are passed as unpadded
                    // text, for example "5" for May.
                    upFlag = objShiftExchange.SelectShiftId(txt_EmployeeId.Text, dtInTime.Year.ToString(), dtInTime.Month.ToString(), dtInTime.Day.ToString());
                    if (upFlag == 0)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_ManualTimeEntrycannotbemodifiedasshifthasnotbeenallocatedforthisdate", ci) + "');", true);
                        txt_InDate.Focus();
                        return;

                    }
                }
                if (txt_OutDate.Text != "" && txt_ShiftOut.Text != "")
                {
                    strOutDatetime = strDate + " " + txt_ShiftOut.Text;
                    dtOutTime = DateTime.Parse(strOutDatetime);
                    if (ViewState["IsOnDuty"] == null)
                    {
                        IsOnDutyStatus = false;
                    }
                    else
                    {
                        if (ViewState["IsOnDuty"].ToString() == String.Empty || ViewState["IsOnDuty"].ToString() == "False")
                        {
                            IsOnDutyStatus = false;
                        }
                    }
                    if (!(IsOnDutyStatus))
                    {
                        if (dtOutTime > dtNow)
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_OutDategreater", ci) + "');", true);
                            txt_ShiftOut.Focus();
                            return;
                        }
                    }
                    if (strFlag == "N")
                    {
                        upFlag = objShiftExchange.SelectShiftId(txt_EmployeeId.Text, dtOutTime.Year.ToString(), dtOutTime.Month.ToString(), dtOutTime.Day.ToString());

                        if (upFlag == 0)
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_ManualTimeEntrycannotbemodifiedasshifthasnotbeenallocatedforthisdate", ci) + "');", true);
                            txt_OutDate.Focus();
                            return;

                        }

                    }
                }
                #endregion Future Date Validations
                #region In-Out Date Time Validations
                if (txt_InDate.Text != "" && txt_ShiftIn.Text != "" && txt_OutDate.Text != "" && txt_ShiftOut.Text != "")
                {
                    // Example: in at 08:00 and out at 10:00 the next day is 26 hours and is
                    // rejected; out at 07:00 on the in day is -1 hour and is rejected; exactly 24
                    // hours passes.
                    TimeSpan tsDiff = dtOutTime.Subtract(dtInTime);
                    Double dblDiffHrs = tsDiff.TotalHours;
                    if (dblDiffHrs > 24)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_DiffBetInandOutTime", ci) + "');", true);
                        txt_InDate.Focus();
                        return;
                    }
                    else if (dblDiffHrs < 0)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_InDatetimeGreater", ci) + "');", true);
                        txt_InDate.Focus();
                        return;
                    }

                }
                #endregion In-Out Date Time Validations
                #region DOJ check
                string strMaxDate = "";
                DataSet ds_Emp;
                ds_Emp = new DataSet();
                // With no row or a null joining date, the joining-date check is skipped. Dates
                // strictly earlier than the joining date are blocked, while the joining day itself
                // passes.
                ds_Emp = objEmployee.GetEmployeeDateOfJoining(txt_EmployeeId.Text, "", "", "S");
                if (ds_Emp.Tables[0].Rows.Count > 0)
                {
                    if (ds_Emp.Tables[0].Rows[0]["DateOfJoining"] != System.DBNull.Value)
                    {
                        strMaxDate = ds_Emp.Tables[0].Rows[0]["DateOfJoining"].ToString();
                    }
                }
                if (strMaxDate != "")
                {
                    DateTime dtMaxDate = DateTime.Parse(strMaxDate);
                    if (txt_InDate.Text != "")
                    {
                        string strdate = objCommon.DateConvertion(gstrDateFormat, txt_InDate.Text);
                        DateTime dtInDate = DateTime.Parse(strdate);
                        if (dtInDate < dtMaxDate)
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_IndateGreaterThanEmpDOJ", ci) + "');", true);
                            txt_InDate.Focus();
                            return;
                        }
                    }
                    if (txt_OutDate.Text != "")
                    {
                        string strdate = objCommon.DateConvertion(gstrDateFormat, txt_OutDate.Text);
                        DateTime dtOutDate = DateTime.Parse(strdate);
                        if (dtOutDate < dtMaxDate)
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_OutdategreaterthanEmpDOJ", ci) + "');", true);
                            txt_OutDate.Focus();
                            return;
                        }
                    }

                }
                #endregion DOJ check
                #endregion datevalidations
                #region update

                // The duplicate check follows IsOnDutyStatus. Both variants get the converted
                // dates and the raw time text, and a nonzero result skips the update and shows the
                // already-added message.
                if (IsOnDutyStatus == false)
                {
                    count = objManualTimeEntry.CheckManualEntryUpdate(gintManualTimeEntryId, txt_EmployeeId.Text, strToday, txt_ShiftIn.Text, strDate, txt_ShiftOut.Text);
                }
                else
                {
                    count = objManualTimeEntry.CheckManualODEntryUpdate(gintManualTimeEntryId, txt_EmployeeId.Text, strToday, txt_ShiftIn.Text, strDate, txt_ShiftOut.Text);
                }
                if (count == 0)
                {
                    #region PunchDetails

                    // inPunch details
                    if (hdn_InTerminal.Value != "")
                    {
                        // An empty hidden terminal field is saved as reader id 0.
                        intInReaderId = Convert.ToInt32(hdn_InTerminal.Value);
                    }
                    else
                    {
                        intInReaderId = 0;
                    }

                    // outPunch details
                    if (hdn_OutTerminal.Value != "")
                    {
                        intOutReaderId = Convert.ToInt32(hdn_OutTerminal.Value);
                    }
                    else
                    {
                        intOutReaderId = 0;
                    }

                    #endregion PunchDetails
                    // The entry date comes from the label filled on first load, which keeps its
                    // text across postbacks, and is converted with the same session format.
                    string strEntryDate = objCommon.DateConvertion(gstrDateFormat, lbl_EntryDate.Text);
                    if (txt_ShiftIn.Text != string.Empty)
                    {
                        // Times are normalized to 12-hour text with seconds, for example "17:30"
                        // becomes "05:30:00 PM" under an English culture. The text boxes
                        // themselves are overwritten.
                        txt_ShiftIn.Text = Convert.ToDateTime(txt_ShiftIn.Text).ToString("hh:mm:ss tt");
                    }
                    if (txt_ShiftOut.Text != string.Empty)
                    {
                        txt_ShiftOut.Text = Convert.ToDateTime(txt_ShiftOut.Text).ToString("hh:mm:ss tt");
                    }

                    // The reason is trimmed and every single quote doubled, so "can't" is passed
                    // as "can''t". The modification stamp uses the MM/dd/yyyy HH:mm:ss pattern,
                    // and the session user id comes last.
                    objManualTimeEntry.UpdateManualEntry(gintManualTimeEntryId, txt_EmployeeId.Text, strEntryDate, strToday, txt_ShiftIn.Text, hdn_InPunchType.Value, strDate, txt_ShiftOut.Text, hdn_OutPunchType.Value, intInReaderId, intOutReaderId, txt_Reason.Text.Trim().Replace("'", "''"), DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss"), gintUserId);

                    // Only entries whose displayed status is "Approved" are reprocessed. An empty
                    // end is replaced by the other, so an entry with only an in date reprocesses
                    // from the in date to the in date.
                    if (lbl_Status.Text == "Approved")
                    {

                        if (strToday == "" || strToday == string.Empty)
                        {
                            strToday = strDate;
                        }
                        if (strDate == "" || strDate == string.Empty)
                        {
                            strDate = strToday;
                        }

                        objManualTimeEntry.ReprocessEmployeeData(DateTime.Parse(strToday), DateTime.Parse(strDate), txt_EmployeeId.Text);
                    }

                    // Both branches emit the same script: the success alert, then location.replace
                    // to the list, which replaces the form's history entry so Back does not return
                    // to it.
                    if (IsOnDutyStatus == false)
                    {
                        string strScript = string.Empty;
                        strScript += "<script language='javascript'>";
                        strScript = strScript + "alert('" + rm.GetString("Msg_ManualTimeEntryModifiedSucessfully", ci) + "');";
                        strScript += "location.replace('TA_UI_Transactions_ManualTimeEntry.aspx');";
                        strScript += "</script>";
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strScript, false);
                    }
                    else
                    {
                        string strScript = string.Empty;
                        strScript += "<script language='javascript'>";
                        strScript = strScript + "alert('" + rm.GetString("Msg_ManualTimeEntryModifiedSucessfully", ci) + "');";
                        strScript += "location.replace('TA_UI_Transactions_ManualTimeEntry.aspx');";
                        strScript += "</script>";
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strScript, false);
                    }

                }
                else
                {
                    // The same message shows in both branches, and the form stays open with its
                    // values.
                    if (IsOnDutyStatus == false)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_ManualEntryAlreadyhavebeenAddedforthisday", ci) + "');", true);

                    }
                    else
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_ManualEntryAlreadyhavebeenAddedforthisday", ci) + "');", true);
                    }
                }

                #endregion update
            }
        }
    }

    #endregion btn_Add_Click

    #region btn_Cancel_Click

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        // Leaves without saving; nothing typed on the form is kept.
        Response.Redirect("../Transactions/TA_UI_Transactions_ManualTimeEntry.aspx");
    }

    #endregion btn_Cancel_Click

    #region CheckInDate

    /// <summary>
    /// Valid only when now is strictly later than the in date. A date without a time parses to
    /// midnight, so today's date passes and tomorrow's fails. An empty box is valid.
    /// </summary>
    public void CheckInDate(Object s, ServerValidateEventArgs e)
    {
        string strToday = "";
        if (txt_InDate.Text != "")
        {
            gstrDateFormat = Session["MDateFormat"].ToString();
            strToday = objCommon.DateConvertion(gstrDateFormat, txt_InDate.Text);
            DateTime dtToday = DateTime.Now;
            DateTime dtIn = DateTime.Parse(strToday);
            int datecomparision = dtToday.CompareTo(dtIn);
            if (datecomparision > 0)
            {
                e.IsValid = true;
            }
            else
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Validator_ManualTimeEntry_InDate", ci) + "');", true);
                txt_InDate.Focus();
                e.IsValid = false;
            }
        }
        else
        {
            e.IsValid = true;
        }
    }

    #endregion CheckInDate

    #region CheckOutDate

    /// <summary>
    /// Same rule as CheckInDate, applied to the out date and its own alert text.
    /// </summary>
    public void CheckOutDate(Object s, ServerValidateEventArgs e)
    {
        string strToday = "";
        if (txt_OutDate.Text != "")
        {
            gstrDateFormat = Session["MDateFormat"].ToString();
            strToday = objCommon.DateConvertion(gstrDateFormat, txt_OutDate.Text);
            DateTime dtToday = DateTime.Now;
            DateTime dtOut = DateTime.Parse(strToday);
            int datecomparision = dtToday.CompareTo(dtOut);
            if (datecomparision > 0)
            {
                e.IsValid = true;
            }
            else
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Validator_ManualTimeEntry_OutDate", ci) + "');", true);
                txt_OutDate.Focus();
                e.IsValid = false;
            }
        }
        else
        {
            e.IsValid = true;
        }
    }

    #endregion CheckOutDate

    #region CheckTime

    /// <summary>
    /// Both times are parsed on their own and so fall on the same day: in 22:00 and out 06:00 is
    /// invalid, as are equal times. When either box is empty, IsValid is left as received.
    /// </summary>
    public void CheckTime(Object s, ServerValidateEventArgs e)
    {
        if (txt_ShiftIn.Text != "" && txt_ShiftOut.Text != "")
        {
            DateTime dtIn = DateTime.Parse(txt_ShiftIn.Text);
            DateTime dtOut = DateTime.Parse(txt_ShiftOut.Text);
            int datecomparision = dtOut.CompareTo(dtIn);
            if (datecomparision > 0)
                e.IsValid = true;
            else
                e.IsValid = false;
        }
    }

    #endregion CheckTime

    #region LoadStrings

    /// <summary>
    /// Sets every caption from the resource file; Save and Back get two non-breaking spaces before
    /// their text.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_Header.Text = rm.GetString("UserGroups_ManualTimeEntry", ci);
        lbl_EmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lbl_EmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lbl_EntranceName.Text = rm.GetString("EntranceMaster_Entrance_Name", ci);
        lbl_InDate.Text = rm.GetString("ManualTimeEntry_InDate", ci);
        lblEntryType.Text = rm.GetString("ManualTimeEntryType", ci);
        lbl_InTerminal.Text = rm.GetString("Label_InTerminals", ci);
        lbl_InPunchType.Text = rm.GetString("ManualTimeEntry_InPunchType", ci);
        lbl_ManualTimeEntryDate.Text = rm.GetString("ManualTimeEntry_ManualTimeEntryDate", ci);
        lbl_OutDate.Text = rm.GetString("ManualTimeEntry_OutDate", ci);
        lbl_OutTerminal.Text = rm.GetString("Label_OutTerminals", ci);
        lbl_OutPunchType.Text = rm.GetString("ManualTimeEntry_OutPunchType", ci);
        lbl_Reason.Text = rm.GetString("email_Reason", ci);
        lbl_Status1.Text = rm.GetString("email_Status", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        btn_Add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        // LoadStrings runs before FillEntranceDropDown in Page_Load, so this relabels whatever
        // first item the list holds at that moment, and that item must exist.
        ddlEntranceName.Items[0].Text = rm.GetString("Select", ci);
        lblFilter.Text = rm.GetString("lblFilter", ci);
    }

    #endregion LoadStrings

    #region UserRights

    /// <summary>
    /// Checks modifyPrv for 26 against the session user group on every request, postbacks included.
    /// No matching row redirects, and the redirect ends the request.
    /// </summary>
    private void UserRights()
    {
        //For Checking User Rights
        ds_Checkuser = objCheckUser.checkRights(26, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("TransactionLandingPage.aspx");
        }
    }

    #endregion UserRights
}
