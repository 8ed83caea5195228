namespace PrideZa.ConnectionBasicTypes.Data
{
	/// <summary>
	/// Loading of a weld under the Chinese code. No part names a value yet: the weld data and
	/// the analysis setting only carry it.
	/// </summary>
	public enum WeldLoadTypeCHN
	{
	}
}
