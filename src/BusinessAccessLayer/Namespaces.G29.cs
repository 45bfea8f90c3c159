// Namespaces that the nearest shift (040), re-allocation (048) and shift exchange list (100) pages name in their usings; they take no type from them.
namespace BusinessLayer.TA { }
namespace DBConnectionLayer { }
namespace UserControls { }
namespace BSLayer.TA { }
namespace BL_BusinessAccessLayer { }
namespace TA.Settings { }
namespace Spring.Context.Support { }
