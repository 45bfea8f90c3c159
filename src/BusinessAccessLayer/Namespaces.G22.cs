// Namespaces that the permission hours window (290) names in its usings; it takes no type from them.
namespace DTO { }
namespace SQLServerDAL { }
