/*
 * Code-behind for a ListView subclass; its constructor only loads the XAML that defines it.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.StructModel.Structure;
using GALVENO.UI.StructModel.SteelStructureView;

namespace GALVENO.UI.StructModel
{
	public partial class NormalSegmentDataListView : ListView
	{
		public NormalSegmentDataListView ()
		{
			this.InitializeComponent();
		}
	}
}
