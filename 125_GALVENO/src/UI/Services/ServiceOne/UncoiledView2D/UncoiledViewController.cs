/*
 * Builds a 2D scene of one structural member in the XY projection. Present clears the scene and
 * adds the member outline. It then draws the member's steel member data and its LTB restraint
 * points and lines, adds the dimension lines and raises PropertyChanged for Scene2D. Scene2D must
 * be assigned before Present does anything. The controller listens to the presented member, so any
 * change to that member, or a new Scale, redraws the scene.
 */
using System;
using System.Windows.Media;
using CI.DataModel;
using CI.Geometry2D;
using static CI.SceneDrw2D.Scene2D;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Presentation2D.ViewCube;
using GALVENO.UI.Services.ServiceOne.UncoiledView2D.Dimensioning;
using SyneLin.StructuralModelPresenter2D.ElementPresenters;
using Prism.Mvvm;
using System.ComponentModel;
using System.Windows;
using GALVENO.StructModel.FastenerOld;
using GALVENO.UI.Services.ServiceOne.UncoiledView2D.StructuralElements;
using GALVENO.StructuralElements;
using GALVENO.UI.Services;
using GALVENO.ResultsServices;
using GALVENO.UI.Presentation2D;

namespace GALVENO.UI.Services.ServiceOne.UncoiledView2D
{
    public class UncoiledViewController : INotifyPropertyChanged
    {
        LTBRestrainUncoiled2DPresenter ltbPresenter;
        MemberDataUncoiled2DPresenter mdataPresenter;
        IMember1D presentedMember;
        double scale;

        private IMember1D PresentedMember
        {
            get
            {
                return presentedMember;
            }
            // Unsubscribing from the old member first matters because Present sets this property
            // on every call, often with the same member. Without it, each redraw would add one
            // more handler. The new value must be an ElementBase, because otherwise the as-cast
            // gives null and subscribing throws.
            set
            {
                if (presentedMember != null)
                {
                    (presentedMember as ElementBase).PropertyChanged -= PresentedMemberPropertyChanged;
                }
                presentedMember = value;
                (presentedMember as ElementBase).PropertyChanged += PresentedMemberPropertyChanged;
            }
        }

        void PresentedMemberPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The redraw goes into a new Scene2D object rather than the old one. Present's final
            // notification then lets listeners pick up the new instance.
            this.Scene2D = new Scene2D();
            this.Present(presentedMember);
        }

        public UncoiledViewController(UncoiledView2DSetup setup = null)
        {
            if (setup == null)
            {
                setup = new UncoiledView2DSetup();
            }
            this.Setup = setup;
            ltbPresenter = new LTBRestrainUncoiled2DPresenter();
            mdataPresenter = new MemberDataUncoiled2DPresenter();
            scale = 1.0;
        }

        public Scene2D Scene2D { get; set; }

        public double Scale
        {
            get { return scale; }
            // Setting Scale redraws at once. If no member has been presented yet, Present returns
            // early and only the value is stored.
            set 
            {
                scale = value;
                this.Present(presentedMember);
            }
        }


        public UncoiledView2DSetup Setup { get; set; }

        public void Present(IModelItem selectedMember)
        {
            // On an early return the scene, the presented member and its subscription are all left
            // unchanged.
            if (Scene2D == null || selectedMember == null) { return; }

            this.PresentedMember = selectedMember as IMember1D;

            Scene2D.ClearItems();
            var matrix = new Matrix() { };
            var m = selectedMember as IMember1D;
            Member1DPresenter2D m1d = new Member1DPresenter2D(m, Projection2D.XY, matrix, Setup.PenCentreLine,
                Setup.PenEdgeLine, Setup.PenOutline, Setup.BrushOutline, null, DrawType.Plane);


            // The boundary is read once and passed to the data, restraint and dimension drawers,
            // so they are all placed against the same member extent.
            Rect bound = ((CI.SceneDrw2D.ItemBase)m1d).Boundary;
            // The top and bottom outline edges are used only by the restraint drawing below.
            var topoutline = m1d.TopOutlineEdge;
            var btmoutline = m1d.BottomOutlineEdge;


            Scene2D.AddItem(m1d);

            // A member without attributes still gets its outline and dimension lines.
            var atributable = m as IMemberAttributes;
            if (atributable != null)
            {
                foreach (ISteelMemberData md in atributable.GetAttributesOfType<ISteelMemberData>())
                {
                    mdataPresenter.Draw(md, bound, Scene2D, Projection2D.XY, 0, Scale, Setup);
                }

                foreach (ILTBRestraintPoint ltb in atributable.GetAttributesOfType<ILTBRestraintPoint>())
                {
                    ltbPresenter.Draw(ltb, topoutline, btmoutline, bound, Scene2D, Projection2D.XY, 0, Scale, Setup);
                }


                foreach (ILTBRestraintLine ltb in atributable.GetAttributesOfType<ILTBRestraintLine>())
                {
                    ltbPresenter.Draw(ltb, topoutline, btmoutline, bound, Scene2D, Projection2D.XY, 0, Scale, Setup);
                }
            }

            Member1DDimensionLines.DrawDimensions(m, Scene2D, Setup, bound);

            // The Scene2D auto-property raises nothing itself, so this call is the only change
            // notification listeners receive.
            NotifyPropertyChanged("Scene2D");
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
