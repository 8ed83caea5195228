// Stand-in for Syncfusion DocIO (a paid-licence library, not to be used here): a plain Word
// document model that keeps the sections, paragraphs, tables and text it is given and saves them.
namespace Syncfusion.DocIO.DLS
{
    /// <summary>Page margins in points.</summary>
    public class MarginsF
    {
        public float Top { get; set; } = 72;

        public float Bottom { get; set; } = 72;

        public float Left { get; set; } = 72;

        public float Right { get; set; } = 72;
    }
}
