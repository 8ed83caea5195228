// Stand-in for Syncfusion DocIO (a paid-licence library, not to be used here): a plain Word
// document model that keeps the sections, paragraphs, tables and text it is given and saves them.
using System.Collections.Generic;

namespace Syncfusion.DocIO.DLS
{
    public interface IWTable : IEntity
    {
        string Title { get; set; }

        RowFormat TableFormat { get; }

        IReadOnlyList<WTableRow> Rows { get; }
    }
}
