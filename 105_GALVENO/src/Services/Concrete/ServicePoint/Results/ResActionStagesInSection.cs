namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The action stages of a section: its long-term losses and its initial state, shown together; the codes' results derive from it.
	/// </summary>
	public class ResActionStagesInSection : ResListChecks
	{
		/// <summary>Gets or sets the long-term losses of prestress of the section (null where none are worked out).</summary>
		public IResLongthermLosses ResLongthermLosses { get; set; }

		/// <summary>Gets or sets the initial state of the section (null where it is not worked out).</summary>
		public IResInitialStateOfCrossSection ResInitialStateOfCrossSection { get; set; }
	}
}
