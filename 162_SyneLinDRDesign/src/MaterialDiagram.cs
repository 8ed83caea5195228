using GALVENO.Services.Setup;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// Base of the material diagrams (stress-strain relations of concrete, reinforcement and
    /// prestressing steel) of the DR 2D model, each for one design situation and built from one
    /// material under the project's calculation setup.
    /// </summary>
    public abstract class MaterialDiagram : PhysicalParameter
    {
        protected MaterialDiagram(ICalculationSetup concreteSetup)
        {
            ConcreteSetup = concreteSetup;
        }

        protected MaterialDiagram(CombinationType combinationType, DRMaterial material, ICalculationSetup concreteSetup)
            : base(combinationType)
        {
            MaterialPhysical = material;
            ConcreteSetup = concreteSetup;
        }

        /// <summary>Gets or sets the material the diagram is built from.</summary>
        public DRMaterial MaterialPhysical { get; set; }

        /// <summary>Gets the material the diagram is built from, under the name the concrete and prestressing diagrams read it by.</summary>
        public DRMaterial Material => MaterialPhysical;

        /// <summary>Gets the project's calculation setup the diagram follows.</summary>
        public ICalculationSetup ConcreteSetup { get; }

        /// <summary>Gets the name of the diagram (the name the model keeps it under).</summary>
        public string DiagramName => Name;

        /// <summary>
        /// Poisson's ratio of the material the named diagram is built from: a diagram is built from
        /// one material, <see cref="MaterialPhysical"/>; without one the ratio is 0.
        /// </summary>
        protected double Nu(string diagramName)
        {
            return MaterialPhysical?.Poisson ?? 0.0;
        }

        /// <summary>
        /// Checks the material of the diagram as a member part checks its own: a missing material
        /// records an <see cref="Nonconformity.Issues.IssueNoMaterial"/>, a present one is checked by
        /// its own validation, which records its own issues.
        /// </summary>
        /// <returns>True if the material is there and valid.</returns>
        protected bool ValidateMaterialLX(Nonconformity.DRModel2DNonConformities nonconformities)
        {
            if (MaterialPhysical == null)
            {
                Singletons.InstanceHolder1025.AddNonconformity(this, nonconformities, Singletons.SingletonHolder049.GetIssueType(typeof(Nonconformity.Issues.IssueNoMaterial).TypeHandle));
                return false;
            }

            return Singletons.InstanceHolder0278.ValidateMaterial(MaterialPhysical, nonconformities);
        }

        /// <summary>Sets the design situation of the diagram.</summary>
        public void SetCombinationType(CombinationType combinationType)
        {
            CombinationType = combinationType;
        }

        /// <summary>Sets the design situation of the diagram: <see cref="SetCombinationType"/>.</summary>
        public void SetActiveCombination(CombinationType combinationType)
        {
            SetCombinationType(combinationType);
        }
    }
}
