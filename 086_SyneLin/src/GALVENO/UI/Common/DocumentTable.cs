using System.Windows.Documents;

namespace GALVENO.UI.Common
{
    /// <summary>
    /// A table of a report document (a block of a protocol or of a library's description): the columns
    /// and row groups it is given, laid out as a flow document's table.
    /// </summary>
    public class DocumentTable : Table
    {
    }
}
