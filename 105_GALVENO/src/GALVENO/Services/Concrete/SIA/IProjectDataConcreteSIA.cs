namespace GALVENO.Services.Concrete.SIA
{
	/// <summary>
	/// The concrete data of a project checked by SIA 262.
	/// </summary>
	public interface IProjectDataConcreteSIA : IProjectDataConcrete
	{
		/// <summary>Gets or sets the design working life of the structure in years.</summary>
		int DesignWorkingLife { get; set; }
	}
}
