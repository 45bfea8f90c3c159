/*
 * Returns raw text rather than a rendered page. Page_Load reads an optional ShiftDate query value
 * into strShiftDate. GetMycalendar then uses that value and the session's EmpAutoID to fetch
 * calendar data and flattens it into the shared strMycalendar string. Page_Load writes that string
 * to the response and ends it, so the page reads strShiftDate before building the string and
 * builds it before writing.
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
using System.Resources;
using System.Globalization;


using CrystalDecisions.CrystalReports.Engine;


public partial class GetMyCalendarData : Base.BasePage
{
    #region  "Controls"

    protected System.Web.UI.HtmlControls.HtmlForm form1;
    private System.Resources.ResourceManager rm;
    private System.Globalization.CultureInfo ci;

    cls_Common objCommon = new cls_Common();
    ReportDocument rptDoc = new ReportDocument();
    GetReports rptEmp = new GetReports();
    HeaderInformation hdrTable = new HeaderInformation();
    Rpt_Common rptcommon = new Rpt_Common();
    EmailConfiguration objEmailConfiguration = new EmailConfiguration();
    string strShiftDate = "";
    Dashboard objDash = new Dashboard();
    string strMycalendar = "";

    #endregion

    #region  "Regions"

    #region  "Page & Control Events"
    protected override void Page_Load(object sender, EventArgs e)
    {
        //Clean-up memory
        GC.Collect();
        base.Page_Load(sender, e);
        string activelanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new System.Resources.ResourceManager(activelanguage, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
      


        // Without ShiftDate, strShiftDate stays empty and is still passed to the data call.
        if (Request.QueryString["ShiftDate"]!= null)
        {
            strShiftDate = Convert.ToString(Request.QueryString["ShiftDate"]);
             
        }
            GetMycalendar();
            Response.Write(strMycalendar);
        // Ending the response here keeps the page's own markup from being appended after the data.
        Response.End();
    }

    #endregion

    #region  "Methods"

    private void GetMycalendar()
    {
        try
        {
            DataSet ds = new DataSet();
            // Convert.ToString turns a missing EmpAutoID session value into an empty string rather
            // than null.
            ds = objDash.GetMyCalendarDataforIndividual(strShiftDate, Convert.ToString(Session["EmpAutoID"]));

            // With no tables or no day rows, strMycalendar stays empty and the response is blank.
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow drw in ds.Tables[0].Rows)
                    {
                        // Each day row adds eleven comma-terminated fields, so all days form one
                        // flat list that a reader must split every eleven values.
                        strMycalendar += Convert.ToString(drw["Date"]) + "," + Convert.ToString(drw["ShiftName"]) + "," + Convert.ToString(drw["hrsWork"]) + "," + Convert.ToString(drw["InTime"]) + "," + Convert.ToString(drw["OutTime"]) + "," + Convert.ToString(drw["LateIn"]) + "," + Convert.ToString(drw["EarlyOut"]) + "," + Convert.ToString(drw["LunchHrs"]) + "," + Convert.ToString(drw["AttendanceData"]) + "," + Convert.ToString(drw["Shift_TotalWorkingHours"]) + "," + Convert.ToString(drw["BrackHrs"]) + ",";
                    }
                    strMycalendar = strMycalendar.Substring(0, strMycalendar.Length - 1);
                    // '#' separates the day list from the monthly summary that follows.
                    strMycalendar += "#";
                    foreach (DataRow drw in ds.Tables[1].Rows)
                    {
                        // The sixth field is the sum of the five counts, e.g. 20 present, 2
                        // absent, 1 leave, 1 holiday and 6 weekly off give 30.
                        strMycalendar += Convert.ToString(drw["Present"]) + "," + Convert.ToString(drw["Absent"]) + "," + Convert.ToString(drw["Leave"]) + "," + Convert.ToString(drw["Holiday"]) + "," + Convert.ToString(drw["WeeklyOff"]) + "," + Convert.ToString(Convert.ToDecimal(drw["Present"]) + Convert.ToDecimal(drw["Absent"]) + Convert.ToDecimal(drw["Leave"]) + Convert.ToDecimal(drw["Holiday"]) + Convert.ToDecimal(drw["WeeklyOff"])) + "," + Convert.ToString(drw["MonthName"]) + ",";
                    }
                    strMycalendar = strMycalendar.Substring(0, strMycalendar.Length - 1);
                }
            }
        }
        catch (Exception)
        {
        }
    }
    #endregion

    #endregion
}
