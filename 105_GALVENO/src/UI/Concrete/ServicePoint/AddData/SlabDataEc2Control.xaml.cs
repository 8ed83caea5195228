/*
 * Keeps the two combo boxes of the SlabDataEc2 editor consistent. Choosing the static system
 * replaces the list of storage methods. One span offers one-way and two-way slabs and hides the
 * redistribution row; any other system offers support on walls or columns and shows that row. A
 * current method that is not in the new list is reset and announced. Choosing a storage method
 * shows or hides the Lx and Ly rows and loads the matching diagram picture through an absolute
 * pack URI.
 */
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.MemberData.Concrete.Ec2;
using GALVENO.UI.Common;
using GALVENO.UI.Common.Controls.IdeaGrid;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
    /// <summary>
    /// Interaction logic for SlabDataEc2Control.xaml
    /// </summary>
    public partial class SlabDataEc2Control : ObjectPresentationControl
    {
        /// <summary>
        /// Prefix that turns each component-relative resource path below into an absolute pack URI
        /// for application resources.
        /// </summary>
        private const string pack = "pack://application:,,,";
        private const string oneWaySlabDiagram = "/CI.ConcServicePresentation;component/Pictures/OneSpanOneWaySlabDiagram.png";
        private const string twoWaySlabDiagram = "/CI.ConcServicePresentation;component/Pictures/OneSpanTwoWaySlabDiagram.png";
        private const string wallSlabDiagram = "/CI.ConcServicePresentation;component/Pictures/ContinuousWallSlabDiagram.png";
        private const string columnSlabDiagram = "/CI.ConcServicePresentation;component/Pictures/ContinuousColumnSlabDiagram.png";

        public SlabDataEc2Control()
        {
            InitializeComponent();
        }

        private void StaticSystemComboBox_Changed(object sender, SelectionChangedEventArgs e)
        {
            // A selection change with nothing added, for example when the selection is cleared,
            // carries no new system to react to.
            if (e.AddedItems.Count == 0)
            {
                return;
            }

            SlabDataEc2 sl = DataContext as SlabDataEc2;
            if (((ValueDescriptionPair)e.AddedItems[0]).Key.Equals(StaticSystem.OneSpan))
            {
                RowRedistribution.IsVisible = false;
                ValueDescriptionPair oneWay = new ValueDescriptionPair(StorageMethod.OneWay, Resources.OneWaySlabType);
                ValueDescriptionPair twoWay = new ValueDescriptionPair(StorageMethod.TwoWay, Resources.TwoWaySlabType);

                StorageMethodComboBox.ItemsSource = new List<ValueDescriptionPair>() { oneWay, twoWay };
                // A method that belongs only to the other static system is replaced. For example,
                // switching from a continuous system to one span while StoreOnColumns is set
                // changes it to OneWay and raises a Method change.
                if (sl.Method == StorageMethod.StoreOnWalls || sl.Method == StorageMethod.StoreOnColumns)
                {
                    sl.Method = StorageMethod.OneWay;
                    sl.NotifyPropertyChanged(nameof(SlabDataEc2.Method));
                }
            }
            else
            {
                RowRedistribution.IsVisible = true;
                ValueDescriptionPair storeWall = new ValueDescriptionPair(StorageMethod.StoreOnWalls, Resources.StoredOnWalls);
                ValueDescriptionPair storeColumns = new ValueDescriptionPair(StorageMethod.StoreOnColumns, Resources.StoredOnColumns);

                StorageMethodComboBox.ItemsSource = new List<ValueDescriptionPair>() { storeWall, storeColumns };
                // Here the reverse applies: OneWay or TwoWay are not offered for continuous
                // systems, so the method falls back to StoreOnWalls.
                if (sl.Method == StorageMethod.OneWay || sl.Method == StorageMethod.TwoWay)
                {
                    sl.Method = StorageMethod.StoreOnWalls;
                    sl.NotifyPropertyChanged(nameof(SlabDataEc2.Method));
                }
            }

            // The combo box gets a new list above, so the kept or reset method is selected again.
            // When this changes the selection, StorageMethodComboBox_Changed runs and updates the
            // rows and the picture.
            StorageMethodComboBox.SelectedValue = sl.Method;
        }

        private void StorageMethodComboBox_Changed(object sender, SelectionChangedEventArgs e)
        {
            // Replacing the ItemsSource can clear the selection, which raises this event with no
            // added items; that case is ignored.
            if (e.AddedItems.Count == 0)
            {
                return;
            }

            ValueDescriptionPair sm = e.AddedItems[0] as ValueDescriptionPair;

            // Only a one-way slab hides the Lx and Ly rows; two-way, wall and column support all
            // show them.
            if (sm.Key.Equals(StorageMethod.OneWay))
            {
                RowLx.IsVisible = false;
                RowLy.IsVisible = false;
            }
            else
            {
                RowLx.IsVisible = true;
                RowLy.IsVisible = true;
            }

            SlabPicture.Source = GetStorageMethodImage(sm);
        }

        /// <summary>
        /// Maps each of the four storage methods to its diagram. Any other key returns null, which
        /// leaves the picture empty.
        /// </summary>
        private BitmapImage GetStorageMethodImage(ValueDescriptionPair selected)
        {
            if (selected.Key.Equals(StorageMethod.OneWay))
            {
                return new BitmapImage(new Uri(pack + oneWaySlabDiagram, UriKind.Absolute));
            }
            else if (selected.Key.Equals(StorageMethod.TwoWay))
            {
                return new BitmapImage(new Uri(pack + twoWaySlabDiagram, UriKind.Absolute));
            }
            else if (selected.Key.Equals(StorageMethod.StoreOnWalls))
            {
                return new BitmapImage(new Uri(pack + wallSlabDiagram, UriKind.Absolute));
            }
            else if (selected.Key.Equals(StorageMethod.StoreOnColumns))
            {
                return new BitmapImage(new Uri(pack + columnSlabDiagram, UriKind.Absolute));
            }

            return null;
        }

    }
}
