/*
 * Registers the ConCheckCHN Advance Steel command, which runs the inherited RunCheck on a base
 * class set up with CodeType.CHN.
 */
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using PrideZa.Plugin;

namespace PrideZa.AdvanceSteel
{
  public class IdeaConCheckCHNCommand : IdeaConCheckCmdBase
  {
    public IdeaConCheckCHNCommand() : base(SyneLin.WsLibCssService.CodeType.CHN)
    {
    }

    /// <summary>
    /// UsePickSet lets the command use objects the user selected before starting it.
    /// </summary>
    [CommandMethod("TEST_GROUP", "ConCheckCHN", "ConCheckCHN", CommandFlags.Public | CommandFlags.UsePickSet)]
    public void Create()
    {
      RunCheck();
    }
  }
}
