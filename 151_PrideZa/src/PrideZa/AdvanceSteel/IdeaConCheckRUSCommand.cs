/*
 * Registers the ConCheckRUS command, which runs the shared connection-check export with the RUS
 * design code passed to the base constructor.
 */
using SyneLin.WsLibCssService;
using AdRuntime = Autodesk.AdvanceSteel.Runtime;

namespace PrideZa.AdvanceSteel
{
    public class IdeaConCheckRUSCommand : IdeaConCheckCmdBase
    {
        public IdeaConCheckRUSCommand() : base(CodeType.RUS)
        {
        }


        [AdRuntime.CommandMethod("TEST_GROUP", "ConCheckRUS", "ConCheckRUS", AdRuntime.CommandFlags.Redraw | AdRuntime.CommandFlags.Session)]
        public void Create()
        {
            Export();
        }

    }
}
