/*
 * Code-behind for the ReinfCreatorRect4Cut view. It only builds the XAML-defined content through
 * InitializeComponent and adds no behaviour of its own.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Common;

namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for ReinfCreatorRect4Cut.xaml
    /// </summary>
    public partial class ReinfCreatorRect4Cut : GALVENO.UI.Common.ObjectPresentationControl
    {
        public ReinfCreatorRect4Cut()
        {
            InitializeComponent();
        }
    }
}
