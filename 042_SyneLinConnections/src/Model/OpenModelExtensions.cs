using System.Linq;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// Turns the model's plates and fastener grids into the views the checks read.
	/// </summary>
	public static class OpenModelExtensions
	{
		public static IOpenPlate ToSimplePlate(this IPlate plate)
		{
			return plate == null ? null : new SimplePlate(plate);
		}

		public static IOpenConnectorGrid ToSimpleConnectorGrid(this IFastenerGrid grid)
		{
			if (grid is IAnchorGrid anchorGrid)
			{
				return anchorGrid.ToSimpleConnectorGrid();
			}

			var simple = new SimpleConnectorGrid();
			Fill(simple, grid);
			return simple;
		}

		public static IOpenAnchorGrid ToSimpleConnectorGrid(this IAnchorGrid grid)
		{
			var simple = new SimpleAnchorGrid
			{
				BasePlate = grid.BasePlate.ToSimplePlate(),
				ConcreteBlock = grid.ConcreteBlock,
				ShearIron = grid.ShearIron,
				ShearForceTransfer = grid.ShearForceTransfer,
				AnchorTypeData = grid.AnchorTypeData,
				AnchorTypeDataSize = grid.AnchorTypeDataSize,
				BasePlateContact = grid.BasePlateContact,
			};
			Fill(simple, grid);
			return simple;
		}

		private static void Fill(SimpleConnectorGrid simple, IFastenerGrid grid)
		{
			simple.UniqueId = grid.UniqueId;
			simple.LCS = grid.LCS;
			simple.ShearPlaneThread = grid.ShearPlaneThread;
			simple.FastenerProperties = grid.FastenerProperties;
			simple.Fasteners = grid.Fasteners.ToList();
			simple.ConnectedParts = grid.ConnectedParts.Select(p => (IOpenConnectorGridPart)new SimpleConnectorGridPart(p.Plate.ToSimplePlate(), p.InsertionPoint)).ToList();
		}
	}
}
