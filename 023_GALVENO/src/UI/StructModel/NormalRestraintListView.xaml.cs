/*
 * Code-behind for a ListView subclass whose content comes entirely from its XAML, loaded in the
 * constructor.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.Services;
using GALVENO.StructModel.Structure;
using GALVENO.UI.StructModel.SteelStructureView;

namespace GALVENO.UI.StructModel
{
	public partial class NormalRestraintListView : ListView
	{
		public NormalRestraintListView ()
		{
			this.InitializeComponent();
		}
	}
}
