/*
 * Code-behind for a clipboard-enabled grid of tendon layers. It blocks edits to the left and right
 * covers of uniform layers placed on an arc edge of the section. When exactly one layer is
 * selected, it passes that layer to the collection in the data context and to the layer itself.
 */
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Common;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
    /// <summary>
    /// Interaction logic for CssTendonLayersInLineVMPresenter.xaml
    /// </summary>
    public partial class CssTendonLayersInLineVMPresenter : ClipboardDataGrid
    {
        public CssTendonLayersInLineVMPresenter()
        {
            InitializeComponent();
        }

        private void SingleTendonBarGrid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            if (e.Column.SortMemberPath == "LeftCover" || e.Column.SortMemberPath == "RightCover")
            {
                // All three uniform tendon row kinds are handled alike. Any other row leaves this
                // null, so its covers stay editable.
                CssUniformLayerVMData cssUniformLayerVMData = null;
                if (e.Row.Item is CssUniformTendonAndDuctLayersVMData)
                {
                    cssUniformLayerVMData = e.Row.Item as CssUniformTendonAndDuctLayersVMData;
                }
                else if (e.Row.Item is CssUniformTendonLayerVMData)
                {
                    cssUniformLayerVMData = e.Row.Item as CssUniformTendonLayerVMData;
                }
                else if (e.Row.Item is CssUniformTendonDuctLayerVMData)
                {
                    cssUniformLayerVMData = e.Row.Item as CssUniformTendonDuctLayerVMData;
                }
                // For a layer positioned on an arc edge, the cover columns are not editable.
                if (cssUniformLayerVMData != null && cssUniformLayerVMData.ReinfBarLayer.TypeInputPosition is BarTypePosLayerOnCssArcEdge)
                {
                    e.Cancel = true;
                }
            }
            // This runs for every column, not only the cover columns.
            e.EditingEventArgs.Handled = true;
        }

        private void SingleTendonBarGridSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Multi-row selections and rows that are not layers are ignored. The collection
            // records the selection before the layer switches itself to be the actual layer.
            if (e.AddedItems.Count == 1 && e.AddedItems[0] is CssReinfLayerVMDataBase)
            {
                (this.DataContext as CssTendonLayersVMCollection).UpdateSelectedObject(e.AddedItems[0] as CssReinfLayerVMDataBase);
                (e.AddedItems[0] as CssReinfLayerVMDataBase).ChangeActualLayer();
            }
        }


        private void ContainerBoundComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            
        }
    }
}
