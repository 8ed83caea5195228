/*
 * Code-behind for a WPF control that edits fire-resistance settings for an EC2 member. On Loaded
 * it maps the selected member and slab type to a localized header and to a fixed English key
 * ("Column", "Beam", "Wall", "Slab" or empty). That key decides which rows are hidden, which range
 * of FrResistanceType values fills the resistance combo, and how the two fire-effect entries are
 * labelled. The table-method check box shows the method-selection row only for columns.
 */
using GALVENO.Services.MemberData.Concrete.Ec2;
using CI.ServiceTypes.Concrete.MemberData.Ec2;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Concrete.ServicePoint.ViewModel;
using GALVENO.UI.Concrete.ServicePoint.Data;
using GALVENO.UI.Concrete.ServicePoint.Properties;

namespace GALVENO.ConcServicePresentation.Presenters
{
    /// <summary>
    /// Interaction logic for FireResistanceControl.xaml
    /// </summary>
    public partial class FireResistanceControl : ObjectPresentationControl
    {
        public FireResistanceControl()
        {
            // Set before InitializeComponent, so XAML bindings resolve against the control itself
            // until another DataContext is assigned.
            DataContext = this;
            this.InitializeComponent();
        }

        private void TableMethodCheckboxControl_Changed(object sender, EventArgs e)
        {
            if (!(sender is CheckBox)) return;

            var dataContext = DataContext as IFireResistanceDataEc2;
            // IsChecked.Value needs a non-null IsChecked, so the check box must not be in the
            // indeterminate state. The rule matches the one DisableProperties applies at load.
            if ((sender as CheckBox).IsChecked.Value && dataContext.SelectedMemberType == MemberType.Column)
            {
                RowMethodSelection.IsVisible = true;
            }
            else
            {
                RowMethodSelection.IsVisible = false;
            }
        }

