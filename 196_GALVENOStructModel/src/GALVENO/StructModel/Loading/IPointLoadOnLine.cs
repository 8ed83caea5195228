using CI.DataModel;
using CI.Geometry3D;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// A force and a moment acting in one point of a line, given by its relative position along it.
	/// </summary>
	public interface IPointLoadOnLine : IModelItem
	{
		/// <summary>Gets or sets the line the load acts on.</summary>
		IPolyLine3D GeometryPolyLine { get; set; }

		/// <summary>Gets or sets the position on the line, 0 at its start and 1 at its end.</summary>
		double RelativePosition { get; set; }

		/// <summary>Gets or sets the force along X.</summary>
		double Fx { get; set; }

		/// <summary>Gets or sets the force along Y.</summary>
		double Fy { get; set; }

		/// <summary>Gets or sets the force along Z.</summary>
		double Fz { get; set; }

		/// <summary>Gets or sets the moment about X.</summary>
		double Mx { get; set; }

		/// <summary>Gets or sets the moment about Y.</summary>
		double My { get; set; }

		/// <summary>Gets or sets the moment about Z.</summary>
		double Mz { get; set; }
	}
}
