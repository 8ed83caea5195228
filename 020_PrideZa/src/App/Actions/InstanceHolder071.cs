using System;

namespace App.Actions
{
    /// <summary>
    /// The id of the container that holds the items of a type (the storage keys its containers by
    /// the item type's GUID).
    /// </summary>
    internal static class InstanceHolder071
    {
        internal static Guid Invoke(Type itemType)
        {
            return itemType.GUID;
        }
    }
}
