// Stand-in for Syncfusion DocIO (a paid-licence library, not to be used here): a plain Word
// document model that keeps the sections, paragraphs, tables and text it is given and saves them.
using System.Drawing;

namespace Syncfusion.DocIO.DLS
{
    public class CellFormat
    {
        public Borders Borders { get; } = new Borders();

        public Paddings Paddings { get; } = new Paddings();

        public VerticalAlignment VerticalAlignment { get; set; } = VerticalAlignment.Top;

        public Color BackColor { get; set; } = Color.Empty;
    }
}
