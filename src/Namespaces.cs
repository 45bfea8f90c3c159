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
