// Stand-in for Syncfusion DocIO (a paid-licence library, not to be used here): a plain Word
// document model that keeps the sections, paragraphs, tables and text it is given and saves them.
using System.Collections.Generic;
using System.Linq;
using Syncfusion.DocIO.DLS;

namespace Syncfusion.DocIO.DLS
{
    /// <summary>The document: its sections and named paragraph styles; Save writes them as a plain .docx.</summary>
    public class WordDocument
    {
        private readonly List<WSection> sections = new List<WSection>();
        private readonly List<WParagraphStyle> styles = new List<WParagraphStyle>();

        public IEnumerable<WSection> Sections => sections;

        public IEnumerable<IWParagraphStyle> Styles => styles;

        public XHTMLValidationType XHTMLValidateOption { get; set; } = XHTMLValidationType.Transitional;

        public IWSection AddSection()
        {
            var section = new WSection();
            sections.Add(section);
            return section;
        }

        /// <summary>Adds a named style, or gives back the one of that name.</summary>
        public IWParagraphStyle AddParagraphStyle(string name)
        {
            WParagraphStyle style = styles.FirstOrDefault(s => s.Name == name);
            if (style == null)
            {
                style = new WParagraphStyle(name);
                styles.Add(style);
            }
            return style;
        }

        public void Save(string fileName, FormatType formatType)
        {
            DocxWriter.Write(this, fileName);
        }
    }
}
