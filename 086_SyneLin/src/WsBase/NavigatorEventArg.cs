namespace SyneLin.WsBase
{
    /// <summary>
    /// The UI status before and after a change in the navigator, as integers (the application's
    /// status enum converted by the navigator's StatusToInt).
    /// </summary>
    public class NavigatorEventArg<D>
    {
        public NavigatorEventArg(int oldStatus, int status)
        {
            Status = status;
        }

        /// <summary>The new status.</summary>
        public int Status { get; private set; }
    }
}
