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

		/// <summary>Returns a copy of these forces.</summary>
		IInternalForce Copy();
	}
}
