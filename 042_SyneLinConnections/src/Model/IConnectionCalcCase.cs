/*
 * Ties a connection model to a list of internal forces on segments, and CalcCaseType sets the case
 * to Load or Percentage.
 */
using SyneLin.Connections.Data;
using System.Collections.Generic;

namespace SyneLin.Connections.Model
{
    public interface IConnectionCalcCase
    {
        CalcCaseLoadType CalcCaseType { get; set; }

        IConnectionModel Model { get; set; }

        IList<InternalForceOnSegmentData> ForcesOnSegments { get; set; }
    }
}
