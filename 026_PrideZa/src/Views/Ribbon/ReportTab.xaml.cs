/*
 * Report ribbon tab whose content and data views are given as types, ReportView and
 * ReportSettings, with their names derived from those types; it has no navigator view.
 */
using System;
using GALVENO.UI.Common.Interface;
using SyneLin.OpenModel;
using SyneLin.OpenModel.ModelExplorer;
using PrideZa.Plugin;
using PrideZa.Views.Report;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.RibbonView;

namespace PrideZa.Views.Ribbon
{
	/// <summary>
	/// Interaction logic for ReportTab.xaml
	/// </summary>
	public partial class ReportTab : RadRibbonTab, IRibbonTab
	{
		public Type ContentViewType { get; } = typeof(ReportView);
		public Type DataViewType { get; } = typeof(ReportSettings);

		public ReportTab()
		{
			this.InitializeComponent();
		}

        /// <summary>
        /// Read from ContentViewType on each access, so this yields "ReportView".
        /// </summary>
        public string ContentView => ContentViewType.Name;

        public string DataView => DataViewType.Name;

        public string NavigatorView => null;

        public Type NavigatorViewType => null;


    }
}
