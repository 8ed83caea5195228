using System.Collections.Generic;
using CI.DataModel;
using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A member of the structure along a polyline, made of 1D elements, one on each segment.
	/// </summary>
	public interface IMember1D : IModelItem
	{
		/// <summary>Gets or sets the axis of the member.</summary>
		IPolyLine3D Geometry { get; set; }

		/// <summary>Gets the axis of the member, as <see cref="Geometry"/>.</summary>
		IPolyLine3D GeometryLine { get; }

		/// <summary>Gets or sets the kind of the member (beam, column, ...).</summary>
		Member1DType Type { get; set; }

		/// <summary>Gets the kind of the member, as <see cref="Type"/>.</summary>
		Member1DType Member1DType { get; }

		/// <summary>Gets the elements of the member, in order along it.</summary>
		IList<IElement1D> Elements1D { get; }

		/// <summary>Gets the elements of the member, as <see cref="Elements1D"/>.</summary>
		IList<IElement1D> Elements { get; }

		/// <summary>Gets the elements of the member, as <see cref="Elements1D"/>.</summary>
		IEnumerable<IElement1D> GetElements();

		/// <summary>Gets the local coordinate system of the axis at a relative position (0 start, 1 end).</summary>
		IMatrix44 GetLcsOnPosition(double relativePosition);
	}
}
