using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.UI.Common;
using GALVENO.UI.Common.Controls.ParagraphEditor;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
    /// <summary>
    /// Interaction logic for CalculationSetup1DControlGFRP.xaml
    /// </summary>
    public partial class CalculationSetup1DControlGFRP : ObjectPresentationControl
    {
        public CalculationSetup1DControlGFRP()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handles loading of the user control
        /// </summary>
        /// <param name="sender">object that raised the event</param>
        /// <param name="e">event data</param>
        private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Show or hide MNKappaDiagram structures
        /// </summary>
        /// <param name="visible">if is called Visible, show structures</param>
        public void MNKappaDiagramVisibility(bool visible)
        {
            // The checkbox, its label and the separator line under it are always shown or hidden
            // together.
            CheckBoxMNKappaDiagram.Visibility = visible == true ? Visibility.Visible : Visibility.Collapsed;
            CheckBoxMNKappaDiagramName.Visibility = visible == true ? Visibility.Visible : Visibility.Collapsed;
            Line2.Visibility = visible == true ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Checked and Unchecked bubble up from every child toggle, so both are routed here.
        /// </summary>
        private void UserControl_Checked(object sender, RoutedEventArgs e)
        {
            InvokeEvent(sender, string.Empty);
        }

        private void UserControl_Unchecked(object sender, RoutedEventArgs e)
        {
            InvokeEvent(sender, string.Empty);
        }

        private void InvokeEvent(object sender, string name)
        {
            // Only a sender of type CalculationSetup1DControlGFRP with a MemberDataCalculationSetup
            // data context is notified; an empty name tells listeners that every property may have
            // changed.
            if (sender is CalculationSetup1DControlGFRP
                && (sender as CalculationSetup1DControlGFRP).DataContext != null
                && (sender as CalculationSetup1DControlGFRP).DataContext is MemberDataCalculationSetup)
            {
                ((sender as CalculationSetup1DControlGFRP).DataContext as MemberDataCalculationSetup).NotifyPropertyChanged(name);
            }
        }

        private void CheckBoxLongtermLosses_Checked(object sender, RoutedEventArgs e)
        {

        }
    }
}
