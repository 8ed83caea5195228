using System;

using SyneLin.OpenModel.Connection;
using PrideZa.Plugin;
using PrideZa.Store.States;

namespace SybeZo
{
    /// <summary>
    /// Conversion between application and IDEA plugin server message type
    /// </summary>
    static class ServerType
    {
        /// <summary>
        /// Converts IDEA plugin server message type to application message type
        /// </summary>
        public static SelectedItemType Convert(this RequestedItemsType type)
        {
            switch(type)
            {
                // Both member request kinds collapse to Members, so converting back loses
                // MemberWithConnections unless the caller passes bulkSelection.
                case RequestedItemsType.MemberWithConnections:
                case RequestedItemsType.Members:
                    return SelectedItemType.Members;
                case RequestedItemsType.Connections:
                    return SelectedItemType.Connections;
                default:
                    // Any plugin request type without an application counterpart is rejected
                    // rather than mapped to a default.
                    throw new ArgumentOutOfRangeException(nameof(type));
            }
        }

        /// <summary>
        /// Converts application message type to IDEA plugin server message type
        /// </summary>
        public static RequestedItemsType Convert(this SelectedItemType type, bool bulkSelection = false)
        {
            switch (type)
            {
                case SelectedItemType.Members:
                    // Members maps to MemberWithConnections only for a bulk selection; a plain
                    // selection requests members alone.
                    return bulkSelection ? RequestedItemsType.MemberWithConnections : RequestedItemsType.Members;
                case SelectedItemType.Connections:
                    return RequestedItemsType.Connections;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type));
            }
        }
    }
}
