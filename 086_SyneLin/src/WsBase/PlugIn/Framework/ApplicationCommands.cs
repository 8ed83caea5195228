namespace SyneLin.WsBase.PlugIn.Framework
{
    using Prism.Commands;

    /// <summary>
    /// The application's shared composite commands, registered once as a singleton by
    /// ApplicationBase; each starts empty until plug-ins register their commands into it.
    /// </summary>
    public class ApplicationCommands : IApplicationCommands
    {
        public CompositeCommand HelpCommand { get; } = new CompositeCommand();
        public CompositeCommand OpenCommand { get; } = new CompositeCommand();
        public CompositeCommand SaveCommand { get; } = new CompositeCommand();
        public CompositeCommand SaveAsCommand { get; } = new CompositeCommand();
        public CompositeCommand CloseProjectCommand { get; } = new CompositeCommand();
    }
}
