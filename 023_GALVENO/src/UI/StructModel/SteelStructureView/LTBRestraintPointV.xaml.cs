/*
 * Presentation control loaded from XAML. StructModule registers it for both the LTBRestraintPoint
 * and LTBRestraintLine keys.
 */
using System.Windows;
using System.Windows.Controls;
using CI.DataModel;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;

namespace GALVENO.UI.StructModel.SteelStructureView
{
	/// <summary>
	/// Interaction logic for LTBRestraintPointV.xaml
	/// </summary>
	public partial class LTBRestraintPointV : GALVENO.UI.Common.ObjectPresentationControl
	{
		public LTBRestraintPointV()
		{
			this.InitializeComponent();
		}
	}
}
