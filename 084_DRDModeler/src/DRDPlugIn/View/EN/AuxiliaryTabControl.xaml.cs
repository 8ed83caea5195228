/*
 * Code-behind for a tab control whose load handler fills in six named tab headers.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using DRDModeler.DRDPlugIn.View;

namespace DRDModeler.DRDPlugIn.View.EN
{
    /// <summary>
    /// Interaction logic for AuxiliaryTabControl.xaml
    /// </summary>
    public partial class AuxiliaryTabControl : UserControl
    {
        public AuxiliaryTabControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// On load, copies each named element's HeaderText into its Header, so the displayed header
        /// reflects whatever HeaderText holds at that moment.
        /// </summary>
        private void designViewControl_Loaded(object sender, RoutedEventArgs e)
        {
            sigma1.Header = sigma1.HeaderText;
            sigma2.Header = sigma2.HeaderText;
            eps1.Header = eps1.HeaderText;
            eps2.Header = eps2.HeaderText;
            pointX.Header = pointX.HeaderText;
            pointY.Header = pointY.HeaderText;
        }
    }
}
