// Namespaces that some code-behind files import without using any of their types.
namespace Administration
{
}
namespace Microsoft.ApplicationBlocks.Data
{
}
namespace OrgMgmtModel
{
}
namespace Resources
{
}
namespace SyriLinBAL.EventControl
{
}
namespace SyriLinDAL
{
}
namespace SyriLinEntityAccess.Entities
{
}
namespace globalResource
{
}
// The temporary weekday page's imports.
namespace ESS.SHIFT.BLOGS
{
}
namespace ESS.UTILITIES
{
}
namespace ESS.PERSONAL
{
}
namespace ESS.DATA
{
}
namespace COCKPIT
{
}
// The organization level pages' imports.
namespace DataObjects
{
}
namespace BusinessAccessLayer.EmployeeDetails
{
}
namespace PL.NET.DataAccessLayer
{
}
namespace ReportsBLL
{
}
namespace Common
{
}
namespace ClsManageBranch
{
}
namespace ClsEvent
{
}
namespace ClsEventData
{
}
// The group page's imports.
namespace BLL
{
}
namespace DAL
{
}
// The SMS template list's and the SMS log's imports (the converter namespace of an older NPOI).
namespace BusinessLayer
{
}
namespace NPOI.HSSF.Converter
{
}
// The shift pattern view's imports.
namespace TA_BusinessLogicLayer.Configuration
{
}
// The terminal data type list's imports.
namespace SMS_Attendance
{
}
// The organization settings pages' imports (the news list's data source is NewsEventData).
namespace BusinessAccessLayer.Masters.NewsEventsTableAdapters
{
}
namespace DatabaseAccessLayer
{
}
namespace DataAcessLayer
{
}
namespace HumanResources
{
}
namespace ClsDataAccess
{
}
// The report viewer's imports.
namespace BusinessAccessLayer.Admin
{
}
namespace BusinessAccessLayer.Main.AttendanceReports
{
}
namespace Bdev.Net.Dal
{
}
namespace TA_SubP.Employee.Reports
{
}
namespace iTextSharp.text.pdf
{
}
// The employee import's, the employee history report's and the flexi timing page's imports.
namespace CommonFunctions
{
}
namespace EAP.BusinessObject
{
}
namespace EAP.EventData
{
}
namespace Microsoft.Reporting.WebForms
{
}
// The entrance and terminal pages' imports.
namespace SmartAdminEmailAlerts
{
}
namespace SQLDBUtil
{
}
namespace Business
{
}
namespace BusinessAccessLayer.Elements
{
}
// The leave policy pages' imports.
namespace ESS.classes
{
}
namespace TimeWatch.UsersAudit
{
}
namespace Configuration
{
}
namespace BL_LeaveEvents
{
}
namespace CheckUserRights
{
}
// The transport pages' imports.
namespace Raltevan.Data.BLL.Layer
{
}
namespace Raltevan.Data.BO.Layer
{
}
namespace Common.DataBaseConnectionFactory
{
}
// The help page's imports.
namespace BusinessAccessLayer.Communication
{
}
namespace DataAccessLayer.Communication
{
}
// The second dashboard's imports.
namespace Npgsql
{
}
// The manual entry view's imports.
namespace BelbetixUI.BusinessAccessLayer
{
}
namespace Welvelio.Attendance.BusinessAccessLayer
{
}
// The database configuration page's import.
namespace BusinessAccessLayer.CommonFunctionality
{
}
// The exemption request approval page's import.
namespace ClsLeaveData
{
}
// Namespaces that the permission hours window names in its usings; it takes no type from them.
namespace DTO
{
}
namespace SQLServerDAL
{
}
// Namespace that the on-duty sanction view names in its usings; it takes no type from it.
namespace Transactions
{
}
// Namespaces that the compensation entry name answer names in its usings; it takes no type from them.
namespace DomainFinalHR
{
}
namespace BL_ServiceClient.Transactionmgt
{
}
namespace BL_ServiceClient.Masters
{
}
namespace BL_ServiceClient.UserAccounts
{
}
namespace DALHelper.Mastermgt
{
}
namespace EventHelper
{
}
// Namespaces that the nearest shift, re-allocation and shift exchange list pages name in their usings; they take no type from them.
namespace BusinessLayer.TA
{
}
namespace DBConnectionLayer
{
}
namespace UserControls
{
}
namespace BSLayer.TA
{
}
namespace BL_BusinessAccessLayer
{
}
namespace TA.Settings
{
}
namespace Spring.Context.Support
{
}
// Namespaces that the overtime and comp-off sanction popup names in its usings; it takes no type from them.
namespace DayPilot.Web.Ui.Events
{
}
// Namespaces that the month closure preview names in its usings; it takes no type from them.
namespace BusinessAccessLayer.Base
{
}
namespace BusinessAccessLayer.TA
{
}
// Namespaces that the late-in grid and the total hours list name in their usings; they take no type from them.
namespace cls_Main
{
}
namespace AdvanceAttendanceEventsArgs
{
}
namespace DalveLor.TA.BusinessAccessLayer
{
}
// The namespace that the graphical view names in its usings; it takes no type from it.
namespace ESS_BAL
{
}
// The encashment days answer's imports.
namespace DALDataAccessLayer
{
}
// The namespace that the permission bulk sanction page imports; it uses nothing from it.
namespace Settings
{
}
// Namespaces that the attendance report pages import without using any of their types.
namespace BasicFunctionaliy
{
}
namespace Payroll_SmartX.Base
{
}
// The namespace that the other flow's permission sanction page names in its usings; it takes no type from it.
namespace TimeSheet
{
}
