/*
 * A WPF DataGrid whose columns come from XAML and edit a tendon layer. Two combo box handlers
 * write the selected index into the row's CssReinfLayerVMDataBase view model: one maps it to a
 * duct material, the other casts it to a prestressing steel fatigue type.
 */
using GALVENO.UI.Common;
using System.Windows.Controls;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
    /// <summary>
    /// Interaction logic for CssTendonLayerColumns.xaml
    /// </summary>
    public partial class CssTendonLayerColumns : DataGrid
    {
        public CssTendonLayerColumns()
        {
            InitializeComponent();
        }

        private void ContainerBoundComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Index 0 maps to Metal. Any other index, including -1 when nothing is selected, maps to
        /// Plastic.
        /// </summary>
        private void MaterialDuctCB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is DataModelComboBox dataModelComboBox)
            {
                var val = dataModelComboBox.SelectedIndex;
                var context = dataModelComboBox.DataContext;
                // Rows whose DataContext is another type are left unchanged.
                if (context != null && context is CssReinfLayerVMDataBase)
                {
                    (context as CssReinfLayerVMDataBase).MaterialDuct = val == 0 ? global::GALVENO.Services.Concrete.ReinforcedSection.MaterialDuct.Metal : global::GALVENO.Services.Concrete.ReinforcedSection.MaterialDuct.Plastic;
                }
            }
        }

        /// <summary>
        /// The index is cast directly to the enum, so the combo box items must follow the enum's
        /// order. An index of -1 is cast as well.
        /// </summary>
        private void FatiguePrestressReinforcementType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is DataModelComboBox dataModelComboBox)
            {
                var val = dataModelComboBox.SelectedIndex;
                var context = dataModelComboBox.DataContext;
                if (context != null && context is CssReinfLayerVMDataBase)
                {
                    (context as CssReinfLayerVMDataBase).PrestressReinforcementType = (global::GALVENO.Services.Concrete.SectionModel.FatigueTypeOfPrestressingSteel)val;
                }
            }
        }
    }
}
