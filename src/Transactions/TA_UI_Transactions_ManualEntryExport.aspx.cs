/*
 * Renders a localized filter page for manual time entries and exports the matching entries as an
 * Excel or CSV download. On every request, Page_Load builds a resource manager from the session's
 * active language, fills the labels through LoadStrings and registers a script that hands
 * localized validation messages to client-side functions. The export button calls
 * ExportManualEntry, which turns the filters into arguments for a report query, numbers the
 * returned rows, binds them to the grid and has the grid exporter write the file to the response.
 * LoadStrings and ExportManualEntry read the rm and ci fields, so Page_Load must set them first in
 * each request.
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
using System.Threading;
using System.Globalization;
using DevExpress.Web;

public partial class Transactions_TA_UI_Transactions_ManualEntryExport : Base.BasePage
{
    ShiftEvenData getShift = new ShiftEvenData();
    GetReports rptEmp = new GetReports();
    cls_Common objCommon = new cls_Common();
    /// <summary>
    /// Holds the result of the latest export query and is replaced on each export.
    /// </summary>
    DataSet dsEmp = new DataSet();
    Rpt_Common rptcommon = new Rpt_Common();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();

    /// <summary>
    /// The resource manager and culture are rebuilt on every request, postbacks included, because
    /// each request gets a new page object whose fields start empty.
    /// </summary>
    System.Resources.ResourceManager rm;
    private CultureInfo ci;
    private string strFromdate;
    private string gstrDateFormat;
    private string strTodate;


    protected override void Page_Load(object sender, EventArgs e)
    {
        try
        {
            base.Page_Load(sender, e);

            // The page access check and menu setup run only on the first load, not on postbacks.
            if (!Page.IsPostBack)
            {
                base.CheckPages(221);
                objCommon.menu("ManualTransaction", "221");
            }

            string strLang;
            strLang = System.Convert.ToString(Session["Session_ActiveLanguage"]);
            // The resource base name is the language string from session, so the session's
            // language decides which resource set supplies all labels and alerts.
            rm = new System.Resources.ResourceManager(strLang, System.Reflection.Assembly.Load("App_GlobalResources"));

            ci = Thread.CurrentThread.CurrentCulture;
            site.SiteMapProvider = System.Convert.ToString(Session["SiteMapProvider"]);
            LoadStrings(ci);
            // Copies the session's date format into a hidden field so it goes to the browser with
            // the page.
            Hidden1.Value = System.Convert.ToString(Session["IDateFormat"]);

            //////For setting alert messages
            String strAlertMessageScript = "";
            // Builds one script block that passes localized texts to client functions. Each value
            // is wrapped in single quotes, so each message becomes one JavaScript string argument.
            strAlertMessageScript = strAlertMessageScript + "<script language='javascript'>";
            strAlertMessageScript = strAlertMessageScript + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";

                                // The messages are passed by position, so their order must match
                                // the parameters of SetAlertCheckDate. Moving a line changes which
                                // slot receives which message. Some keys appear twice because they
                                // fill more than one position.
                                strAlertMessageScript = strAlertMessageScript + "SetAlertCheckDate('"   +  rm.GetString("Alert_Validmonthdatefourdigit",ci)    +   "','"     +
                                                                                    rm.GetString("Alert_Validdatemonthfourdigit",ci)    +   "','"     +
                                                                                    rm.GetString("Alert_Invalidyearentry",ci)           +   "','"     +
                                                                                    rm.GetString("Alert_Invalidmonthentry",ci)          +   "','"     +
                                                                                    rm.GetString("Alert_Invaliddateentry",ci)           +   "','"     +
                                                                                    rm.GetString("Alert_IncorrectdateformatDDMONYYYY",ci)+   "','"     +
                                                                                    rm.GetString("Alert_Entertime",ci)                  +   "','"     +
                                                                                    rm.GetString("Alert_Invalidvalueforhours",ci)       +   "','"     +
                                                                                    rm.GetString("Alert_Invalidvalueforminites",ci)     +   "','"     +
                                                                                    rm.GetString("Alert_Invalidtimeformat1",ci)         +   "','"     +
                                                                                    rm.GetString("Alert_PleaseentervalidDateandTime",ci)+   "','"     +
                                                                                    rm.GetString("Alert_ValiddatemonthMMDDYYHHMM",ci)   +   "','"     +
                                                                                    rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT",ci) +   "','"     +
                                                                                    rm.GetString("Alert_PleaseentervalidDateandTime",ci)+   "','"     +
                                                                                    rm.GetString("Alert_Invalidvalueforhours",ci)       +   "','"     +
                                                                                    rm.GetString("Alert_Invalidvalueforminites",ci)     +   "');";
            strAlertMessageScript = strAlertMessageScript + "</script>";
            Page.RegisterStartupScript("SetAlertMessages", strAlertMessageScript);
        }
        catch (Exception ex)
        {
            // Any failure during loading is shown through Message rather than stopping the page.
            Message(ex.Message);
        }

    }


    #region "Load strings"
    /// <summary>
    /// Sets each label and button text from rm in the given culture. It depends on rm having been
    /// created in Page_Load.
    /// </summary>
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        //*******************************************************************
        // Purpose : To load Language Strings depending on selection
        //*******************************************************************
        lbl_Header.Text = rm.GetString("Transaction_ManualTimeEntryExport", ci);
        lblStatus.Text = rm.GetString("email_Status", ci);

        // Two non-breaking spaces are put before the localized text so it starts after a gap in
        // the rendered button.
        btnExport.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Export", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);

        //Filters
        lblTimePeriod.Text = rm.GetString("ShiftExchange_DateRange", ci);
        lblStartDate.Text = rm.GetString("email_FromDate", ci);
        lblEndDate.Text = rm.GetString("email_ToDate", ci);
        lbl_EmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lbl_EmployeeId.Text = rm.GetString("email_EmployeeId", ci);

        lblFilter.Text = rm.GetString("lblFilter", ci);
        lblMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);

        lbl_ExportMode.Text = rm.GetString("lbl_ExportMode", ci);
    }
    #endregion


    public void ExportManualEntry()
    {
        string strLevelID = string.Empty;
        string strEmpName = string.Empty;
        string strEmpID = string.Empty;
        // The date format is read from session at export time and used to convert the typed dates.
        gstrDateFormat = System.Convert.ToString(Session["MDateFormat"]);

        // Pagevariables
        string fromDate = "";
        string toDate = "";
        // These paging values are fixed strings that are parsed to 0 when the query is called.
        string PageNo = "0";
        string PageSize = "0";
        string PageNotSeleted = "0";

        //For filter
        if (txtStartDate.Text != "")
        {
            // DateConvertion turns the typed date from the session format into the form passed to
            // the query. If the box is empty, the query receives an empty string.
            strFromdate = txtStartDate.Text;
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            fromDate = strFromdate;
        }
        if (txtEndDate.Text != "")
        {
            strTodate = txtEndDate.Text;
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            toDate = strTodate;
        }


        string strStatus = "All";
        // Only these five values are passed through. Any other selection, including an empty one,
        // sends "All".
        if (ddlManualEntryStatus.SelectedValue == "Approved")
        {
            strStatus = "Approved";
        }
        else if (ddlManualEntryStatus.SelectedValue == "Forwarded")
        {
            strStatus = "Forwarded";
        }
        else if (ddlManualEntryStatus.SelectedValue == "Pending")
        {
            strStatus = "Pending";
        }
        else if (ddlManualEntryStatus.SelectedValue == "Rejected")
        {
            strStatus = "Rejected";
        }
        else if (ddlManualEntryStatus.SelectedValue == "Deleted")
        {
            strStatus = "Deleted";
        }
        else
        {
            strStatus = "All";
        }


        strEmpID = txtEmployeeId.Text.Trim().ToString();
        // Doubles each apostrophe, so O'Neil is sent as O''Neil, which is the standard escape for
        // a quote inside an SQL string literal. The ID is only trimmed.
        strEmpName = txt_EmpName.Text.Replace("'", "''");
        // Level IDs are computed from the session's parent level and level rights and passed to
        // the query as the level filter.
        strLevelID = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
        DataTable dt = new DataTable();
        // The arguments in order are the current employee, name, ID, the two dates, levels, page
        // number and size (both 0), user group, the page-not-selected flag "0", status, an empty
        // string, parent level, 0 and "Both".
        dsEmp = rptEmp.SelectManualTimeEntryExport(Convert.ToInt32(Session["EmpAutoID"]), strEmpName, strEmpID,
                                   fromDate, toDate, strLevelID, int.Parse(PageNo), int.Parse(PageSize),
                                    Convert.ToString(Session["UserGroupName"]), PageNotSeleted, strStatus, "",
                                    Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt32(0), "Both");

        // Only the table named "Table" is checked. If it has no rows, the user gets a localized
        // alert and nothing is bound or exported.
        if (dsEmp.Tables["Table"].Rows.Count == 0)
        {
            string strNodatamessageScript = "";
            strNodatamessageScript = strNodatamessageScript + "<script language='javascript'>";
            strNodatamessageScript = strNodatamessageScript + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";
            strNodatamessageScript = strNodatamessageScript + "</script>";
            Page.RegisterStartupScript("Display Message", strNodatamessageScript);
        }
        else
        {
            // Si_No is added after the query's columns. The loop below writes to index 15, which
            // is this column only when the query returns exactly 15 columns.
            dsEmp.Tables["Table"].Columns.Add("Si_No");


            int i = 0;
            foreach (DataRow dr in dsEmp.Tables[0].Rows)
            {
                // Rows are numbered from 1 in query order, so the first row gets 1 and the tenth
                // gets 10.
                dsEmp.Tables[0].Rows[i][15] = i + 1;
                i++;
            }

            gvManualEntryExport.DataSource = dsEmp.Tables[0];
            gvManualEntryExport.DataBind();

            // A cookie tied to the current employee and this export is set before the file is
            // written.
            Export_SetCookie objExprt = new Export_SetCookie();
            objExprt.SetCookie(Convert.ToString(Session["EmpAutoID"]), "ManualEntryExport");

            // The file is written only when the bound grid shows rows. Otherwise a plain message
            // is shown.
            if (gvManualEntryExport.VisibleRowCount > 0)
            {
                // to fit in a single page, landscape::true is set
                expShiftExport.Landscape = true;
                expShiftExport.LeftMargin = 30;
                expShiftExport.RightMargin = 30;
                // All rows are exported, not only the grid page shown on screen.
                expShiftExport.ExportedRowType = GridViewExportedRowType.All;// to export all pages
                expShiftExport.MaxColumnWidth = 200;
                // Only "xls" and "csv" write a file. Any other value leaves the response
                // unwritten.
                switch (ddlExport.SelectedValue.ToString())
                {
                    case "xls": expShiftExport.WriteXlsToResponse("ManualEntryExport"); break;
                    case "csv": expShiftExport.WriteCsvToResponse("ManualEntryExport"); break;

                }
            }
            else
            {
                Message("No data to be exported.");
            }
        }

    }

    #region "User_Rights"

    private void UserRights()
    {
        // *******************************************************************
        //  Purpose : To check user rights to mark edit and added privileges
        // *******************************************************************        
        ds_Checkuser = objCheckUser.checkRights(221,
                                      Convert.ToInt32(Session["userGroup_Id"]), "addPrv");
        // If the user's group lacks add privilege for page 221, the user is redirected to the
        // transaction landing page.
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("TransactionLandingPage.aspx");
        }

    }
    #endregion

    #region "Control Events"

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        try
        {
            // Back returns the user to the manual time entry list.
            Response.Redirect("TA_UI_Transactions_ManualTimeEntryList.aspx");
        }
        catch (Exception ex)
        {
            Message(ex.Message);
        }
    }
    protected void btnExport_Click(object sender, EventArgs e)
    {
        try
        {
            // Errors from the query, binding or file writing are shown through Message instead of
            // propagating.
            ExportManualEntry();
        }
        catch (Exception ex)
        {
            Message(ex.Message);
        }
    }
    #endregion
}
