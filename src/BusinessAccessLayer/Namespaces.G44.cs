// The namespace that the graphical view (142) names in its usings; it takes no type from it.
namespace ESS_BAL { }
