/*
 * Exposes a view model's data wrapper, setup wrapper, recorder, beam list and child tasks keyed by
 * TaskIdent, all read-only.
 */
using SyneLin.Common.PlugIn;
using SyneLin.Common;
using SyneLin.WsBase;
using System.Collections.Generic;

namespace ConModeler.ConnectionPlugIn
{
    public interface IConnectionEditorVM
    {
        IWrController<ConnectionDataContract> Wrapper { get; }

        ConnectionDrawingSetupWr SetupWrapper { get; }

        IWrDataRecorder Recorder { get; }

        DiViewModelList<BeamVM> Beams { get; }

        Dictionary<TaskIdent, IVMControllerChild> ChildTasks { get; }
    }
}
