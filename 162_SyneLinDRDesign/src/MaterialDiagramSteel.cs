using GALVENO.Services.Setup;
using GALVENO.StructModel.Libraries.Material;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// The material diagram of a structural steel of the DR 2D model (one of the model's physical
    /// parameters, as the concrete, reinforcement and prestressing steel diagrams are).
    /// </summary>
    public class MaterialDiagramSteel : MaterialDiagram
    {
        public MaterialDiagramSteel(CombinationType combinationType, DRMaterial material, ICalculationSetup concreteSetup)
            : base(combinationType, material, concreteSetup)
        {
        }

        /// <summary>Gets the steel the diagram is built from (the name its readers give <see cref="MaterialDiagram.MaterialPhysical"/>).</summary>
        public IMaterial Material => MaterialPhysical;
    }
}
