namespace GALVENO.Services.Concrete.GFRP
{
	/// <summary>
	/// The concrete data of a project whose members are reinforced with GFRP bars (the GFRP
	/// counterpart of the EN one, which the report settings and the project data views pick by code).
	/// </summary>
	public interface IProjectDataConcreteGFRP : IProjectDataConcrete
	{
		/// <summary>Gets or sets the exposure classes of the project's concrete.</summary>
		IExposureClassesDataGFRP ExposureClassesData { get; set; }
	}
}
