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

        /// <summary>Gets the project's calculation setup the diagram follows.</summary>
        public ICalculationSetup ConcreteSetup { get; }

        /// <summary>Sets the design situation of the diagram.</summary>
        public void SetCombinationType(CombinationType combinationType)
        {
            CombinationType = combinationType;
        }
    }
}
