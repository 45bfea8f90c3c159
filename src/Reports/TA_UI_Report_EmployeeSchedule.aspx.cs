/*
 * Server-side code of a schedule report page: it fills default from and to dates, checks them with
 * three custom validators, and on View fetches schedule rows for the entered employee name and the
 * session's selected organization level. Page_Load runs on every request and converts both text
 * boxes from the session's date format into strFromdate and strTodate. btn_View_Click parses those
 * converted values, so Page_Load must run before it. The click builds a one-row header table,
 * stores the header, the data and the report file path in session, and opens the report viewer in
 * a new window, which reads those session keys. Page text comes from a resource set chosen by the
 * session's active language.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using System.Globalization;
using System.Threading;
using System.IO;
using System.Resources;
using System.Reflection;

/// <summary>
/// Besides the base page, the class declares that it needs session state, which every handler here
/// reads from.
/// </summary>
public class Reports_TA_UI_Report_EmployeeSchedule : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.UI.WebControls.TextBox txtEmployeeName;
    protected System.Web.UI.WebControls.TextBox txtFromDate;
    protected System.Web.UI.WebControls.CustomValidator cus_FromDate;
    protected System.Web.UI.WebControls.RequiredFieldValidator reqFromDate;
    protected System.Web.UI.WebControls.TextBox txtToDate;
    protected System.Web.UI.WebControls.CustomValidator cus_ToDate;
    protected System.Web.UI.WebControls.CustomValidator cus_ComToDate;
    protected System.Web.UI.WebControls.RequiredFieldValidator reqToDate;
    protected UserControls_TA_uc_OrgLevel_Filter TA_uc_OrgLevel_Filter1;
    protected System.Web.UI.WebControls.Button btn_View;
    protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
    /// <summary>
    /// rm and ci are set at the start of each Page_Load and are used by LoadStrings, the validators
    /// and the click handler.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
    /// <summary>
    /// strFromdate and strTodate hold the box texts after DateConvertion with gstrDateFormat;
    /// Page_Load sets them on every request, and the validators overwrite them with the same
    /// conversion.
    /// </summary>
    private string strFromdate;
    private string gstrDateFormat;
    private string strTodate;

#region Web Form Designer generated code

    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
#endregion

    protected override void Page_Load(object sender, System.EventArgs e)
    {
        base.Page_Load(sender, e);
        // Session_ActiveLanguage supplies the resource base name, so each language reads its own
        // resource set from App_GlobalResources; the ResourceManager must exist before LoadStrings
        // reads from it.
        String CurrentCulture = Session["Session_ActiveLanguage"].ToString();
        rm = new ResourceManager(CurrentCulture, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);

        // The boxes are filled only on the first request: the from date comes from the session's
        // SearchFromDate and the to date is today, both shown in the session's MDateFormat. On
        // postbacks the user's typed values are kept.
        if (!(IsPostBack))
        {
            txtFromDate.Text = Convert.ToDateTime(Session["SearchFromDate"].ToString()).ToString(Session["MDateFormat"].ToString());
            txtToDate.Text = Convert.ToDateTime(System.DateTime.Now.ToShortDateString()).ToString(Session["MDateFormat"].ToString());
        }
        // This runs on postbacks too, so btn_View_Click, which fires after Page_Load, finds the
        // typed dates already converted from the display format.
        gstrDateFormat = Session["MDateFormat"].ToString();
        strFromdate = txtFromDate.Text;
        strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
        strTodate = txtToDate.Text;
        strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
    }

    /// <summary>
    /// Server check for the from date: it must not be after today.
    /// </summary>
    public void ValidateFromDate(System.Object s, System.Web.UI.WebControls.ServerValidateEventArgs e)
    {
        try
        {
            strFromdate = txtFromDate.Text;
            gstrDateFormat = Session["MDateFormat"].ToString();
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            DateTime curdate;
            DateTime selDate;
            TimeSpan span;
            int Days;
            // Today is formatted as MM/dd/yyyy and read back, so neither side of the subtraction
            // carries a time of day.
            curdate = Convert.ToDateTime(System.DateTime.Today.Date.ToString("MM/dd/yyyy"));
            selDate = DateTime.Parse(strFromdate);
            span = selDate.Subtract(curdate);
            Days = span.Days;
            // Days counts whole days from today to the selected date: today gives 0 and passes,
            // while a date one day ahead gives 1 and fails with a localized alert.
            if (Days <= 0)
                e.IsValid = true;
            else
            {
                Message(rm.GetString("Alert_SelectvalidFromDate", ci));
                e.IsValid = false;
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Applies the same not-after-today rule as ValidateFromDate, here to the to date.
    /// </summary>
    public void ValidateToDate(System.Object s, System.Web.UI.WebControls.ServerValidateEventArgs e)
    {
        try
        {
            gstrDateFormat = Session["MDateFormat"].ToString();
            strTodate = txtToDate.Text;
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            DateTime curdate;
            DateTime selDate;
            TimeSpan span;
            int Days;
            curdate = Convert.ToDateTime(System.DateTime.Today.Date.ToString("MM/dd/yyyy"));
            selDate = DateTime.Parse(strTodate);
            span = selDate.Subtract(curdate);
            Days = span.Days;
            if (Days <= 0)
                e.IsValid = true;
            else
            {
                Message(rm.GetString("Alert_SelectvalidToDate", ci));
                e.IsValid = false;
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Checks that the to date is not before the from date; both dates are converted again from the
    /// boxes here rather than taken from Page_Load.
    /// </summary>
    public void CompareDate(System.Object s, System.Web.UI.WebControls.ServerValidateEventArgs e)
    {
        try
        {
            strFromdate = txtFromDate.Text;
            strTodate = txtToDate.Text;
            gstrDateFormat = Session["MDateFormat"].ToString();
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            DateTime selToDate;
            DateTime selFromDate;
            TimeSpan span;
            int Days;
            selToDate = DateTime.Parse(strTodate);
            selFromDate = DateTime.Parse(strFromdate);
            span = selToDate.Subtract(selFromDate);
            Days = span.Days;
            // Equal dates give 0 and pass; a to date one day before the from date gives -1 and
            // fails.
            if (Days >= 0)
                e.IsValid = true;
            else
            {
                Message(rm.GetString("Msg_SelectvaliddatecomparewithFromdate", ci));
                e.IsValid = false;
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Does anything only when every validator on the page has passed.
    /// </summary>
    protected void btn_View_Click(object sender, System.EventArgs e)
    {
        try
        {
            if (Page.IsValid == true)
            {
                DataTable HTable = new DataTable();
                // The header table's columns come from hdrTable.CreateHeader; this single row,
                // with Link = 1, carries fixed title text, the report name and the period printed
                // as dd-MMM-yyyy, or empty strings when a box is blank.
                HTable = hdrTable.CreateHeader();
                HTable.TableName = "Header";
                DataRow workrow = HTable.NewRow();
                workrow["Link"] = 1;
                workrow["Hdr1"] = "Briletia Laboratories Limited";
                workrow["Hdr2"] = "BRILETIA";
                workrow["Address1"] = "HeadOffice";
                workrow["Address2"] = "Central City";
                workrow["ReportName"] = "Early Exit Report";
                if (txtFromDate.Text != "")
                {
                    DateTime dt = DateTime.Parse(strFromdate);
                    workrow["FromDate"] = dt.ToString("dd-MMM-yyyy");
                }
                else
                {
                    workrow["FromDate"] = "";
                }
                if (txtToDate.Text != "")
                {
                    DateTime dt = DateTime.Parse(strTodate);
                    workrow["ToDate"] = dt.ToString("dd-MMM-yyyy");
                }
                else
                {
                    workrow["ToDate"] = "";
                }
                HTable.Rows.Add(workrow);

                // A blank box sends an empty string to the query instead of a converted date.
                string sFromdate1 = "";
                string sTodate1 = "";
                if (txtFromDate.Text != "")
                    sFromdate1 = strFromdate;
                if (txtToDate.Text != "")
                    sTodate1 = strTodate;
                string EmpName = "";
                EmpName = txtEmployeeName.Text.ToString();
                DataSet DS55 = new DataSet();
                int levelSelectfield = 1;
                // Single quotes in the name are doubled before it goes to SelectEmpSchedule;
                // EmpName is not passed on.
                string myname = txtEmployeeName.Text.Replace("'", "''");
                DS55 = rptEmp.SelectEmpSchedule(sFromdate1, sTodate1, "", levelSelectfield, myname, Convert.ToInt16(Session["parentLevelId"]));

                // The session's selected level is read once more and then cleared, so a later
                // request does not reuse it; a level of 0 is looked up as level 1.
                Int16 levelId = Convert.ToInt16(Session["parentLevelId"]);
                Int16 selectedLevelId = levelId;
                Session["parentLevelId"] = null;
                if (levelId == 0)
                {
                    levelId = 1;
                }
                int parentLevelId = 0;
                org_levelsEventData org_levelsEventData = new org_levelsEventData();
                // GetOrgParentLevels_FromID must be called before GetOrgParentLevels; the first
                // returned row's levelID becomes parentLevelId, which otherwise stays 0.
                org_levelsEventData.GetOrgParentLevels_FromID(levelId);
                DataSet ds = new DataSet();
                ds = org_levelsEventData.GetOrgParentLevels();
                if (ds.Tables[0].Rows.Count > 0)
                {
                    parentLevelId = Convert.ToInt16(ds.Tables[0].Rows[0]["levelID"]);
                }
                DataSet rptDataSet = new DataSet();
                DataTable dt1 = new DataTable();
                // reportHeader gets the header for that parent level only when a level was
                // selected; otherwise it gets an empty table.
                if (selectedLevelId != 0)
                {
                    dt1 = rptEmp.getHeader(parentLevelId);
                    Session["reportHeader"] = dt1;
                }
                else
                {
                    Session["reportHeader"] = dt1;
                }
                Session["parentLevelId"] = null;


                DataTable dtTemp = new DataTable();

                // When the result has no Table or that table has no rows, a localized alert is
                // registered and the method returns before any report session keys are set.
                if (!((DS55.Tables["Table"] != null) && (DS55.Tables["Table"].Rows.Count != 0)))
                {
                    System.String sScript;
                    sScript = "<script language='javascript'>";
                    sScript = sScript + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";
                    sScript += "</script>";
                    Page.RegisterStartupScript("Display Message", sScript);
                    return;
                }
                // The rows are copied and each one gets Link = 1, the same value as the header
                // row's Link.
                dtTemp = DS55.Tables["Table"].Copy();
                DataColumn dcLink = new DataColumn("Link", System.Type.GetType("System.Int32"));
                dtTemp.Columns.Add(dcLink);
                for (int iCount = 0; iCount < dtTemp.Rows.Count; iCount++)
                {
                    dtTemp.Rows[iCount]["Link"] = 1;

                }
                // The viewer page opened below reads Hdr, Source and Path from session, so these
                // keys must be set before the script is written.
                Session["Hdr"] = HTable;
                Session["Source"] = dtTemp;
                Session["Path"] = Server.MapPath("employeeSchedule.rpt");
                String sScript1 = "";
                String sPageURL1 = "TA_UI_Report_ReportViewer.aspx?ReportName=EmployeeSchedule";
                sScript1 = "<script language='javascript'>";
                sScript1 = sScript1 + "window.open('" + sPageURL1 + "');";
                sScript1 += "</script>";
                // The script is written straight into the response body rather than registered,
                // and it opens the viewer with ReportName=EmployeeSchedule.
                Response.Write(sScript1);

            }
        }
        catch (System.Exception o)
        {
            // Any failure in the flow is only written to the trace; the user sees no message.
            System.Diagnostics.Trace.TraceError(o.ToString());
        }
    }

    /// <summary>
    /// Sets the View caption and the required-field messages for both date boxes from the current
    /// resource set.
    /// </summary>
    void LoadStrings(CultureInfo ci)
    {
        btn_View.Text = rm.GetString("btn_View", ci);
        reqToDate.ErrorMessage = rm.GetString("Alert_PleaseselectToDate", ci);
        reqFromDate.ErrorMessage = rm.GetString("Alert_PleaseselectFromDate", ci);
    }

    /// <summary>
    /// These helpers are created with each page instance; objCommon's DateConvertion is the
    /// conversion every date path here relies on.
    /// </summary>
    private HeaderInformation hdrTable = new HeaderInformation();
    private GetReports rptEmp = new GetReports();
    private cls_Common objCommon = new cls_Common();
}
