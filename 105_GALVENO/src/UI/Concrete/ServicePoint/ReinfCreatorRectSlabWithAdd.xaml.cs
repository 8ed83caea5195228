/*
 * Code-behind for a slab reinforcement panel that keeps its upper and lower longitudinal bar
 * labels in step with the section's orientation. On each Loaded event it reads LcsRotation from
 * the DataContext, which must be a ReinfCreatorSectBase, and swaps the two label texts only when
 * the rotated state differs from the one recorded in edgesSwapped.
 */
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
    /// Interaction logic for ReinfCreatorRectSlabWithAdd.xaml
    /// </summary>
    public partial class ReinfCreatorRectSlabWithAdd : ObjectPresentationControl
	{
        private void Reinforcement_for_slab_Loaded(object sender, RoutedEventArgs e)
        {
            double rotAng = (DataContext as ReinfCreatorSectBase).LcsRotation;
            // Example: LcsRotation -3.14159 gives 3.14159, within 0.00001 of π, so rotated is
            // true; 0 gives false.
            bool rotated = Math.Abs(rotAng).IsEqual(Math.PI, 0.00001);
            if (rotated != edgesSwapped)
            {
                edgesSwapped = rotated;
                // invert beam edges.. for 180 deg they are opposite to the shape
                var s = upperLongTxt.Text;
                upperLongTxt.Text = lowerLongTxt.Text;
                lowerLongTxt.Text = s;
            }
        }
        /// <summary>
        /// Starts false, so the first swap happens only once a rotation near π is seen.
        /// </summary>
        private bool edgesSwapped;

        public ReinfCreatorRectSlabWithAdd()
        {
            InitializeComponent();
        }



	}
}
