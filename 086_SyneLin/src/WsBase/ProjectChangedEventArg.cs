namespace SyneLin.WsBase
{
    /// <summary>The view model of the project that has become the current one.</summary>
    public class ProjectChangedEventArg<VM>
    {
        public VM ViewModel { get; set; }
    }
}
