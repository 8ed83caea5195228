using System;

namespace SyneLin.Common
{
    /// <summary>
    /// What happened to one item of a wrapper collection (<see cref="IDiWrapperCollection"/>).
    /// </summary>
    public class DiCollectionChangedArgs : EventArgs
    {
        public enum eAction
        {
            New,
            Delete,
            Modify,
            Replace,
        }

        public DiCollectionChangedArgs(eAction action, int idItem)
        {
            Action = action;
            IdItem = idItem;
        }

        public eAction Action { get; private set; }

        /// <summary>Id of the item the action concerns.</summary>
        public int IdItem { get; private set; }
    }
}
