using System;
using Telerik.Windows.Controls;
using PrideZa.Views.Materials;

namespace PrideZa.Views.Ribbon
{
	/// <summary>
	/// Interaction logic for MaterialsTab.xaml
	/// </summary>
	public partial class MaterialsTab : RadRibbonTab, IRibbonTab
	{
		/// <summary>
		/// Initializes a new instance of the MaterialsTab class.
		/// </summary>
		public MaterialsTab()
		{
			InitializeComponent();
		}

		public string ContentView
		{ 
			// Derived from the type, giving "MaterialsView"; renaming the class changes this name.
			get { return ContentViewType.Name; }
		}

		public Type ContentViewType
		{ 
			get { return typeof(MaterialsView); }
		}
		
		public string DataView
		{ 
			// Gives "MaterialsPropertyView", the name of DataViewType.
			get { return DataViewType.Name; }
		}

		public Type DataViewType { get; } = typeof(MaterialsPropertyView);

		public bool IsProjectInfoVisible
		{
			get { return false; }
		}
	}
}
