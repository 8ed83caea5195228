/*
 * Picks out the connectors whose normal force marks them as compressed. The list constructor and
 * SetForces must both be used before GetConnectorsInCompression, which walks the force dictionary
 * and maps each compressed key back to a connector by UniqueId.
 */
using GALVENO.Analysis;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.ConnectionCheck.Common
{
    public class ConnectorsManager
    {
        private IList<IConnector> connectors;

        private BoltInternalForces boltInternalForces { get; set; }

        public ConnectorsManager()
        {
        }

        public ConnectorsManager(IList<IConnector> connectors)
        {
            this.connectors = connectors;
        }

        public void SetForces(BoltInternalForces boltInternalForces)
        {
            this.boltInternalForces = boltInternalForces;
        }

        public IList<IConnector> GetConnectorsInCompression()
        {
            IList<IConnector> connectors = new List<IConnector>();

            foreach (var boltForce in boltInternalForces.BoltsForces)
            {
                // Only the first force entry of each bolt is tested, and an N of exactly zero
                // counts as compression.
                if (boltForce.Value.FirstOrDefault().N <= 0)
                {
                    // A force key with no matching connector adds null to the result.
                    connectors.Add(this.connectors.FirstOrDefault(c => c.UniqueId == boltForce.Key));
                }
            }

            return connectors;
        }
    }
}
