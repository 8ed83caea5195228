namespace PrideZa.SMember.Views.Structure
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for MemberDataDialog.xaml
    /// </summary>
    public partial class MemberDataDialog : UserControl
    {
        public MemberDataDialog()
        {
            this.InitializeComponent();
        }
    }
}
