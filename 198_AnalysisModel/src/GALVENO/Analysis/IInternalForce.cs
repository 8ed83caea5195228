namespace GALVENO.Analysis
{
	/// <summary>
	/// The internal forces in a section: the forces Fx, Fy and Fz and the moments Mx, My and Mz.
	/// </summary>
	public interface IInternalForce
	{
		double Fx { get; set; }

		double Fy { get; set; }

		double Fz { get; set; }

		double Mx { get; set; }

		double My { get; set; }

		double Mz { get; set; }

		/// <summary>The normal force, Fx under the sections' name.</summary>
		double N { get; set; }

		/// <summary>The shear force Fy under the sections' name.</summary>
		double Qy { get; set; }

		/// <summary>The shear force Fz under the sections' name.</summary>
		double Qz { get; set; }

		/// <summary>Returns a copy of these forces.</summary>
		IInternalForce Copy();
	}
}
