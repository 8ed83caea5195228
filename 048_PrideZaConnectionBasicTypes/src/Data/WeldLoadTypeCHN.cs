namespace PrideZa.ConnectionBasicTypes.Data
{
	/// <summary>
	/// Loading of a weld under the Chinese code: static, or direct dynamic (fatigue) loading.
	/// </summary>
	public enum WeldLoadTypeCHN
	{
		Static,
		Dynamic
	}
}
