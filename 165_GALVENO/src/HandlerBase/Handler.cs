/*
 * Base of all handlers, holding the controller and the optional container storage they work with.
 * EndAction and CancelAction both report completion to the controller and return focus to the
 * viewport, while Execute does nothing until it is overridden.
 */
using CI.DataModel;

using CI.Geometry3D;
using System.Windows;
using PrideZa.BasicTypes;
using Prism.Mvvm;

namespace GALVENO.HandlerBase
{
    /// <summary>
    /// Contains the abstract implementation of a handler.
    /// </summary>
    public abstract class Handler
    {
        private IHandlerController handlerController;
        private IContainerStorage containerStorage;

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="handlerController"></param>
        public Handler(IHandlerController handlerController)
            : this(handlerController, null)
        {
            this.handlerController = handlerController;
        }
        public Handler(IHandlerController handlerController, IContainerStorage containerStorage)
        {
            this.handlerController = handlerController;
            this.containerStorage = containerStorage;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Property - Indicates particular handler controller instance.
        /// </summary>
        public IHandlerController HandlerController
        {
            get
            {
                return this.handlerController;
            }

            set
            {
                this.handlerController = value;
            }
        }

        /// <summary>
        /// Read-only after construction, unlike HandlerController, which can be replaced.
        /// </summary>
        protected IContainerStorage ContainerStorage
        {
            get
            {
                return this.containerStorage;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Fires when EndAction is invoked.
        /// </summary>
        public virtual void EndAction()
        {
            // Both end paths pass true to NotifyOnComplete, so the controller is not told here
            // whether the action finished or was cancelled.
            HandlerController.NotifyOnComplete(true);
            FocusToViewport();
        }

        /// <summary>
        /// Fires when CancelAction is invoked.
        /// </summary>
        public virtual void CancelAction()
        {
            HandlerController.NotifyOnComplete(true);
            FocusToViewport();
        }

        /// <summary>
        /// Fires when the handler is executed.
        /// </summary>
        public virtual void Execute()
        {
        }

        #endregion

        #region Additional

        protected void FocusToViewport()
        {
            HandlerController.Viewport.Focus();
        }

        protected void SetPropertyViewData(ElementBase propertyData)
        {
            // A null argument leaves the current property view content unchanged.
            if (propertyData != null)
            {
                HandlerController.PropertyObjectDataContext = propertyData;
            }
        }
        #endregion
    }
}
