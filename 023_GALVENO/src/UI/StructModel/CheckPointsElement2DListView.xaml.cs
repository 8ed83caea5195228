/*
 * A user control that holds the 2D check members passed to its constructor for the markup to bind
 * to, and supplies fixed X, Y and Z column headers in metres.
 */
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure1D;
using GALVENO.UI.StructModel.Properties;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.StructModel
{
	/// <summary>
	/// Interaction logic for CheckPointsElement2DListView.xaml
	/// </summary>
	public partial class CheckPointsElement2DListView : UserControl
	{
		private System.Collections.Generic.IEnumerable<ICheckMember2D> checkPointsArray;
		public CheckPointsElement2DListView(System.Collections.Generic.IEnumerable<ICheckMember2D> checkPointsArray)
		{
			// Assigned before InitializeComponent so the value is already present while the markup
			// is built; the property has no setter or change notification.
			this.checkPointsArray = checkPointsArray;
			InitializeComponent();
		}

		public System.Collections.Generic.IEnumerable<ICheckMember2D> CheckPointsArray
		{
			get { return checkPointsArray; }
		}

		public void StartRcs()
		{
		}

		public string HeaderZ
		{
			get
			{
				string unit = "m";
				// The unit is fixed, so this always yields "Z [m]".
				string str = string.Format("Z [{0}]",unit);
				return str;
			}
		}

		public string HeaderY
		{
			get
			{
				string unit = "m";
				string str = string.Format("Y [{0}]", unit);
				return str;
			}
		}

		public string HeaderX
		{
			get
			{
				string unit = "m";
				string str = string.Format("X [{0}]", unit);
				return str;
			}
		}
	}
}
