using System;

namespace App.Actions
{
    /// <summary>
    /// The id of the container that holds the items of a type (the storage keys its containers by
    /// the item type's container id, ContainerStorage.GetContainerId).
    /// </summary>
    internal static class InstanceHolder071
    {
        internal static Guid Invoke(Type itemType)
        {
            return CI.DataModel.ContainerStorage.GetContainerId(itemType);
        }
    }
}
