namespace SyneLin.Connections.Model
{
	/// <summary>
	/// A weld laid in pieces along its line.
	/// </summary>
	public interface IIntermittentWeld : IWeld
	{
		/// <summary>The pieces of the weld's lines, one segment each.</summary>
		IWeldGeometry GetIntermittentSegments();
	}
}
