namespace PropertyGrid.Models.PropertyItemModels
{
    using GALVENO.StructModel.Libraries.Material;
using CI.DataModel;
    using Common.Controls.ViewModels;
    using SyneLin;
    using SyneLin.WsLibCssService;
    using Material;
    using Prism.Services.Dialogs;
    using System.Collections.ObjectModel;
    using System.Windows.Input;

    /// <summary>
    /// A property item with a settable ItemSource and slots for an add command, code type, project,
    /// material container and material type. Only AddElement and ItemSource can be assigned here;
    /// the other properties are get-only and are not set in this class.
    /// </summary>
    public class IdeaBasicSelectorItem : PropertyItem
    {
        public IdeaBasicSelectorItem() : base()
        {
        }

        public IdeaBasicSelectorItem(string label, params PropertyItem[] propertyItems) : base(label, "", propertyItems)
        {
        }

        #region CommandPanelProperties
        /// <summary>
        /// Command slot assigned from outside; the class does not create it.
        /// </summary>
        public ICommand AddElement { get; set; }

        public CodeType CodeType { get; }

        public IIdeaProject IdeaProject { get; }

        /// <summary>
        /// A plain auto-property, which the base constructors fill with the initial child
        /// collection.
        /// </summary>
        public override ObservableCollection<PropertyItem> ItemSource { get; set; }

        public IContainer<IMaterial> Materials { get; }

        public MaterialType MaterialType { get; }
        #endregion
        private bool CanExecute(object obj)
        {
            return true;
        }

        private void ShowElementsDialog(object obj)
        {
        }
    }
}
