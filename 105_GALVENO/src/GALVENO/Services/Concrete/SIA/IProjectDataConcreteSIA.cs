namespace GALVENO.Services.Concrete.SIA
{
	/// <summary>
	/// The concrete data of a project checked by SIA 262 (the SIA counterpart of the EN one, which the
	/// report settings and the project data views pick by code).
	/// </summary>
	public interface IProjectDataConcreteSIA : IProjectDataConcrete
	{
		/// <summary>Gets or sets the exposure classes of the project's concrete.</summary>
		IExposureClassesDataSIA ExposureClassesData { get; set; }

		/// <summary>Gets or sets whether the project's sections get their reinforcement designed (the window's design switch).</summary>
		bool DesignReinforcement { get; set; }
	}
}
