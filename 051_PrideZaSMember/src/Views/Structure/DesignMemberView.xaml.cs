namespace PrideZa.SMember.Views.Structure
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DesignMemberView.xaml
    /// </summary>
    public partial class DesignMemberView : UserControl
    {
        public DesignMemberView()
        {
            this.InitializeComponent();
        }
    }
}
