/*
 * Abstract controller base for the service that passes the Unity container to ControllerBase and
 * adds a PresentationManager property for derived managers to read and set.
 */
using GALVENO.CommonController;
using GALVENO.PresenterSetup.Setup;
using Presenter;
using StructuralModelPresenter;
using Unity;

using bim3Ditor.BL.Controller.DialogManagement;
using bim3Ditor.BL.Controller.Interface;
using bim3Ditor.BL.Controller.Manager;
using bim3Ditor.BL.Presenter.PresentationModel;

namespace GALVENO.Services.Common.ServiceOne.Controller
{
    public abstract class SeviceOneManagerBase : ControllerBase
    {
        public SeviceOneManagerBase(IUnityContainer container) : base(container)
        {
            
        }

        /// <summary>
        /// Nothing in this class assigns it, so it stays null until a derived class sets it.
        /// </summary>
        protected PresentationManager PresentationManager
        {
            get;
            set;
        }
    }
}
