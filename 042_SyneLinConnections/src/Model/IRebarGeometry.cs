namespace SyneLin.Connections.Model
{
	/// <summary>
	/// One piece of a reinforcing bar's geometry.
	/// </summary>
	public interface IRebarGeometry
	{
	}
}
