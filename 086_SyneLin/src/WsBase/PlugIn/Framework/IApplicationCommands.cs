/*
 * Exposes shared Prism composite commands: executing one runs every registered child command, and
 * it can execute only when all children can.
 */
namespace SyneLin.WsBase.PlugIn.Framework
{
    using Prism.Commands;

    public interface IApplicationCommands
    {
        CompositeCommand HelpCommand { get; }
        CompositeCommand OpenCommand { get; }
        CompositeCommand SaveCommand { get; }
        CompositeCommand SaveAsCommand { get; }
        CompositeCommand CloseProjectCommand { get; }
    }
}
