// Stand-in for Syncfusion DocIO (a paid-licence library, not to be used here): a plain Word
// document model that keeps the sections, paragraphs, tables and text it is given and saves them.
using System.Drawing;

namespace Syncfusion.DocIO.DLS
{
    public class Borders
    {
        public BorderStyle BorderType { get; set; } = BorderStyle.None;

        public float LineWidth { get; set; }

        public Color Color { get; set; } = Color.Empty;
    }
}
