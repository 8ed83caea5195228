// Stand-in for Syncfusion DocIO (a paid-licence library, not to be used here): a plain Word
// document model that keeps the sections, paragraphs, tables and text it is given and saves them.
namespace Syncfusion.DocIO.DLS
{
    public class WSection : Entity, IWSection
    {
        public WSection()
        {
            Body = new WTextBody { Owner = this };
        }

        public override EntityType EntityType => EntityType.Section;

        public WTextBody Body { get; }

        public WHeadersFooters HeadersFooters { get; } = new WHeadersFooters();

        public WPageSetup PageSetup { get; } = new WPageSetup();
    }
}
