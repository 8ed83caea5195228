// Stand-in for Syncfusion DocIO (a paid-licence library, not to be used here): a plain Word
// document model that keeps the sections, paragraphs, tables and text it is given and saves them.
namespace Syncfusion.DocIO.DLS
{
    public class WParagraph : Entity, IWParagraph
    {
        public WParagraph()
        {
            ChildEntities = new EntityCollection(this);
        }

        public override EntityType EntityType => EntityType.Paragraph;

        public EntityCollection ChildEntities { get; }

        public string StyleName { get; private set; } = "Normal";

        public WParagraphFormat ParagraphFormat { get; } = new WParagraphFormat();

        public WListFormat ListFormat { get; } = new WListFormat();

        public WTextBody OwnerTextBody => Owner as WTextBody;

        public void ApplyStyle(string styleName)
        {
            StyleName = styleName;
        }

        public WTextRange AppendText(string text)
        {
            var range = new WTextRange { Text = text };
            ChildEntities.Add(range);
            return range;
        }

        /// <summary>The text of the paragraph's text ranges, in order.</summary>
        public string Text
        {
            get
            {
                var text = new System.Text.StringBuilder();
                foreach (Entity entity in ChildEntities)
                {
                    if (entity is WTextRange range)
                    {
                        text.Append(range.Text);
                    }
                }
                return text.ToString();
            }
        }
    }
}
