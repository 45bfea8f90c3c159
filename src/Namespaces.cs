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
// G02: the organization level pages' imports.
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
// G35: the group page's imports.
namespace BLL
{
}
namespace DAL
{
}
// G15: the SMS template list's and the SMS log's imports (the converter namespace of an older NPOI).
namespace BusinessLayer
{
}
namespace NPOI.HSSF.Converter
{
}
// G09: the shift pattern view's imports.
namespace TA_BusinessLogicLayer.Configuration
{
}
// G13: the terminal data type list's imports.
namespace SMS_Attendance
{
}
// G11: the organization settings pages' imports (the news list's data source is NewsEventData).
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
// G40: the report viewer's imports.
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
// G07: the employee import's, the employee history report's and the flexi timing page's imports.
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
// G12: the entrance and terminal pages' imports.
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
// G16: the leave policy pages' imports.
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
// G14: the transport pages' imports.
namespace Raltevan.Data.BLL.Layer
{
}
namespace Raltevan.Data.BO.Layer
{
}
namespace Common.DataBaseConnectionFactory
{
}
// G34: the help page's imports.
namespace BusinessAccessLayer.Communication
{
}
namespace DataAccessLayer.Communication
{
}
// G34: the second dashboard's imports.
namespace Npgsql
{
}
// G26: the manual entry view's imports.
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
// G31: the exemption request approval page's import.
namespace ClsLeaveData
{
}
// Namespaces that the permission hours window (290) names in its usings; it takes no type from them.
namespace DTO
{
}
namespace SQLServerDAL
{
}
// Namespace that the on-duty sanction view (276) names in its usings; it takes no type from it.
namespace Transactions
{
}
// Namespaces that the compensation entry name answer (157) names in its usings; it takes no type from them.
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
// Namespaces that the nearest shift (040), re-allocation (048) and shift exchange list (100) pages name in their usings; they take no type from them.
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
// Namespaces that the overtime and comp-off sanction popup (114) names in its usings; it takes no type from them.
namespace DayPilot.Web.Ui.Events
{
}
// Namespaces that the month closure preview (043) names in its usings; it takes no type from them.
namespace BusinessAccessLayer.Base
{
}
namespace BusinessAccessLayer.TA
{
}
// Namespaces that the late-in grid (059) and the total hours list (252) name in their usings; they take no type from them.
namespace cls_Main
{
}
namespace AdvanceAttendanceEventsArgs
{
}
namespace DalveLor.TA.BusinessAccessLayer
{
}
// The namespace that the graphical view (142) names in its usings; it takes no type from it.
namespace ESS_BAL
{
}
// G18: the encashment days answer's imports.
namespace DALDataAccessLayer
{
}
// The namespace that the permission bulk sanction page (118) imports; it uses nothing from it.
namespace Settings
{
}
// G42: namespaces that the attendance report pages import without using any of their types.
namespace BasicFunctionaliy
{
}
namespace Payroll_SmartX.Base
{
}
// The namespace that the other flow's permission sanction page (159) names in its usings; it takes no type from it.
namespace TimeSheet
{
}
