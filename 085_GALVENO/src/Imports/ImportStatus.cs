namespace GALVENO.Imports
{
	/// <summary>
	/// How an import ended. Ok and Success are one state: the importer reports Success, 085's
	/// ImportTools tests for Ok.
	/// </summary>
	public enum ImportStatus
	{
		Ok,
		Success = Ok,
		Failed,
		Cancelled,
	}
}
