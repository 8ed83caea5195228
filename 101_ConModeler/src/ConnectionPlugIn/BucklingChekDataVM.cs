/*
 * Presents one buckling check result as four read-only properties. Each forwards to the same-named
 * member of the base class's Wrapper of type BucklingCheckDataWr, and nothing is stored here.
 */
using SyneLin.Connections;
using PrideZa.Plugin;
using Prism.Commands;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
    public class BucklingChekDataVM : BaseCheckResDataVM<BucklingCheckDataWr>
    {
        public BucklingChekDataVM(IUnityContainer container) : base(container)
        {
          
        }
        public string LoadCase { get => Wrapper.LoadCase; }
        public int Shape { get => Wrapper.Shape; }
        public int ShapeInx { get => Wrapper.ShapeInx; }
        public double BuckligLoadCoefficient { get => Wrapper.BuckligLoadCoefficient; }
	}
}
