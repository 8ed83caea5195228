using System;

namespace SyneLin.Connections
{
	/// <summary>
	/// The ids of the connection's script commands: an operation's CommandId tells which command
	/// made it, and the command factory resolves the command and its data under the id's string.
	/// An operation's CommandId is its library command's Guid (CreateConnectionModelCommand turns
	/// the stored operation into command data through that library command and runs the command of
	/// the same id), so a command made by a library command has that command's Guid; the others
	/// have ids of their own.
	/// </summary>
	public static class ConnectionCmdTypes
	{
		public static readonly Guid AddedMemberCommandGuid = new Guid("b068a170-134e-410b-abd3-f352f7a7eaba");
		public static readonly Guid BeamSegmentStubCommandGuid = new Guid("eb8a86f6-89cc-4060-9cd1-82fc24eb5c1e");
		public static readonly Guid CleatCommandGuid = new Guid("460ce8c5-9f97-466c-8c32-a0607b4777e0");
		public static readonly Guid ColumnWidenerCommandGuid = new Guid("c95777e9-c5d6-4701-97ae-cc28a9bf7ad1");
		public static readonly Guid ConnectorGridCommandGuid = new Guid("484ca5b7-3b1d-47e0-af63-b4d37a508a9d");
		public static readonly Guid CreateBasePlateCommandGuid = new Guid("56f869bd-ee80-473a-ba50-ba63d11b1268");
		public static readonly Guid CreateRibCommandGuid = new Guid("6187c14e-2e64-42fd-b5f9-165e75cb5bac");
		public static readonly Guid CreateSegmentCommandGuid = new Guid("0efb645e-ff7c-4da6-bfa1-b7fc2e568c09");
		public static readonly Guid CreateSpliceCommandGuid = new Guid("57ec3f76-1c83-492e-b5b4-26973f28efe8");
		public static readonly Guid CutBeamByBeamCommandGuid = new Guid("bcae7b49-2eba-4cf0-824e-5254d24a37a5");
		public static readonly Guid CutBeamCommandGuid = new Guid("7d534c4a-65b2-4daa-9a38-b77979fef4e0");
		public static readonly Guid CutPlateCommandGuid = new Guid("d0873661-dd20-4aa0-bbe9-370df692caaa");
		public static readonly Guid DissipativeZoneCommandGuid = new Guid("7EB52CB1-9C38-4991-ABB8-ACF014069BC0");
		public static readonly Guid EndPlateCommandGuid = new Guid("e34a6399-a8cc-41d6-beeb-bbaaa2a81f6f");
		public static readonly Guid EndPlateOnFlangesCommandGuid = new Guid("7f1c1f04-51ec-422b-ba60-bcae72adcd16");
		public static readonly Guid FinPlateCommand2Guid = new Guid("1f8d42a4-4b1f-443f-877f-05c106305bd6");
		public static readonly Guid FinPlateCommandGuid = new Guid("83c24564-2dc5-44b6-91a3-e117a2382c87");
		public static readonly Guid GeneralPlateCommandGuid = new Guid("a7418c52-367a-4a88-91f6-d163335400aa");
		public static readonly Guid GeneralWeldCommandGuid = new Guid("48eaad94-b6f8-4102-a466-3c32db68b329");
		public static readonly Guid GussetCommand3Guid = new Guid("541bb4fd-11b1-4782-a88b-6c057e61ed5c");
		public static readonly Guid GussetCommandGuid = new Guid("d585d285-627c-4552-8c5d-b2f507f991d5");
		public static readonly Guid GussetPlateCommandGuid = new Guid("56fef089-6b7e-47c9-81b7-9023c82b5e76");
		public static readonly Guid LineSupportCommandGuid = new Guid("87FECB47-20EC-4B2F-A8BD-F082FE932F9C");
		public static readonly Guid MemberAddedMemberCommandGuid = new Guid("BB55BABE-3FE4-428D-BFC4-F46578304F92");
		public static readonly Guid MemberCutBeamCommandGuid = new Guid("0A04D6FA-6A18-4DC6-B4E6-239EEF1A650B");
		public static readonly Guid MemberCutPlateCommandGuid = new Guid("B9521C2A-6FD8-415B-8BC7-02E61A5A7086");
		public static readonly Guid MemberGeneralWeldCommandGuid = new Guid("75D6B782-3E52-4229-B01A-59C9FBB4D24B");
		public static readonly Guid MemberLongStiffenerCommandGuid = new Guid("4B33934B-ACF1-4366-A33E-104F71118CAF");
		public static readonly Guid MemberOpeningCommandGuid = new Guid("E6DB1CC3-BD85-44BD-A2F9-5C9949621F10");
		public static readonly Guid MemberTranStiffenerCommandGuid = new Guid("5B26839C-DDD5-4FA4-A00B-800973BE62DF");
		public static readonly Guid Plate2PlateCommandGuid = new Guid("b74c799e-51b0-4f57-8017-1721e6110221");
		public static readonly Guid PlateOpeningCommandGuid = new Guid("041ca0f5-7c16-44d2-840a-5b21d550b54f");
		public static readonly Guid SolidCommandGuid = new Guid("b2a109e7-a932-4eb5-8b4a-1fc884db24d6");
		public static readonly Guid StiffenerCommandGuid = new Guid("6dcb734a-a964-4a82-94b7-1e80b7431d46");
		public static readonly Guid TimberConnectingPlateCommandGuid = new Guid("059fd5aa-8ba8-4de3-9a5e-16659a2f1d6c");
		public static readonly Guid TimberGussetPlateCommandGuid = new Guid("d4bf0fcb-30b0-4c9d-9d1c-36ea28671940");
		public static readonly Guid TonguePlateCommand2Guid = new Guid("d6e74e67-a252-4bf9-8148-7c115cb1adf5");
		public static readonly Guid TonguePlateCommandGuid = new Guid("a2b89329-ece7-4e70-b814-93d51ee922e6");
		public static readonly Guid WorkPlaneCommandGuid = new Guid("42bcf790-dd87-4774-a8cf-9c7fa26f509a");
	}
}
