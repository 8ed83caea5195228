/*
 * Code-behind for a presentation control, plus OneLoadLayer, a plain data holder for one node: its
 * number, its X, Y and Z values, and the groups Mx/My/Mxy, Vx/Vy and Nx/Ny/Nxy.
 */
using System.Windows;
using GALVENO.UI.Common;

namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for TwoWaySlabSectionsFromLoads.xaml
    /// </summary>
    public partial class TwoWaySlabSectionsFromLoads : ObjectPresentationControl
    {
        public TwoWaySlabSectionsFromLoads()
        {
            InitializeComponent();
        }

        private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }

    /// <summary>
    /// It has only auto-properties and an empty constructor, so a new instance holds Node 0 and
    /// every value 0 until each property is set.
    /// </summary>
    public class OneLoadLayer
    {
        public OneLoadLayer ()
        {
        }

        public int Node { get; set; }

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        public double Mx { get; set; }

        public double My { get; set; }

        public double Mxy { get; set; }

        public double Vx { get; set; }

        public double Vy { get; set; }

        public double Nx { get; set; }

        public double Ny { get; set; }

        public double Nxy { get; set; }
    }
}
