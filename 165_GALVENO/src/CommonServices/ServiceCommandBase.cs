/*
 * Base command that drives a service through its view model. Executing activates the views, starts
 * the optional service and then refreshes; finishing deactivates the views.
 */
using CI.Common;
using CI.DataModel;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using System.Windows;
using CI.GraphicModel;
using System.Windows.Controls;
using PrideZa.Settings;
using Unity;
using IIdeaContainer = Unity.IUnityContainer;

namespace GALVENO.CommonServices
{
    /// <summary>
    /// General service command base class. Implements execute and finish logic of service
    /// </summary>
    public abstract class ServiceCommandBase : CommandBase, IServiceCommand
    {
        #region Ctor

        /// <summary>
        /// Passes a null service, so ExecuteService only activates and refreshes.
        /// </summary>
        public ServiceCommandBase(IIdeaContainer container, IServiceViewModel serviceViewModel) : this(container, serviceViewModel, null)
        {
        }

        public ServiceCommandBase(IIdeaContainer container, IServiceViewModel serviceViewModel, IServiceBase service)
        {
            Container = container;
            ServiceViewModel = serviceViewModel;
            Service = service;
        }

        #endregion Ctor

        protected IIdeaContainer Container { get; private set; }

        protected IServiceViewModel ServiceViewModel { get; private set; }

        protected IServiceBase Service { get; private set; }

        public virtual void Refresh()
        {
            ServiceViewModel.Refresh();
        }

        /// <summary>
        /// Start runs after ActivateViews and before Refresh, so the refresh reflects what the
        /// service set up. The view model must not be null, because Refresh, ExecuteService and
        /// FinishService all call it without a check.
        /// </summary>
        public virtual void ExecuteService()
        {
            ServiceViewModel.ActivateViews();

            if (Service != null)
                Service.Start();

            ServiceViewModel.Refresh();
        }

        public virtual void FinishService()
        {
            ServiceViewModel.DeactivateViews();
        }
    }
}
