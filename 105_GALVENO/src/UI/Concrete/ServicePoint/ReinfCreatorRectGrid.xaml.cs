using System;
using System.Windows;
using System.Windows.Controls;
using GALVENO.Services.Concrete.ReinforcedSection;

namespace GALVENO.UI.Concrete.ServicePoint
{
   /// <summary>
   /// Interaction logic for ReinfCreatorRectGrid.xaml
   /// </summary>
   public partial class ReinfCreatorRectGrid : Grid
	{
		private bool mirrored;

		public ReinfCreatorRectGrid()
		{
			this.InitializeComponent();
		}

		private void Grid_Loaded(object sender, RoutedEventArgs e)
		{
			// for beam is hardcoded mirror of design/check, in addition there is one userControl in which is hardcoded mirror
         if (GALVENO.Extension.IsEqual(System.Math.Abs((DataContext as ReinfCreatorSectBase).LcsRotation), System.Math.PI, 0.00001) != mirrored)
         {
				var labelTmp = Number_of_upper_bars_n_RB.Text;
				Number_of_upper_bars_n_RB.Text = Number_of_lower_bars_n_RB.Text;
				Number_of_lower_bars_n_RB.Text = labelTmp;

				
				labelTmp = Lower_bars_diameter_d.Text;
				Lower_bars_diameter_d.Text = Upper_bars_diameter_d.Text;
				Upper_bars_diameter_d.Text = labelTmp;

				// Tooltips sit on the row panels, not on the text blocks, so the panels swap them
				// separately from the labels.
				var tooltipTmp = Prop1.ToolTip;
				Prop1.ToolTip = Prop2.ToolTip;
				Prop2.ToolTip = tooltipTmp;
				tooltipTmp = upperTT.ToolTip;
				upperTT.ToolTip = lowerTT.ToolTip;
				lowerTT.ToolTip = tooltipTmp;
				mirrored = !mirrored;
			}
		}
	}
}
