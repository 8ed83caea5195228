/*
 * Code-behind for a presentation control that loads its XAML and turns off the help display of its
 * grid once the control has loaded.
 */
using System.Windows;
using GALVENO.UI.Common;
using GALVENO.UI.Common.Controls;
using System.Windows.Automation.Peers;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using Microsoft.Win32;
using System.Windows.Controls;
using System.Windows.Automation;
using CI.Common;

namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for ExtremeNameFromTable.xaml
    /// </summary>
    public partial class ExtremeNameFromTable : ObjectPresentationControl
    {
        public ExtremeNameFromTable()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {

        }

        /// <summary>
        /// The grid's help display is turned off at Loaded rather than in the constructor.
        /// </summary>
        private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.grid.DisplayHelp = false;
        }
    }
}
