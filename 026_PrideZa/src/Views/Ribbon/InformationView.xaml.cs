/*
 * User control whose constructor only loads its XAML, so its content comes from the markup.
 */
namespace PrideZa.Views.Ribbon
{
    using System.Windows.Controls;
    using SyneLin.WsBase;
    using PrideZa.ViewModels.Ribbon;

    /// <summary>
    /// Interaction logic for InformationView.xaml
    /// </summary>
    public partial class InformationView : UserControl
    {
        public InformationView()
        {
            InitializeComponent();
        }
    }
}
