// Namespaces that the overtime and comp-off sanction popup (114) names in its usings; it takes no type from them.
namespace DayPilot.Web.Ui.Events { }
