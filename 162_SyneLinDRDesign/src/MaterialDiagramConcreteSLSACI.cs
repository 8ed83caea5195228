using System;
using System.Linq;
using System.Windows;
using CI.Geometry2D;
using SyneLin.DRDesign.Nonconformity;
using SyneLin.DRDesign.Nonconformity.Issues;
using GALVENO.Services.Setup;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// Characteristics of concrete diagram for SLS
    /// </summary>
    public class MaterialDiagramConcreteSLSACI : MaterialDiagramConcreteSLS
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MaterialDiagramConcreteSLSACI"/> class.
        /// </summary>
        /// <param name="concreteSetup">Object with project setup</param>
		public MaterialDiagramConcreteSLSACI(ICalculationSetup concreteSetup)
			: base(concreteSetup)
		{

		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MaterialDiagramConcreteSLSACI"/> class.
		/// </summary>
		/// <param name="material">Material object</param>
		/// <param name="concreteSetup">Object with project setup</param>
		public MaterialDiagramConcreteSLSACI(DRMaterial material, ICalculationSetup concreteSetup)
			: base(material, concreteSetup)
		{

		}

		/// <summary>
		/// Gets or sets modulus of elasticity
		/// </summary>
		public override double E { get; set; }

		/// <summary>
		/// Gets or sets ultimate stress by tension
		/// </summary>
		public override double Ft { get; set; }

		/// <summary>
		/// Gets or sets ultimate stress by compression
		/// </summary>
		public override double Fc { get; set; }

		/// <summary>
		/// Gets or sets design ultimate stress by compression
		/// </summary>
		public override double Fcd { get; set; }

        /// <summary>
        /// Shear modulus G = E / (2(1 + nu)), taking nu from the diagram name.
        /// </summary>
        public double ShearModulus
        {
            get => E / (2 * (1 + Nu(DiagramName)));
        }

		/// <summary>
		/// Calculates bond strenght
		/// </summary>
		/// <param name="reinforcement">Material reinforcement</param>
		/// <param name="diameter">Diameter of reinforcement</param>
		/// <param name="eta1">Coeficient beta</param>
		/// <param name="materialReinforcementDiagram">Diagram of material</param>
		/// <returns>bond strenght</returns>
		public override double BondStrength(DRMaterialReinforcement reinforcement, double diameter, double eta1, IMaterialDiagramReinfSteel materialReinforcementDiagram)
        {
            // The reinforcement diagram must be MaterialDiagramReinfSteelSLS; any other type gives
            // null, and reading Fyd then throws.
            var conDiagram = materialReinforcementDiagram as MaterialDiagramReinfSteelSLS;

            // The tension strength comes from this diagram itself, using a position argument of
            // zero and the given eta1.
            double fctm = this.FtmSLS(conDiagram, diameter, 0, this, eta1);
            // s is the bar force at yield: bar area pi*d^2/4 times Fyd.
            double s = System.Math.PI * diameter * diameter / 4 * conDiagram.Fyd;
            double u = System.Math.PI * diameter * fctm;

            // The result is force per unit bond resistance, (d * Fyd) / (4 * fctm), so it is a
            // length. With d = 0.02, Fyd = 500 and fctm = 2.5 it gives 1.0. A zero fctm divides by
            // zero.
            return s / u;
        }

        /// <summary>
        /// Calculates bond strenght
        /// </summary>
        /// <param name="tendon">Material tendon</param>
        /// <param name="diameter">Diameter of tendon</param>
        /// <param name="eta1">Coeficient beta</param>
        /// <param name="materialPrestressDiagram">Diagram of prestress material</param>
        /// <returns>bond strenght</returns>
        public override double BondStrength(DRMaterialPrestressSteel tendon, double diameter, double eta1, IMaterialDiagramPrestressSteel materialPrestressDiagram)
        {
			// The prestress diagram must be MaterialDiagramPrestressSteelSLS; otherwise the cast
			// gives null and reading Fpy throws.
			var pBondStrenghtMaterial = materialPrestressDiagram as MaterialDiagramPrestressSteelSLS;

			double fctm = this.FtmSLS(pBondStrenghtMaterial, diameter, 0, this, eta1);
            // The tendon force uses Fpy in place of the reinforcement yield stress; the rest of
            // the formula matches the bar case.
            double s = System.Math.PI * diameter * diameter / 4 * pBondStrenghtMaterial.Fpy;
            double u = System.Math.PI * diameter * fctm;

            return s / u;
        }

        /// <summary>
        /// Calculates transmission bond strenght
        /// </summary>
		/// <param name="tendon">Material tendon</param>
		/// <param name="eta1">Coeficient beta</param>
		/// <param name="materialPrestressDiagram">Material of prestress steel</param>
		/// <returns>Transmession stress bond strength</returns>
		public override double TransmissionStrength(DRMaterialPrestressSteel tendon, double eta1, IMaterialDiagramPrestressSteel materialPrestressDiagram)
		{
			// This diagram provides no transmission bond strength, so every call throws.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Gets coefficient eta1
		/// </summary>
		/// <param name="thickness">Thickness of cross-section</param>
		/// <param name="position">Position of environment from axis</param>
		/// <param name="angle">Angle of bar from concrete casting direction</param>
		/// <returns>Value of eta1</returns>
		public override double GetEta1(double thickness, double position, double angle)
		{
			// Eta1 is shared with the ACI ULS diagram.
			return MaterialDiagramConcreteULSACI.ComputeEta1(thickness, position, angle);
		}

        /// <inheritdoc/>
        public override double Gb(double kg, double diameter)
        {
            return kg * E / diameter;
        }

        /// <inheritdoc/>
        protected override bool ValidDataObject(DRModel2DNonConformities nonconformities)
            => this.ValidateMaterialLX(nonconformities);
	}
}
