/*
 * Fixed string names for report structure elements: parts, chapters with header and content,
 * content and the report itself.
 */
namespace PrideZa.ReportTools
{
    public static class ReportElementNames
    {
        public const string Part = "reportpart";

        public const string Chapter = "chapter";
        public const string ChapterHeader = "chapterHeader";
        public const string ChapterContent = "chapterContent";

        public const string Content = "content";
        public const string Report = "report";
    }
}
