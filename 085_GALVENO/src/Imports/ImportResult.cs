namespace GALVENO.Imports
{
	/// <summary>
	/// The result of an import; the importer process sends it back as XML.
	/// </summary>
	public class ImportResult : IImportResult
	{
		public ImportStatus Status { get; set; }

		public ImportError Error { get; set; }

		public string ErrorMessage { get; set; }

		public bool IsStructModel { get; set; }

		public bool AreResults { get; set; }
	}
}
