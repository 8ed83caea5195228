namespace GALVENO.Services.Common
{
	/// <summary>
	/// An error that an FE calculation reported.
	/// </summary>
	public interface IFemCalculationError
	{
		/// <summary>Gets the text of the error.</summary>
		string Description { get; }
	}
}
