namespace GALVENO.Imports
{
	/// <summary>
	/// Why an import failed.
	/// </summary>
	public enum ImportError
	{
		None,
		UnknownError,
		DesignCodeChanged,
	}
}
