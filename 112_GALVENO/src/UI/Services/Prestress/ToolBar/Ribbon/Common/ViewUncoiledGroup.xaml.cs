/*
 * Code-behind for a Fluent ribbon group whose content comes from its XAML. It adds a
 * DimensionLinesVisibility dependency property that markup can bind to.
 */
using GALVENO.UI.Services.Prestress.Settings;
using Fluent;
using System.Windows;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common
{
    /// <summary>
    /// Interaction logic for ViewUncoiledGroup.xaml
    /// </summary>
    public partial class ViewUncoiledGroup : RibbonGroupBox
    {
        
        public ViewUncoiledGroup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The property is registered without metadata, so its default is the default Visibility
        /// value, Visible.
        /// </summary>
        public static DependencyProperty DimensionLinesVisibilityProperty = DependencyProperty.Register(nameof(DimensionLinesVisibility), typeof(Visibility), typeof(ViewUncoiledGroup));
        public Visibility DimensionLinesVisibility
        {
            get => (Visibility)GetValue(DimensionLinesVisibilityProperty);
            set => SetValue(DimensionLinesVisibilityProperty, value);
        }
    }
}
