/*
 * Code-behind for the operation member group view; it only loads the markup defined in XAML.
 */
namespace PrideZa.SMember.Views.Structure
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for OperationMemberGroupView.xaml
    /// </summary>
    public partial class OperationMemberGroupView : UserControl
    {
        public OperationMemberGroupView()
        {
            this.InitializeComponent();
        }
    }
}
