/*
 * Wraps a one-dimensional FEM element with an index, exposing it through the base Element member
 * and taking ElementId from the element's own Id.
 */
using AnalysisModel;

namespace SyneLin.DRDesignCalculator.Result
{
	public class ResultElement1D : ResultElement1DBase
	{
        private readonly IFemElement1D element1D;

		public ResultElement1D(IFemElement1D element1D, int index)
            : base(index)
        {
            this.element1D = element1D;
        }

        public IFemElement1D Element1D => element1D;

		public override IAnalysisElemBase Element => Element1D;

		public override int ElementId => Element1D.Id;
	}
}
