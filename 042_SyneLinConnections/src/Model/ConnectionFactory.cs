using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.OpenModel.Parameters;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// Makes the parts of a connection model, each with the part id the running operation gives
	/// and a model id from the model's repository. A fastener grid gets a fastener at each crossing
	/// of its parameters' columns (x) and rows (y), in its coordinate system, of the assembly its
	/// fastening names (the script context's connector of that name); a contact gets none.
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

		/// <summary>
		/// A bolt grid through the main plate and the parameters' plates, in the main plate's plane:
		/// only the fasteners that fall inside the region are kept.
		/// </summary>
		public IFastenerGrid CreateBoltsGrid(IScriptExecutionContext context, IConnectorGridParam connectorGridParam, IRegion2D region, IPlate mainPlate = null)
		{
			return NewGrid(new BoltGrid(), Fastener.Bolt, context, mainPlate?.LCS, connectorGridParam, false, default(System.Windows.Vector), region, mainPlate);
		}

		public IFastenerGrid CreateAnchorsGrid(IScriptExecutionContext context, IConnectorGridParam connectorGridParam, IRegion2D region)
		{
			return NewGrid(new AnchorGrid(), Fastener.Anchor, context, null, connectorGridParam, false, default(System.Windows.Vector), region, null);
		}

		/// <summary>
		/// A grid around the anchoring point; a symmetrical one also gets the mirror of each row and
		/// column on the other side of the point.
		/// </summary>
		public IFastenerGrid CreateConnecquavaBexundPoint(IScriptExecutionContext context, IPlate mainPlate, IConnectorGridParam connectorGridParam, IMatrix44 anchoringLcs, bool isSymetrical, Fastener type)
		{
			return NewGrid(type == Fastener.Anchor ? new AnchorGrid() : new BoltGrid(), type, context, anchoringLcs ?? mainPlate?.LCS, connectorGridParam, isSymetrical, default(System.Windows.Vector), null, mainPlate);
		}

		/// <summary>
		/// A contact joins the plates without fasteners.
		/// </summary>
		public IContact CreateContact(IScriptExecutionContext context, IConnectorGridParam connectorGridParam, IMatrix44 lcs)
		{
			return NewGrid(new BoltGrid(), Fastener.Contact, context, lcs, connectorGridParam, false, default(System.Windows.Vector), null, null);
		}

		/// <summary>
		/// The grid's fasteners are moved by the shift's X and Y.
		/// </summary>
		public IFastenerGrid CreateFastenersGrid(IScriptExecutionContext context, IConnectorGridParam connectorGridParam, IMatrix44 lcs, Fastener type, System.Windows.Rect shift)
		{
			var offset = shift.IsEmpty ? default(System.Windows.Vector) : new System.Windows.Vector(shift.X, shift.Y);
			return NewGrid(type == Fastener.Anchor ? new AnchorGrid() : new BoltGrid(), type, context, lcs, connectorGridParam, false, offset, null, null);
		}

		/// <summary>
		/// Applies the plate editor's changes to a grid: its fasteners as made are kept aside; they
		/// stay unless the editor exploded the grid or took it over (IgnoreBolts), and the user's
		/// fasteners are added at their points, as the plate editor reads its data back.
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

			var fasteners = (editorData.MyFlags & (BoltGridEditorData.Flags.ExplodeBoloGrid | BoltGridEditorData.Flags.IgnoreBolts)) != 0
				? new List<IConnector>()
				: new List<IConnector>(grid.OriginalFasteners);
			foreach (var b in editorData.UserBolts ?? Enumerable.Empty<BoltData>())
			{
				int id = fasteners.Count + 1;
				fasteners.Add(grid is IAnchorGrid
					? Repository.CreateAnchor(id, grid.FastenerProperties, b.Node.X, b.Node.Y)
					: Repository.CreateBolt(id, grid.FastenerProperties, b.Node.X, b.Node.Y));
			}

			grid.Fasteners = fasteners;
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

		private FastenerGrid NewGrid(FastenerGrid grid, Fastener type, IScriptExecutionContext context, IMatrix44 lcs, IConnectorGridParam param, bool symmetrical, System.Windows.Vector offset, IRegion2D region, IPlate mainPlate)
		{
			grid.Id = context.GetPartId();
			grid.OCSId = ++lastFastenerGridId;
			grid.LCS = lcs ?? context.ConnectionPointLCS;
			grid.OperationId = param?.OperationId ?? 0;
			foreach (var plate in new[] { mainPlate }.Concat(param?.ConnectedPlates ?? Enumerable.Empty<IPlate>()).Where(p => p != null).Distinct())
			{
				grid.ConnectedParts.Add(new ConnectorGridPart { Plate = plate });
			}

			FasteningData fastening = param?.Fastening;
			if (fastening == null || type == Fastener.Contact)
			{
				return grid;
			}

			if (fastening.FastenerName != null)
			{
				grid.FastenerProperties = context.GetConnectorByName(fastening.FastenerName);
			}

			grid.ShearPlaneThread = fastening.ShearPlaneThread;
			if (grid is BoltGrid boltGrid)
			{
				boltGrid.ApplyInteractionBolt = fastening.BoltInteraction;
			}

			foreach (double y in Positions(fastening.Rows, fastening.RowsNegative, symmetrical))
			{
				foreach (double x in Positions(fastening.Cols, fastening.ColsNegative, symmetrical))
				{
					var point = new System.Windows.Point(x, y) + offset;
					if (region != null && !PointInsideRegion2D.IsInside(region, ref point))
					{
						continue;
					}

					int id = grid.Fasteners.Count + 1;
					grid.Fasteners.Add(grid is IAnchorGrid
						? Repository.CreateAnchor(id, grid.FastenerProperties, point.X, point.Y)
						: Repository.CreateBolt(id, grid.FastenerProperties, point.X, point.Y));
				}
			}

			grid.OriginalFasteners = new List<IConnector>(grid.Fasteners);
			return grid;
		}

		/// <summary>
		/// The positions of one direction's rows: the given ones, those of the negative side taken
		/// below the origin, and, when symmetrical, the mirror of each; one at the origin when none
		/// is given.
		/// </summary>
		private static IEnumerable<double> Positions(NumberGroups positive, NumberGroups negative, bool symmetrical)
		{
			var positions = (positive?.ConvertToDoubles() ?? new List<double>())
				.Concat((negative?.ConvertToDoubles() ?? new List<double>()).Select(v => -v)).ToList();
			if (symmetrical)
			{
				positions.AddRange(positions.Select(v => -v).ToList());
			}

			return positions.Count == 0 ? new[] { 0.0 } : positions.Distinct().OrderBy(v => v);
		}
	}
}
