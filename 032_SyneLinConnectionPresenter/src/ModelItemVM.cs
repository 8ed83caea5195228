/*
 * Base for view models that wrap a model item and answer ContainerID, Id, Name and CompareTo from
 * it, so the view model reports the wrapped item's identity; Modify and NotifyAllChanges throw.
 */
using System;
using CI.DataModel;

namespace SyneLin.ConnectionPresenter
{
    /// <summary>
    /// Model itemVM
    /// </summary>
    public abstract class ModelItemVM : IModelItem
    {
        private readonly IModelItem item;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="item">Please provide item</param>
        protected ModelItemVM(IModelItem item)
        {
            this.item = item;
        }

        #region IModelItem

        /// <inheritdoc />
        public Guid ContainerID => this.item.ContainerID;

        /// <inheritdoc />
        public int Id
        {
            get => this.item.Id;
            // Assignments to Id and Name are ignored, so both always read back from the wrapped
            // item.
            set
            {
            }
        }

        /// <inheritdoc />
        public string Name
        {
            get => this.item.Name;
            set
            {
            }
        }

        /// <inheritdoc />
        public int CompareTo(object obj)
        {
            // The argument is forwarded as is, so comparing two view models hands a ModelItemVM to
            // the wrapped item's CompareTo.
            return this.item.CompareTo(obj);
        }

        /// <inheritdoc />
        public void Modify()
        {
            throw new NotImplementedException();
        }

        /// <inheritdoc />
        public void NotifyAllChanges()
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
