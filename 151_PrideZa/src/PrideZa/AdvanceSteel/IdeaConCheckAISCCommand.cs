/*
 * Registers the ConCheckAISC command, which runs the shared connection-check export with the AISC
 * design code passed to the base constructor.
 */
using SyneLin.WsLibCssService;
using AdRuntime = Autodesk.AdvanceSteel.Runtime;

namespace PrideZa.AdvanceSteel
{
    public class IdeaConCheckAISCCommand : IdeaConCheckCmdBase
    {
        public IdeaConCheckAISCCommand() : base(CodeType.AISC)
        {
        }


        [AdRuntime.CommandMethod("TEST_GROUP", "ConCheckAISC", "ConCheckAISC", AdRuntime.CommandFlags.Redraw | AdRuntime.CommandFlags.Session)]
        public void Create()
        {
            Export();
        }

    }
}
