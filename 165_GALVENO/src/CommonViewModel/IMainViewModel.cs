/*
 * Declares the main view model's contract: three events for running handlers and for starting or
 * finishing services, plus the selected element, the active input handler, the active service
 * command and the ribbon tab index.
 */
using GALVENO.HandlerBase;
using System;

namespace GALVENO.CommonViewModel
{
    public interface IExecuteCommandEventHandler
    {
        event EventHandler ExecuteHandlerCommand;
        event EventHandler ExecuteServiceCommand;
        event EventHandler FinishServiceCommand;
    }

    public interface IMainViewModel : IExecuteCommandEventHandler
    {
        object SelectedElement { get; }
        IInputHandler ActiveInputHandler { get; set; }
        CommonServices.ServiceCommandBase ActiveServiceBaseCommand { get; }
        int SelectedRibbonTabIndex { get; set; }
    }
}
