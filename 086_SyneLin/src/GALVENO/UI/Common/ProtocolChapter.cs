using System.Windows;
using System.Windows.Documents;

namespace GALVENO.UI.Common
{
    /// <summary>
    /// A chapter of a flow-document protocol: a section that holds the paragraphs, tables and
    /// sub-chapters its subclass adds (in XAML or to Blocks), under its title.
    /// </summary>
    public class ProtocolChapter : Section
    {
        /// <summary>The chapter's title; a title block bound to it shows it.</summary>
        public static readonly DependencyProperty ChapterDescriptionProperty =
            DependencyProperty.Register(nameof(ChapterDescription), typeof(string), typeof(ProtocolChapter));

        public string ChapterDescription
        {
            get { return (string)this.GetValue(ChapterDescriptionProperty); }
            set { this.SetValue(ChapterDescriptionProperty, value); }
        }

        /// <summary>The explanation rows the chapter collects from its tables.</summary>
        public ExplanationTable Explanations { get; } = new ExplanationTable();
    }
}
