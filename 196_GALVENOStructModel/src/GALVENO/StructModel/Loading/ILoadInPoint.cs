using CI.DataModel;
using CI.Geometry3D;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// A force and a moment acting in one point, in a load case.
	/// </summary>
	public interface ILoadInPoint : IModelItem
	{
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

		/// <summary>Gets or sets the point the load acts in.</summary>
		IPoint3D Geometry { get; set; }

		/// <summary>Gets the value of one component.</summary>
		double GetValue(LoadImpulseComponent component);

		/// <summary>Sets the value of one component.</summary>
		void SetValue(LoadImpulseComponent component, double value);
	}
}
