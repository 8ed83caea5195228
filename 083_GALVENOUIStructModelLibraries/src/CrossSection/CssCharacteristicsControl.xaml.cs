/*
 * Chooses which characteristics view to host each time the control's data context changes. When
 * the new context is an ICrossSection, the handler looks at the material of its first component:
 * concrete gets the simple view, and any other material gets the detailed view. A section with no
 * components leaves the host empty. A context of any other type leaves the current content as it
 * is.
 */
using System.Windows;
using System.Windows.Controls;

using CI.DataModel;
using CI.Geometry2D;
using GALVENO.UI.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.UI.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// Interaction logic for CssCharacteristicsControl.xaml
	/// </summary>
	public partial class CssCharacteristicsControl : System.Windows.Controls.UserControl
	{
		#region Public

		#region public CssCharacteristicsControl()
		public CssCharacteristicsControl()
		{
			InitializeComponent();
			this.DataContextChanged += new DependencyPropertyChangedEventHandler( CssCharacteristics_DataContextChanged );
		}
		#endregion

		#endregion Public

		#region Private

		#region private void CssCharacteristics_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		private void CssCharacteristics_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if (e.NewValue is ICrossSection)
			{
				// This check runs first so that Items[0] below is never read on an empty component
				// list.
				if ((e.NewValue as ICrossSection).Components.Items.Count == 0)
				{
					this.myContent.Content = null;
					return;
				}

				if ((e.NewValue as ICrossSection).Components.Items[0].Material is GALVENO.StructModel.Libraries.Material.IMatConcrete)
					this.myContent.Content = new CssCharacteristicsSimpleControl();
				else
					this.myContent.Content = new CssCharacteristicsDetailedControl();
			}
		}
		#endregion private void CssCharacteristics_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)

		#endregion Private
	}
}
