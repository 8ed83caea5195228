/*
 * Code-behind for a ListView subclass whose constructor only loads the content defined in its
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.Services;
using GALVENO.StructModel.Structure;
using GALVENO.UI.StructModel.SteelStructureView;

namespace GALVENO.UI.StructModel
{
	public partial class WebOpeningListView : ListView
	{
		public WebOpeningListView ()
		{
			this.InitializeComponent();
		}
	}
}
