namespace GALVENO.Imports
{
	/// <summary>
	/// What an import of a model hands back: how it ended, why it failed, and whether it brought
	/// a structural model and results.
	/// </summary>
	public interface IImportResult
	{
		ImportStatus Status { get; set; }

		ImportError Error { get; set; }

		string ErrorMessage { get; set; }

		bool IsStructModel { get; set; }

		bool AreResults { get; set; }
	}
}
