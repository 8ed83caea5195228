// Stand-in for Syncfusion DocIO (a paid-licence library, not to be used here): a plain Word
// document model that keeps the sections, paragraphs, tables and text it is given and saves them.
using System.Drawing;

namespace Syncfusion.DocIO.DLS
{
    /// <summary>An image in a paragraph: its size in points, its alternative text and, once loaded, the image.</summary>
    public class WPicture : Entity
    {
        public override EntityType EntityType => EntityType.Picture;

        public string AlternativeText { get; set; }

        public float Height { get; set; }

        public float Width { get; set; }

        public Image Image { get; private set; }

        public WParagraph OwnerParagraph => Owner as WParagraph;

        /// <summary>Takes the image and its natural size.</summary>
        public void LoadImage(Image image)
        {
            Image = image;
            Width = image.Width * 72f / (image.HorizontalResolution > 0 ? image.HorizontalResolution : 96f);
            Height = image.Height * 72f / (image.VerticalResolution > 0 ? image.VerticalResolution : 96f);
        }

        /// <summary>
        /// Puts a caption paragraph ("Figure N" and the text) beside the picture's paragraph;
        /// N counts the captions of the picture's text body so far.
        /// </summary>
        public WParagraph AddCaption(string text, CaptionNumberingFormat format, CaptionPosition position)
        {
            WParagraph paragraph = OwnerParagraph;
            WTextBody body = paragraph?.OwnerTextBody;
            if (body == null)
            {
                return null;
            }

            int number = 1;
            foreach (Entity entity in body.ChildEntities)
            {
                if (entity is WParagraph other && other.StyleName == "Caption")
                {
                    number++;
                }
            }

            var caption = new WParagraph();
            caption.ApplyStyle("Caption");
            caption.AppendText("Figure " + number + " " + text);
            int index = body.ChildEntities.IndexOf(paragraph);
            body.ChildEntities.Insert(position == CaptionPosition.Below ? index + 1 : index, caption);
            return caption;
        }
    }
}
