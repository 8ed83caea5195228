namespace GALVENO.Services.Setup.Concrete
{
	/// <summary>
	/// The concrete code setup of a project: the code's coefficients and limits.
	/// </summary>
	public interface IConcSetup
	{
		/// <summary>Gets or sets how the section's forces are checked against its interaction diagram.</summary>
		GALVENO.Services.Concrete.IntDiagram.IntDiagCheckMethod InteractionDiagramCheckType { get; set; }
	}
}
