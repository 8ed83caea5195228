namespace PrideZa.ConnectionBasicTypes.Data
{
	/// <summary>
	/// Method of the weld check of the Hong Kong code: the directional method or the simplified
	/// one.
	/// </summary>
	public enum WeldCheckMethodHK
	{
		Directional,
		Simplified
	}
}
