// Stand-in for Telerik UI for WPF: compares two items as a sort descriptor orders them.
namespace Telerik.Windows.Data
{
    public interface ISortDescriptor
    {
        int Compare(object x, object y);
    }
}
