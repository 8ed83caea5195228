namespace GALVENO.Services.CheckResults
{
	using System.Collections;

	/// <summary>
	/// A collection of check results added to the storage at once
	/// </summary>
	public interface ICheckResults
	{
		ICollection Results { get; }
	}
}
