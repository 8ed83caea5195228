/*
 * Presents one base plate shear check result as read-only properties, with
 * BasePlateShearCheckResDataWr as the type argument of BaseCheckResDataVM. Every property forwards
 * to the same-named member of the base class's Wrapper, and nothing is stored, computed or
 * converted here. Each getter reads Wrapper when it is called, so callers see the wrapper's
 * current values.
 */
using SyneLin.Connections;
using PrideZa.Plugin;
using Prism.Commands;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
    public class BasePlateShearCheckResDataVM : BaseCheckResDataVM<BasePlateShearCheckResDataWr>
    {
        /// <summary>
        /// Only passes the container to the base constructor; this class has no setup of its own.
        /// </summary>
        public BasePlateShearCheckResDataVM(IUnityContainer container) : base(container)
        {
        }

        public double Vrdx { get => Wrapper.Vrdx; }
        public double Vrdy { get => Wrapper.Vrdy; }
        public double BearingResistance { get => Wrapper.BearingResistance; }
        public double Pbr { get => Wrapper.Pbr; }
        public double Vcb { get => Wrapper.Vcb; }
        public double V { get => Wrapper.V; }
        public double Vx { get => Wrapper.Vx; }
        public double Vy { get => Wrapper.Vy; }
        public double Vr { get => Wrapper.Vr; }
        public double FrictionCoefficient { get => Wrapper.FrictionCoefficient; }
        public string ShearIronCss { get => Wrapper.ShearIronCss; }
        public bool ShearIronApplied { get => Wrapper.ShearIronApplied; }
        public double UnityCheck { get => Wrapper.UnityCheck; }
        public string LoadCase { get => Wrapper.LoadCase; }
        public double Nsd { get => Wrapper.Nsd; }
        public double ShearLugProjectionArea { get => Wrapper.ShearLugProjectionArea; }
        public double ShearLugForce { get => Wrapper.ShearLugForce; }
        public double AvcConeBreakoutArea { get => Wrapper.AvcConeBreakoutArea; }
    }
}
