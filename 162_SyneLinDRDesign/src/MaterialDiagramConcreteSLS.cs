/*
 * Abstract base for serviceability-state concrete diagrams. Both constructors fix the combination
 * type to SLS and start the creep coefficient at 2.5. The class also holds two diagram parameters,
 * and subclasses supply the stiffness, strengths, bond, transmission and eta1 calculations.
 * Validation passes straight through to the base class.
 */
using GALVENO.Services.Setup;
using SyneLin.DRDesign.Nonconformity;
using System;

namespace SyneLin.DRDesign
{
    public abstract class MaterialDiagramConcreteSLS : MaterialDiagram, IMaterialDiagramConcrete
    {
        private double creepCoefficient;
        /// <summary>
        /// Default ratios are 1e-4 and 1e-3, and the setters store any value without checks.
        /// </summary>
        private double diagramParamRt = 0.0001;
        private double diagramParamRs = 0.001;

        /// <summary>
        /// This setup-only constructor does not hand a combination to the base, so it selects SLS
        /// afterwards.
        /// </summary>
        protected MaterialDiagramConcreteSLS(ICalculationSetup concreteSetup)
            : base(concreteSetup)
        {
            SetActiveCombination(CombinationType.SLS);
            creepCoefficient = 2.5;
        }
        /// <summary>
        /// Here SLS goes straight to the base constructor, so no later SetActiveCombination call is
        /// needed.
        /// </summary>
        protected MaterialDiagramConcreteSLS(DRMaterial material, ICalculationSetup concreteSetup)
            : base(CombinationType.SLS, material, concreteSetup)
        {
            creepCoefficient = 2.5;
        }

        #region Material Diagram Concrete Serviceability Limit State
        public double DiagramParamRs
        {
            get => diagramParamRs;
            set => diagramParamRs = value;
        }

        public double DiagramParamRt
        {
            get => diagramParamRt;
            set => diagramParamRt = value;
        }

        public double CreepCoefficient
        {
            get => creepCoefficient;
            // Negative input is clamped to zero, so -1.0 is stored as 0.0, while a non-negative
            // value is kept as given.
            set => creepCoefficient = Math.Max(value, 0.0);
        }
        #endregion

        public abstract double E { get; set; }

        public abstract double Ft { get; set; }
        public abstract double Fc { get; set; }
        public abstract double Fcd { get; set; }

        public abstract double BondStrength(DRMaterialReinforcement reinforcement, double diameter, double eta1, IMaterialDiagramReinfSteel materialReinforcementDiagram);

        public abstract double BondStrength(DRMaterialPrestressSteel tendon, double diameter, double eta1, IMaterialDiagramPrestressSteel materialPrestressDiagram);

        public abstract double TransmissionStrength(DRMaterialPrestressSteel tendon, double eta1, IMaterialDiagramPrestressSteel materialPrestressDiagram);

        public abstract double Gb(double kg, double diameter);

        public abstract double GetEta1(double thickness, double position, double angle);

        protected override bool ValidDataObject(DRModel2DNonConformities nonconformities)
        {
            return base.ValidDataObject(nonconformities);
        }
    }
}
