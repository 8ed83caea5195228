/*
 * Ribbon tab that tells the shell through IRibbonTab which views and panels belong to it. It
 * reports a fixed content view name, takes the data view name from its Tag and uses
 * ResultsDataView as the data view type. Model items are hidden, while project info and the colour
 * spectrum are shown.
 */
using System;
using PrideZa.SMember.ViewModels;
using PrideZa.SMember.Views.Results;
using Telerik.Windows.Controls;

namespace PrideZa.SMember.Views.Ribbon
{
	/// <summary>
	/// Interaction logic for CheckTab.xaml
	/// </summary>
	public partial class CheckTab : RadRibbonTab, IRibbonTab
	{
		public CheckTab()
		{
            InitializeComponent();
        }
		
		public string ContentView
		{
			get
			{
                return "ContentView";
			}
		}

		public Type ContentViewType
		{
			get
			{
				// No content view type is given, only the fixed name above.
				return null;
			}
		}

		public string DataView
		{
			get
			{
                return Convert.ToString(Tag);
			}
		}

        public Type DataViewType { get; } = typeof(ResultsDataView);

        public bool IsModelItemsVisible
		{
			get
			{
				return false;
			}
		}

		public bool IsProjectInfoVisible
		{
			get
			{
				return true;
			}
		}

		public bool IsResultsColorSpectrumVisible
		{
			get
			{
				return true;
			}
		}
	}
}
