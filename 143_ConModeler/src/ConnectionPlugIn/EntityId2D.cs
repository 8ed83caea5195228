namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// The ids of the fields that the plate and weld blocks (PlateDataSubLib, WeldSubLibCmd2) add
	/// to an operation's definition, as the commands write their defaults to them.
	/// </summary>
	public static class EntityId2D
	{
		public const int WeldMemberGroup = (int)WeldSubLibCmd2.myID.WeldData;
		public const int WeldPlateGroup = (int)WeldSubLibCmd2.myID.WeldData2;
		public const int PltMaterialGroup = (int)PlateDataSubLib.myID.Material;
		public const int PltThickness = (int)PlateDataSubLib.myID.Thickness;
	}
}
