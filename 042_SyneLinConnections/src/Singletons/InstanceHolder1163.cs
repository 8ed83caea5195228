using SyneLin.Connections.Model;

namespace Singletons
{
	/// <summary>A holder of the connection errors: the name of a beam (null for a beam without one).</summary>
	internal static class InstanceHolder1163
	{
		public static string Apply(IConnectedBeam beam)
		{
			return beam.Name;
		}
	}
}
