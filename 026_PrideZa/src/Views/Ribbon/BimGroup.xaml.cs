/*
 * Ribbon group whose code-behind only loads its XAML, so all of its content and bindings come from
 * the markup.
 */
namespace PrideZa.Views.Ribbon
{
    using PrideZa.Plugin;
    using PrideZa.ViewModels;
    using System.Windows;

    /// <summary>
    /// Interaction logic for BimGroup.xaml
    /// </summary>
    public partial class BimGroup : Telerik.Windows.Controls.RadRibbonGroup
    {
        #region Constructors:

        public BimGroup()
        {
            InitializeComponent();
        }

        #endregion  Constructors
    }
}
