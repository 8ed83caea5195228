/*
 * User control whose constructor only loads its XAML, so everything it shows comes from the
 * markup.
 */
namespace PrideZa.Views.Structure
{
    using System.Windows.Controls;

    /// <summary>
    /// ConnectionPointView.xaml.cs
    /// </summary>
    public partial class ConnectionPointView : UserControl
    {
        #region Constructors:

        public ConnectionPointView()
        {
            InitializeComponent();
        }

        #endregion  Constructors
    }
}
