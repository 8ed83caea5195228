namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The capacity of a section for its ULS combinations by its interaction diagram: per
	/// combination the resisting forces on the ray of the design forces and the design forces'
	/// share of them. The codes' checks derive from it.
	/// </summary>
	public class ResULSDiagramCapacity : ResListChecks
	{
		/// <summary>Gets or sets the section's interaction diagram the combinations were checked against (null where the calculation made none).</summary>
		public ResDiagramPoints Diagram { get; set; }
	}
}