        /// <summary>
        /// With resources true it returns localized text for the header. Otherwise it returns the
        /// fixed English keys that the other methods compare against. Unknown member or slab types
        /// give an empty string, which falls into the default branches below.
        /// </summary>
        private string GetMemberTypeName(MemberType member, TwoWaySlabType slab, bool resources = false)
        {
            switch (member)
            {
                case MemberType.Column:
                    return resources ? GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ColumnText : "Column";

                case MemberType.Beam:
                    return resources ? GALVENO.UI.Concrete.ServicePoint.Properties.Resources.BeamText : "Beam";

                case MemberType.TwoWaySlab:
                    return GetTwoWaySlabTypeName();

                default:
                    return string.Empty;
            }

            string GetTwoWaySlabTypeName()
            {
                switch (slab)
                {
                    case TwoWaySlabType.DiscontinuousRibbedSlab:
                    case TwoWaySlabType.Wall:
                        return resources ? GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Wall : "Wall";

                    case TwoWaySlabType.ContinuousRibbedSlab:
                    case TwoWaySlabType.SolidSlab:
                        return resources ? GALVENO.UI.Concrete.ServicePoint.Properties.Resources.SlabText : "Slab";

                    case TwoWaySlabType.Beam:
                        return resources ? GALVENO.UI.Concrete.ServicePoint.Properties.Resources.BeamText : "Beam";

                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Returns a half-open range [min, max+1) of FrResistanceType integer values. "Slab" gives
        /// (12, 18), listing the six values 12 through 17. "Column" and "Beam" give (0, 6). The
        /// enum is treated as numbered contiguously from 0, so its name count minus one is the last
        /// value.
        /// </summary>
        private Tuple<int, int> GetEnumBoundaries(string type)
        {
            int min;
            int max;
            switch (type)
            {
                case "Column":
                    min = 0;
                    max = 5;
                    break;

                case "Wall":
                    min = 6;
                    max = Enum.GetNames(typeof(FrResistanceType)).Length - 1;
                    break;

                case "Beam":
                    min = 0;
                    max = 5;
                    break;

                case "Slab":
                    min = 12;
                    max = 17;
                    break;

                default:
                    min = 0;
                    max = Enum.GetNames(typeof(FrResistanceType)).Length - 1;
                    break;
            }
            return Tuple.Create(min, max + 1);
        }

        /// <summary>
        /// Only hides rows and never makes one visible. Method selection stays visible only for a
        /// column using the table method, and the resistance row only for walls. Floor depth is
        /// hidden for columns and walls, and fire effect for slabs.
        /// </summary>
        private void DisableProperties(IFireResistanceDataEc2 fireResistanceData, string memberType)
        {
            if (!fireResistanceData.TableMethod || !memberType.Equals("Column"))
            {
                RowMethodSelection.IsVisible = false;
            }
            if (!memberType.Equals("Wall"))
            {
                RowMResistance.IsVisible = false;
            }
            if (memberType.Equals("Column") || memberType.Equals("Wall"))
            {
                RowFloorDepth.IsVisible = false;
            }
            if (memberType.Equals("Slab"))
            {
                RowFireEffect.IsVisible = false;
            }
        }

        private void InitResistanceCombobox(string memberType)
        {
            FireResistanceDataEc2 fireResistanceData = DataContext as FireResistanceDataEc2;
            bool containsIndex = false;

            Tuple<int, int> tupleValues = GetEnumBoundaries(memberType);
            ResistanceCombo.Items.Clear();
            // Refills the combo from scratch and pairs each enum value with its enum name as the
            // description.
            for (int i = tupleValues.Item1; i < tupleValues.Item2; i++)
            {
                FrResistanceType type = (FrResistanceType)i;
                if (fireResistanceData.Resistance == type)
                {
                    containsIndex = true;
                }
                var newItem = new ValueDescriptionPair(type, type.ToString());
                ResistanceCombo.Items.Add(newItem);
            }

            // If the current Resistance lies outside the member's range, it resets it to the first
            // value of the range and raises the change notification. For example, "Slab" with
            // Resistance 3 becomes value 12.
            if (!containsIndex)
            {
                fireResistanceData.Resistance = (FrResistanceType)tupleValues.Item1;
                fireResistanceData.NotifyPropertyChanged("Resistance");
            }
        }

        private void InitFireEffectCombobox(string memberType)
        {
            Tuple<string, string> GetEffectLabels()
            {
                switch (memberType)
                {
                    case "Beam":
                        return Tuple.Create(GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ThreeSides, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.AllSides);
                    case "Column":
                        return Tuple.Create(GALVENO.UI.Concrete.ServicePoint.Properties.Resources.OneSide, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.MoreSides);
                    case "Wall":
                        return Tuple.Create(GALVENO.UI.Concrete.ServicePoint.Properties.Resources.OneSide, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.TwoSides);
                    default:
                        return Tuple.Create(string.Empty, string.Empty);
                }
            }

            var tuple = GetEffectLabels();
            var firstItem = new ValueDescriptionPair(FrEffectType.OneSide, tuple.Item1);
            var secondItem = new ValueDescriptionPair(FrEffectType.MoreSides, tuple.Item2);
            // There are always two entries, OneSide and MoreSides, and only their labels depend on
            // the member. "Slab" and unknown keys get empty labels, and for slabs the effect row
            // is hidden anyway.
            EffectCombo.ItemsSource = new List<ValueDescriptionPair> { firstItem, secondItem };
        }

        private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
        {
            var dataContext = DataContext as IFireResistanceDataEc2;
            // The header uses localized text, while the key on the next line drives the row and
            // combo setup that follows.
            HeaderTextBlock.Text = GetMemberTypeName(dataContext.SelectedMemberType, dataContext.SelectedSlabType, true);
            var memberType = GetMemberTypeName(dataContext.SelectedMemberType, dataContext.SelectedSlabType);
            DisableProperties(dataContext, memberType);
            InitResistanceCombobox(memberType);
            InitFireEffectCombobox(memberType);
        }
    }
}
