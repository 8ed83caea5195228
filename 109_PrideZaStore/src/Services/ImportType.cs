namespace PrideZa.Store.Services
{
	/// <summary>
	/// File formats the import methods accept.
	/// </summary>
	public enum ImportType
	{
		IOM,
		SAF,
		RAM
	}
}
