// Namespaces that the late-in grid (059) and the total hours list (252) name in their usings; they take no type from them.
namespace cls_Main { }
namespace AdvanceAttendanceEventsArgs { }
namespace DalveLor.TA.BusinessAccessLayer { }
