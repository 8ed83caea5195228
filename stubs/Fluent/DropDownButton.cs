// Stand-in for the Fluent ribbon library's DropDownButton: a header over a list of items.
using System.Windows.Controls;

namespace Fluent
{
    public class DropDownButton : HeaderedItemsControl
    {
    }
}
