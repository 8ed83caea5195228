namespace GALVENO.UI.Common
{
	/// <summary>
	/// The view model of a service (a check or a designer that opens in its own window): the modules
	/// register their view model under it in the container.
	/// </summary>
	public interface IServiceViewModel
	{
	}
}
