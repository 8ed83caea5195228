namespace CI.Geometry2D
{
	/// <summary>
	/// A plane shape made of several regions, such as the parts of a composite beam section.
	/// </summary>
	public interface IRegions2D
	{
	}
}
