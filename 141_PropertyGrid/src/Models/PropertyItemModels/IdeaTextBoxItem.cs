namespace PropertyGrid.Models.PropertyItemModels
{
    using System.Collections.ObjectModel;
    using System.ComponentModel;

    /// <summary>
    /// Grid item whose value is edited in a text box; it has no child items of its own.
    /// </summary>
    public class IdeaTextBoxItem : PropertyItem
    {
        public IdeaTextBoxItem([Localizable(true)] string label, string toolTip = "")
            : base(label, toolTip)
        {
        }

        public IdeaTextBoxItem()
        {
        }

        public override ObservableCollection<PropertyItem> ItemSource { get; set; }
    }
}
