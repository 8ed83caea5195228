namespace SyneLin.Connections.Model
{
	/// <summary>
	/// One reinforcing bar of a connection, with its geometry and hooks.
	/// </summary>
	public interface IRebarSingle : IRebarBase
	{
	}
}
