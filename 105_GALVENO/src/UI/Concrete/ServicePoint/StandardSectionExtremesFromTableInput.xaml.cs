/*
 * Code-behind for the input variant of the table control; it only loads the XAML, so any behaviour
 * comes from the markup and the base control.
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
    /// Interaction logic for StandardSectionExtremesFromTableInput.xaml
    /// </summary>
    public partial class StandardSectionExtremesFromTableInput : ObjectPresentationControl
    {
        public StandardSectionExtremesFromTableInput()
        {
            InitializeComponent();
        }
    }
}
