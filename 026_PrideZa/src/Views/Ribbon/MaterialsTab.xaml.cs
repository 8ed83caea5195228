/*
 * Ribbon tab that describes the Materials screen through IRibbonTab. MaterialsView is its
 * navigator view and MaterialsPropertyView its content view, and the string members return those
 * types' names. Both data-view members return null.
 */
namespace PrideZa.Views.Ribbon
{
    using System;

    /// <summary>
    /// Interaction logic for MaterialsTab.xaml
    /// </summary>
    public partial class MaterialsTab : Telerik.Windows.Controls.RadRibbonTab, IRibbonTab
    {
        public Type ContentViewType { get; } = typeof(Materials.MaterialsPropertyView);

        public MaterialsTab()
        {
            InitializeComponent();
        }

        public string DataView
        {
            get { return null; }
        }

        public Type DataViewType
        {
            get { return null; }
        }

        /// <summary>
        /// Taken from the type, so this yields the bare class name MaterialsPropertyView without
        /// its namespace.
        /// </summary>
        public string ContentView
        {
            get { return ContentViewType.Name; }
        }

        public string NavigatorView
        {
            get { return NavigatorViewType.Name; }
        }

        public Type NavigatorViewType
        {
            get { return typeof(Materials.MaterialsView); }
        }
    }
}
