using System.Linq;
using System.Runtime.InteropServices;
using CI.ApplicationSettings.PreDesign;
using ConModeler.ConnectionPlugIn.LibCommand;
using SyneLin.Connections.Data;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// The operation that adds a member to the joint (a stiffening member): its data is a member
	/// segment, stored whole as the links that add members write it (077's and 114's factories fill
	/// it through FromCM).
	/// </summary>
	[Guid("b068a170-134e-410b-abd3-f352f7a7eaba")]
	public class AddedMemberCmd : LibCommandItem<AddedMemberData>
	{
		/// <summary>The field that holds the member's data.</summary>
		public const int MemberDataId = 1;

		public AddedMemberCmd(IConnectionEditorContextProvider contextProvider)
			: base(contextProvider)
		{
		}

		public override void CreateMyDefine(LibItemDefine def)
		{
			def.AddGroupe(0, SyneLin.Connections.Properties.Resources.CmdName_AddedMemberHeader, string.Empty);
			def.AddObject(MemberDataId, Properties.Resources.StiffeningMember, string.Empty, new AddedMemberData());
		}

		public override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
		{
			return true;
		}

		public override void FromCM(LibItemData libData, AddedMemberData cmdData, IConnectionEditorContext context)
		{
			libData.WriteObject(MemberDataId, cmdData);
		}

		public override void ToCM(AddedMemberData cmdData, LibItemData libData, IConnectionEditorContext context)
		{
			CopyData(libData.ReadObject<AddedMemberData>(MemberDataId), cmdData);
		}

		/// <summary>The member's data comes whole from the link that adds it: there is nothing to default.</summary>
		public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings)
		{
		}

		public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true)
		{
		}

		/// <summary>Copies the stored data onto the command's shared data object, field by field.</summary>
		internal static void CopyData<T>(T from, T to)
		{
			foreach (var property in typeof(T).GetProperties().Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0))
			{
				property.SetValue(to, property.GetValue(from));
			}
		}
	}
}
