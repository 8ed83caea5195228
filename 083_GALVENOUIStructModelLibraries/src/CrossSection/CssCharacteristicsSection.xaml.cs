/*
 * Code-behind for a flow-document Section rather than a control, so the characteristics layout can
 * sit inside a FlowDocument; the constructor only builds its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using CI.DataModel;
using CI.Geometry2D;
using GALVENO.UI.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.UI.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// Interaction logic for CssCharacteristicsSection.xaml
	/// </summary>
	public partial class CssCharacteristicsSection : System.Windows.Documents.Section
	{
		#region Public

		#region public CssCharacteristicsSection()
		public CssCharacteristicsSection()
		{
			InitializeComponent();
		}
		#endregion

		#endregion Public
	}
}
