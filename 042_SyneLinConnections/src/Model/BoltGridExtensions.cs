using System.Collections.Generic;
using System.Linq;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// The parts that a bolt grid's bolts go through and, for each, the member it is made of, as
	/// the connection FE model creator reads them to tell a grid that bolts timber.
	/// </summary>
	public static class BoltGridExtensions
	{
		/// <summary>The parts the grid's bolts go through; none where the grid has no parts.</summary>
		public static IEnumerable<IConnectorGridPart> GetBoltParts(this IBoltGrid grid)
		{
			return grid.ConnectedParts ?? Enumerable.Empty<IConnectorGridPart>();
		}

		/// <summary>The member that a bolted part is made of: its plate, with the plate's library material.</summary>
		public static BoltBeam GetBoltBeam(this IConnectorGridPart part)
		{
			return new BoltBeam(part.Plate);
		}
	}
}
