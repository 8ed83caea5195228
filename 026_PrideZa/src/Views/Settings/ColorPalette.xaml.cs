/*
 * Settings user control whose constructor only loads its XAML, so the palette's content and
 * bindings are all defined in the markup.
 */
namespace PrideZa.Views.Settings
{
    using SyneLin.OpenModel.Settings;
    using SyneLin.OpenModel.Validation;
    using PrideZa.BimApi;
    using PrideZa.Validations;
    using PropertyGrid;
    using System.Windows.Controls;

    /// <summary>
    /// ColorPalette.xaml.cs
    /// </summary>
    public partial class ColorPalette : UserControl
    {
        #region Constructors:

        public ColorPalette()
        {
            InitializeComponent();
        }

        #endregion  Constructors
    }
}
