namespace SyneLin.MPRL
{
	/// <summary>
	/// The library client that a library editor creates for its own dialog.
	/// </summary>
	public interface IMprlClient : IMprlClientCore
	{
	}
}
