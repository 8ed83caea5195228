/*
 * User control whose constructor only loads its XAML, where its content is declared.
 */
namespace PrideZa.Views.Structure
{
    using System.Windows.Controls;

    /// <summary>
    /// NodeView.xaml.cs
    /// </summary>
    public partial class NodeView : UserControl
    {
        #region Constructors:

        public NodeView()
        {
            InitializeComponent();
        }

        #endregion  Constructors
    }
}
