/*
 * Status bar user control with no code of its own beyond loading its XAML, where all its content
 * is declared.
 */
namespace PrideZa.Views
{
    using PrideZa.Plugin;
    using PrideZa.ViewModels;
    using System.Windows.Controls;

    /// <summary>
    /// StatusBarView.xaml.cs
    /// </summary>
    public partial class StatusBarView : UserControl
    {
        #region Constructors:

        public StatusBarView()
        {
            InitializeComponent();
        }

        #endregion  Constructors
    }
}
