namespace PrideZa.SMember.Views.Structure
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for MemberDataView.xaml
    /// </summary>
    public partial class MemberDataView : UserControl
    {
        public MemberDataView()
        {
            this.InitializeComponent();
        }
    }
}
