namespace SyneLin.WsLibCssClient
{
    using SyneLin.WsBase;
    using Unity;

    /// <summary>
    /// View model of one project cross-section in the editors' cross-section lists.
    /// </summary>
    public class CssVM : DiViewModel<CssDiWrapper>
    {
        public CssVM(IUnityContainer container)
            : base(container)
        {
        }

        public string Name
        {
            get { return Wrapper.Name; }
            set
            {
                Wrapper.Name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        /// <summary>Tells the bound views that every property may have changed.</summary>
        public void Refresh()
        {
            AllPropertyRefresh();
        }
    }
}
