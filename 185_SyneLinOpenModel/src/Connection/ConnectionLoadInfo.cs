using System.Collections.Generic;

namespace SyneLin.OpenModel.Connection
{
	/// <summary>
	/// Loads imported into a connection: the file they came from and how the CAD program's beams map onto the
	/// connection's beams. Written beside the project as XML and read back on the next import.
	/// </summary>
	public class ConnectionLoadInfo
	{
		public string Description { get; set; }
		public List<BeamLoadsImportMappingData> BeamMapping { get; set; }
	}
}
