// Stand-in for Syncfusion DocIO (a paid-licence library, not to be used here): a plain Word
// document model that keeps the sections, paragraphs, tables and text it is given and saves them.
using System.Collections.Generic;

namespace Syncfusion.DocIO.DLS
{
    public class WTableRow : Entity
    {
        private readonly List<WTableCell> cells = new List<WTableCell>();

        public override EntityType EntityType => EntityType.TableRow;

        public IReadOnlyList<WTableCell> Cells => cells;

        public bool IsHeader { get; set; }

        public RowFormat RowFormat { get; } = new RowFormat();

        public WTableCell AddCell()
        {
            var cell = new WTableCell { Owner = this };
            cells.Add(cell);
            return cell;
        }
    }
}
