/*
 * Picks the enabled or disabled cell template by reading, via reflection, the boolean property of
 * the row item named in IsEnabledDataMember.
 */
namespace DRDModeler.DRDPlugIn {
    using System.Windows;
    using System.Windows.Controls;

    public class CellTemplateSelector : DataTemplateSelector {
        public DataTemplate EnabledCell { get; set; }
        public DataTemplate DisabledCell { get; set; }
        public string IsEnabledDataMember { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            if (item == null)
                return null;

            bool? isEnabled = (bool?)item.GetType().GetProperty(IsEnabledDataMember).GetValue(item, null);

            // A null value, as from an unset bool? property, returns no template rather than
            // either cell.
            if (isEnabled == null)
                return null;

            return (bool)isEnabled ? EnabledCell : DisabledCell;
        }
    }
}
