using System;
using PrideZa.SMember.ViewModels;
using PrideZa.SMember.Views.Materials;
using Telerik.Windows.Controls;

namespace PrideZa.SMember.Views.Ribbon
{
	/// <summary>
	/// Interaction logic for MaterialsTab.xaml
	/// </summary>
	public partial class MaterialsTab : RadRibbonTab, IRibbonTab
	{
        public MaterialsTab()
        {
            InitializeComponent();
        }

        /// <summary>
        /// View names are read from Header and ToolTip, so changing either in XAML also changes
        /// which view is looked up.
        /// </summary>
        public string ContentView => Convert.ToString(Header);

        public Type ContentViewType => typeof(MaterialsView);

        public string DataView => Convert.ToString(ToolTip);

        /// <summary>
        /// The content and data view types are fixed regardless of those names.
        /// </summary>
        public Type DataViewType { get; } = typeof(MaterialsPropertyView);

        // defines whether the MaterialsTab.xaml can manage Model Visibility
        public bool IsModelItemsVisible { get; }

        // defines whether the MaterialsTab.xaml can manage Project Info settings (bottom right of the application)
        public bool IsProjectInfoVisible => false;

        // defines whether the MaterialsTab.xaml can manage Color Spectrum Visibility (bottom right of the application)
        public bool IsResultsColorSpectrumVisible { get; }
    }
}
