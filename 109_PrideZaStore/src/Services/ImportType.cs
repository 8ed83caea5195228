namespace PrideZa.Store.Services
{
	/// <summary>
	/// File formats the import methods accept.
	/// </summary>
	public enum ImportType
	{
		IOM,
		SAF,
		RAM,
		// Values that a file of another version names (026's BimService): appended, so stored numbers keep theirs.
		Json,
		SAF2
	}
}
