namespace SyneLin.Services
{
	/// <summary>
	/// The state of a check service opened by a host.
	/// </summary>
	public enum ServiceState
	{
		Ready,
		StartedCloseShowApp,
		OOM,
		Error,
	}
}
