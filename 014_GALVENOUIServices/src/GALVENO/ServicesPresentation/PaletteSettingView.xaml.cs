using GALVENO.UI.Services.Properties;

namespace GALVENO.ServicesPresentation
{
    /// <summary>
    /// Interaction logic for PaletteSettingView.xaml
    /// </summary>
    public partial class PaletteSettingView
    {
        /// <summary>
        /// The DataContext is inherited from the enclosing page, so PaletteItems binds to the
        /// working copy.
        /// </summary>
        public PaletteSettingView()
        {
            InitializeComponent();
        } // Constructor


    } // class
} // Namespace
