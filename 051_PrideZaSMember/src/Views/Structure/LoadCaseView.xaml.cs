namespace PrideZa.SMember.Views.Structure
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for LoadCaseView.xaml
    /// </summary>
    public partial class LoadCaseView : UserControl
    {
        public LoadCaseView()
        {
            this.InitializeComponent();
        }
    }
}
