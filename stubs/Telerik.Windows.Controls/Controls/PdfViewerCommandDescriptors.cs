// Stand-in for Telerik UI for WPF: the commands of a PDF viewer that may be switched off.
namespace Telerik.Windows.Controls
{
    public class PdfViewerCommandDescriptors
    {
        public CommandDescriptor PrintCommandDescriptor { get; } = new CommandDescriptor();

        public CommandDescriptor CopyCommandDescriptor { get; } = new CommandDescriptor();

        public CommandDescriptor SelectAllCommandDescriptor { get; } = new CommandDescriptor();

        public CommandDescriptor TextSelectionCommandDescriptorsGroup { get; } = new CommandDescriptor();

        public CommandDescriptor AdditionalCommandDescriptorsGroup { get; } = new CommandDescriptor();
    }
}
