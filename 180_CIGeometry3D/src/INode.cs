namespace CI.Geometry3D
{
	/// <summary>
	/// A node of a model: a point that can be copied, as the result presenters copy the analysis
	/// model's nodes before moving them by their displacements.
	/// </summary>
	public interface INode : IPoint3D
	{
		/// <summary>Makes a copy of the node, with its id and coordinates.</summary>
		/// <returns>The copy.</returns>
		INode CreateClone();
	}
}
