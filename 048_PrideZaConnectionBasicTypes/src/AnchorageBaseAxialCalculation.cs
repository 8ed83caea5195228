/*
 * Wraps another anchorage calculation as a decorator, keeping its executable flag, and sets its
 * checks to the common anchor bolt tension resistance check, called with false.
 */
using System;
using System.Linq.Expressions;
using PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes;
using CBT = PrideZa.ConnectionBasicTypes.Check.Anchors;

namespace PrideZa.ConnectionBasicTypes
{
    [Obsolete]
    public class AnchorageBaseAxialCalculation : AnchorageCalculationDecorator
    {
        public AnchorageBaseAxialCalculation(IAnchorageCalculation anchorsCalculation, bool isExecutable) : base(anchorsCalculation, isExecutable)
        {
            // The lambda only names the check method for GetMethodInfo; the false argument is part
            // of that selection.
            this.SetChecks(GetMethodInfo<CBT.IAnchorCommonChecks>((i) => i.BoltTensionResistanceCheck(false)));
        }
    }
}
