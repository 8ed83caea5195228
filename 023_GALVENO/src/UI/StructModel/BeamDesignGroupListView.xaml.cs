/*
 * Code-behind for a ListView subclass whose only logic is loading its XAML-defined layout in the
 * constructor; columns, bindings and templates come from the markup.
 */
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Graph2D;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure1D;
using GALVENO.StructModel.StructureProperties;
using GALVENO.UI.Common;
using GALVENO.UI.StructModel.Properties;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;

namespace GALVENO.UI.StructModel
{
	/// <summary>
	/// Interaction logic for BeamDesignGroupListView.xaml
	/// </summary>
	public partial class BeamDesignGroupListView : ListView
	{
		public BeamDesignGroupListView()
		{
			InitializeComponent();
		}
	}
}
