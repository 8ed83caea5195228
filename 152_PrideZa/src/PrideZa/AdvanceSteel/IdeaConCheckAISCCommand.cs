/*
 * Registers the ConCheckAISC Advance Steel command, which runs the inherited RunCheck on a base
 * class set up with CodeType.AISC.
 */
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using PrideZa.Plugin;


namespace PrideZa.AdvanceSteel
{
	public class IdeaConCheckAISCCommand : IdeaConCheckCmdBase
	{
		public IdeaConCheckAISCCommand() : base(SyneLin.WsLibCssService.CodeType.AISC)
		{
		}

		/// <summary>
		/// UsePickSet lets the command use objects the user selected before starting it.
		/// </summary>
		[CommandMethod("TEST_GROUP", "ConCheckAISC", "ConCheckAISC", CommandFlags.Public | CommandFlags.UsePickSet)]
		public void Create()
		{
			RunCheck();
		}
	}
}
