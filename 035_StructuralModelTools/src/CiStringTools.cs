namespace StructuralModelTools
{
	/// <summary>
	/// The structural model tools' table of names. The table itself is not in the tree: a name is
	/// given back as its key (#key), and nothing is decoded.
	/// </summary>
	public static class CiStringTools
	{
		public static string CurvatureCoefficient => "#" + nameof(CurvatureCoefficient);
	}
}
