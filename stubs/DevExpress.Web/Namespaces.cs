// Stand-in for the DevExpress.Web library, written from this program's callers: namespaces that
// callers import without using any of their types.
namespace DevExpress.Web.Data { static class NamespaceMarker { } }
namespace DevExpress.Web.Rendering { static class NamespaceMarker { } }
namespace DevExpress.Data { static class NamespaceMarker { } }
namespace DevExpress.Data.Helpers { static class NamespaceMarker { } }
