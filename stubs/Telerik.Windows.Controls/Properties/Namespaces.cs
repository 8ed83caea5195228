// Stand-in for Telerik UI for WPF: namespaces that the parts name in a using directive but take no
// type from. A namespace exists in an assembly only through a type, so each holds one empty marker.
namespace Telerik.Windows.Controls.Input
{
    public static class InputNamespace { }
}

namespace Telerik.Windows.Controls.Navigation
{
    public static class NavigationNamespace { }
}

namespace Telerik.Windows.Controls.Ribbon
{
    public static class RibbonNamespace { }
}
