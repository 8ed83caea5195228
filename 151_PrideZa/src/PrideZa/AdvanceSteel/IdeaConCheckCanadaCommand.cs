/*
 * Registers the ConCheckCISC command, which runs the shared connection-check export with the CAN
 * design code passed to the base constructor.
 */
using SyneLin.WsLibCssService;
using AdRuntime = Autodesk.AdvanceSteel.Runtime;

namespace PrideZa.AdvanceSteel
{
    public class IdeaConCheckCanadaCommand : IdeaConCheckCmdBase
    {
        public IdeaConCheckCanadaCommand() : base(CodeType.CAN)
        {
        }


        [AdRuntime.CommandMethod("TEST_GROUP", "ConCheckCISC", "ConCheckCISC", AdRuntime.CommandFlags.Redraw | AdRuntime.CommandFlags.Session)]
        public void Create()
        {
            Export();
        }

    }
}
