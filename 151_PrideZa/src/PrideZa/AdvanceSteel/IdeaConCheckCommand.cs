/*
 * Registers the ConCheck command, which runs the shared connection-check export with the EC3EN
 * design code passed to the base constructor.
 */
using AdRuntime = Autodesk.AdvanceSteel.Runtime;

namespace PrideZa.AdvanceSteel
{
    public class IdeaConCheckCommand : IdeaConCheckCmdBase
    {
        public IdeaConCheckCommand() : base(SyneLin.WsLibCssService.CodeType.EC3EN)
        {
        }


        [AdRuntime.CommandMethod("TEST_GROUP", "ConCheck", "ConCheck", AdRuntime.CommandFlags.Redraw | AdRuntime.CommandFlags.Session)]
        public void Create()
        {
            Export();
        }

    }
}
