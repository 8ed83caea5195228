/*
 * Shows or hides groups of two-way-slab check options on a calculation setup panel and relays
 * checkbox changes to the bound setup data. The Checked and Unchecked handlers both go through
 * InvokeEvent, which raises a property change on the DataContext only when it is a
 * MemberDataCalculationSetup. Each public visibility method switches one checkbox, its name
 * element and a line element together, so a caller turns a whole option row on or off with one
 * call.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using GALVENO.UI.Common;
using GALVENO.Services.MemberData.Concrete;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
	/// <summary>
	/// Interaction logic for CalculationSetup2DControl.xaml
	/// </summary>
	public partial class CalculationSetup2DControl : ObjectPresentationControl
	{
		public CalculationSetup2DControl()
		{
			this.InitializeComponent();
		}

        private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Checking and unchecking share one path, so the bound data gets the same notification
        /// either way.
        /// </summary>
        private void UserControl_Checked(object sender, RoutedEventArgs e)
        {
            InvokeEvent(sender, String.Empty);
        }

        private void UserControl_Unchecked(object sender, RoutedEventArgs e)
        {
            InvokeEvent(sender, String.Empty);
        }

        /// <summary>
        /// Passes String.Empty as the property name for both handlers. The call is made only when
        /// sender is this control type and its DataContext is a MemberDataCalculationSetup; any
        /// other DataContext, null included, is silently ignored.
        /// </summary>
        private void InvokeEvent(object sender, string name)
        {
            if (sender is CalculationSetup2DControl && (sender as CalculationSetup2DControl).DataContext != null
                                    && (sender as CalculationSetup2DControl).DataContext is MemberDataCalculationSetup)
            {
                ((sender as CalculationSetup2DControl).DataContext as MemberDataCalculationSetup).NotifyPropertyChanged(name);
            }
        }

        /// <summary>
        /// All three elements get the same value, so the row stays consistent; false uses Collapsed
        /// rather than Hidden, which also frees the row's layout space.
        /// </summary>
        public void ULSShearVisibility(bool visible)
        {
            CheckBoxULSShearTwoWaySlab.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            CheckBoxULSShearTwoWaySlabName.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            Line1.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }

        public void ULSInteractionVisibility(bool visible)
        {
            CheckBoxULSInteractionTwoWaySlab.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            CheckBoxULSInteractionTwoWaySlabName.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            Line2.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }

        public void ULSFatigueVisibility(bool visible)
        {
            CheckBoxULSFatigueTwoWaySlab.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            CheckBoxULSFatigueTwoWaySlabName.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            Line3.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }

        public void SLSStressLimitationVisibility(bool visible)
        {
            CheckBoxSLSstressLimitationTwoWaySlab.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            CheckBoxSLSstressLimitationTwoWaySlabName.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            Line4.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Same pattern as the other visibility methods, here for the fire resistance row and its
        /// Line8 element.
        /// </summary>
        public void FireResistanceVisibility(bool visible)
        {
            CheckBoxFireResistanceTwoWaySlab.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            CheckBoxFireResistanceNameTwoWaySlab.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            Line8.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
