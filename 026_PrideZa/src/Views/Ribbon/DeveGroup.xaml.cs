/*
 * Ribbon group whose code-behind only loads its XAML; all of its content and any bindings are
 * defined in the markup.
 */
namespace PrideZa.Views.Ribbon
{
    using PrideZa.Plugin;
    using PrideZa.ViewModels;
    using System.Windows;

    /// <summary>
    /// Interaction logic for DeveGroup.xaml
    /// </summary>
    public partial class DeveGroup : Telerik.Windows.Controls.RadRibbonGroup
    {
        #region Constructors:

        public DeveGroup()
        {
            InitializeComponent();
        }

        #endregion  Constructors
    }
}
