namespace SyneLin.WsLibCssClient
{
    using System.ComponentModel;
    using SyneLin.Common.PlugIn;
    using WsBase;

    /// <summary>
    /// ICBaseMaterial render/callback data access interface
    /// </summary>
    public interface ICBaseMaterialVM
    {
        /// <summary>
        /// Gets material viewmodel list
        /// </summary>
        DiViewModelList<MaterialVM> Material { get; }

        /// <summary>
        /// Gets idx of unused materials
        /// </summary>
        System.Collections.Generic.List<int> UnusedMaterials();

        /// <summary>
        /// Deletes unused materials
        /// </summary>
        void DeleteUnusedMaterials();

        /// <summary>
        /// Request for changes a MaterialVM.
        /// </summary>
        /// <param name="vm">The old item (can be modified).</param>
        /// <param name="onAfterchange">the callback request. User select.</param>
        void ChangeTypeMaterial(MaterialVM vm, System.Action<MaterialVM> onAfterchange);

        /// <summary>
        /// To can change of edit material in css/component/connections
        /// </summary>
        bool MaterialsEditable();
    }

    /// <summary>
    /// Cross section viewmodel interface
    /// </summary>
    public interface ICBaseViewModel : ICBaseMaterialVM, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets cross section viewmodel list
        /// </summary>
        DiViewModelList<CssVM> CrossSections { get; }

        /// <summary>
        /// Gets actual cross section
        /// </summary>
        CssVM ActualCSS { get; }

        /// <summary>
        /// Adds a cross section
        /// </summary>
        /// <param name="sel">The selected cross section.</param>
        void AddCrossSection(CssVM sel);

        /// <summary>
        /// Deletes a cross section
        /// </summary>
        /// <param name="css">The cross section to delete.</param>
        void DeleteCrossSection(CssVM css);

        /// <summary>
        /// Copies a cross section
        /// </summary>
        /// <param name="sel">The selected cross section.</param>
        void CopyCrossSection(CssVM sel);

        /// <summary>
        /// Request for changes a CssVM.
        /// </summary>
        /// <param name="vm">The old item (can be modified).</param>
        /// <param name="onAfterchange">the callback request. User select.</param>
        void ChangeTypeCrossSection(CssVM vm, System.Action<CssVM> onAfterchange);

        /// <summary>
        /// Checks whether the cross section is used
        /// </summary>
        /// <param name="idCss">Id of the cross section.</param>
        bool IsUsedCss(int idCss);

        /// <summary>
        /// Called before the cross section is deleted
        /// </summary>
        /// <param name="idCss">Id of the cross section.</param>
        void BeforeDeleteCss(int idCss);

        /// <summary>
        /// Gets undo/redo service
        /// </summary>
        SyneLin.Common.IUrService UndoRedo { get; }
    }
}
