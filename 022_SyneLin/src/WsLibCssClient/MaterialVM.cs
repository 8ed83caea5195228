namespace SyneLin.WsLibCssClient
{
    using System.Windows;
    using SyneLin.WsBase;
    using SyneLin.WsLibCssService;
    using Unity;

    /// <summary>
    /// View model of one project material in the editors' material lists. A material taken from
    /// the MPRL library is not user defined until the user edits it; an edited one can be saved
    /// back into the library.
    /// </summary>
    public class MaterialVM : DiViewModel<MaterialDiWrapper>
    {
        public MaterialVM(IUnityContainer container)
            : base(container)
        {
        }

        /// <summary>Gets the wrapper of the material.</summary>
        public MaterialDiWrapper Material => Wrapper;

        public string Name => Wrapper.Name;

        public MaterialType MaterialType => Wrapper.MaterialType;

        /// <summary>Gets whether the material still stands as the library gives it.</summary>
        public bool IsNotUserDefined => Wrapper.IdMprl == null || !Wrapper.IdMprl.UserEdit;

        /// <summary>Gets whether the button that saves the material into the library shows: for an edited material only.</summary>
        public Visibility MprlButtonVisibility => IsNotUserDefined ? Visibility.Collapsed : Visibility.Visible;

        /// <summary>Marks the material as edited by the user; the library's own record stays as it is.</summary>
        public void SetUserDefined()
        {
            if (!IsNotUserDefined)
                return;
            MaterialMprlData mprl = MaterialMprlData.Copy(Wrapper.IdMprl) ?? new MaterialMprlData();
            mprl.UserEdit = true;
            Wrapper.IdMprl = mprl;
            Refresh();
        }

        /// <summary>Tells the bound views that every property may have changed.</summary>
        public void Refresh()
        {
            AllPropertyRefresh();
        }
    }
}
