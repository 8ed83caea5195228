/*
 * Code-behind for a results user control whose only code is the constructor loading its XAML
 * content.
 */
using PrideZa.WebBrowser;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using System.Windows.Controls;

namespace PrideZa.SMember.Views.Results
{
    /// <summary>
    /// Interaction logic for ResultsDataView.xaml
    /// </summary>
    public partial class ResultsDataView : UserControl
    {
        public ResultsDataView()
        {
            InitializeComponent();
        }
    }
}
