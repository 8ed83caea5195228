using Telerik.Windows.Controls;
using PrideZa.Views.Report;
using System;

namespace PrideZa.Views.Ribbon
{
	/// <summary>
	/// Interaction logic for ReportTab.xaml
	/// </summary>
	public partial class ReportTab : RadRibbonTab, IRibbonTab
	{
		public Type DataViewType { get; } = typeof(ReportDataView);

		/// <summary>
		/// Initializes a new instance of the ReportTab class.
		/// </summary>
		public ReportTab()
		{
			InitializeComponent();
		}

		public string ContentView
		{ 
			// Same content view name as ProjectTab, with no type given.
			get { return "HomeContentView"; }
		}

		public Type ContentViewType
		{ 
			get { return null; }
		}
		
		public string DataView
		{
			// Gives "ReportDataView"; renaming that class changes this name.
			get { return DataViewType.Name; }
		}

		public bool IsProjectInfoVisible
		{
			get { return false; }
		}
	}
}
