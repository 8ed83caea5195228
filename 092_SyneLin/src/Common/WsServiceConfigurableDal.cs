namespace SyneLin.Common
{
	/// <summary>
	/// Client side of a <see cref="WsServiceConfigurable"/> run in this process; the single-check
	/// window runs its saving and loading in its progress dialog.
	/// </summary>
	public class WsServiceConfigurableDal : WsPipe<IWsServiceConfigurable>
	{
		public WsServiceConfigurableDal() : base(null)
		{
			InitializeServiceProvider(() => new WsServiceConfigurable());
		}
	}
}
