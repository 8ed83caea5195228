namespace SyneLin.OpenModel
{
	public enum CoordinateSystemMethod
	{
		Cartesian,
		Polar,
		Xforward_Yup,
		FixedLcs
	}
}
