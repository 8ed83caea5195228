namespace GALVENO.Services.Common
{
	/// <summary>
	/// The material prices' setup (bill of materials) that the start-up program's preferences edit
	/// and 142's steel setup pages show.
	/// </summary>
	public interface IMaterialPriceSetup
	{
	}
}
