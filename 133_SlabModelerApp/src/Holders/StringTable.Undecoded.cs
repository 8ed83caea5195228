// Stands in for 133's StringTable (StringTable.cs, kept out), the slab modeler's table of its hidden
// strings: this one decodes nothing. It gives back each text's key, its offset in the table, as "#"
// and the offset, the way a missing string table gives back its key.
namespace Holders
{
    internal class StringTable
    {
        internal static string GetString(int index)
        {
            return "#" + index;
        }
    }
}
