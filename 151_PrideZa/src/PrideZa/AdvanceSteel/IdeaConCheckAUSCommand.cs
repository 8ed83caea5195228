/*
 * Registers the ConCheckAUS command, which runs the shared connection-check export with the AS4100
 * design code passed to the base constructor.
 */
using SyneLin.WsLibCssService;
using AdRuntime = Autodesk.AdvanceSteel.Runtime;

namespace PrideZa.AdvanceSteel
{
    public class IdeaConCheckAUSCommand : IdeaConCheckCmdBase
    {
        public IdeaConCheckAUSCommand() : base(CodeType.AS4100)
        {
        }


        [AdRuntime.CommandMethod("TEST_GROUP", "ConCheckAUS", "ConCheckAUS", AdRuntime.CommandFlags.Redraw | AdRuntime.CommandFlags.Session)]
        public void Create()
        {
            Export();
        }

    }
}
