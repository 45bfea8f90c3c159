/*
 * Declares the state of the discrepancy list page: helper objects, event data holders, empty
 * datasets and two message strings. Each field is created with the page object, and ASP.NET builds
 * a new page object per request, so every request starts from fresh values.
 */
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Transactions;
using DataAccessLayer.BaseClasses;
using Transactions.TA.EventHandler;
using Transactions.TA.DataAccessObject;
using Transactions.TA.BusinessEntities;
using EMPCOMMON.PIMS.EmployeeBus;
using EMPCOMMON.BusinessValidations;
using TA_Web_Part.Common;
using TA_CommonWebAccess.COMMON;

public partial class Transactions_TA_UI_Transactions_DiscrepancyList : Base.BasePage
{
    private Cls_CheckUser ClsCheckUser = new Cls_CheckUser();
    DataSet RulesDirectiveDs = new DataSet();
    HeaderInformation ObjHeader = new HeaderInformation();
    GetReports getreports = new GetReports();
    Rpt_Common rpt_common = new Rpt_Common();
    cls_Common clscommon = new cls_Common();

    /// <summary>
    /// The event data holders are created up front, so none of them is null when first read.
    /// </summary>
    EmployeeEventData EmployeeEvent = new EmployeeEventData();
    DiscrepancyEventData DiscrepancyEvent = new DiscrepancyEventData();
    ShiftPatternEventData ShiftPatternEvent = new ShiftPatternEventData();
    LeaveApplicationEventData LeaveApplicationEvent = new LeaveApplicationEventData();
    ManualEntryEventData ManualEntryEvent = new ManualEntryEventData();

    /// <summary>
    /// These datasets start with no tables and stay empty until filled.
    /// </summary>
    DataSet HolidaysDataSet = new DataSet();
    DataSet LeaveTypes = new DataSet();
    DataSet TotalLeaveTypes = new DataSet();
    
    PunchTypesEventdata objPunchtypesEvent = new PunchTypesEventdata();
    /// <summary>
    /// Both messages start as empty strings rather than null, so they can be read without a null
    /// check.
    /// </summary>
    string Duplicatepunchmessage = string.Empty; string duplicateTypeMessage = string.Empty;
}
