/*
 * Ribbon group box exposing the visibility of three buttons from its markup; each property reads
 * and writes the button's Visibility directly, with no separate field. Changing one of them also
 * swaps the group header between two resources found by key.
 */
using Fluent;
using GALVENO.UI.Controls;
using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Common;
using GALVENO.SL.StressPoints;
using GALVENO.SL;
using GALVENO.UI.Services.Prestress.Commands;
using GALVENO.UI.Services.Prestress.Presentation;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common
{
	/// <summary>
	/// Interaction logic for CheckGroup.xaml
	/// </summary>
	public partial class CheckGroup : RibbonGroupBox
	{
		public CheckGroup()
		{
			InitializeComponent();
		}

		#region properties

		public Visibility VisibilityCheckAll
		{
			get { return this.buttonCheckAll.Visibility; }
			set { buttonCheckAll.Visibility = value; }
		}

		public Visibility VisibilityCheckActual
		{
			get { return this.buttonCheckActual.Visibility; }
			set
			{
				buttonCheckActual.Visibility = value;
				// Visible selects the current-check header; Hidden or Collapsed selects the
				// all-check one, and TryFindResource yields null if a key is absent.
				if (buttonCheckActual.Visibility == Visibility.Visible)
				{
					this.Header = this.TryFindResource("CurrentCheckGroupName");
				}
				else
				{
					this.Header = this.TryFindResource("AllCheckGroupName");
				}
			}
		}

		public Visibility VisibilityCheckActualHidden
		{
			get { return this.buttonCheckActualHidden.Visibility; }
			set { buttonCheckActualHidden.Visibility = value; }
		}

		#endregion
	}
}
