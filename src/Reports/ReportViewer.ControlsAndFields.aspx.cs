/*
 * Declares the report viewer page's server controls and typed accessors for the request's profile
 * and application object. It also holds the instance fields (data tables, report options and date
 * strings) that live for one page instance, and so for one request.
 */
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CrystalDecisions.CrystalReports.Engine;
using BusinessAccessLayer;
using System.Resources;
using System.Globalization;
using System.Linq.Expressions;

public partial class Reports_ReportViewer : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected CrystalDecisions.Web.CrystalReportViewer rptViewer;
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    /// <summary>
    /// Gets default page profile.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            // The cast throws InvalidCastException if the profile is not a DefaultProfile.
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    /// <summary>
    /// Gets the global application class.
    /// </summary>
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            // ASP.global_asax is the class built from Global.asax, and the cast fails if the
            // application instance is of another type.
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    /// <summary>
    /// These tables are public, so code outside the page can reach them, and each is null until
    /// assigned.
    /// </summary>
    public DataTable dtSource;
    public DataTable dtSourceDetails;
    public DataTable dtHdr;
    public DataTable rptHeader;
    public DataTable rptHeaderLabels;
    public DataTable dtMonthName;
    public DataTable dtMovShiftNotAllocated;
    /// <summary>
    /// Both start as null and must be set before use.
    /// </summary>
    ResourceManager rm = null;
    CultureInfo ci = null;
    /// <summary>
    /// These integer options default to 0 until assigned.
    /// </summary>
    int NoOfDays;
    int Designation;

    int AllSwipesReportType;

    int RawDataDashboard;

    /// <summary>
    /// These string options start as null, not as empty strings.
    /// </summary>
    string rptFileName;
    string dtFrom;
    string dtTo;
    string UserGroupName;
    string GradeLevel;
    string ReportName;
    string Normal;
    string Status;
    string LeaveType;
    string MinWorkHours;
    string EmpStatus;
    string TableDescription;
    string Operation;
    string MonthClosureId;
    string YearSettingsId;
    string dtIntime;
    string dtOutTime;
}
