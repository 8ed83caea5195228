using SyneLin.Connections.Data;

namespace SyneLin.Connections
{
	/// <summary>
	/// The parameters of a splice operation, as the splice command reads them from the plates it
	/// made: how the splice is joined.
	/// </summary>
	public interface ISpliceParam
	{
		ConnectionType ConnectionType { get; }
	}
}
