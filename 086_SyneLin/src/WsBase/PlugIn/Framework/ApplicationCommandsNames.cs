namespace SyneLin.WsBase.PlugIn.Framework
{
    using Prism.Commands;

    /// <summary>
    /// The other names under which the modules reach the shared application commands.
    /// </summary>
    public static class ApplicationCommandsNames
    {
        extension(IApplicationCommands applicationCommands)
        {
            /// <summary>The project's close command (the member and BIM modules register theirs here).</summary>
            public CompositeCommand CloseCommand => applicationCommands.CloseProjectCommand;
        }
    }
}
