// Stand-in for DevComponents DotNetBar: the Metro and Schedule namespaces, which frmMasterRosterManager
// imports with `using` but takes nothing from; one internal type each makes the namespaces exist.
namespace DevComponents.DotNetBar.Metro
{
    internal static class NamespaceMarker { }
}

namespace DevComponents.DotNetBar.Schedule
{
    internal static class NamespaceMarker { }
}
