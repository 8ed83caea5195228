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
    /// Contains a diagram of material and can calculate characteristic mechanic values.
    /// </summary>
    public abstract class MaterialDiagramConcreteULS : MaterialDiagram, IMaterialDiagramConcrete
    {
        /// <summary>
        /// The softening diagram
        /// </summary>
        private IPolygon2D softeningDiagram;

        /// <summary>
        /// The softening
        /// </summary>
        private bool concreteSoftening;

        /// <summary>
        /// The modulus of elasticity.
        /// </summary>
        private double modulusOfElasticity;

        /// <summary>
        /// The ultimate stress by tension.
        /// </summary>
        private double ultimateStressByTension;

		/// <summary>
		/// Gets a type of diagram
		/// </summary>
		public abstract ConcrDiagramType DiagramType { get; }

        /// <summary>
        /// Gets Young modulus from the diagram
        /// </summary>
        public abstract double DiagramE { get; }

        /// <summary>
        /// Gets Design compressive strength from the diagram
        /// </summary>
        public abstract double DiagramFcd { get; }

        /// <summary>
        /// Gets deformation eps2 from the diagram
        /// </summary>
        public abstract double DiagramEps2 { get; }

        /// <summary>
        /// Gets deformation for the minimum limit of design compressive strength
        /// </summary>
        public abstract double DiagramEpsMin { get; }

        /// <summary>
        /// Gets deformation for the maximum limit of design compressive strength
        /// </summary>
        public abstract double DiagramEpsMax { get; }

        /// <summary>
        /// Gets or sets a value indicating whether to use the coefficient eta.
        /// </summary>
        public abstract bool UseEta_fc { get; set; }

        /// <summary>
        /// Gets factor for the design strength of cement used.
        /// </summary>
        public abstract double Eta_fc { get; }

		/// <summary>
		/// Gets the concrete diagram
		/// </summary>
		public abstract IPolygon2D Diagram { get; }

		/// <summary>
		/// Gets bond strenght, part of ECEN diagram
		/// </summary>
		/// <param name="reinforcement">Material reinforcement</param>
		/// <param name="diameter">Diameter of reinforcement</param>
		/// <param name="eta1">Coeficient beta</param>
		/// <param name="materialReinforcementDiagram">Diagram of material</param>
		/// <returns>bond strenght</returns>
		public abstract double BondStrength(DRMaterialReinforcement reinforcement, double diameter, double eta1, IMaterialDiagramReinfSteel materialReinforcementDiagram);

        /// <summary>
        /// Gets bond strenght, part of ECEN diagram
        /// </summary>
        /// <param name="tendon">Material tendon</param>
        /// <param name="diameter">Diameter of tendon</param>
        /// <param name="eta1">Coeficient beta</param>
        /// <returns>bond strenght</returns>
        public abstract double BondStrength(DRMaterialPrestressSteel tendon, double diameter, double eta1, IMaterialDiagramPrestressSteel materialPrestressDiagram);

        /// <summary>
        /// Gets transmission bond strenght, part of ECEN diagram
        /// </summary>
		/// <param name="tendon">Material tendon</param>
		/// <param name="eta1">Coeficient beta</param>
		/// <param name="materialPrestressDiagram">Diagram of prestress material</param>
		/// <returns>Transmession stress bond strength</returns>
		public abstract double TransmissionStrength(DRMaterialPrestressSteel tendon, double eta1, IMaterialDiagramPrestressSteel materialPrestressDiagram);

        /// <summary>
        /// Bond stiffness built from factor kg and the bar diameter.
        /// </summary>
        public abstract double Gb(double kg, double diameter);

		/// <summary>
		/// Gets characteristics diagram points of the material
		/// </summary>
		/// <param name="lowLimit">Low limit of strenght - eps2 / epsMin</param>
		/// <returns>Characteristics diagram points of the material</returns>
		public abstract CharacteristicsDiagramPoints GetCharacteristicsDiagramPoint(double lowLimit);

		/// <summary>
		/// Gets sigma
		/// </summary>
		/// <param name="eps">Eps - deformation</param>
		/// <param name="kc">Factor kc</param>
		/// <returns>Sigma</returns>
		public abstract double GetSigma(double eps, double kc);

		/// <summary>
		/// Gets coefficient eta1
		/// </summary>
		/// <param name="thickness">Thickness of cross-section</param>
		/// <param name="position">Position of environment from axis</param>
		/// <param name="angle">Angle of bar from concrete casting direction</param>
		/// <returns>Value of eta1</returns>
		public abstract double GetEta1(double thickness, double position, double angle);

		/// <summary>
		/// The usage of concrete softening diagram
		/// </summary>
		private bool useSofteningDiagram = true;

		/// <summary>
		/// Value of the coefficient of the maximum tensile strength of concrete
		/// </summary>
		private double coeffSoftening1 = 0.95;

		/// <summary>
		/// Value of the coefficient of fracture energy
		/// </summary>
		private double coeffSoftening2 = 75.0;

		/// <summary>
		/// Value of the coefficient of residual concrete tensile strength
		/// </summary>
		private double coeffSoftening3 = 1.0;

		/// <summary>
		/// Value of parameter Rc in concrete model with softening
		/// </summary>
		private double parRc = 0.0001;

		/// <summary>
		/// Value of parameter Rt in concrete model with softening
		/// </summary>
		private double parRt = 0.0001;

		/// <summary>
		/// Value of parameter Rs in concrete model with softening
		/// </summary>
		private double parRs = 0.001;

		/// <summary>
		/// Initializes a new instance of the <see cref="MaterialDiagramConcreteULS"/> class.
		/// </summary>
		/// <param name="concreteSetup">Object with project setup</param>
		protected MaterialDiagramConcreteULS(ICalculationSetup concreteSetup)
			: base(concreteSetup)
		{
			// This constructor sets the combination type after the base call, while the other
			// constructor passes ULS straight to the base.
			this.SetCombinationType(CombinationType.ULS);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MaterialDiagramConcreteULS"/> class.
		/// </summary>
		/// <param name="material">Material object</param>
		/// <param name="concreteSetup">Object with project setup</param>
		protected MaterialDiagramConcreteULS(DRMaterial material, ICalculationSetup concreteSetup)
			: base(CombinationType.ULS, material, concreteSetup)
		{
		}

		/// <summary>
		/// Gets shear modulus
		/// </summary>
		public double ShearModulus
        {
            // Shear modulus G = E / (2(1 + nu)) from the stored E.
            get => E / (2 * (1 + Nu(DiagramName)));
        }

		/// <summary>
		/// Gets or sets modulus of elasticity
		/// </summary>
		public double E
        {
            get
            {
                return this.modulusOfElasticity;
            }

            set
            {
                this.modulusOfElasticity = value;
            }
        }

        /// <summary>
        /// Gets or sets the creep coefficient that the EC2 diagram's compression branch and initial
        /// modulus take (the SLS diagram keeps its own); 0 until the diagram's maker sets it.
        /// </summary>
        public double CreepCoefficient { get; set; }

        /// <summary>
        /// Gets or sets the concrete's tension strain limit that the EC2 diagram's bond coefficient
        /// and tension branch read; 0 until the diagram's maker sets it.
        /// </summary>
        public double EpsLimitConcrTension { get; set; }

        /// <summary>
        /// Gets or sets ultimate stress by tension
        /// </summary>
        public virtual double Ft
        {
            get
            {
                return this.ultimateStressByTension;
            }

            set
            {
                this.ultimateStressByTension = value;
            }
        }

		/// <summary>
		/// Gets or sets the softening diagram
		/// </summary>
		public IPolygon2D SofteningDiagram
		{
			get
			{
				return this.softeningDiagram;
			}

			set
			{
				this.softeningDiagram = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether softening is used.
		/// </summary>
		public bool ConcreteSoftening
		{
			get
			{
				return this.concreteSoftening;
			}

			set
			{
				this.concreteSoftening = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to use the softening diagram
		/// </summary>
		public bool UseSofteningDiagram
		{
			get
			{
				return this.useSofteningDiagram;
			}

			set
			{
				this.useSofteningDiagram = value;
			}
		}

		/// <summary>
		/// Gets or sets value of the coefficient of the maximum tensile strength of concrete
		/// </summary>
		public double CoeffSoftening1
		{
			get
			{
				return this.coeffSoftening1;
			}

			set
			{
				this.coeffSoftening1 = value;
			}
		}

		/// <summary>
		/// Gets or sets value of the coefficient of fracture energy
		/// </summary>
		public double CoeffSoftening2
		{
			get
			{
				return this.coeffSoftening2;
			}

			set
			{
				this.coeffSoftening2 = value;
			}
		}

		/// <summary>
		/// Gets or sets value of the coefficient of residual concrete tensile strength
		/// </summary>
		public double CoeffSoftening3
		{
			get
			{
				return this.coeffSoftening3;
			}

			set
			{
				this.coeffSoftening3 = value;
			}
		}

		/// <summary>
		/// Gets or sets value of parameter Rc in concrete model with softening
		/// </summary>
		public double DiagramParamRc
		{
			get
			{
				return this.parRc;
			}

			set
			{
				this.parRc = value;
			}
		}

		/// <summary>
		/// Gets or sets value of parameter Rs in concrete model with softening
		/// </summary>
		public double DiagramParamRs
		{
			get
			{
				return this.parRs;
			}

			set
			{
				this.parRs = value;
			}
		}

		/// <summary>
		/// Gets or sets value of parameter Rt in concrete model with softening
		/// </summary>
		public double DiagramParamRt
		{
			get
			{
				return this.parRt;
			}

			set
			{
				this.parRt = value;
			}
		}

		/// <summary>
		/// Validate parameters of diagram
		/// </summary>
		/// <param name="nonconformities">Object of nonconformities</param>
		/// <returns>Is valid?</returns>
		protected override bool ValidDataObject(DRModel2DNonConformities nonconformities)
        {
            // The LX material checks always run first; the softening checks below can only turn
            // the result false.
            var result = this.ValidateMaterialLX(nonconformities);

            // Softening settings are checked only when softening is on, and then either the user
            // diagram or the three coefficients are checked, never both.
            if (this.concreteSoftening)
            {
                if (this.useSofteningDiagram)
                {
                    // A user diagram needs at least two points; a null diagram or a single point
                    // fails validation.
                    if (this.softeningDiagram != null && this.softeningDiagram.Count() > 1)
                    {
                        var softeningCoords = this.softeningDiagram[0];
                        // Records whether the first point is exactly (0, 1); the loop also looks
                        // for this point later. A diagram without this point fails validation.
                        bool firstStrainValueIsZero = CompareUtils.IsEqual(new Point(softeningCoords.X, softeningCoords.Y).X, 0.0, 1e-08) &&
                                CompareUtils.IsEqual(new Point(softeningCoords.X, softeningCoords.Y).Y, 1.0, 1e-08);
                        // This flag stops the non-increasing-strain failure from being recorded
                        // more than once.
                        bool isNonconformityReported = true;
                        bool correctDiagramAfterLastYieldStrenght = true;
                        bool correctDiagramBeforeFirstStrenght = true;
						// Each point is compared with the one before it, so the loop starts at
						// index 1 and point 0 itself is never range-checked.
						for (int index = 1; index < this.softeningDiagram.Count(); index++)
						{
							softeningCoords = this.softeningDiagram[index];
							double actualStrainValue = new Point(softeningCoords.X, softeningCoords.Y).X;
							softeningCoords = this.softeningDiagram[index - 1];
							// Despite its name this is the strain increment from the previous
							// point, not the previous strain.
							double prevStrainValue = actualStrainValue - new Point(softeningCoords.X, softeningCoords.Y).X;

							if (isNonconformityReported)
							{
								// Strains must strictly increase; a step below 1e-08, or a
								// duplicate strain, fails.
								if (CompareUtils.IsLess(prevStrainValue, 1e-08, 1e-10))
								{
									result = false;
									isNonconformityReported = false;
								}
							}

							// after last yield strength
							softeningCoords = this.softeningDiagram[index];
							// Points with positive strain must have a value in [0.7, 1.0].
							if (new Point(softeningCoords.X, softeningCoords.Y).X > 0)
							{
								softeningCoords = this.softeningDiagram[index];
                                double actualSofteningValue = new Point(softeningCoords.X, softeningCoords.Y).Y;
								if (!CompareUtils.IsLessOrEqual(actualSofteningValue, 1.0, 1e-08) ||
									!CompareUtils.IsGreaterOrEqual(actualSofteningValue, 0.7, 1e-08))
								{
									correctDiagramAfterLastYieldStrenght = false;
									result = false;
								}
							}

							// before first strenght
							softeningCoords = this.softeningDiagram[index];
							// Points with negative strain must have a value of exactly 1.2 (within
							// 1e-08).
							if (new Point(softeningCoords.X, softeningCoords.Y).X < 0)
							{
								softeningCoords = this.softeningDiagram[index];
								double actualSofteningValue = new Point(softeningCoords.X, softeningCoords.Y).Y;
								if (!CompareUtils.IsLessOrEqual(actualSofteningValue, 1.2, 1e-08) ||
									!CompareUtils.IsGreaterOrEqual(actualSofteningValue, 1.2, 1e-08))
								{
									correctDiagramBeforeFirstStrenght = false;
									result = false;
								}
							}

							// look for the point with zero strain and unit value
							if (!firstStrainValueIsZero)
							{
								softeningCoords = this.softeningDiagram[index];
								if (CompareUtils.IsEqual(new Point(softeningCoords.X, softeningCoords.Y).X, 0.0, 1e-08) &&
									CompareUtils.IsEqual(new Point(softeningCoords.X, softeningCoords.Y).Y, 1.0, 1e-08))
								{
									firstStrainValueIsZero = true;
								}
							}
						}

						if (!firstStrainValueIsZero)
						{
							result = false;
						}
                    }
                    else
                    {
                        result = false;
                    }
                }
                else
                {
                    // Coefficient ranges: CoeffSoftening1 and CoeffSoftening3 must lie in [0.1,
                    // 2.0], and CoeffSoftening2 in [0.1, 1000], all within 1e-10.
                    if (!CompareUtils.IsGreaterOrEqual(this.coeffSoftening1, 0.1, 1e-10) ||
                        !CompareUtils.IsLessOrEqual(this.coeffSoftening1, 2.0, 1e-10) ||
                        !CompareUtils.IsGreaterOrEqual(this.coeffSoftening2, 0.1, 1e-10) ||
                        !CompareUtils.IsLessOrEqual(this.coeffSoftening2, 1000.0, 1e-10) ||
                        !CompareUtils.IsGreaterOrEqual(this.coeffSoftening3, 0.1, 1e-10) ||
                        !CompareUtils.IsLessOrEqual(this.coeffSoftening3, 2.0, 1e-10))
                    {
                        result = false;
                        // Only the coefficient branch records a nonconformity; failures of the
                        // diagram branch only return false.
                        this.AddNonconformity(nonconformities, typeof(IssueConcreteMaterialLxValues));
                    }
                }
            }

			return result;
		}
	}
}
