using System;

namespace SyneLin.DRDesign
{
	/// <summary>
	/// The ids of the DR design's script commands: a wrapper's CommandGuid tells which command made its item.
	/// A command whose class names its Guid has that id, and so has a command whose library item names
	/// its own (the library factory makes an item by its command's id, as the prestressing tendon's item and
	/// command share one); the others have ids of their own.
	/// </summary>
	public static class DRDesignCmdTypes
	{
		public static readonly Guid CreateAccidentImpactCommandGuid = new Guid("011F5487-39DE-4C8C-ADCE-6233458B0555");
		public static readonly Guid CreateActualAuxiliaryCommandGuid = new Guid("51EED4E9-C66B-48DA-9FD0-082B34E1D385");
		public static readonly Guid CreateCalcCaseCommandGuid = new Guid("461D68A8-2E5A-46D4-ABBE-B9946C3C53C8");
		public static readonly Guid CreateCombinationCommandGuid = new Guid("E1902A57-AA8C-4E11-BF3F-B3D881659652");
		public static readonly Guid CreateConcreteMaterialDiagramCommandGuid = new Guid("1E44741B-EE84-4756-A6AB-6D20E04C6306");
		public static readonly Guid CreateCutCornerCommandGuid = new Guid("1128C434-81A9-4F9B-A63F-59CD154B7A2C");
		public static readonly Guid CreateDappedEndCommandGuid = new Guid("DD4DC2B8-D5A5-4D31-B7EE-E00906685AA5");
		public static readonly Guid CreateDiaphragmCommandGuid = new Guid("8EBCD45E-9AE0-414D-8A68-B8858742AC1A");
		public static readonly Guid CreateFixingDeviceCommandGuid = new Guid("EC790675-7556-4CE0-B708-3CCD50E9C217");
		public static readonly Guid CreateFrameJointCommandGuid = new Guid("FA92BC0A-0A9B-4CC9-96E8-A4730702845C");
		public static readonly Guid CreateGroupOfStirrupsCommandGuid = new Guid("ED2F817B-A276-4835-8A0A-349678326AC5");
		public static readonly Guid CreateGroupReinfBarsCommandGuid = new Guid("CC7E3EB9-BEB5-44FC-BAF2-171F97D4D57A");
		public static readonly Guid CreateHangingCommandGuid = new Guid("5767FA83-89E8-434A-AC2C-C0EFF281CD1E");
		public static readonly Guid CreateHaunchCommandGuid = new Guid("D1A6F64C-24A6-4044-AD2A-5A8FECA1C6E4");
		public static readonly Guid CreateInclinedReinfBarCommandGuid = new Guid("5443DC61-35A6-43F0-9ADD-8E4C8C44A1A8");
		public static readonly Guid CreateInternalForceCommandGuid = new Guid("A2AB1929-5FB0-4BBE-8039-29779F3F8A07");
		public static readonly Guid CreateLineLoadCommandGuid = new Guid("6D212B11-2E01-49F9-9732-9B4681C3D9F1");
		public static readonly Guid CreateLineSupportCommandGuid = new Guid("4293BAF4-88D5-4367-BB11-3DD0949794E1");
		public static readonly Guid CreateLoadCaseCommandGuid = new Guid("C5B71404-3308-4BB2-B198-40A355CAB103");
		public static readonly Guid CreateMaterialDiagramCommandGuid = new Guid("73B03442-65FB-4F36-BF1A-C699AEA83B8A");
		public static readonly Guid CreateMaterialPrestressingDiagramCommandGuid = new Guid("0D8A1463-2956-4620-912C-BDB993219E6C");
		public static readonly Guid CreateMember1DCommandGuid = new Guid("82450F5D-B0CE-4063-B77A-6183D51323AD");
		public static readonly Guid CreateOpeningCommandGuid = new Guid("3EA9C3B1-F42A-4AFB-B56D-97225CAE139E");
		public static readonly Guid CreatePartiallyLoadedAreaCommandGuid = new Guid("FDBE5C50-6B38-4409-AFE7-0D151DB88E4F");
		public static readonly Guid CreatePointLoadCommandGuid = new Guid("6F7B6688-17FA-40A2-8DDE-9B257A249854");
		public static readonly Guid CreatePointSupportCommandGuid = new Guid("80058A1C-7229-41B8-9B19-695E17233877");
		public static readonly Guid CreatePointSupportDistributedCommandGuid = new Guid("13AA6C4B-9C9F-4991-8FA4-E26A308C9C7B");
		public static readonly Guid CreatePrestressingTendonCommandGuid = new Guid("46F168DD-7395-4F1B-B096-8B20EDA2ACAA");
		public static readonly Guid CreateRectBearingPlateCommandGuid = new Guid("248B00D0-E582-4BBD-8B7C-89DB2ECC6C65");
		public static readonly Guid CreateReinfAroundDeviceCommandGuid = new Guid("2A80CE13-3F89-47E0-B4E2-9CE6B223AEB9");
		public static readonly Guid CreateReinfAroundOpeningCommandGuid = new Guid("094CF804-5A8A-4FF0-B2C1-07595172AB7F");
		public static readonly Guid CreateReinforcementNetWholeWallCommandGuid = new Guid("80E09930-89D4-4510-893D-A9C6F7537446");
		public static readonly Guid CreateSingleReinfBarCommandGuid = new Guid("12663FCD-A0A6-4820-B739-7F549E6F61A4");
		public static readonly Guid CreateSlabCutRectCommandGuid = new Guid("826DA2D1-F664-48CA-87C6-64EA90BAAE00");
		public static readonly Guid CreateSurfaceLoadCommandGuid = new Guid("8BA54791-3D01-49B2-AEB6-914E3590A03B");
		public static readonly Guid CreateWallCommandGuid = new Guid("EF2CDCF3-C757-4355-96B3-763FEF7AF33F");
	}
}
