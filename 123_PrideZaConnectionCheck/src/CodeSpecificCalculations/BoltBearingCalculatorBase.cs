using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations
{
    /// <summary>
    /// Provides generic methods for calculation of minimum/maximum connection parameters.
    /// </summary>
    public abstract class BoltBearingCalculatorBase
    {
        /// <summary>
        /// Gets or sets the bolt edge distance modifier for the default bearing area height calculation.
        /// </summary>
        /// <value>The bolt edge distance modifier.</value>
        public Func<double, IConnector, double> boltEdgeDistanceModifier { get; set; }

        /// <summary>
        /// Gets or sets the bolt inter distance modifier for the default bearing area height calculation.
        /// </summary>
        /// <value>The bolt inter distance modifier.</value>
        public Func<double, IConnector, double> boltInterDistanceModifier { get; set; }

        /// <summary>
        /// Gets the distances of closest bolts in edge direction af all bolts.
        /// </summary>
        /// <param name="boltBearingDistances">The bolt bearing distances.</param>
        /// <param name="connector">The connector.</param>
        /// <returns>IList&lt;System.Double&gt;.</returns>
        public IList<double> GetCodeSpecificEdgeDistances(BoltBearingDistances boltBearingDistances, IConnector connector)
        {
            // The preset list is overwritten by TryGetValue, so a connector without an entry
            // returns null rather than an empty list.
            IList<double> boltBearingEdgeDistances = new List<double>();

            if (boltBearingDistances.BoltEdgeDistances.TryGetValue(connector.UniqueId, out boltBearingEdgeDistances))
            {
                // Both modifiers are assigned only in the code-specific constructors, so a
                // subclass that leaves one unset throws NullReferenceException here.
                return boltBearingEdgeDistances.Select(d => this.boltEdgeDistanceModifier(d, connector)).ToList();
            }

            return null;
        }

        /// <summary>
        /// Gets the distances of closest bolts in inter direction af all bolts.
        /// </summary>
        /// <param name="boltBearingDistances">The bolt bearing distances.</param>
        /// <param name="connector">The connector.</param>
        /// <returns>IList&lt;System.Double&gt;.</returns>
        public IList<double> GetCodeSpecificInterDistances(BoltBearingDistances boltBearingDistances, IConnector connector)
        {
            IList<double> boltBearingInterDistances = new List<double>();

            if (boltBearingDistances.BoltInterDistances.TryGetValue(connector.UniqueId, out boltBearingInterDistances))
            {
                return boltBearingInterDistances.Select(d => this.boltInterDistanceModifier(d, connector)).ToList();
            }

            return null;
        }

        /// <summary>
        /// Gets the distances of closest bolts in both edge and inter direction af all bolts (for AU and FR codes).
        /// </summary>
        /// <param name="boltBearingDistances">The bolt bearing distances.</param>
        /// <param name="connector">The connector.</param>
        /// <returns>IList&lt;System.Double&gt;.</returns>
        public IList<double> GetCodeSpecificBoltBearingDistances(BoltBearingDistances boltBearingDistances, IConnector connector) // AU, FR method
        {
            // Unlike the edge and inter getters, this returns an empty list, not null, when the
            // connector has no edge distances.
            IList<double> boltBearingDistancesOut = new List<double>();

            if (boltBearingDistances.BoltEdgeDistances.TryGetValue(connector.UniqueId, out IList<double> boltBearingEdgeDistances))
            {
                double minBoltInterDistance = 0;

                if (boltBearingDistances.BoltInterDistances.TryGetValue(connector.UniqueId, out IList<double> boltBearingInterDistances))
                {
                    // An empty or missing inter list gives 0, which means there is no inter limit.
                    minBoltInterDistance = boltBearingInterDistances.Count != 0 ? boltBearingInterDistances.Min() : 0;
                }

                // Each edge distance is capped by the modified smallest inter distance; for
                // example, in AUS terms edge values of 39 and 60 with an inter value of 54 give 39
                // and 54.
                boltBearingDistancesOut = boltBearingEdgeDistances.Select(d => Math.Min(this.boltEdgeDistanceModifier(d, connector), minBoltInterDistance != 0 ? this.boltInterDistanceModifier(minBoltInterDistance, connector) : double.MaxValue)).ToList();
            }

            return boltBearingDistancesOut;
        }
    }
}
