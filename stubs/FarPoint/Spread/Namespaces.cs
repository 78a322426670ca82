// Stands in for the outside library FarPoint Spread for Windows Forms: namespaces that parts import with a
// using directive but take no type from. A namespace exists in an assembly only through a type in it, so each
// holds one internal marker.
namespace FarPoint.Win.Spread.JScript { internal static class NamespaceMarker { } }
namespace FarPoint.Win.Spread.Design { internal static class NamespaceMarker { } }
namespace FarPoint.Win.Spread.Chart { internal static class NamespaceMarker { } }
namespace FarPoint.Win.Spread.RelationalModel { internal static class NamespaceMarker { } }
namespace FarPoint.Win.Spread.Refrence { internal static class NamespaceMarker { } }
namespace FarPoint.Win.Spread.TComboBoxData { internal static class NamespaceMarker { } }
namespace FarPoint.Win.UltraWinToolTip { internal static class NamespaceMarker { } }
