namespace SyneLin.Connections.Model
{
	/// <summary>
	/// The hook at one end of a reinforcing bar.
	/// </summary>
	public interface IRebarHookBase
	{
	}
}
