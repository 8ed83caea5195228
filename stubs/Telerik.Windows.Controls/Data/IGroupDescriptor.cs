// Stand-in for Telerik UI for WPF: gives the group description that groups items as a group descriptor says.
using System.ComponentModel;

namespace Telerik.Windows.Data
{
    public interface IGroupDescriptor
    {
        GroupDescription CreateGroupDescription();
    }
}
