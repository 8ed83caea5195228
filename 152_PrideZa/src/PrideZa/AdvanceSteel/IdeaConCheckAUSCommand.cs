/*
 * Registers the ConCheckAUS Advance Steel command, which runs the inherited RunCheck on a base
 * class set up with CodeType.AUS.
 */
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using PrideZa.Plugin;


namespace PrideZa.AdvanceSteel
{
  public class IdeaConCheckAUSCommand : IdeaConCheckCmdBase
  {
    public IdeaConCheckAUSCommand() : base(SyneLin.WsLibCssService.CodeType.AUS)
    {
    }

    /// <summary>
    /// UsePickSet lets the command use objects the user selected before starting it.
    /// </summary>
    [CommandMethod("TEST_GROUP", "ConCheckAUS", "ConCheckAUS", CommandFlags.Public | CommandFlags.UsePickSet)]
    public void Create()
    {
      RunCheck();
    }
  }
}
