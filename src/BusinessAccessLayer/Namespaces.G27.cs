// Namespaces that the compensation entry name answer (157) names in its usings; it takes no type from them.
namespace DomainFinalHR { }
namespace BL_ServiceClient.Transactionmgt { }
namespace BL_ServiceClient.Masters { }
namespace BL_ServiceClient.UserAccounts { }
namespace DALHelper.Mastermgt { }
namespace EventHelper { }
