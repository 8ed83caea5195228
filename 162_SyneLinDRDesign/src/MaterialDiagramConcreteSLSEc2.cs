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
    public class MaterialDiagramConcreteSLSEc2 : MaterialDiagramConcreteSLS
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MaterialDiagramConcreteSLSEc2"/> class.
        /// </summary>
        /// <param name="concreteSetup">Object with project setup</param>
		public MaterialDiagramConcreteSLSEc2(ICalculationSetup concreteSetup)
			: base(concreteSetup)
		{

		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MaterialDiagramConcreteSLSEc2"/> class.
		/// </summary>
		/// <param name="material">Material object</param>
		/// <param name="concreteSetup">Object with project setup</param>
		public MaterialDiagramConcreteSLSEc2(DRMaterial material, ICalculationSetup concreteSetup)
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
        /// Shear modulus from isotropic elasticity, G = E / (2(1 + nu)); with nu = 0.2 and E =
        /// 30000 this gives 12500.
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
            // The cast assumes the reinforcement implements IMatReinforcementECEN; any other
            // material type yields null and the property access throws.
            return this.BondStrenght((reinforcement as GALVENO.StructModel.Libraries.Material.ECEN.IMatReinforcementECEN).BarSurface == GALVENO.StructModel.Libraries.Material.ReinfBarSurface.Smooth, diameter, eta1);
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
			// The tendon must implement IMatPrestressSteelECEN, otherwise the cast gives null and
			// the access throws; only a Smooth surface counts as smooth.
			return this.BondStrenght((tendon as GALVENO.StructModel.Libraries.Material.ECEN.IMatPrestressSteelECEN).SurfaceCharacteristic == GALVENO.StructModel.Libraries.Material.ECEN.SurfaceCharacteristicType.Smooth, diameter, eta1);
		}

        /// <summary>
        /// Calculates transmission bond strenght
        /// </summary>
		/// <param name="tendon">Material tendon</param>
		/// <param name="eta1">Coeficient beta</param>
		/// <param name="materialPrestressDiagram">Diagram of prestress material</param>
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
			// Eta1 is shared with the ULS diagram, so SLS and ULS bond checks use the same
			// coefficient.
			return MaterialDiagramConcreteULSEc2.ComputeEta1(thickness, position, angle);
		}

		/// <summary>
		/// Calculation of boundary stress
		/// </summary>
		/// <param name="isSmooth">Is reinforcement smooth?</param>
		/// <param name="diameter">Diameter of reinforcement</param>
		/// <param name="eta1">Coeficient beta</param>
		/// <returns>Stress</returns>
		private double BondStrenght(bool isSmooth, double diameter, double eta1)
        {
            // Smooth bars and tendons get zero bond strength, whatever their diameter or eta1.
            if (isSmooth)
            {
                return 0;
            }

            double functionDiameter = 1;
            // EN 1992-1-1 (8.2): eta2 = 1.0 up to 32 mm, (132 - d) / 100 above it (d = 0.04 gives
            // 0.92), as the ULS diagram takes it; the reduction stood on the bars up to 32 mm.
            if (!CompareUtils.IsLessOrEqual(diameter, 0.032, 1e-05))
            {
                functionDiameter = (0.132 - diameter) * 10;
            }

            // Bond strength = 2.25 * eta1 * factor * Ft; with eta1 = 1, d = 0.02 and Ft = 2.9 this
            // is about 6.53.
            return 2.25 * eta1 * functionDiameter * Ft;
        }

        /// <inheritdoc/>
        public override double Gb(double kg, double diameter)
        {
            // Bond stiffness scales with E and inversely with diameter, so a zero diameter divides
            // by zero.
            return kg * E / diameter;
        }

        /// <inheritdoc/>
        protected override bool ValidDataObject(DRModel2DNonConformities nonconformities)
            => this.ValidateMaterialLX(nonconformities);
	}
}
