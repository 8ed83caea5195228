/*
 * Presents one stiffness check result as read-only properties over the base class's
 * StiffnessChekDataWr wrapper. Each getter returns the same-named member of Wrapper at the moment
 * it is read, and nothing is cached. There are no setters, so these values can change only through
 * the wrapper.
 */
using SyneLin.Connections;
using PrideZa.Plugin;
using Prism.Commands;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
    public class StiffnessChekDataVM : BaseCheckResDataVM<StiffnessChekDataWr>
    {
        public StiffnessChekDataVM(IUnityContainer container) : base(container)
        {
        }

        public double Nx { get => Wrapper.Nx; }
        public double Dx { get => Wrapper.Dx; }
        public double Kx { get => Wrapper.Kx; }
        public double Myz { get => Wrapper.Myz; }
        public double NMjrd { get => Wrapper.NMjrd; }
        public double TheoreticalLength { get => Wrapper.TheoreticalLength; }
        public double Ryz { get => Wrapper.Ryz; }
        public double RyzCapacity { get => Wrapper.RyzCapacity; }
        public double Kyz { get => Wrapper.Kyz; }
        public double Sjini { get => Wrapper.Sjini; }
        /// <summary>
        /// Component, KyzClassification and LoadCase are passed through as text exactly as the
        /// wrapper holds them.
        /// </summary>
        public string Component { get => Wrapper.Component; }
        public string KyzClassification { get => Wrapper.KyzClassification; }
        public double KyzLimitRigid { get => Wrapper.KyzLimitRigid; }
        public double KyzLimitPinned { get => Wrapper.KyzLimitPinned; }
        public string LoadCase { get => Wrapper.LoadCase; }
    }
}
