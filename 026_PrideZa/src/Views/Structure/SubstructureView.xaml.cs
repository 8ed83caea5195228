/*
 * User control whose constructor only loads its XAML, so everything it shows comes from the
 * markup.
 */
namespace PrideZa.Views.Structure
{
    using System.Windows.Controls;

    /// <summary>
    /// SubstructureView.xaml.cs
    /// </summary>
    public partial class SubstructureView : UserControl
    {
        #region Constructors:

        public SubstructureView()
        {
            InitializeComponent();
        }

        #endregion  Constructors
    }
}
