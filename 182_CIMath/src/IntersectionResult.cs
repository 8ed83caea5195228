namespace CI.Math
{
	/// <summary>
	/// Whether two lines cross (<see cref="MathHelper.Intersect2"/>).
	/// </summary>
	public enum IntersectionResult
	{
		NoIntersection,
		Intersection,
	}
}
