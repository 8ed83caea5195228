namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// The catcher fasteners block of a base plate: ConnectorsSubLibCmd.ConvertToFasteners writes an
	/// older bolt or anchor layout into it. Its fields are the fastener block of
	/// <see cref="ConnectorsSubLibCmd3"/> (the two bottom lists are that block's obsolete ids), and
	/// the switch that the conversion turns on is the block's own one, which makes the commands use
	/// the fastening data in place of the older anchoring data.
	/// </summary>
	public static class BasePlateWithEquivalentStrut
	{
		public enum myID
		{
			CatcherFasteners = (int)ConnectorsSubLibCmd3.myID.IsFromOpenModel,
			CatcherFastenersCustomise = (int)ConnectorsSubLibCmd3.myID.IsFromOpenModel,
			CatcherFastenersCustomiseName = (int)ConnectorsSubLibCmd3.myID.ConnectorName,
			CatcherFastenersCustomiseEditor = (int)ConnectorsSubLibCmd3.myID.ConnectorEditor,
			CatcherFastenersCustomizeCoordinateSystemMethod = (int)ConnectorsSubLibCmd3.myID.CoordSystem,
			CatcherFastenersCustomiseTop_X = (int)ConnectorsSubLibCmd3.myID.Rows,
			CatcherFastenersCustomiseBottom_X = (int)ConnectorsSubLibCmd3.myID.RowsBottom,
			CatcherFastenersCustomiseTop_X_Symetry = (int)ConnectorsSubLibCmd3.myID.RowsSymmetry,
			CatcherFastenersCustomiseTop_X_positionRelatedTo = (int)ConnectorsSubLibCmd3.myID.RowsPosition,
			CatcherFastenersCustomiseTop_X_Method = (int)ConnectorsSubLibCmd3.myID.RowsGridType,
			CatcherFastenersCustomiseRight_Y = (int)ConnectorsSubLibCmd3.myID.Columns,
			CatcherFastenersCustomiseBottom_Y = (int)ConnectorsSubLibCmd3.myID.ColumnsBottom,
			CatcherFastenersCustomiseRight_Y_Symetry = (int)ConnectorsSubLibCmd3.myID.ColsSymmetry,
			CatcherFastenersCustomiseRight_Y_PositionRelatedTo = (int)ConnectorsSubLibCmd3.myID.ColsPosition,
			CatcherFastenersCustomiseRight_Y_Method = (int)ConnectorsSubLibCmd3.myID.ColsGridType,
			CatcherFastenersCustomiseDefinedPoint = (int)ConnectorsSubLibCmd3.myID.PolarInput,
			CatcherFastenersCustomiseRadius = (int)ConnectorsSubLibCmd3.myID.PolarRadii,
			CatcherFastenersCustomiseCount = (int)ConnectorsSubLibCmd3.myID.PolarCounts,
			CatcherFastenersCustomiseRadius_PositionRelatedTo = (int)ConnectorsSubLibCmd3.myID.PolarPosition,
			CatcherFastenersCustomizeAnchorLength = (int)ConnectorsSubLibCmd3.myID.AnchorLength,
			CatcherFastenersCustomizeAnchorType = (int)ConnectorsSubLibCmd3.myID.AnchorTypeData,
			CatcherFastenersCustomizeAnchorTypeDataSize = (int)ConnectorsSubLibCmd3.myID.AnchorTypeSize,
			CatcherFastenersCustomizeShearPlaneThread = (int)ConnectorsSubLibCmd3.myID.ShearPlaneThread,
			CatcherFastenersCustomizeApplyInteractionBolt = (int)ConnectorsSubLibCmd3.myID.BoltInteraction,
		}
	}
}
