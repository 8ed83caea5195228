using CI.DataModel;
using CI.Geometry3D;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// A load spread along a line, in a load case.
	/// </summary>
	public interface ILoadOnLine : IModelItem
	{
		/// <summary>Gets or sets the load's value at its begin.</summary>
		LoadImpulse Bimp { get; set; }

		/// <summary>Gets or sets the load's value at its end.</summary>
		LoadImpulse Eimp { get; set; }

		/// <summary>Gets or sets whether the load is a force or a moment.</summary>
		LoadType Type { get; set; }

		/// <summary>Gets or sets the axes the values are given in.</summary>
		LoadDirection Direction { get; set; }

		/// <summary>Gets or sets the id of the member the load lies on.</summary>
		int Member { get; set; }

		/// <summary>Gets or sets the polyline the load lies on.</summary>
		IPolyLine3D GeometryPolyLine { get; set; }

		/// <summary>Gets or sets the relative position of the load's begin on its polyline.</summary>
		double RelativeBeginPosition { get; set; }

		/// <summary>Gets or sets the relative position of the load's end on its polyline.</summary>
		double RelativeEndPosition { get; set; }
	}
}
