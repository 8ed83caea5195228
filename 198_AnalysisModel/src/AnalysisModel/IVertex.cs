using CI.Geometry3D;

namespace AnalysisModel
{
	/// <summary>
	/// A vertex of the mesh: a point that carries its number.
	/// </summary>
	public interface IVertex : IPoint3D
	{
		/// <summary>
		/// Gets the vertex's number; the same as its id.
		/// </summary>
		int ID { get; }

		/// <summary>
		/// Gets the vertex's id (<see cref="ID"/>).
		/// </summary>
		int GetId();
	}
}
