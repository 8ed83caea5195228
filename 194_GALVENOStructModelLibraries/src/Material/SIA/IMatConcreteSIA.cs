namespace GALVENO.StructModel.Libraries.Material.SIA
{
	/// <summary>
	/// Concrete of the Swiss code (SIA 262).
	/// </summary>
	public interface IMatConcreteSIA : IMatConcrete
	{
		/// <summary>Gets or sets the characteristic cylinder strength fck.</summary>
		double Fck { get; set; }

		/// <summary>Gets or sets the mean compressive strength fcm.</summary>
		double Fcm { get; set; }

		/// <summary>Gets or sets the mean tensile strength fctm.</summary>
		double Fctm { get; set; }

		/// <summary>Gets or sets the lower characteristic tensile strength fctk0.05.</summary>
		double Fctk_0_05 { get; set; }

		/// <summary>Gets or sets the upper characteristic tensile strength fctk0.95.</summary>
		double Fctk_0_95 { get; set; }

		/// <summary>Gets or sets the mean elastic modulus Ecm.</summary>
		double Ecm { get; set; }

		/// <summary>Gets or sets the design strain at the peak stress.</summary>
		double Epsc1d { get; set; }

		/// <summary>Gets or sets the design ultimate strain.</summary>
		double Epsc2d { get; set; }

		/// <summary>Gets or sets the strength conversion factor ηfc.</summary>
		double Nfc { get; set; }

		/// <summary>Gets or sets the characteristic shear stress limit τck.</summary>
		double Tck { get; set; }

		/// <summary>Gets or sets the largest aggregate size.</summary>
		double StoneDiameter { get; set; }

		ConcAggregateTypeSIA AggregateType { get; set; }

		ConcCementClassSIA CementClass { get; set; }

		ConcDiagramType DiagramType { get; set; }

		/// <summary>Gets or sets whether the values that follow from fck are worked out from it.</summary>
		bool CalculateDependentValues { get; set; }
	}
}
