/*
 * Code-behind for a user control that only loads its XAML layout and holds no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters
{
    /// <summary>
    /// Interaction logic for IdeaLogo.xaml
    /// </summary>
    public partial class IdeaLogo : UserControl
    {
        public IdeaLogo()
        {
            InitializeComponent();
        }
    }
}
