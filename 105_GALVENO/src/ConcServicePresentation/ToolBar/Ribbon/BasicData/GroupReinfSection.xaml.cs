/*
 * Ribbon group whose UpdateVisibility shows or collapses its reinforced-section buttons from the
 * functionality list of the given modeler, one stored data entry and the project code.
 */
namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.BasicData
{
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls.Primitives;
	using Fluent;
	using GALVENO.UI.DataProvider;
	using GALVENO.UI.Concrete.ServicePoint;
	using GALVENO.UI.Concrete.SingleCheckProject;
	using GALVENO.UI.Services.Concrete.ReinforcedSection;
	using GALVENO.Concrete.SingleCheckProject;
	using CI.Common;

	public partial class GroupReinfSection : RibbonGroupBox
	{
		public GroupReinfSection()
		{
			this.InitializeComponent();
		}

		public void UpdateVisibility(IRcsModeler rcsModules)
		{
			var has1D = rcsModules.GetFunctionality().Any(c => c == RcsFuncion.Dim1);
			var has2D = rcsModules.GetFunctionality().Any(c => c == RcsFuncion.Dim2);
			this.newCss2.Visibility = has1D ? Visibility.Visible : Visibility.Collapsed;
			this.newCss2D.Visibility = has1D ? Visibility.Visible : Visibility.Collapsed;
			this.copyReinfSection.Visibility = has1D ? Visibility.Visible : Visibility.Collapsed;
			this.deleteUnusedReinfSection2.Visibility = has1D ? Visibility.Visible : Visibility.Collapsed;
			// copyReinforcement is set in steps, each later step overriding the earlier ones:
			// Symmetry shows it, a nonzero entry 1008 forces it shown, then Dim2 or IfcPresenter
			// collapse it. For example, no Symmetry, an entry of 1 and Dim2 present give
			// Collapsed.
			var visibility = rcsModules.GetFunctionality().Any(c => c == RcsFuncion.Symmetry) ? Visibility.Visible : Visibility.Collapsed;
			object value;
			// A missing key leaves value null, so no override applies; a value that is present
			// must be a boxed int for the cast.
			DE.Instance.Data.TryGetValue(1008, out value);
			if (value != null && (int)value != 0)
			{
				visibility = Visibility.Visible;
			}
			visibility = has2D ? Visibility.Collapsed : visibility;
			visibility = rcsModules.GetFunctionality().Any(c => c == RcsFuncion.IfcPresenter) ? Visibility.Collapsed : visibility;
			this.copyReinforcement.Visibility = visibility;
			// Runs last, so for Slovakia projects this rule overrides the newCss2D visibility set
			// above.
			if (this.DataContext != null && this.DataContext is SingleCheckViewModel && (this.DataContext as SingleCheckViewModel).Project.ProjectData.Code == GALVENO.Code.CountryCode.Slovakia)
			{
				this.newCss2D.Visibility = Visibility.Collapsed;
			}
		}
	}
}
