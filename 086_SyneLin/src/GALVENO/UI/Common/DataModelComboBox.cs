using System.Collections.Specialized;
using System.Windows.Controls;

namespace GALVENO.UI.Common
{
    /// <summary>
    /// A choice list of values of the model: items given as <see cref="ValueDescriptionPair"/> show their
    /// description and stand for their key, so <c>SelectedValue</c> is the value of the model chosen
    /// (unless the view names another <c>SelectedValuePath</c>).
    /// </summary>
    public class DataModelComboBox : ComboBox
    {
        /// <summary>
        /// Takes the key of <see cref="ValueDescriptionPair"/> items as the selected value.
        /// </summary>
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            if (string.IsNullOrEmpty(this.SelectedValuePath) && this.Items.Count > 0 && this.Items[0] is ValueDescriptionPair)
            {
                this.SelectedValuePath = nameof(ValueDescriptionPair.Key);
            }
        }
    }
}
