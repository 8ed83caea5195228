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
			CatcherFasteners = ConnectorsSubLibCmd3.myID.IsFromOpenModel,
			CatcherFastenersCustomise = ConnectorsSubLibCmd3.myID.IsFromOpenModel,
			CatcherFastenersCustomiseName = ConnectorsSubLibCmd3.myID.ConnectorName,
			CatcherFastenersCustomiseEditor = ConnectorsSubLibCmd3.myID.ConnectorEditor,
			CatcherFastenersCustomizeCoordinateSystemMethod = ConnectorsSubLibCmd3.myID.CoordSystem,
			CatcherFastenersCustomiseTop_X = ConnectorsSubLibCmd3.myID.Rows,
			CatcherFastenersCustomiseBottom_X = ConnectorsSubLibCmd3.myID.RowsBottom,
			CatcherFastenersCustomiseTop_X_Symetry = ConnectorsSubLibCmd3.myID.RowsSymmetry,
			CatcherFastenersCustomiseTop_X_positionRelatedTo = ConnectorsSubLibCmd3.myID.RowsPosition,
			CatcherFastenersCustomiseTop_X_Method = ConnectorsSubLibCmd3.myID.RowsGridType,
			CatcherFastenersCustomiseRight_Y = ConnectorsSubLibCmd3.myID.Columns,
			CatcherFastenersCustomiseBottom_Y = ConnectorsSubLibCmd3.myID.ColumnsBottom,
			CatcherFastenersCustomiseRight_Y_Symetry = ConnectorsSubLibCmd3.myID.ColsSymmetry,
			CatcherFastenersCustomiseRight_Y_PositionRelatedTo = ConnectorsSubLibCmd3.myID.ColsPosition,
			CatcherFastenersCustomiseRight_Y_Method = ConnectorsSubLibCmd3.myID.ColsGridType,
			CatcherFastenersCustomiseDefinedPoint = ConnectorsSubLibCmd3.myID.PolarInput,
			CatcherFastenersCustomiseRadius = ConnectorsSubLibCmd3.myID.PolarRadii,
			CatcherFastenersCustomiseCount = ConnectorsSubLibCmd3.myID.PolarCounts,
			CatcherFastenersCustomiseRadius_PositionRelatedTo = ConnectorsSubLibCmd3.myID.PolarPosition,
			CatcherFastenersCustomizeAnchorLength = ConnectorsSubLibCmd3.myID.AnchorLength,
			CatcherFastenersCustomizeAnchorType = ConnectorsSubLibCmd3.myID.AnchorTypeData,
			CatcherFastenersCustomizeAnchorTypeDataSize = ConnectorsSubLibCmd3.myID.AnchorTypeSize,
			CatcherFastenersCustomizeShearPlaneThread = ConnectorsSubLibCmd3.myID.ShearPlaneThread,
			CatcherFastenersCustomizeApplyInteractionBolt = ConnectorsSubLibCmd3.myID.BoltInteraction,
		}
	}
}
