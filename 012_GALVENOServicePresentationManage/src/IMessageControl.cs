namespace GALVENO.ServicePresentationManager
{
	/// <summary>
	/// A service's view that shows one message to the user.
	/// </summary>
	public interface IMessageControl
	{
		/// <summary>Gets or sets the message shown.</summary>
		string Message { get; set; }
	}
}
