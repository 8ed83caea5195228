using System;
using System.Windows;
using PrideZa.SMember.Model;
using PrideZa.SMember.ViewModels;
using PrideZa.SMember.Views.Results;
using PrideZa.SMember.Views.Structure;
using SyneLin.Controls.Ribbon;


using PrideZa.SMember.Views.Materials;
using Telerik.Windows.Controls;

namespace PrideZa.SMember.Views.Ribbon
{
	/// <summary>
	/// Interaction logic for DesignTab.xaml
	/// </summary>
	public partial class DesignTab : RadRibbonTab, IRibbonTab
	{		
		/// <summary>
		/// The developer group is added after InitializeComponent so it comes after the groups
		/// declared in XAML.
		/// </summary>
		public DesignTab()
		{
            InitializeComponent();

            // the developer group is shown only in the developer mode
            if (UserModeService.HasMode(SyneLin.AppUserModeType.Developer))
            {
                AddChild(new DeveGroup());
            }
        }

        /// <summary>
        /// Unlike the other tabs, Design names its data view by a fixed string and gives no view
        /// types.
        /// </summary>
        public string ContentView => "ContentView";

        /// <summary>
        /// A null type means no content view type is supplied for this tab.
        /// </summary>
        public Type ContentViewType => null;

        public string DataView => "DesignDataView";

        public Type DataViewType => null;

        // defines whether the DesignTab.xaml can manage Model Visibility
        public bool IsModelItemsVisible => true;

        // defines whether the DesignTab.xaml can manage Project Info settings (bottom right of the application)
        public bool IsProjectInfoVisible => true;

        // defines whether the DesignTab.xaml can manage Color Spectrum Visibility (bottom right of the application)
        public bool IsResultsColorSpectrumVisible => false;
    }
}
