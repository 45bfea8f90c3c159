// The business classes stand in the global namespace, where most callers look for them; some files also name this namespace.
namespace BusinessAccessLayer
{
}
namespace BusinessAccessLayer.MasterPage
{
}
namespace BusinessAccessLayer.Organization_Settings
{
}
