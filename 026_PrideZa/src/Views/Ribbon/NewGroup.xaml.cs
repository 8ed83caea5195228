/*
 * Ribbon group whose code-behind only runs InitializeComponent; its buttons and bindings live
 * entirely in its XAML.
 */
namespace PrideZa.Views.Ribbon
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for NewGroup.xaml
    /// </summary>
    public partial class NewGroup : Telerik.Windows.Controls.RadRibbonGroup
    {
        #region Constructors:

        public NewGroup()
        {
            InitializeComponent();
        }

        #endregion  Constructors
    }
}
