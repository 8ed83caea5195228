/*
 * Abstract base that keeps the handler controller given at construction and lets subclasses raise
 * DataModelChanged through OnDataModelChanged.
 */
using CI.DataModel.Tables.Features;
using GALVENO.HandlerBase;
using System;

namespace GALVENO.CommonController
{
    public abstract class PropertyControllerBase
    {
        private readonly IHandlerController handlerController;

        public PropertyControllerBase(IHandlerController handlerController)
        {
            this.handlerController = handlerController;
        }

        public event EventHandler DataModelChanged;

        protected virtual void OnDataModelChanged()
        {
            // Does nothing when nobody subscribes; listeners get this instance as sender and null
            // as the event arguments.
            DataModelChanged?.Invoke(this, null);
        }
    }
}
