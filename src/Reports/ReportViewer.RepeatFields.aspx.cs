/*
 * Holds part of the Reports_ReportViewer page's state, as fields only: public DataTable fields
 * that other code can reach through the page instance, and private integer and string fields with
 * no initializer here, so the integers start at 0 and the strings at null.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CrystalDecisions.Web;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System.Resources;
using System.Globalization;
using DevExpress.Web;
using System.Drawing.Printing;
public partial class Reports_ReportViewer : System.Web.UI.Page
{
public DataTable dtHdr;
public DataTable dtSource;
public DataTable dtSourceDetails;
public DataTable rptHeader;
public DataTable rptHeaderLabels;
public DataTable dtMovShiftNotAllocated;
/// <summary>
/// Both start as null and need assigning before any of their members is used.
/// </summary>
ResourceManager rm = null;
CultureInfo ci = null;
int shft;
int absentType;
int EmployeeCategory;
int EmployeeType;
int NoOfDays;
int Designation;
int AllSwipesReportType;
int RawDataDashboard;
int ProcessType;
String rptFileName;
int ParentLevelid;
String dtFrom;
String dtTo;
String UserGroupName;
String GradeLevel;
String ReportName;
String Normal;
String Status;
String LeaveType;
String MinWorkHours;
String EmpStatus;
String TableDescription;
String Operation;
String MonthClosureId;
String YearSettingsId;
String dtIntime;
String dtOutTime;
int MonthlydataLoading;
int chkunplan;
public DataTable dtMonthName;
}
