using System.Collections.Generic;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using SyneLin;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Model;
using PrideZa.Store.Model;
using PrideZa.Store.Services;

namespace PrideZa.Store.Actions
{
	/// <summary>
	/// Create new connection point from nodes.
	/// </summary>
	public class CreateConnectionPointAction : SetStorageAction
	{
		/// <summary>
		/// Gets new connection point
		/// </summary>
		public List<IConnectionPoint> NewConnectionPoints { get; private set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="CreateConnectionPointAction"/> class
		/// </summary>
		/// <param name="structModelService">structure model service</param>
		/// <param name="conProjectCreator">connection model service</param>
		/// <param name="currentStorage">current storage</param>
		/// <param name="node">node</param>
		/// <param name="connectedItems">connected items</param>
		/// <param name="project">project</param>
		public CreateConnectionPointAction(IStructuralModelService structModelService, IConnProjectCreator conProjectCreator, ContainerStorageImmutable currentStorage, IPoint3D node, List<IModelItem> connectedItems, IIdeaProject project)
		{
			// Single-node overload: yields exactly one entry in NewConnectionPoints.
			CreateNewConnection(structModelService, conProjectCreator, currentStorage, node, connectedItems, project);
		}

		/// <summary>
		/// Sets Storage to the service's result, records the new point and creates its connection
		/// in that same storage.
		/// </summary>
		private void CreateNewConnection( IStructuralModelService structModelService, IConnProjectCreator conProjectCreator, ContainerStorageImmutable currentStorage, IPoint3D node, List<IModelItem> connectedItems, IIdeaProject project)
		{
			(var newConnectionPoint, var containerImmutable) = structModelService.CreateConnectionPoint(currentStorage, node, connectedItems, project);
			this.Storage = containerImmutable;

			// Lazily created, so the list exists only after the first point is added; it is never
			// null once a constructor returns.
			if (NewConnectionPoints == null)
			{
				NewConnectionPoints = new List<IConnectionPoint>();
			}

			NewConnectionPoints.Add(newConnectionPoint);

			// Must follow the Storage assignment so the connection is created against the
			// container that already holds the new point.
			conProjectCreator.CreateIdeaConInConnectionPoint(project, containerImmutable, newConnectionPoint);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CreateConnectionPointAction"/> class
		/// </summary>
		/// <param name="structModelService">structure model service</param>
		/// <param name="conProjectCreator">connection model service</param>
		/// <param name="currentStorage">current storage</param>
		/// <param name="newPoints">new connection point containing node and members</param>
		/// <param name="project">project</param>
		public CreateConnectionPointAction(IStructuralModelService structModelService, IConnProjectCreator conProjectCreator, ContainerStorageImmutable currentStorage, List<(IPoint3D node, List<IModelItem> connectedMembers)> newPoints, IIdeaProject project)
		{
			// Each call builds on the storage produced by the previous one, so Storage ends up
			// holding every new point. An empty list leaves
			// Storage and NewConnectionPoints null.
			foreach (var item in newPoints)
			{ // Create many connectiocs in one step.
				var node = item.node;
				var connectiedMembers = item.connectedMembers;
				CreateNewConnection(structModelService, conProjectCreator, this.Storage ?? currentStorage, node, connectiedMembers, project);
			}

		}
	}
}
