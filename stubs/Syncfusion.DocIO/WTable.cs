// Stand-in for Syncfusion DocIO (a paid-licence library, not to be used here): a plain Word
// document model that keeps the sections, paragraphs, tables and text it is given and saves them.
using System.Collections.Generic;

namespace Syncfusion.DocIO.DLS
{
    public class WTable : Entity, IWTable
    {
        private readonly List<WTableRow> rows = new List<WTableRow>();

        public override EntityType EntityType => EntityType.Table;

        public string Title { get; set; }

        public RowFormat TableFormat { get; } = new RowFormat();

        public IReadOnlyList<WTableRow> Rows => rows;

        public WTableRow AddRow()
        {
            var row = new WTableRow { Owner = this };
            rows.Add(row);
            return row;
        }
    }
}
