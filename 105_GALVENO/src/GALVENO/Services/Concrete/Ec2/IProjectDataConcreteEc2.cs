namespace GALVENO.Services.Concrete.Ec2
{
	/// <summary>
	/// The concrete data of a project checked by EN 1992: the parts of the code applied and the
	/// exposure of its concrete.
	/// </summary>
	public interface IProjectDataConcreteEc2 : IProjectDataConcrete
	{
		/// <summary>Gets or sets whether EN 1992-2 (bridges) is applied.</summary>
		bool CodeEN1992_2 { get; set; }

		/// <summary>Gets or sets whether EN 1992-3 (liquid retaining structures) is applied.</summary>
		bool CodeEN1992_3 { get; set; }

		/// <summary>Gets or sets the exposure classes of the concrete.</summary>
		IExposureClassesDataEc2 ExposureClassesData { get; set; }

		/// <summary>Gets or sets the generation of EN 1992-1-1 applied.</summary>
		GALVENO.Services.Setup.Concrete.Ec2.EC2CodeType CodeType { get; set; }

		/// <summary>Gets or sets whether the project's sections get their reinforcement designed (the window's design switch).</summary>
		bool DesignReinforcement { get; set; }
	}
}
