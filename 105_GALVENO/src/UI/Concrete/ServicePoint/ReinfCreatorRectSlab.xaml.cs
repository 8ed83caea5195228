using GALVENO.Nuget.FontAwesome;
using GALVENO.Services.Concrete.ReinforcedSection;
using System;
using System.Windows;
using System.Windows.Controls;
using GALVENO.Beta.ConcSetup;
using GALVENO.UI.Concrete.Services.Presenters.CrossSection.Reinforcement.Rectan;
using System.CodeDom.Compiler;           
using GALVENO.UI.Common;                       
using GALVENO.UI.Concrete.Services.Presenters.CrossSection;

namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for ReinfCreatorRectSlab.xaml
    /// </summary>
    public partial class ReinfCreatorRectSlab : ObjectPresentationControl
	{
        private bool _edgesInverted;
        /// <summary>
        /// Runs on every Loaded event, and a WPF control can raise Loaded more than once. So the
        /// labels are swapped only when their current state does not match the rotation.
        /// </summary>
        private void Reinforcement_for_slab_Loaded(object sender, RoutedEventArgs e)
        {
            var rotation = (DataContext as ReinfCreatorSectBase).LcsRotation;
            // Only a rotation of plus or minus pi, within a tolerance of 0.00001 rad, counts as
            // upside down. For example, 3.14159 passes, but 1.5708 or 0 leave the labels as laid
            // out.
            var invert = Math.Abs(rotation).IsEqual(Math.PI, 0.00001);
            if (invert != _edgesInverted)
            {
                // invert beam edges.. for 180 deg they are opposite to the shape
                var s = Number_of_upper_bars_n_RB.Text;
                Number_of_upper_bars_n_RB.Text = Number_of_lower_bars_n_RB.Text;
                Number_of_lower_bars_n_RB.Text = s;

                // The diameter labels have to swap together with the counts, so that each count
                // stays beside the diameter of the same face.
                s = Upper_bars_diameter_d.Text;
                Upper_bars_diameter_d.Text = Lower_bars_diameter_d.Text;
                Lower_bars_diameter_d.Text = s;

                // The tooltips sit on the wrapping panels Prop1/Prop2 and Prop4/Prop5, not on the
                // text blocks. They are swapped in the same pairs so that the hover text matches
                // the swapped labels.
                var tt = Prop1.ToolTip; Prop1.ToolTip = Prop2.ToolTip; Prop2.ToolTip = tt;
                tt = Prop4.ToolTip; Prop4.ToolTip = Prop5.ToolTip; Prop5.ToolTip = tt;
                _edgesInverted = invert;
            }
        }
        public ReinfCreatorRectSlab()
        {
            InitializeComponent();
        }

	}
}
