namespace GALVENO.Imports
{
	/// <summary>
	/// How an import ended.
	/// </summary>
	public enum ImportStatus
	{
		Ok,
		Success,
		Failed,
		Cancelled,
	}
}
