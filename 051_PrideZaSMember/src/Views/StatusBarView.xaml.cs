namespace PrideZa.SMember.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for StatusBarView.xaml
    /// </summary>
    public partial class StatusBarView : UserControl
    {
        public StatusBarView()
        {
            this.InitializeComponent();
        }
    }
}
