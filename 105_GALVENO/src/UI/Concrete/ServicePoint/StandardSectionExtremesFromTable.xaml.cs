/*
 * Code-behind whose only job is to load the control's XAML.
 */
using GALVENO.UI.Common;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for StandardSectionExtremesFromTable.xaml
    /// </summary>
    public partial class StandardSectionExtremesFromTable : ObjectPresentationControl
    {
        public StandardSectionExtremesFromTable()
        {
            InitializeComponent();
        }
    }
}
