namespace GALVENO.Services.Concrete.GFRP
{
	/// <summary>
	/// The concrete data of a project whose members are reinforced with GFRP bars.
	/// </summary>
	public interface IProjectDataConcreteGFRP : IProjectDataConcrete
	{
		/// <summary>Gets or sets the design working life of the structure in years.</summary>
		int DesignWorkingLife { get; set; }
	}
}
