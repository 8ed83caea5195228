namespace SyneLin.WsBase
{
    /// <summary>The action that a GlobalActionEvent asks for.</summary>
    public class GlobalActionEventArgument
    {
        public string Command { get; set; }
    }
}
