using System.Collections.Generic;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// Parts of the connection designed to yield in a seismic event, with their design values.
	/// </summary>
	public class DissipativeZone : IDissipativeZone
	{
		public int Id { get; set; }

		public IList<IConnectionPart> DissipativeParts { get; } = new List<IConnectionPart>();

		public IDissipativeZoneDesignValues Setting { get; set; }
	}
}
