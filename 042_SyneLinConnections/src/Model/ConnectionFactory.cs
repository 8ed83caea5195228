using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// Makes the parts of a connection model, each with the part id the running operation gives
	/// and a model id from the model's repository. The layout of fasteners from their grid's
	/// parameters belongs to the connection engine that runs the operations, which is not in the
	/// tree: a fastener grid is made empty, of the right kind, for that engine to fill.
	/// </summary>
	public class ConnectionFactory : IConnectionFactory
	{
		private int lastFastenerGridId;

		public ConnectionFactory()
			: this(new ModeltemsRepository())
		{
		}

		public ConnectionFactory(IModelItemsRepository repository)
		{
			Repository = repository;
		}

		public IModelItemsRepository Repository { get; }

		public int LastDissipativeZoneId { get; private set; }

		public IConnectedBeam CreateConnectedBeam(IScriptExecutionContext context)
		{
			return new ConnectedBeam(null) { Id = context.GetPartId() };
		}

		public IPlate CreatePlate(IScriptExecutionContext context)
		{
			return Repository.CreatePlate(context.GetPartId());
		}

		public IPlate CreatePlate(IScriptExecutionContext context, IPlate source)
		{
			return Repository.CreatePlate(context.GetPartId(), source);
		}

		/// <summary>
		/// A weld of the given kind and size between the parts, laid in pieces when it is intermittent.
		/// </summary>
		public IWeld CreateWeld(IScriptExecutionContext context, IWeldable part1, IWeldable part2, IWeldDataParam weldParameters)
		{
			IWeld weld = weldParameters != null && weldParameters.IntermittentLength > 0.0
				? Repository.CreateIntermittedWeld(context.GetPartId(), part1, part2)
				: Repository.CreateWeld(context.GetPartId(), part1, part2);
			if (weldParameters != null)
			{
				weld.WeldType = weldParameters.WeldType;
				weld.Size = weldParameters.Size;
				if (weld is IntermittentWeld intermittent)
				{
					intermittent.Length = weldParameters.IntermittentLength;
					intermittent.Pitch = weldParameters.IntermittentLength + weldParameters.IntermittentGap;
				}
			}

			return weld;
		}

		public IWeld CreateAdaptedWeld(IScriptExecutionContext context, WeldUpdateParam newWeldParam)
		{
			return Repository.CreateAdaptedWeld(context.GetPartId(), newWeldParam);
		}

		public IBeamSegmentStub CreateBeamSegmentStub(IScriptExecutionContext context, IConnectedBeam beam)
		{
			var stub = new BeamSegmentStub(beam) { Id = context.GetPartId() };
			beam.SetStub(stub);
			return stub;
		}

		public IFastenerGrid CreateBoltsGrid(IScriptExecutionContext context, IConnectorGridParam connectorGridParam, IRegion2D region, IPlate mainPlate = null)
		{
			return NewGrid(new BoltGrid(), context, mainPlate?.LCS);
		}

		public IFastenerGrid CreateAnchorsGrid(IScriptExecutionContext context, IConnectorGridParam connectorGridParam, IRegion2D region)
		{
			return NewGrid(new AnchorGrid(), context, null);
		}

		public IFastenerGrid CreateConnecquavaBexundPoint(IScriptExecutionContext context, IPlate mainPlate, IConnectorGridParam connectorGridParam, IMatrix44 anchoringLcs, bool isSymetrical, Fastener type)
		{
			return CreateFastenersGrid(context, connectorGridParam, anchoringLcs ?? mainPlate?.LCS, type, System.Windows.Rect.Empty);
		}

		public IContact CreateContact(IScriptExecutionContext context, IConnectorGridParam connectorGridParam, IMatrix44 lcs)
		{
			return NewGrid(new BoltGrid(), context, lcs);
		}

		public IFastenerGrid CreateFastenersGrid(IScriptExecutionContext context, IConnectorGridParam connectorGridParam, IMatrix44 lcs, Fastener type, System.Windows.Rect shift)
		{
			return NewGrid(type == Fastener.Anchor ? new AnchorGrid() : (FastenerGrid)new BoltGrid(), context, lcs);
		}

		/// <summary>
		/// Applies the plate editor's changes to a grid: its fasteners as made are kept aside; the
		/// editor either drops them or puts the user's fasteners at their points.
		/// </summary>
		public void AdaptConnectorGrid(IFastenerGrid connectorGrid, BoltGridEditorData editorData, IConnectorGridParam param = null)
		{
			if (!(connectorGrid is FastenerGrid grid))
			{
				return;
			}

			if (grid.OriginalFasteners.Count == 0)
			{
				grid.OriginalFasteners = new List<IConnector>(grid.Fasteners);
			}

			if (editorData == null)
			{
				return;
			}

			if (editorData.MyFlags.HasFlag(BoltGridEditorData.Flags.IgnoreBolts))
			{
				grid.Fasteners = new List<IConnector>();
			}
			else if (editorData.UserBolts != null && editorData.UserBolts.Count > 0)
			{
				grid.Fasteners = editorData.UserBolts
					.Select(b => grid is IAnchorGrid
						? (IConnector)Repository.CreateAnchor(b.BoltGridIndex, grid.FastenerProperties, b.Node.X, b.Node.Y)
						: Repository.CreateBolt(b.BoltGridIndex, grid.FastenerProperties, b.Node.X, b.Node.Y))
					.ToList();
			}
		}

		public IWorkPlane CreateWorkPlane(IScriptExecutionContext context)
		{
			return new WorkPlane { Id = context.GetPartId() };
		}

		public IConcreteBlock CreateConcreteBlock(IScriptExecutionContext context)
		{
			return Repository.ConcreteBlock(context.GetPartId(), 0);
		}

		public IDissipativeZone CreateDissipativeZone(IScriptExecutionContext context)
		{
			return new DissipativeZone { Id = ++LastDissipativeZoneId };
		}

		public ISupportedArea CreateSupportedArea()
		{
			return Repository.CreateSupportedArea(0);
		}

		private FastenerGrid NewGrid(FastenerGrid grid, IScriptExecutionContext context, IMatrix44 lcs)
		{
			grid.Id = context.GetPartId();
			grid.OCSId = ++lastFastenerGridId;
			grid.LCS = lcs ?? context.ConnectionPointLCS;
			return grid;
		}
	}
}
