// Stand-in for Syncfusion DocIO (a paid-licence library, not to be used here): a plain Word
// document model that keeps the sections, paragraphs, tables and text it is given and saves them.
namespace Syncfusion.DocIO.DLS
{
    public class Paddings
    {
        public float Left { get; set; }

        public float Right { get; set; }

        public float Top { get; set; }

        public float Bottom { get; set; }

        /// <summary>Sets all four sides; reads the left one.</summary>
        public float All
        {
            get => Left;
            set => Left = Right = Top = Bottom = value;
        }

        public void ClearFormatting()
        {
            All = 0;
        }
    }
}
