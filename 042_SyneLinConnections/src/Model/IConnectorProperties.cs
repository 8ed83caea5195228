namespace SyneLin.Connections.Model
{
	/// <summary>
	/// The properties a bolt or anchor takes from its assembly and grade.
	/// </summary>
	public interface IConnectorProperties
	{
		string BoltAssemblyName { get; }

		string GradeName { get; }

		double Diameter { get; }

		double DiameterDesign { get; }

		double BoreHole { get; }

		double HoleDiameter { get; }

		double DiameterHoleMin { get; }

		double DiameterHoleMax { get; }

		double WasherDiameter { get; }

		double SizeFactor { get; }

		/// <summary>
		/// The direction of a slotted hole's length in the grid's plane (radians); read with SizeFactor above 1.
		/// </summary>
		double SlottedHoleAngle { get; }

		double ConnectorTensileArea { get; }

		double ConnectorGrossArea { get; }

		double A { get; }

		double E { get; }

		double StressYield { get; }

		double StressUltimate { get; }

		/// <summary>The bolt material's ultimate strength, as the checks name it (StressUltimate).</summary>
		double fu { get; }

		/// <summary>The bolt material's yield strength, as the checks name it (StressYield).</summary>
		double fy { get; }

		double StressHardening { get; }

		double StrainUltimate { get; }

		double MatElongationA { get; }

		double WasherThickness { get; }

		bool WasherAtHeat { get; }

		bool WasherAtNut { get; }

		double HeadDiameter { get; }

		double HeadThickness { get; }

		double NutDiameter { get; }

		double NutThickness { get; }
	}
}
