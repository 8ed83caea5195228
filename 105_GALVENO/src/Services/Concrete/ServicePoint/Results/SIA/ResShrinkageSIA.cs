namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The shrinkage strain of the section's concrete over one time interval (SIA 262) with the
	/// values it is worked out from.
	/// </summary>
	public class ResShrinkageSIA : ResShrinkage
	{
		/// <summary>Gets or sets the final total shrinkage strain.</summary>
		public double? Epscsinf { get; set; }

		/// <summary>The drying shrinkage strain at infinity, as the SIA graphs read it (null: not worked out).</summary>
		public new double? EpscdInf { get => base.EpscdInf; set => base.EpscdInf = value ?? 0; }

		/// <summary>The development of the drying shrinkage, as the SIA graphs read it.</summary>
		public new double? Betatts { get => base.Betatts; set => base.Betatts = value ?? 0; }

		/// <summary>The autogenous shrinkage strain, as the SIA graphs read it.</summary>
		public new double? Epsca { get => base.Epsca; set => base.Epsca = value ?? 0; }
	}
}
