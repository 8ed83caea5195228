namespace PropertyGrid.Models.PropertyItemModels
{
    using System.Collections.ObjectModel;
    using System.ComponentModel;

    /// <summary>
    /// A property item that flattens its descendants into SubElements while adding only itself to
    /// the caller's list. Because RefreshRequest rebuilds that flat list, its contents follow the
    /// current ItemSource.
    /// </summary>
    public class IdeaCommandPanelItem : PropertyItem
    {
        public bool IsExpanded { get; set; } = true;

        private PropertyItem CurrentlySelected { get; set; }

        public IdeaCommandPanelItem([Localizable(true)] string label, string toolTip = "", params PropertyItem[] propertyItems)
            : base(label, toolTip, propertyItems)
        {
            Label = label;
        }

        #region CommandPanelProperties

        /// <summary>
        /// A plain auto-property, which the base constructors fill and InitializeFromParent
        /// replaces.
        /// </summary>
        public override System.Collections.ObjectModel.ObservableCollection<PropertyItem> ItemSource { get; set; }
        public ObservableCollection<PropertyItem> SubElements { get; set; }
        #endregion CommandPanelProperties

        public IdeaCommandPanelItem() : base()
        {
        }

        /// <summary>
        /// SubElements gets every descendant in children-first order, but input receives only this
        /// panel. A panel nested in another tree therefore appears there as one entry.
        /// </summary>
        public override ObservableCollection<PropertyItem> GetElementTree(ObservableCollection<PropertyItem> input)
        {
            SubElements = new ObservableCollection<PropertyItem>();
            foreach (PropertyItem element in ItemSource)
            {
                SubElements = new ObservableCollection<PropertyItem>(element.GetElementTree(SubElements));
            }
            input?.Add(this);
            return input;
        }

        public override void RefreshRequest()
        {
            base.RefreshRequest();
            // Along with the base Visibility notification, this rebuilds SubElements from the
            // current children. The returned list is discarded.
            this.GetElementTree(new ObservableCollection<PropertyItem>());
        }

        internal override void InitializeFromParent()
        {
            base.InitializeFromParent();
            // After the base class adds this panel to its parent, the panel starts with an empty
            // child list. Child items then add themselves during their own Init.
            ItemSource = new ObservableCollection<PropertyItem>();
        }
    }
}
