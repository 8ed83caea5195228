// Stand-in for Syncfusion DocIO (a paid-licence library, not to be used here): a plain Word
// document model that keeps the sections, paragraphs, tables and text it is given and saves them.
using System.Drawing;

namespace Syncfusion.DocIO.DLS
{
    public class WCharacterFormat
    {
        public Color TextColor { get; set; } = Color.Empty;

        public string FontName { get; set; }

        public bool Bold { get; set; }

        public float FontSize { get; set; }

        public void ClearFormatting()
        {
            TextColor = Color.Empty;
            FontName = null;
            Bold = false;
            FontSize = 0;
        }
    }
}
