/*
 * Swaps the upper and lower bar labels and tooltips when the section's LcsRotation has a magnitude
 * of pi. The comparison uses a tolerance of 0.00001, so rotations of both pi and minus pi count. A
 * flag records the current display state, so repeated load events only swap when that state no
 * longer matches the rotation.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CI.BasicTypes;
using CI.Geometry2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Common;

namespace GALVENO.UI.Concrete.ServicePoint
{
   /// <summary>
   /// Interaction logic for ReinfCreatorRectNoStirrup.xaml
   /// </summary>
   public partial class ReinfCreatorRectNoStirrup : ObjectPresentationControl
	{
		/// <summary>
		/// True while the upper and lower texts and tooltips are shown in their swapped positions.
		/// </summary>
		private bool labelsSwapped;

		public ReinfCreatorRectNoStirrup()
		{
			this.InitializeComponent();
		}

		private void Reinforcement_for_slab_Loaded(object sender, RoutedEventArgs e)
		{
			// for beam is hardcoded mirror of design/check, in addition there is one userControl in which is hardcoded mirror
			bool isRotated = GALVENO.Extension.IsEqual(System.Math.Abs((DataContext as ReinfCreatorSectBase).LcsRotation), System.Math.PI, 0.00001);
			// Example: first load at pi swaps and sets the flag; a second load at pi does nothing;
			// a later load at 0 swaps back.
			if (isRotated != labelsSwapped)
			{
				labelsSwapped = isRotated;
				var labelTmp = Number_of_upper_bars_n_RB.Text;
				Number_of_upper_bars_n_RB.Text = Number_of_lower_bars_n_RB.Text;
				Number_of_lower_bars_n_RB.Text = labelTmp;

				
				labelTmp = Lower_bars_diameter_d.Text;
				Lower_bars_diameter_d.Text = Upper_bars_diameter_d.Text;
				Upper_bars_diameter_d.Text = labelTmp;

				var tooltipTmp = Prop1.ToolTip;
				Prop1.ToolTip = Prop2.ToolTip;
				Prop2.ToolTip = tooltipTmp;
				tooltipTmp = upperTT.ToolTip;
				upperTT.ToolTip = lowerTT.ToolTip;
				lowerTT.ToolTip = tooltipTmp;
			}
		}
	}
}
