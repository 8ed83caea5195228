/*
 * WPF code-behind whose handler reads LcsRotation from the DataContext and collapses one of two
 * text elements: the upper one when the angle is π or −π, and the lower one otherwise.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Common;
using GALVENO.Services.CrossSection;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.CrossSection;
using GALVENO.Utility2D;


namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for ReinfCreatorSlabOnTrapezoidSheet.xaml
    /// </summary>
    public partial class ReinfCreatorSlabOnTrapezoidSheet : ObjectPresentationControl
    {
        public ReinfCreatorSlabOnTrapezoidSheet()
        {
            InitializeComponent();
        }

        private void Reinforcement_for_slab_Loaded(object sender, RoutedEventArgs e)
        {
            // Requires a ReinfCreatorSectBase DataContext; otherwise the cast gives null and this
            // line throws. Math.Abs lets −π take the same branch as π.
            if (Math.Abs(((this.DataContext as ReinfCreatorSectBase).LcsRotation)).IsEqual(Math.PI, 1e-05))
            {
                upperLongTxt.Visibility = Visibility.Collapsed;
            }
            else
            {
                lowerLongTxt.Visibility = Visibility.Collapsed; 
            }
        }
    }
}
