// Stand-in for the Fluent ribbon library's SplitButton: a drop-down button whose list holds its items.
namespace Fluent
{
    public class SplitButton : DropDownButton
    {
    }
}
