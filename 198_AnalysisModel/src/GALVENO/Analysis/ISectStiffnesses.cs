namespace GALVENO.Analysis
{
	/// <summary>
	/// The stiffnesses of a section: axial and in bending about its two axes.
	/// </summary>
	public interface ISectStiffnesses
	{
		double EAx { get; }

		double EIy { get; }

		double EIz { get; }
	}
}
