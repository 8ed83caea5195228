/*
 * Lists error categories without explicit values, so Object is 0 and UnitCost is 3.
 */
using System;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Logger
{
    public enum CostEstimationErrorType
    {
        Object,
        Material,
        Geometry,
        UnitCost,
    }
}
