using System;

namespace SyneLin.Connections
{
	/// <summary>
	/// The ids of the connection's script commands: an operation's CommandId tells which command
	/// made it, and the command factory resolves the command and its data under the id's string.
	/// A command whose class names its Guid has that id; the others have ids of their own.
	/// </summary>
	public static class ConnectionCmdTypes
	{
		public static readonly Guid AddedMemberCommandGuid = new Guid("3CE9C88A-CD51-45AC-977D-DC7D8CC5A8E9");
		public static readonly Guid BeamSegmentStubCommandGuid = new Guid("83C27482-8F8F-41EC-BCE0-671185A207FF");
		public static readonly Guid CleatCommandGuid = new Guid("00B6EF0E-161A-4268-9AE4-AB2E5AF95F0D");
		public static readonly Guid ColumnWidenerCommandGuid = new Guid("5DAFB6DE-A1F3-4014-BE62-B384C30E8F78");
		public static readonly Guid ConnectorGridCommandGuid = new Guid("05295ABC-1B38-4B60-8F10-77900BEE773B");
		public static readonly Guid CreateBasePlateCommandGuid = new Guid("E3C696EA-D3FC-4EAB-A83F-98C285F648F6");
		public static readonly Guid CreateRibCommandGuid = new Guid("3F3DB672-E922-4518-8B95-5292D1F2EA42");
		public static readonly Guid CreateSegmentCommandGuid = new Guid("38A4A4EA-EFFB-4261-AF26-1168083FCB0E");
		public static readonly Guid CreateSpliceCommandGuid = new Guid("7D253366-C8D2-45FF-A8EC-9CD87B331DAA");
		public static readonly Guid CutBeamByBeamCommandGuid = new Guid("9186DFBF-83FF-4C86-B8DD-C788758C3CDC");
		public static readonly Guid CutBeamCommandGuid = new Guid("D7A16CED-7EB8-403B-8E34-EEB07C3B0689");
		public static readonly Guid CutPlateCommandGuid = new Guid("3B437CB7-BC91-46D5-9D47-3574883A1905");
		public static readonly Guid DissipativeZoneCommandGuid = new Guid("7EB52CB1-9C38-4991-ABB8-ACF014069BC0");
		public static readonly Guid EndPlateCommandGuid = new Guid("0264A191-2E1F-4594-8015-893796631A37");
		public static readonly Guid EndPlateOnFlangesCommandGuid = new Guid("9218F867-A78B-4B6A-B162-641A127D3F0E");
		public static readonly Guid FinPlateCommand2Guid = new Guid("C203478E-301D-4DCB-965D-3C239F07CE45");
		public static readonly Guid FinPlateCommandGuid = new Guid("537C4CD0-1E37-4220-965E-A395983181C0");
		public static readonly Guid GeneralPlateCommandGuid = new Guid("C981F54C-29C2-4D3A-85CF-E0EF519851AE");
		public static readonly Guid GeneralWeldCommandGuid = new Guid("044C433A-E99A-460E-9947-1F7E48EF64EF");
		public static readonly Guid GussetCommand3Guid = new Guid("70E64EB8-12AE-47E4-88A8-A1CDD6633F0A");
		public static readonly Guid GussetCommandGuid = new Guid("CD375EE9-78BD-434C-B4D6-5D910908A1B4");
		public static readonly Guid GussetPlateCommandGuid = new Guid("A456C3DB-819B-4BCB-910B-5D6DA60B8F74");
		public static readonly Guid LineSupportCommandGuid = new Guid("87FECB47-20EC-4B2F-A8BD-F082FE932F9C");
		public static readonly Guid MemberAddedMemberCommandGuid = new Guid("BB55BABE-3FE4-428D-BFC4-F46578304F92");
		public static readonly Guid MemberCutBeamCommandGuid = new Guid("0A04D6FA-6A18-4DC6-B4E6-239EEF1A650B");
		public static readonly Guid MemberCutPlateCommandGuid = new Guid("B9521C2A-6FD8-415B-8BC7-02E61A5A7086");
		public static readonly Guid MemberGeneralWeldCommandGuid = new Guid("75D6B782-3E52-4229-B01A-59C9FBB4D24B");
		public static readonly Guid MemberLongStiffenerCommandGuid = new Guid("4B33934B-ACF1-4366-A33E-104F71118CAF");
		public static readonly Guid MemberOpeningCommandGuid = new Guid("E6DB1CC3-BD85-44BD-A2F9-5C9949621F10");
		public static readonly Guid MemberTranStiffenerCommandGuid = new Guid("5B26839C-DDD5-4FA4-A00B-800973BE62DF");
		public static readonly Guid Plate2PlateCommandGuid = new Guid("7E7A8B32-AA0E-43B7-B4C5-3FB35F261D76");
		public static readonly Guid PlateOpeningCommandGuid = new Guid("547F0FF9-EC5E-49BF-AA5F-3267EA336D24");
		public static readonly Guid SolidCommandGuid = new Guid("C586FAD7-FF87-4FC4-A6D4-6DC80C8608BB");
		public static readonly Guid StiffenerCommandGuid = new Guid("7A88B0E9-C0D0-4EF8-8B52-BA3E48D76375");
		public static readonly Guid TimberConnectingPlateCommandGuid = new Guid("AC8EFCF7-460F-409D-9172-725A513B8717");
		public static readonly Guid TimberGussetPlateCommandGuid = new Guid("0D421ACD-43F9-41CE-BA9A-3F5648E7DC72");
		public static readonly Guid TonguePlateCommand2Guid = new Guid("685E4605-19D7-41D9-A503-AE537BA3E32D");
		public static readonly Guid TonguePlateCommandGuid = new Guid("E6D98D6D-65FF-4078-B658-7DDDEE215122");
		public static readonly Guid WorkPlaneCommandGuid = new Guid("152A067C-775E-440D-B9B9-6E2235F8BA74");
	}
}
