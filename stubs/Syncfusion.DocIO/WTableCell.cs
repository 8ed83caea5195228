// Stand-in for Syncfusion DocIO (a paid-licence library, not to be used here): a plain Word
// document model that keeps the sections, paragraphs, tables and text it is given and saves them.
namespace Syncfusion.DocIO.DLS
{
    /// <summary>A table cell: a text body of its own, owned by its row.</summary>
    public class WTableCell : WTextBody
    {
        public override EntityType EntityType => EntityType.TableCell;

        public float Width { get; set; }

        public CellFormat CellFormat { get; } = new CellFormat();
    }
}
