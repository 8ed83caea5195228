/*
 * Adds a chapter-only report section when a check on the presentation state passes. The builder
 * first receives a heading text. A chapter header then gets a header string, the value 1 and a
 * formatted message before it is handed to the builder; no table follows.
 */
using System.Globalization;
using System.Threading;
using PrideZa.SMember.Services;
using PrideZa.ReportTools;
using PrideZa.ReportTools.ReportBuilder;
using PrideZa.ReportTools.ReportModel;
using PrideZa.Structure.Presentation;
namespace PrideZa.SMember
{
    internal class StoreSet : ReportSection
    {
        public StoreSet(CultureInfo culture) : base(culture)
        {
        }

        public override void Create(IPresentationData state, string outputDirectory, IReportBuilder builder, CancellationToken token)
        {
            // If the check fails, nothing is added to the builder.
            if (ContextConverterDirectorySerializer.UpdateDirectory(NetworkSite.UpdateDirectory(state)))
            {
                VectorResolverDirectorySerializer.UpdateDirectory(builder, Title.UpdateDirectory(34497));
                string msg = ControlSerializer.UpdateDirectory(Title.UpdateDirectory(52872), ConnectionSerializerXmlFileInvoker.UpdateDirectory().ToString());
                ChapterHeader chapter = TreeNodeFactoryDirectorySerializer.UpdateDirectory();
                // The header text comes from a call with no arguments rather than from a formatted
                // lookup.
                CommandStackDirectorySerializer.UpdateDirectory(chapter, DeviceSerializerDirectorySerializer.UpdateDirectory());
                ControlTypeDirectorySerializer.UpdateDirectory(chapter, 1);
                DeviceConverterDirectorySerializer.UpdateDirectory(chapter, msg);
                DeviceLoaderDirectorySerializer.UpdateDirectory(builder, chapter);
            }
        }
    }
}
