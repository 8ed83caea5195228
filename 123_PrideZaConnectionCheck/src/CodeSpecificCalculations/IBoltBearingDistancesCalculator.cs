using System.Collections.Generic;
using PrideZa.ConnectionBasicTypes;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations
{
    /// <summary>
    /// The bearing distances of a bolt as a design code takes them: its edge distances, each
    /// limited by the distance to the nearest other bolt.
    /// </summary>
    public interface IBoltBearingDistancesCalculator
    {
        IList<double> GetCodeSpecificBoltBearingDistances(BoltBearingDistances boltBearingDistances, IConnector connector);
    }
}
