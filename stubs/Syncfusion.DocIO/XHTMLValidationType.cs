// Stand-in for Syncfusion DocIO (a paid-licence library, not to be used here): a plain Word
// document model that keeps the sections, paragraphs, tables and text it is given and saves them.
namespace Syncfusion.DocIO.DLS
{
    public enum XHTMLValidationType
    {
        None,
        Transitional,
    }
}
