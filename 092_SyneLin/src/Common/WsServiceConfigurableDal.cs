namespace SyneLin.Common
{
	/// <summary>
	/// The client pipe of a <see cref="WsServiceConfigurable"/> (<see cref="ServiceConfigurable"/>),
	/// created as it is; the single-check window runs its saving and loading in its progress dialog.
	/// </summary>
	public class WsServiceConfigurableDal : ServiceConfigurable
	{
	}
}
