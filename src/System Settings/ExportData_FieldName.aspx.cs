/*
 * Lets a user set, per company, the export layout for one option read from the query string: the
 * date, time and date-time formats, the XML root and first-child tag names, and an output name and
 * field type for each field. On first load, and again when the company changes, saved formats fill
 * the controls and saved field names fill the grid; when none are saved, fallback names are used
 * instead. Each grid row's field-type list is then bound and preselected. Page_Load runs first on
 * every request and sets the resource manager, culture, option values and field-type table that
 * the later steps read. Saving rejects duplicate output names, then replaces the stored field rows
 * for the option, data type and company.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Resources;
using System.Threading;
using System.Globalization ;
using System.Reflection;

public partial class System_Settings_ExportData_FieldName : System.Web.UI.Page
{
    #region Declarations

    /// <summary>
    /// Used only by FillFieldNames_All, which falls back to payroll field names when no saved field
    /// names exist.
    /// </summary>
    MonthClosureEventData objMonthClosureEventData = new MonthClosureEventData();
    ExportData objExportEventData = new ExportData();
    DataSet dsFieldNames = new DataSet();
    /// <summary>
    /// Page_Load rereads this and DailyOrSummarizedData from the query string on every request, so
    /// postback handlers such as btnSave_Click and ddlCompany_SelectedIndexChanged can rely on
    /// them.
    /// </summary>
    String Optiontype = string.Empty;
    String DailyOrSummarizedData = string.Empty;
    private ResourceManager rm;
    private CultureInfo ci;

    /// <summary>
    /// Page_Load rebuilds this on every request, postbacks included. Its single table supplies the
    /// four choices bound into every grid row's field-type drop-down.
    /// </summary>
    DataSet dsFieldOption = new DataSet();
    #endregion Declarations
    protected void Page_Load(object sender, EventArgs e)
    {

        // Without an active language in the session, a script reloads the top window and hides the
        // modal. The response ends there for this request.
        if (Session["Session_ActiveLanguage"] == null)
        {
            string script = "<script language=\"javascript\">";
            script += "top.location.href = top.location + '?fl=1';";
            script += "parent.$('#myModal').modal('hide');";
            script += "</script>";
            Response.Write(script);
            Response.End();

        }

        String activelanguage;

        activelanguage = Convert.ToString(Session["Session_ActiveLanguage"]);

        // The base name of the resource set is the session value itself, and loadcss compares that
        // same value with "Resources.Resource_AR". The field rm is also read later by
        // btnSave_Click to build its alert texts.
        rm = new ResourceManager(activelanguage, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);

        btnCancel.OnClientClick = "if(confirm('" + rm.GetString("Alert_SureToExit") + "')) parent.$('#myModal').modal('hide');";

        // The Option value picks which loader fills the grid and is saved as OptionType on every
        // row. DailyOrSummarizedData is passed to every data call and saved as DataType.
        Optiontype = Request.QueryString["Option"].ToString();
        DailyOrSummarizedData = Request.QueryString["DailyOrSummarizedData"].ToString();

        // The table is built before any loader runs because FillFieldType binds each row's
        // drop-down to it. Building it on postbacks too lets a company change rebind the lists.
        dsFieldOption.Tables.Add();
        dsFieldOption.Tables[0].Columns.Add("Fieldtype");
        dsFieldOption.Tables[0].Rows.Add("Normal");
        dsFieldOption.Tables[0].Rows.Add("Date");
        dsFieldOption.Tables[0].Rows.Add("Time");
        dsFieldOption.Tables[0].Rows.Add("Date&Time");

        loadcss();

        // On postbacks the grid and the format controls keep their view-state values. An Option
        // value other than All, OT or Attendance leaves the grid unbound.
        if (!IsPostBack)
        {
            CompanyBinding();

            if (Optiontype == "All")
            {
                FillFieldNames_All();
            }
            else if (Optiontype == "OT")
            {
                FillFieldNames_OT();
            }
            else if (Optiontype == "Attendance")
            {
                FillFieldNames_Attendance();
            }


        }
    }
    #region Functions

    /// <summary>
    /// Grid column 2 is the only column whose header is not set here.
    /// </summary>
    private void LoadStrings(CultureInfo ci)

    {

        lblCompany.Text = rm.GetString("EntranceMaster_Company", ci);
        lbl_Header.Text = rm.GetString("Caption_ExportDataCustomFields",ci);
        lblDateFormat.Text = rm.GetString("DateandTimeFormat_DateFormat", ci);
        lblTimeFormat.Text = rm.GetString("DateandTimeFormat_TimeFormat", ci);
        lblDateTimeFormat.Text = rm.GetString("Menu_SystemSettings_DateandTimeFormat",ci);
        lblXMLTag.Text = rm.GetString("Caption_XMLTag", ci);
        lblRootName.Text = rm.GetString("Caption_RootName", ci);
       lblFirstChildName.Text = rm.GetString("Caption_FirstChildName", ci);
       gvFieldData.Columns[0].HeaderText = rm.GetString("Caption_FieldName",ci);
       gvFieldData.Columns[1].HeaderText = rm.GetString("Caption_UserDefinedFieldName",ci);
       gvFieldData.Columns[3].HeaderText = rm.GetString("Caption_FieldType", ci);
        btnSave.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save",ci);
        btnCancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Cancel", ci);
        
    
    }
    /// <summary>
    /// Picks the right-to-left or left-to-right stylesheets for the session language and sets the
    /// page direction from the "Direction" resource string.
    /// </summary>
    private void loadcss()
    { 
        String activelanguage;

        activelanguage = Convert.ToString(Session["Session_ActiveLanguage"]);

        rm = new ResourceManager(activelanguage, Assembly.Load("App_GlobalResources"));

        System.Globalization.CultureInfo ci;
        ci = Thread.CurrentThread.CurrentCulture;

        htmlExportField.Attributes.Add("dir", rm.GetString("Direction", ci));

        // For example, "Resources.Resource_AR" selects the -rtl files, while any other language
        // gets the standard files. fonts.css is the same in both branches.
        if (activelanguage == "Resources.Resource_AR")
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";
            stylecustom.Href = "../dist/css/custom-rtl.css";
            stylefonts.Href = "../dist/css/fonts.css";
            styleselect2.Href = "../plugins/select2/select2.min-rtl.css";
        }
        else
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min.css";
            stylecustom.Href = "../dist/css/custom.css";
            stylefonts.Href = "../dist/css/fonts.css";
            styleselect2.Href = "../plugins/select2/select2.min.css";
        }

    }
    /// <summary>
    /// Fills the company list for the session's user group and level rights. The list is bound only
    /// when at least one company comes back.
    /// </summary>
    private void CompanyBinding()
    {
        ShiftEvenData objEDShift = new ShiftEvenData();

        string UsergroupName1 = string.Empty;
        DataSet ds = new DataSet();
        UsergroupName1 = Convert.ToString(Session["UserGroupName"]);

        ds = objEDShift.SelectCompany(UsergroupName1, Session["LevelRights"].ToString(), 0);

        if (ds != null)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddlCompany.DataSource = ds;
                ddlCompany.DataTextField = "CompanyName";
                ddlCompany.DataValueField = "CompanyId";
                ddlCompany.DataBind();
            }
            // Each item's title repeats its text, so a browser tooltip shows a name that is too
            // long for the list.
            foreach (ListItem li in ddlCompany.Items)
            {
                li.Attributes.Add("title", li.Text);
            }
        }
    }
    /// <summary>
    /// The format controls are filled first, for the company currently selected, and then the grid
    /// is filled.
    /// </summary>
    private void FillFieldNames_All()
    {
        FillCustomFields("All");
        dsFieldNames = objExportEventData.GetCustomFieldNamesForExportData("All", DailyOrSummarizedData,Convert.ToInt16(ddlCompany.SelectedValue));
        // When the company has no saved names for All, the payroll field names are shown instead.
        if (dsFieldNames.Tables[0].Rows.Count == 0)
        {
            dsFieldNames = objMonthClosureEventData.GetPayrollFieldNames(DailyOrSummarizedData,Convert.ToInt16(ddlCompany.SelectedValue));
        }
        if (dsFieldNames != null)
        {
            if (dsFieldNames.Tables[0].Rows.Count > 0)
            {
                gvFieldData.DataSource = dsFieldNames.Tables[0];
                gvFieldData.DataBind();
            }
        }
        FillFieldType();
    }
    /// <summary>
    /// Same flow as FillFieldNames_All, but the fallback when nothing is saved is a fixed list of
    /// six OT fields.
    /// </summary>
    private void FillFieldNames_OT()
    {
        FillCustomFields("OT");
        dsFieldNames = objExportEventData.GetCustomFieldNamesForExportData("OT", DailyOrSummarizedData,Convert.ToInt16(ddlCompany.SelectedValue));
        if (dsFieldNames.Tables[0].Rows.Count == 0 || dsFieldNames.Tables.Count == 0)
        {
            // The empty returned table is removed so that the newly built fallback table becomes
            // Tables[0]. Its UserDefinedFieldName and FieldType cells stay empty.
            if (dsFieldNames.Tables.Count != 0)
            {
                dsFieldNames.Tables.RemoveAt(0);
            }
            dsFieldNames.Tables.Add();
            dsFieldNames.Tables[0].Columns.Add("FieldName");
            dsFieldNames.Tables[0].Columns.Add("UserDefinedFieldName");
            dsFieldNames.Tables[0].Columns.Add("FieldType");
            dsFieldNames.Tables[0].Rows.Add("employee_code");
            dsFieldNames.Tables[0].Rows.Add("pay_year");
            dsFieldNames.Tables[0].Rows.Add("pay_month");
            dsFieldNames.Tables[0].Rows.Add("NormOTMins");
            dsFieldNames.Tables[0].Rows.Add("WeekOffOTMins");
            dsFieldNames.Tables[0].Rows.Add("HolidayOTMins");
        }
        if (dsFieldNames != null)
        {
            if (dsFieldNames.Tables[0].Rows.Count > 0)
            {
                gvFieldData.DataSource = dsFieldNames.Tables[0];
                gvFieldData.DataBind();
            }
        }
        FillFieldType();

    }
    /// <summary>
    /// Same flow as FillFieldNames_OT, with a fixed list of six attendance fields as the fallback.
    /// Here pay_month comes before pay_year.
    /// </summary>
    private void FillFieldNames_Attendance()
    {
        FillCustomFields("Attendance");
        dsFieldNames = objExportEventData.GetCustomFieldNamesForExportData("Attendance", DailyOrSummarizedData,Convert.ToInt16(ddlCompany.SelectedValue));
        if (dsFieldNames.Tables[0].Rows.Count == 0 || dsFieldNames.Tables.Count == 0)
        {
            dsFieldNames.Tables.RemoveAt(0);
            dsFieldNames.Tables.Add();
            dsFieldNames.Tables[0].Columns.Add("FieldName");
            dsFieldNames.Tables[0].Columns.Add("UserDefinedFieldName");
            dsFieldNames.Tables[0].Columns.Add("FieldType");
            dsFieldNames.Tables[0].Rows.Add("employee_code");
            dsFieldNames.Tables[0].Rows.Add("pay_month");
            dsFieldNames.Tables[0].Rows.Add("pay_year");
            dsFieldNames.Tables[0].Rows.Add("PresentDays");
            dsFieldNames.Tables[0].Rows.Add("AbsentDays");
            dsFieldNames.Tables[0].Rows.Add("LeaveDays");
        }
        if (dsFieldNames != null)
        {
            if (dsFieldNames.Tables[0].Rows.Count > 0)
            {
                gvFieldData.DataSource = dsFieldNames.Tables[0];
                gvFieldData.DataBind();
            }
        }
        FillFieldType();
    }
    /// <summary>
    /// Rebinds every grid row's drop-down to the four choices, then selects the row's stored type
    /// from lblFieldType. When that label is empty, Normal is selected. A stored type must be one
    /// of the four choices, because SelectedValue only accepts a value that is in the list.
    /// </summary>
    private void FillFieldType()
    {
        foreach (GridViewRow GrdVwrw in gvFieldData.Rows)
        {
            DropDownList ddlFieldType = (DropDownList)gvFieldData.Rows[GrdVwrw.RowIndex].FindControl("ddlFieldType");
            ddlFieldType.Items.Clear();
            ddlFieldType.DataSource = dsFieldOption.Tables[0];
            ddlFieldType.DataTextField = "FieldType";
            ddlFieldType.DataValueField = "FieldType";
            ddlFieldType.DataBind();
            foreach (ListItem li in ddlFieldType.Items)
            {
                li.Attributes.Add("title", li.Text);
            }
            Label lblFieldType = (Label)gvFieldData.Rows[GrdVwrw.RowIndex].FindControl("lblFieldType");
            if (lblFieldType.Text != string.Empty)
            {
                ddlFieldType.SelectedValue = lblFieldType.Text;
            }
            else
            {
                ddlFieldType.SelectedValue = "Normal";
            }

        }
    }
    /// <summary>
    /// Only the first returned row is read. When nothing is saved, the date, time and XML controls
    /// keep whatever values they already hold, for example those shown for the company selected
    /// before.
    /// </summary>
    private void FillCustomFields(string Option)
    {
        DataSet dsCustomFields = new DataSet();
        dsCustomFields = objExportEventData.GetCustomFormatsForExportData(Option, DailyOrSummarizedData,Convert.ToInt16(ddlCompany.SelectedValue));
        if (dsCustomFields.Tables.Count > 0)
        {
            if (dsCustomFields.Tables[0].Rows.Count > 0)
            {
                ddlDateFormat.SelectedValue = dsCustomFields.Tables[0].Rows[0]["DateFormat"].ToString();
                ddlTimeFormat.SelectedValue = dsCustomFields.Tables[0].Rows[0]["TimeFormat"].ToString();
                ddlDateTimeFormat.SelectedValue = dsCustomFields.Tables[0].Rows[0]["DateTimeFormat"].ToString();
                txtRootName.Text = dsCustomFields.Tables[0].Rows[0]["XML_RootTag"].ToString();
                txtFirstChildName.Text = dsCustomFields.Tables[0].Rows[0]["XML_FirstChildTag"].ToString();
            }
        }
    }
    #endregion Functions
    #region Events..
    /// <summary>
    /// Builds one row per grid row, then checks the output names for duplicates, and only then
    /// writes to the store.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        DataTable dtFieldData = new DataTable();
        dtFieldData.Columns.Add("OptionType");
        dtFieldData.Columns.Add("FieldName");
        dtFieldData.Columns.Add("UserDefinedFieldName");
        dtFieldData.Columns.Add("FieldType");
        dtFieldData.Columns.Add("DataType");
        dtFieldData.Columns.Add("CompanyID");
        DataRow drFieldData;

        // Rows with a blank output name are kept blank in dtFieldData. OptionType, DataType and
        // CompanyID hold the same values on every row.
        foreach (GridViewRow GrdVwrw in gvFieldData.Rows)
        {
            drFieldData = dtFieldData.NewRow();
            drFieldData["OptionType"] = Optiontype;
            Label lblFieldName = (Label)GrdVwrw.FindControl("lblFieldName");
            drFieldData["FieldName"] = lblFieldName.Text;
            TextBox txtUserDEfinedField = (TextBox)GrdVwrw.FindControl("txtUserDEfinedField");
            drFieldData["UserDefinedFieldName"] = txtUserDEfinedField.Text;
            DropDownList ddlFieldType = (DropDownList)GrdVwrw.FindControl("ddlFieldType");
            drFieldData["FieldType"] = ddlFieldType.SelectedValue;
            drFieldData["DataType"] = DailyOrSummarizedData;
            drFieldData["CompanyID"] = Convert.ToInt16(ddlCompany.SelectedValue);
            dtFieldData.Rows.Add(drFieldData);
        }
        string Script = string.Empty;
        Boolean DuplicateExists = false;
        string DuplicateName = string.Empty;
        DataTable dtUserDefinedNames = new DataTable();
        // The check works on a copy, so substituting the field name for a blank output name
        // affects only the check and not the rows that are saved.
        dtUserDefinedNames = dtFieldData.Copy();
        foreach(DataRow dr in dtUserDefinedNames.Rows)
        {
            if (dr["UserDefinedFieldName"].ToString() == string.Empty)
            {
                dr["UserDefinedFieldName"] = dr["FieldName"].ToString();
            }
        }
        foreach (DataRow dr in dtUserDefinedNames.Rows)
        {
            // Single quotes are doubled so that a name such as O'Hara matches itself inside the
            // filter expression instead of ending the string literal.
            dtUserDefinedNames.DefaultView.RowFilter = "UserDefinedFieldName = '" + dr["UserDefinedFieldName"].ToString().Replace("'", "''") + "'";
            // The current row always matches its own filter, so a count above one means another
            // row shares the name. For example, a blank name on the pay_year row becomes
            // "pay_year" and clashes with another row named "pay_year"; the loop stops at the
            // first clash it finds.
            if (dtUserDefinedNames.DefaultView.ToTable().Rows.Count > 1)
            {
                DuplicateExists = true;
                DuplicateName = dr["UserDefinedFieldName"].ToString();
                break;
            }
            
        }

        if (DuplicateExists)
        {
            Script += "<script language='javascript'>";
            // The duplicate name is JavaScript-encoded and appended after the resource message, so
            // quotes in the name cannot break the alert string.
            Script += "alert('" + rm.GetString("Alert_DuplicateFieldNameExistsFor", ci) + HttpUtility.JavaScriptStringEncode(DuplicateName) + "');";
            Script += "</script>";
            this.Page.RegisterStartupScript("Alert", Script);
        }
        else
        {
            // The format is upserted first. The existing field rows for this option, data type and
            // company are then deleted before the new set is inserted, so the saved rows always
            // match the grid exactly.
            objExportEventData.InsertUpdateCustomFormatForExportData(Optiontype, ddlDateFormat.SelectedValue, ddlTimeFormat.SelectedValue, ddlDateTimeFormat.SelectedValue, txtRootName.Text, txtFirstChildName.Text, DailyOrSummarizedData,Convert.ToInt16(ddlCompany.SelectedValue));
            objExportEventData.DeleteCustomDataBasedOnOptionType(Optiontype, DailyOrSummarizedData, Convert.ToInt16(ddlCompany.SelectedValue));
            objExportEventData.Insert_CustomFieldData(dtFieldData);
            Script += "<script language='javascript'>";
            // After the alert, the top window reloads with ?fl=1 and the modal closes.
            Script += "alert('" + rm.GetString("Alert_SavedSuccessfully",ci) + "');top.location.href = top.location + '?fl=1';parent.$('#myModal').modal('hide');";
            Script += "</script>";
            this.Page.RegisterStartupScript("Alert", Script);
        }


    }
    protected void btnClear_Click(object sender, EventArgs e)
    {
    
    }
    #endregion Events
    /// <summary>
    /// Page_Load has already set Optiontype from the query string and rebuilt dsFieldOption, so
    /// this reloads the formats, the grid and the type lists for the newly selected company.
    /// </summary>
    protected void ddlCompany_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (Optiontype == "All")
        {
            FillFieldNames_All();
        }
        else if (Optiontype == "OT")
        {
            FillFieldNames_OT();
        }
        else if (Optiontype == "Attendance")
        {
            FillFieldNames_Attendance();
        }
    }
}
