using System.Runtime.InteropServices;
using CI.ApplicationSettings.PreDesign;
using ConModeler.ConnectionPlugIn.LibCommand;
using SyneLin.Connections.Data;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// The operation that adds a solid block to the joint: placed as an added member is, of a
	/// cross-section or a custom outline, stored whole as 077's factory writes it through FromCM.
	/// </summary>
	[Guid("b2a109e7-a932-4eb5-8b4a-1fc884db24d6")]
	public class SolidLibCmd : LibCommandItem<SolidData>
	{
		/// <summary>The field that holds the solid's data.</summary>
		public const int SolidDataId = 1;

		public SolidLibCmd(IConnectionEditorContextProvider contextProvider)
			: base(contextProvider)
		{
		}

		public override void CreateMyDefine(LibItemDefine def)
		{
			def.AddGroupe(0, Properties.Resources.SolidMember, string.Empty);
			def.AddObject(SolidDataId, Properties.Resources.SolidMember, string.Empty, new SolidData());
		}

		public override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
		{
			return true;
		}

		public override void FromCM(LibItemData libData, SolidData cmdData, IConnectionEditorContext context)
		{
			libData.WriteObject(SolidDataId, cmdData);
		}

		public override void ToCM(SolidData cmdData, LibItemData libData, IConnectionEditorContext context)
		{
			AddedMemberCmd.CopyData(libData.ReadObject<SolidData>(SolidDataId), cmdData);
		}

		/// <summary>The solid's data comes whole from the link that adds it: there is nothing to default.</summary>
		public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings)
		{
		}

		public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true)
		{
		}
	}
}
