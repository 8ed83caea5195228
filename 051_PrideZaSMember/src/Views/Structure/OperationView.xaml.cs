namespace PrideZa.SMember.Views.Structure
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for OperationView.xaml
    /// </summary>
    public partial class OperationView : UserControl
    {
        public OperationView()
        {
            this.InitializeComponent();
        }
    }
}
