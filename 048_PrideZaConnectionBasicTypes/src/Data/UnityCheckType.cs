namespace PrideZa.ConnectionBasicTypes.Data
{
	/// <summary>
	/// Kind of a unity check of an anchor: compression feeds only the overall maximum, tension
	/// and shear also their own maxima.
	/// </summary>
	public enum UnityCheckType
	{
		Compression,
		Tension,
		Shear
	}
}
