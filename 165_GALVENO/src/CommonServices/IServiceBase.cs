/*
 * Declares the service contracts: a service that can start, a command that can refresh and run its
 * service, and a view model that activates, refreshes and deactivates its views.
 */
using CI.DataModel;
using Prism.Commands;
using Prism.Events;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;


namespace GALVENO.CommonServices
{
    public interface IServiceBase
    {
        void Start();
    }

    public interface IServiceCommand : ICommand
    {
        void Refresh();

        void ExecuteService();      
    }
}

namespace GALVENO.CommonServices
{
    public interface IServiceViewModel
    {
        void ActivateViews();

        void Refresh();

        void DeactivateViews();
    }
}
