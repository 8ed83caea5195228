/*
 * On load, hides one of two sets of reinforcement-layer controls according to the two-way slab
 * type of the DataContext. Types 3, 4 and 6 keep the wall-layer selectors, and every other type
 * keeps the slab-layer selectors.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.StructModel.Structure;

namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for ReinfCreatorTwoWayOneLayerGrid.xaml
    /// </summary>
    public partial class ReinfCreatorTwoWayOneLayerGrid : Grid
    {
        public ReinfCreatorTwoWayOneLayerGrid()
        {
            InitializeComponent();
        }

        private void Reinforcement_for_TwoWayslab_Loaded(object sender, RoutedEventArgs e)
        {
            var container = DataContext as GALVENO.Services.Concrete.ReinforcedSection.ReinfCreatorTwoWaySlabOneLayer;
            // For types 3, 4 and 6, the slab-layer X and Y labels and combos and Line9 are
            // collapsed. Any other type collapses the wall-layer X and Y labels and combos
            // together with Line8 and Line14.
            if (container.GetSlabType() == TwoWaySlabType.Type3 ||
                container.GetSlabType() == TwoWaySlabType.Type4 || container.GetSlabType() == TwoWaySlabType.Type6)
            {
                TypeLayerInSlabX.Visibility = Visibility.Collapsed;
                comboTypeLayerInSlabX.Visibility = Visibility.Collapsed;
                TypeLayerInSlabY.Visibility = Visibility.Collapsed;
                comboTypeLayerInSlabY.Visibility = Visibility.Collapsed;
                Line9.Visibility = Visibility.Collapsed;
            }
            else
            {
                TypeLayerInWallX.Visibility = Visibility.Collapsed;
                comboTypeLayerInWallX.Visibility = Visibility.Collapsed;
                TypeLayerInWallY.Visibility = Visibility.Collapsed;
                comboTypeLayerInWallY.Visibility = Visibility.Collapsed;
                Line8.Visibility = Visibility.Collapsed;
                Line14.Visibility = Visibility.Collapsed;
            }
        }
    }
}
