/*
 * Edits one stored shift pattern, chosen by the PatternId query value. On first load it checks the
 * user's modify right and reads the pattern's day count. It then builds one shift dropdown per day
 * in Table1, preselects the stored shifts, and sends localized alert texts to client script.
 * Changing the day count or clicking Go rebuilds the dropdowns for the new count. Save writes the
 * pattern row cached in Session["ds_Pattern"] back through a SqlDataAdapter, reading day shifts
 * from that cached row rather than from the dropdowns. Delete removes the pattern, and both Save
 * and Delete then alert and send the browser to the list page.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Reflection;

public partial class Masters_TA_UI_Master_ShiftPatternModify : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    DataSet ds_Nodays = new DataSet();
    Database db_con = DatabaseFactory.CreateDatabase("DBConnection");
    /// <summary>
    /// Shared data object for every pattern query, the delete, and the connection that
    /// btn_Modify_Click opens with opebDB and always releases with closeDB.
    /// </summary>
    ShiftPatternEventData obj = new ShiftPatternEventData();
    ShiftEvenData objShift = new ShiftEvenData();
    /// <summary>
    /// Overwritten by each FillDropDown call, so it holds the shift list of the last dropdown
    /// built.
    /// </summary>
    DataSet ds_Shift = new DataSet();
    cls_Common objCommon = new cls_Common();
    /// <summary>
    /// Filled in Page_Load from the session before CompanyBinding needs it.
    /// </summary>
    string gstrUserGroupName = string.Empty;

    #region Variables
    /// <summary>
    /// rm and ci are set at the start of Page_Load, before any event handler or helper that reads
    /// localized strings runs.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// Both are parsed again on every request from the query string, so they must be present in the
    /// page URL on postbacks too.
    /// </summary>
    int PatternId;
    int companyId;
    #endregion

    #region Properties
    /// <summary>
    /// Hides the base Profile with the typed profile taken from the current context.
    /// </summary>
    new protected System.Web.Profile.DefaultProfile Profile
    {
        get { return ((System.Web.Profile.DefaultProfile)Context.Profile); }
    }

    new protected ASP.global_asax ApplicationInstance
    {
        get { return ((ASP.global_asax)Context.ApplicationInstance); }
    }
    #endregion
    /// <summary>
    /// Order matters: the resource manager must exist before LoadStrings and the table builder, and
    /// UserRights may redirect before any pattern data is read.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        string ActiveLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session's active-language value is used as the resource base name, loaded from the
        // App_GlobalResources assembly.
        rm = new ResourceManager(ActiveLanguage, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        LoadStrings(ci);

        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        UserRights();

        // A missing PatternId converts to 0; values outside the Int16 range throw here.
        PatternId = Convert.ToInt16(Request.QueryString["PatternId"]);
        hdf_ShiftPatternId.Value = Convert.ToString(Request.QueryString["PatternId"]);
        // A missing companyId becomes 0, and that value filters both the company name lookup and
        // the shift list for every dropdown.
        if (Request.QueryString["companyId"] == null) companyId = 0; else companyId = Convert.ToInt16(Request.QueryString["companyId"]);

        if (!Page.IsPostBack)
        {
            lblPattern_Name.Focus();
            CompanyBinding();
            ds_Nodays = GetNumberOfdays();
            // Reading row 0 assumes the pattern exists; an empty result throws here. Passing the
            // same day count as rows and cells gives one dropdown per day, for example seven days
            // give seven dropdowns.
            int patn_count = Convert.ToInt16(ds_Nodays.Tables[0].Rows[0]["Shift_days"]);
            int Cell_count = Convert.ToInt16(ds_Nodays.Tables[0].Rows[0]["Shift_days"]);
            GenerateHtmlTable(patn_count, Cell_count);
            FillValues(Convert.ToInt16(ds_Nodays.Tables[0].Rows[0]["Shift_days"]));   
            string strValidator = "";
            strValidator += "<script language='javascript'>";
            strValidator = strValidator + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis",ci) + "');";
            strValidator = strValidator + "SetPatternName('" + rm.GetString("Alert_PatternNameAlreadyExists", ci) + "');";
            strValidator = strValidator + "SetAlertMessages('" + rm.GetString("Alert_ClickGobuttontoGenerateDays") + "','" + rm.GetString("ReqField_SelectDay") + "','" + rm.GetString("Alert_ConfirmSave") + "');";
            strValidator += "</script>";
            Page.RegisterStartupScript("SetAlertMessages", strValidator);  
         
            objCommon.menu("ShiftMaster","20");
        }
    }

    /// <summary>
    /// Loads the companies allowed for the user group and level rights, then filters to companyId.
    /// For example the filter reads CompanyId = '5'. If no row matches, the label keeps its markup
    /// text.
    /// </summary>
    private void CompanyBinding()
    {
        DataSet ds_company = new DataSet();
        ds_company = objShift.SelectCompany(gstrUserGroupName, Convert.ToString(Session["LevelRights"]), 0); 

        if (ds_company != null)
        {
            if (ds_company.Tables[0].Rows.Count > 0)
            {
                ds_company.Tables[0].DefaultView.RowFilter = "CompanyId = '" + companyId + "'";
                if (ds_company.Tables[0].DefaultView.Count > 0)
                {
                    lblCompanyName.Text = Convert.ToString(ds_company.Tables[0].DefaultView[0]["CompanyName"]);
                }
            }
        }
    }

    /// <summary>
    /// Sizes Table1 by day count: 1–2 days give 80px, 3–4 give 120px, 5–6 give 160px, 7–8 give
    /// 200px, 9–10 give 210px, and 11 or more give 207px. Zero days give zero height and no border.
    /// Because initialcount is 1, each outer pass adds at most one day, and count stops at
    /// cellcount. For zero days the single pass adds nothing.
    /// </summary>
    private void GenerateHtmlTable(Int32 numrows, Int32 cellcount)
    {
        try
       {
        Int32 initialcount = 1;
        Int32 cnt, cnt1;
        int count = 1;

        TableRow tr;
        TableCell tc;

        if (numrows != 0)
        {
            Table1.Style.Add("border", "1px solid #c5dffc;");
        }
        if (numrows == 0)
        {
            Table1.Style.Add("height","0px");
            Table1.Style.Add("border", "none");
        }
        else if (numrows == 1 || numrows == 2)
        {
            Table1.Style.Add("height", "80px");
        }
        else if (numrows == 3 || numrows == 4)
        {
            Table1.Style.Add("height", "120px");
        }
        else if (numrows == 5 || numrows == 6)
        {
            Table1.Style.Add("height", "160px");
        }
        else if (numrows == 7 || numrows == 8)
        {
            Table1.Style.Add("height", "200px");
        }
        else if (numrows == 9 || numrows == 10)
        {
            Table1.Style.Add("height", "210px");
        }
        else
        {
            Table1.Style.Add("height", "207px");
            Table1.Style.Add("border", "1px solid #c5dffc;");
        }

        if (numrows >= 1)
        {
            if (numrows % 1 == 0) numrows = numrows / 1; else numrows = numrows + 1;
        }
        else numrows = 1;

            for (cnt1 = 1; cnt1 <= numrows; cnt1++)
            {
                tr = new TableRow();

                for (cnt = 1; cnt <= initialcount; cnt++)
                {
                    if (count <= cellcount)
                    {
                        tc = new TableCell();

                        // Each day adds three blocks straight into Table1's controls: a label
                        // column, a dropdown column and an empty spacer column.
                        HtmlGenericControl div1 = new HtmlGenericControl("div");
                        div1.Attributes.Add("class", "col-md-2");
                        div1.Style.Add("padding-top","10px");

                        if (count < 10)
                        {
                            div1.Controls.Add(new LiteralControl(rm.GetString("ShiftPattern_Day", ci) + " " + count));
                        }
                        else
                        {
                            div1.Controls.Add(new LiteralControl(rm.GetString("ShiftPattern_Day", ci) + " " + count));
                        }

                        Table1.Controls.Add(div1);
                        HtmlGenericControl div2 = new HtmlGenericControl("div");
                        div2.Attributes.Add("class", "col-md-3");
                        div2.Style.Add("padding-top", "10px");
                        div2.Style.Add("padding-left", "14px");
                        div2.Style.Add("padding-right", "14px");
                        
                        DropDownList myddlcnt = new DropDownList();
                        // FillValues finds each dropdown by this ID, so its day number must stay
                        // 1-based.
                        myddlcnt.ID = "ddl_Pattern" + count;
                        myddlcnt.CssClass = "form-control select2";
                        myddlcnt.DataSource = FillDropDown();
                        myddlcnt.DataTextField = "Shift_ShortName";
                        myddlcnt.DataValueField = "Shift_Id";
                        myddlcnt.DataBind();

                        // Item 0 carries value 0, which btn_Modify_Click treats as "not chosen".
                        // The last item carries value -1 for week off, which FillValues and the
                        // save check both accept as a real choice.
                        ListItem litm = new ListItem();
                        litm.Text = rm.GetString("Select", ci);
                        litm.Value = "-Select-";
                        myddlcnt.Items.Insert(0, litm);
                        myddlcnt.Items[0].Value = "0";
                       
                        // The item text is the resource string whose key is taken from the
                        // WeekOffShortName app setting.
                        myddlcnt.Items.Insert(myddlcnt.Items.Count, rm.GetString(Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["WeekOffShortName"]), ci));
                        myddlcnt.Items[myddlcnt.Items.Count - 1].Value = "-1";                       

                        foreach (ListItem TempListItem in myddlcnt.Items)
                        {
                            // Each option's full text is also set as its tooltip.
                            TempListItem.Attributes.Add("title", TempListItem.Text);
                        }

                        // The client handlers receive the dropdown, its 1-based day, and the day
                        // count selected in ddl_NoDays.
                        myddlcnt.Attributes.Add("onchange", "CheckShift(this," +
                            count + "," + Convert.ToInt16(ddl_NoDays.SelectedValue) + ");" +
                            "changeShiftPattern(" + count + ", this.id )");
                        
                        div2.Controls.Add(myddlcnt);
                        Table1.Controls.Add(div2);
                        Table1.Controls.Add(new LiteralControl("<div class='col-md-1'></div>"));
                        count = count + 1;
                    }
                }
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Selects stored shifts for days 1..NoDays. On first load it reads the pattern from the
    /// database and sets ddl_NoDays. On postback it reuses the session copy. Either way it stores
    /// that copy in Session["ds_Pattern"], which is the row btn_Modify_Click later saves.
    /// </summary>
    private void FillValues(int NoDays)
    {
        try
        {
            DataSet dscount = GetShiftName();
            lblNoDays.Text = Convert.ToString(NoDays);
            DataSet dsInfo;
            
            if (!IsPostBack)
            {
                dsInfo = GetPatternName();
                ddl_NoDays.SelectedValue = lblNoDays.Text;
            }
            else dsInfo = (DataSet)Session["ds_Pattern"];
            
            Session["ds_Pattern"] = dsInfo;
            lblPattern_Name.Text = Convert.ToString(dsInfo.Tables[0].Rows[0]["Pattern_Name"]);

            int pattern = 0;
            int shiftrow = 0;

            // Each DayN_Shift value is matched against the full shift list from GetShiftName. A
            // matching id, or -1 for week off, is selected in dropdown ddl_Pattern N.
            for (pattern = 0; pattern < NoDays; pattern++)
            {
                for (shiftrow = 0; shiftrow < dscount.Tables[0].Rows.Count; shiftrow++)
                {
                    string colname = "Day" + (pattern + 1) + "_Shift";
                    if (Convert.ToString(dscount.Tables[0].Rows[shiftrow]["Shift_Id"]) == Convert.ToString(dsInfo.Tables[0].Rows[0][colname]))
                    {
                        DropDownList myddl = new DropDownList();
                        String ddnTohide = "ddl_Pattern" + (pattern + 1);
                        myddl = (DropDownList) this.Table1.FindControl(ddnTohide);
                        myddl.SelectedValue = Convert.ToString(dsInfo.Tables[0].Rows[0][colname]);
                        myddl.Attributes.Add("onchange", "CheckShift(this," +
                            pattern + "," + Convert.ToInt16(ddl_NoDays.SelectedValue) + ");" +
                            "changeShiftPattern(" + (pattern + 1) + ", '" + Convert.ToString(myddl.ClientID)+"' )");
                    }

                    if (Convert.ToString(dsInfo.Tables[0].Rows[0][colname]) == "-1")
                    {
                        DropDownList myddl = new DropDownList();
                        String ddnTohide = "ddl_Pattern" + (pattern + 1);
                        myddl = (DropDownList) Table1.FindControl(ddnTohide);
                        myddl.SelectedValue = "-1";
                        myddl.Attributes.Add("onchange", "CheckShift(this," +
                            pattern + "," + Convert.ToInt16(ddl_NoDays.SelectedValue) + ");" +
                            "changeShiftPattern(" + (pattern + 1) + ", '" + Convert.ToString(myddl.ClientID) + "' )");
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Response.Write(ex.ToString());
        }
    }

    /// <summary>
    /// Returns the pattern row for PatternId. On an error it returns an empty DataSet, so callers
    /// that index Tables[0] then throw.
    /// </summary>
    private DataSet GetNumberOfdays()
    {
        DataSet dsInfo = new DataSet();
        try
        {
            dsInfo = obj.SelectPatternDetails(PatternId);
        }
        catch
        {
        }
        return (dsInfo);
    }
    /// <summary>
    /// Unfiltered shift list (argument 0), used only to recognise stored shift ids.
    /// </summary>
    private DataSet GetShiftName()
    {
        DataSet dsInfo = new DataSet();
        try
        {
            dsInfo = obj.ShiftName(0);
        }
        catch
        {
        }
        return (dsInfo);
    }
    private DataSet GetPatternName()
    {
        DataSet dsInfo = new DataSet();
        try
        {
            dsInfo = obj.SelectPatternDetails(PatternId);
        }
        catch
        {
        }
        return (dsInfo);
    }
    /// <summary>
    /// location.replace swaps the current history entry, so Back does not return to the deleted
    /// pattern. The script already carries its own tags, so addScriptTags is false.
    /// </summary>
    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        try
        {
            PatternId = Convert.ToInt16(Request.QueryString["PatternId"]);
            obj.DeleteShiftPattern(PatternId);

            String strValidator = "";

            strValidator += "<script language='javascript'>";
            strValidator = strValidator + "alert('" + rm.GetString("Alert_ShiftPatterndeletedsuccessfully", ci) + "');";
            strValidator += "location.replace('TA_UI_Master_ShiftPattern.aspx');";
            strValidator +="</script>";

            System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert",
                                            strValidator, false);            
        }
        catch  (Exception a)
        {
            Response.Write(a.Message.ToString());
        }
    }

    protected void btn_Modify_Click(object sender, EventArgs e)
    {
        try
        {
            // The row comes from the session, so FillValues must have run earlier in this session
            // for this pattern. Otherwise ds1 is null and the resulting exception message is
            // written out.
            int NoDays = Convert.ToInt32(ddl_NoDays.SelectedValue);
            PatternId = Convert.ToInt16(Request.QueryString["PatternId"]);
            DataSet ds1 = new DataSet();
            ds1 = (DataSet)Session["ds_Pattern"];            

            // Clears every day past the chosen count. For example, with NoDays 5, Day6_Shift
            // through Day31_Shift become 0.
            for (int i = 0; i <= 31; i++)
            {
                if (i > NoDays)
                {
                    string colname = "Day" + i + "_Shift";
                    ds1.Tables[0].Rows[0][colname] = 0;
                }
            }

            // Every kept day must be nonzero; week off (-1) passes. On failure the dropdowns are
            // rebuilt and the method returns without saving, while finally still closes the
            // connection.
            for (int i = 1; i <= NoDays; i++)
            {
                string colname = "Day" + i + "_Shift";
                if (Convert.ToInt32(ds1.Tables[0].Rows[0][colname]) == 0)
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_Selectallthevaluesforallthedates", ci) + "');", true);
                    LoadNew();
                    return;
                }
            }

            ds1.Tables[0].Rows[0]["Pattern_Name"] = lblPattern_Name.Text.Trim();
            ds1.Tables[0].Rows[0]["Shift_days"] = Convert.ToInt32(ddl_NoDays.SelectedValue);
            
            // SqlCommandBuilder derives the UPDATE from this SELECT, which needs a key column in
            // its result. Update writes the cached row because its edited values mark it Modified.
            SqlDataAdapter da = new SqlDataAdapter("select * from TA_Tbl_ShiftPattern where ShiftPattern_Id = " + PatternId + "", obj.opebDB());
            SqlCommandBuilder cb = new SqlCommandBuilder(da);
            da.Update(ds1.Tables[0]);

            String strValidator = "";
            strValidator += "<script language='javascript'>";
            strValidator = strValidator + "alert('" + rm.GetString("Alert_ShiftPatternsavedsuccessfully", ci) + "');";
            strValidator += "location.replace('TA_UI_Master_ShiftPattern.aspx');";
            strValidator += "</script>";

            System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert",
                                            strValidator, false);   
        }
        catch (Exception op)
        {
            Response.Write(op.Message.ToString());
        }
        finally
        {
            obj.closeDB();
        }
    }

    /// <summary>
    /// Runs once per dropdown, so the shift query repeats for every day. Rows whose short name is
    /// "No Shift" get the localized caption. On failure it returns whatever ds_Shift already held.
    /// </summary>
    private DataSet FillDropDown()
    {
        try
        {
            string strShiftName = string.Empty;
            ds_Shift = obj.SelectShiftForShiftPattern(companyId);
                            
            foreach (DataRow dr in ds_Shift.Tables[0].Rows)
            {
                switch (Convert.ToString(dr["Shift_ShortName"]))
                {
                    case "No Shift":
                        dr["Shift_ShortName"] = rm.GetString("Caption_NoShift",ci);
                        break;                  
                }
            }
        }
        catch
        {
        }
        return (ds_Shift);
    }

    protected void ddl_NoDays_SelectedIndexChanged(object sender, EventArgs e)
    {
        LoadNew();
    }

    /// <summary>
    /// Rebuilds dropdowns for the selected count and fills the smaller of the selected and stored
    /// counts. For example, with 7 days stored, choosing 10 fills days 1–7 and leaves days 8–10 on
    /// Select, while choosing 5 fills days 1–5.
    /// </summary>
    public void LoadNew()
    {
        ds_Nodays = GetNumberOfdays();
        int patn_count = Convert.ToInt16(ds_Nodays.Tables[0].Rows[0]["Shift_days"]);
        int curr_count = Convert.ToInt32(ddl_NoDays.SelectedValue);
        GenerateHtmlTable(Convert.ToInt32(ddl_NoDays.SelectedValue), Convert.ToInt32(ddl_NoDays.SelectedValue));        
        if (curr_count > patn_count) FillValues(patn_count);
        else  FillValues(curr_count);
    }
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        PatternId = Convert.ToInt16(Request.QueryString["PatternId"]);
        // Returns to the pattern list without saving anything.
        Response.Redirect("TA_UI_Master_ShiftPattern.aspx");
    }

    /// <summary>
    /// Button captions are prefixed with two non-breaking spaces.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lblCompany.Text = rm.GetString("EntranceMaster_Company", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lbl_PatternName.Text = rm.GetString("ShiftPattern_PatternName", ci);
        lbl_NumberOfDays.Text = rm.GetString("LeaveSanction_NumberOfDays", ci);
        lbl_HeaderShiftPattern.Text = rm.GetString("Masters_ShiftPattern", ci);
        RequiredFieldValidator1.ErrorMessage = rm.GetString("PatternName_Enter", ci);
        RequiredFieldValidator2.ErrorMessage = rm.GetString("Validator_SelectNumberOfDays", ci);
        butSelect.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Go", ci);
        btn_Modify.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        ddl_NoDays.Items[0].Text = rm.GetString("Select",ci);
    }

    private void UserRights()
    {
        // Checks right 20 with "modifyPrv" for the session's user group. Zero rows send the user
        // to MasterLandingPage.aspx, and Response.Redirect ends the request, so Page_Load stops
        // there.
        ds_Checkuser = objCheckUser.checkRights(20, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv");

        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
        else
        {
        }
    }
    /// <summary>
    /// Follows the same rebuild-and-refill steps as LoadNew, using the day count selected in
    /// ddl_NoDays.
    /// </summary>
    protected void butSelect_Click(object sender, EventArgs e)
    {
        ds_Nodays = GetNumberOfdays();
        int patn_count = Convert.ToInt16(ds_Nodays.Tables[0].Rows[0]["Shift_days"]);
        int curr_count = Convert.ToInt32(ddl_NoDays.SelectedValue);
        GenerateHtmlTable(Convert.ToInt32(ddl_NoDays.SelectedValue), Convert.ToInt32(ddl_NoDays.SelectedValue));
        if (curr_count > patn_count) FillValues(patn_count);
        else FillValues(curr_count); 
    }
}
