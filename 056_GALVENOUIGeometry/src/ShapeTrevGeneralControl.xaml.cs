using GALVENO.UI.Common;
using System.Windows;

namespace GALVENO.UI.Geometry
{
	/// <summary>
	/// Interaction logic for ShapeTrevGeneralControl.xaml
	/// </summary>
	public partial class ShapeTrevGeneralControl : ObjectViewModelControlBase
	{
		/// <summary>
		/// Shared field layout for all reversed T variants; each host hides the fields that do not
		/// apply once loaded.
		/// </summary>
		public ShapeTrevGeneralControl()
		{
			InitializeComponent();
		}
	}
}
