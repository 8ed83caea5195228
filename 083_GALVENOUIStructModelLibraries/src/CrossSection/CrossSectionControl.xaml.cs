using System.Windows;
using System.Windows.Controls;

using CI.DataModel;
using CI.Geometry2D;
using GALVENO.UI.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.UI.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// Interaction logic for CrossSectionControl.xaml
	/// </summary>
	public partial class CrossSectionControl : GALVENO.UI.Common.ObjectViewModelControlBase
	{
		#region public CrossSectionControl()
		public CrossSectionControl()
		{
			InitializeComponent();
			// Runs on every DataContext change, so the texts follow whichever cross-section is
			// bound now.
			this.DataContextChanged += new DependencyPropertyChangedEventHandler( CrossSectionControl_DataContextChanged );
		}
		#endregion public CrossSectionControl()

		#region private void CrossSectionControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		private void CrossSectionControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// Any other DataContext type leaves all texts as they were.
			if (e.NewValue is ICrossSection)
			{
				// Guard so Items[0] is not read on an empty list. With no components, Prop11 is
				// cleared.
				if ((e.NewValue as ICrossSection).Components.Items.Count > 0)
					this.Prop11.Text = (e.NewValue as ICrossSection).Components.Items[0].Material.Name;
				else
					this.Prop11.Text = string.Empty;
				// Hides the first row for ITcs sections and shows it again for any other section
				// type.
				if ((e.NewValue as ICrossSection).CrossSectionType == GALVENO.StructModel.Libraries.CrossSection.CrossSectionType.ITcs)
				{
					this.Prop0.Visibility = Visibility.Collapsed;
					this.Prop01.Visibility = Visibility.Collapsed;
				}
				else
				{
					this.Prop0.Visibility = Visibility.Visible;
					this.Prop01.Visibility = Visibility.Visible;
				}
			}
		}
		#endregion private void CrossSectionControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
	}
}
