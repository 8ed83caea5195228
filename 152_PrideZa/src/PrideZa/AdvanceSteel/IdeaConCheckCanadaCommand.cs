/*
 * Registers the ConCheckCISC Advance Steel command, which runs the inherited RunCheck on a base
 * class set up with CodeType.CANADA.
 */
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using PrideZa.CADCommon;
using PrideZa.Plugin;
using System.Xml.Serialization;
using Autodesk.AdvanceSteel.ConstructionTypes;
using Autodesk.AdvanceSteel.Geometry;
using SyneLin.OpenModel;

namespace PrideZa.AdvanceSteel
{
	public class IdeaConCheckCanadaCommand : IdeaConCheckCmdBase
	{
		public IdeaConCheckCanadaCommand() : base(SyneLin.WsLibCssService.CodeType.CANADA)
		{
		}

		/// <summary>
		/// The typed command name is ConCheckCISC, not the class or enum name; UsePickSet lets it
		/// use objects selected beforehand.
		/// </summary>
		[CommandMethod("TEST_GROUP", "ConCheckCISC", "ConCheckCISC", CommandFlags.Public | CommandFlags.UsePickSet)]
		public void Create()
		{
			RunCheck();
		}
	}
}
