// Stand-ins for DevExpress namespaces that the project's files import but take nothing from
// (DXErrorProvider, XtraLayout.Utils, XtraTab, XtraTreeList.Nodes, XtraGrid's view info):
// each only has to exist.
namespace DevExpress.XtraEditors.DXErrorProvider
{
    internal static class NamespacePlaceholder { }
}

namespace DevExpress.XtraLayout.Utils
{
    internal static class NamespacePlaceholder { }
}

namespace DevExpress.XtraTab
{
    internal static class NamespacePlaceholder { }
}

namespace DevExpress.XtraTreeList.Nodes
{
    internal static class NamespacePlaceholder { }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    internal static class NamespacePlaceholder { }
}
