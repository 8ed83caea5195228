using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using SyneLin;
using PrideZa.Store.Model;
using PrideZa.Store.Services;
using Redux;
using System.Linq;

namespace PrideZa.Store.Actions
{
    /// <summary>
    /// Create new substructure from nodes.
    /// </summary>
    public class CreateSubstructureAction : SetStorageAction
    {
        /// <summary>
        /// Gets new substructure
        /// </summary>
        public ISubStructure NewSubStructure { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateSubstructureAction"/> class
        /// </summary>
        /// <param name="structModelService">structure model service</param>
        /// <param name="conProjectCreator">connection model service</param>
        /// <param name="containerStorage">current storage</param>
        /// <param name="nodes">nodes</param>
        /// <param name="connectedItems">connected items</param>
        /// <param name="project">project</param>
        public CreateSubstructureAction(IStructuralModelService structModelService, IConnProjectCreator conProjectCreator, ContainerStorageImmutable containerStorage, System.Collections.Generic.List<IModelItem> nodes, System.Collections.Generic.List<IModelItem> connectedItems, IIdeaProject project)
        {
            (var substructure, var container) = structModelService.CreateSubStructure(containerStorage, nodes, connectedItems, project);

            // Unlike connection points, no connection is created here; only the storage and the
            // new substructure are exposed.
            this.Storage = container;
            // Read by the caller after dispatch to reach the substructure just added.
            this.NewSubStructure = substructure;
        }
    }
}
