/*
 * Wraps a 2D analysis element as a result element: the base keeps the index, and the element id
 * comes straight from the wrapped element.
 */
using System;

namespace SyneLin.DRDesignCalculator.Result
{
    public class ResultElement2D : ResultElement2DBase
    {
        private readonly AnalysisModel.IAnalysisElemBase _element2D;

        public ResultElement2D(AnalysisModel.IAnalysisElemBase element2D, int index) : base(index)
        {
            _element2D = element2D;
        }

        public AnalysisModel.IAnalysisElemBase Element2D => _element2D;

        public override int ElementId => _element2D.Id;
    }
}
