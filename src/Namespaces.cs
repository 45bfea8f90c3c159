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
