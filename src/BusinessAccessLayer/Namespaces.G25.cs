// Namespace that the on-duty sanction view (276) names in its usings; it takes no type from it.
namespace Transactions { }
