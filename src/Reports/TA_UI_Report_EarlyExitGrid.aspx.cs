/*
 * Serves an early-exit report page: each request reads the report filters from the query string,
 * and the first load also sets localized captions and stores a report template path in session.
 * Clicking View writes a script that opens the report viewer window with these filters passed as
 * URL parameters. The grid's row event rebuilds the resource lookup for each row and does no more.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Data.SqlClient;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Reflection;
using System.IO;

public partial class Reports_TA_UI_Report_EarlyExitGrid : Base.BasePage 
{
    /// <summary>
    /// Rebuilt on every request from the session language and the thread culture, because page
    /// fields do not last between requests.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    string source_Language;
    GetReports  rptEmp = new GetReports();
    Rpt_Common  rptcommon = new Rpt_Common();
    string EmpID = string.Empty;
    int shiftID = 0;
    string levelID = string.Empty;
    string from = string.Empty, to = string.Empty;
    string Empname = string.Empty;
    int employeeCategory = 0, employeeType = 0;
    string userGroupName = string.Empty, gradeLevel = string.Empty, strReportType = string.Empty, ParentLevelId = string.Empty, strSwipeCard = string.Empty;
    string Designation = string.Empty, Gender = string.Empty;
    /// <summary>
    /// Stays empty when MinExceptHours is absent, so the viewer URL then carries an empty value.
    /// </summary>
    string MinExceptkHours = "";

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        grv_Earlyout.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        // Filters are read again on postbacks too, since btn_View_Click runs on a postback and
        // relies on these fields.
        EmpID = Convert.ToString(Request.QueryString["EmpID"]);
        // Convert.ToInt32 gives 0 for a missing parameter and throws FormatException for
        // non-numeric text; employeeCategory and employeeType behave the same way.
        shiftID = Convert.ToInt32(Request.QueryString["Shift"]);
        from = Convert.ToString(Request.QueryString["From"]);
        to = Convert.ToString(Request.QueryString["To"]);
        Empname = Convert.ToString(Request.QueryString["EmpName"]);
        employeeCategory = Convert.ToInt32(Request.QueryString["employeeCategory"]);
        employeeType = Convert.ToInt32(Request.QueryString["employeeType"]);
        userGroupName = Convert.ToString(Request.QueryString["userGroupName"]);
        gradeLevel = Convert.ToString(Request.QueryString["gradeLevel"]);
        strReportType = Convert.ToString(Request.QueryString["ReportType"]);
        ParentLevelId = Convert.ToString(Request.QueryString["ParentLevelId"]);
        strSwipeCard = Convert.ToString(Request.QueryString["SwipeCard"]);
        Designation = Convert.ToString(Request.QueryString["Designation"]);
        Gender = Convert.ToString(Request.QueryString["Gender"]);
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        if (Request.QueryString["MinExceptHours"] != null)
            MinExceptkHours = Convert.ToString(Request.QueryString["MinExceptHours"]);

        // Captions and the template path are set only on first load, not again on postbacks.
        if (!IsPostBack)
        {
            LoadStrings(ci);
            // Only the exact value "Graph" selects the graph template; any other value, including
            // a missing one, selects rptEarlyExit. Server.MapPath turns the resource value into a
            // physical path.
            if (strReportType == "Graph")
            {
                Session["Path"] = Server.MapPath(rm.GetString("rptEarlyExitGraph", ci));
            }
            else
            {
                Session["Path"] = Server.MapPath(rm.GetString("rptEarlyExit", ci));
            }
        }
    }

    /// <summary>
    /// Builds a doctype, a meta tag and a script block and writes them straight into the response,
    /// ahead of the page's normal output.
    /// </summary>
    protected void btn_View_Click(object sender, EventArgs e)
    {
        string strscript = "";
        // Header For New View
        strscript += "<!DOCTYPE html PUBLIC '-//W3C//DTD XHTML 1.0 Transitional//EN' 'http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd'>";
        strscript += "<meta http-equiv='X-UA-Compatible' content='IE=edge' />";

        strscript+="<script language='javascript'>";
        // String filters are escaped before going into the single-quoted JavaScript literal, while
        // the integer filters are appended as they are. ParentLevelId is sent as both Level and
        // ParentLevelId, and the report type is sent as Normal.
        strscript += "window.open('TA_UI_Report_ReportViewer.aspx?ReportName=EarlyExit&dtFrom=" + JsEncode(from) + "&dtTo=" + JsEncode(to) + "&empid=" + JsEncode(EmpID) + "&MinExceptHours=" + JsEncode(MinExceptkHours) + "&shft=" + shiftID + "&EmpName=" + JsEncode(Empname) + "&Level=" + JsEncode(ParentLevelId) + "&EmpCategory=" + employeeCategory + "&EmpType=" + employeeType + "&ParentLevelId=" + JsEncode(ParentLevelId) + "&UserGroupName=" + JsEncode(userGroupName) + "&GradeLevel=" + JsEncode(gradeLevel) + "&Normal=" + JsEncode(strReportType) + "&SwipeCard=" + JsEncode(strSwipeCard) + "&Designation=" + JsEncode(Designation) + "&Gender=" + JsEncode(Gender) + "','','left=10px, top=60px, width=1000px, height=600px, scrollbars=yes, status=no, resizable=yes');";
        
        strscript+="</script>";

        Response.Write(strscript);
    }

    /// <summary>
    /// Escapes quotes, backslashes and control characters, so a value cannot end the surrounding
    /// JavaScript string early.
    /// </summary>
    private static string JsEncode(string value)
    {
        return HttpUtility.JavaScriptStringEncode(value);
    }

    /// <summary>
    /// Captions are set by column index 0 to 8, so they depend on the grid's column order; if
    /// columns are added or reordered, the captions land on the wrong columns.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        // Two non-breaking spaces come before each button label.
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);
        btnBack.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        lblEarlyOut.Text = rm.GetString("Dash_EarlyExit", ci);
        grv_Earlyout.Columns[0].Caption = rm.GetString("email_EmployeeId", ci);
        grv_Earlyout.Columns[1].Caption = rm.GetString("email_EmployeeName", ci);
        grv_Earlyout.Columns[2].Caption = rm.GetString("LevelDetails_LevelName", ci);
        grv_Earlyout.Columns[3].Caption = rm.GetString("Master_Designation", ci);
        grv_Earlyout.Columns[4].Caption =   rm.GetString("EmployeeMaster_Gender", ci);
        grv_Earlyout.Columns[5].Caption = rm.GetString("Reports_Date", ci);
        grv_Earlyout.Columns[6].Caption = rm.GetString("ManualTimeEntry_Out_Time", ci);
        grv_Earlyout.Columns[7].Caption = rm.GetString("Early_Exit_EarlyBy", ci);
       grv_Earlyout.Columns[8].Caption = rm.GetString("email_Reason", ci);
      
    }
    /// <summary>
    /// Loads the language resources again for every row; the branch for data rows is empty.
    /// </summary>
    protected void grv_Earlyout_HtmlRowCreated(object sender, DevExpress.Web.ASPxGridViewTableRowEventArgs e)
    {
        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        if (e.RowType == DevExpress.Web.GridViewRowType.Data)
        {
        }
    }
}
