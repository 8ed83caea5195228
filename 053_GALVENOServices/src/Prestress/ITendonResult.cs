namespace GALVENO.Services.Prestress
{
	/// <summary>
	/// The results of one tendon: its losses and the stress checks before and after prestressing.
	/// </summary>
	public interface ITendonResult
	{
	}
}
