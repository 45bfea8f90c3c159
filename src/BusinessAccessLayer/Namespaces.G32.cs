// Namespaces that the month closure preview (043) names in its usings; it takes no type from them.
namespace BusinessAccessLayer.Base { }
namespace BusinessAccessLayer.TA { }
