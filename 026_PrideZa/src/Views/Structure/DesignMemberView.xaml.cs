/*
 * User control whose constructor only loads its XAML, so everything it shows comes from the
 * markup.
 */
namespace PrideZa.Views.Structure
{
    using System.Windows.Controls;

    /// <summary>
    /// DesignMemberView.xaml.cs
    /// </summary>
    public partial class DesignMemberView : UserControl
    {
        #region Constructors:

        public DesignMemberView()
        {
            InitializeComponent();
        }

        #endregion  Constructors
    }
}
