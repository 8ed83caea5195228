/*
 * Adds a report section to the builder, but only when a check on a value taken from the
 * presentation state passes. The builder first receives a heading text. Then a chapter header gets
 * a header string, the value 1 and a formatted message, and is handed to the builder. Last, a
 * two-column table of three label–value rows is appended.
 */
using System;
using System.Globalization;
using System.Threading;
using GALVENO.UI.Common.Controls;
using PrideZa.SMember.Services;
using PrideZa.ReportTools;
using PrideZa.ReportTools.ReportBuilder;
using PrideZa.ReportTools.ReportModel;
using PrideZa.Structure.Presentation;
namespace PrideZa.SMember
{
    internal class MethodResolver : ReportSection
    {
        public MethodResolver(CultureInfo culture) : base(culture)
        {
        }

        public override void Create(IPresentationData state, string outputDirectory, IReportBuilder builder, CancellationToken token)
        {
            // When this check is false, nothing is added to the builder for this section.
            if (DiskSerializerDirectorySerializer.UpdateDirectory(NetworkSite.UpdateDirectory(state)))
            {
                VectorResolverDirectorySerializer.UpdateDirectory(builder, Title.UpdateDirectory(34571));
                // The message combines one looked-up text with the string form of another call's
                // result.
                string msg = ControlSerializer.UpdateDirectory(Title.UpdateDirectory(52765), ConnectionSerializerXmlFileInvoker.UpdateDirectory().ToString());
                string header = UpdateDirectory(Title.UpdateDirectory(34049), IconQueueDirectorySerializer.UpdateDirectory());
                // The chapter is filled by the next three calls before it reaches the builder.
                ChapterHeader chapter = TreeNodeFactoryDirectorySerializer.UpdateDirectory();
                CommandStackDirectorySerializer.UpdateDirectory(chapter, header);
                ControlTypeDirectorySerializer.UpdateDirectory(chapter, 1);
                DeviceConverterDirectorySerializer.UpdateDirectory(chapter, msg);
                DeviceLoaderDirectorySerializer.UpdateDirectory(builder, chapter);
                // The version is used only by the second table row.
                Version version = NodeResolver.UpdateDirectory(AssistantQueue.UpdateDirectory(TextFileCollectionDirectorySerializer.UpdateDirectory()));
                // Each row's label is built by the same two-argument call as the header. The
                // columns array gives two headings, and only the first gets a fixed width.
                SimpleTable table = new SimpleTable(new ListItemData[]
                {
                new ListItemData(UpdateDirectory(Title.UpdateDirectory(52784), IconQueueDirectorySerializer.UpdateDirectory()), ControlSerializer.UpdateDirectory(Title.UpdateDirectory(52807), ToolbarTree.UpdateDirectory())),
                new ListItemData(UpdateDirectory(Title.UpdateDirectory(52834), IconQueueDirectorySerializer.UpdateDirectory()), TextFileHelper.UpdateDirectory(version)),
                new ListItemData(UpdateDirectory(Title.UpdateDirectory(52849), IconQueueDirectorySerializer.UpdateDirectory()), Title.UpdateDirectory(31060))
                }, new[]
                {
                new TableColumnDefinition(Title.UpdateDirectory(23273), string.Empty, null)
                {
                    Width = ProtocolHelpers.FirstColumnGridLength
                },
                new TableColumnDefinition(Title.UpdateDirectory(23248), string.Empty, null)
                });
                SimpleTable memberSection = table;
                // The outline level is set before the table is added to the builder.
                memberSection.OutlineLevel = Title.UpdateDirectory(51171);
                SimpleTable item = memberSection;
                builder.AddTable(item);
            }
        }
    }
}
