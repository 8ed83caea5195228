using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace PrideZa.Sections
{
    /// <summary>
    /// Interaction logic for Top.xaml
    /// </summary>
    public partial class Top : UserControl
    {
        /// <summary>
        /// Holds only the section switch buttons and the support button; all behaviour comes from
        /// the XAML.
        /// </summary>
        public Top()
        {
            InitializeComponent();
        }
    }
}
