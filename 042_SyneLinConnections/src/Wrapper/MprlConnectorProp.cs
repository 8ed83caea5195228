using GALVENO.StructModel.Libraries.Material;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Wrapper
{
	/// <summary>
	/// A connector's properties read from a bolt assembly of the structural model (as the fastener
	/// library item writes it from a project's bolt assembly): the bolt's, nut's and washers'
	/// dimensions and its grade's strength and stiffness. Its holes are standard (no slot). The shear
	/// area is the shank's gross area. What the bolt assembly does not hold (the grade's yield
	/// strength and hardening, the washer's and nut's outer diameters) reads 0.
	/// </summary>
	public class MprlConnectorProp : IConnectorProperties
	{
		public MprlConnectorProp(IBoltAssembly boltAssembly)
		{
			Bolt = (BoltAssembly)boltAssembly;
		}

		protected BoltAssembly Bolt { get; }

		private IMatBoltGrade Grade => Bolt.BoltGrade as IMatBoltGrade;

		public string BoltAssemblyName => Bolt.Name;

		public string GradeName => Grade?.GradeName ?? Bolt.BoltGrade?.Name;

		public double Diameter => Bolt.Diameter;

		public double DiameterDesign => Bolt.Diameter;

		public double BoreHole => Bolt.BoreHole;

		public double HoleDiameter => Bolt.BoreHole;

		public double DiameterHoleMin => Bolt.BoreHole;

		public double DiameterHoleMax => Bolt.BoreHole;

		public double WasherDiameter => 0.0;

		public double SizeFactor => 1.0;

		public double SlottedHoleAngle => 0.0;

		public double ConnectorTensileArea => Bolt.TensileStressArea;

		public virtual double ConnectorGrossArea => Bolt.GrossCssArea;

		public virtual double A => Bolt.GrossCssArea;

		public double E => Bolt.BoltGrade?.E ?? 0.0;

		public double StressYield => 0.0;

		public double StressUltimate => Grade?.Fu ?? 0.0;

		public double fu => StressUltimate;

		public double fy => StressYield;

		public double StressHardening => 0.0;

		public double StrainUltimate => 0.0;

		public double MatElongationA => 0.0;

		public double WasherThickness => Bolt.WasherThickness;

		public bool WasherAtHeat => Bolt.WasherAtHeat;

		public bool WasherAtNut => Bolt.WasherAtNut;

		public double HeadDiameter => Bolt.HeadDiameter;

		public double HeadThickness => Bolt.HeadHeight;

		public double NutDiameter => 0.0;

		public double NutThickness => Bolt.NutThickness;
	}
}
