/*
 * Registers the ConCheckCHN command, which runs the shared connection-check export with the CHN
 * design code passed to the base constructor.
 */
using SyneLin.WsLibCssService;
using AdRuntime = Autodesk.AdvanceSteel.Runtime;

namespace PrideZa.AdvanceSteel
{
    public class IdeaConCheckCHNCommand : IdeaConCheckCmdBase
    {
        public IdeaConCheckCHNCommand() : base(CodeType.CHN)
        {
        }


        [AdRuntime.CommandMethod("TEST_GROUP", "ConCheckCHN", "ConCheckCHN", AdRuntime.CommandFlags.Redraw | AdRuntime.CommandFlags.Session)]
        public void Create()
        {
            Export();
        }

    }
}
