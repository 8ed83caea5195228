/*
 * Translates tree selection kinds and runtime model types into the request kinds that say what to
 * load, and back again. Connection points become a bulk or single load request depending on
 * bulkSelection, sub-structures always become a substructure load, and any other input throws
 * ArgumentOutOfRangeException.
 */
using PrideZa.Plugin;
using PrideZa.Store.States;
using System;

namespace ValroTra
{
	internal static class QueueContext
	{
		// convertion of Selected tree item type to coresponding request type
		public static RequestedItemsType Convert(this SelectedItemType type, bool bulkSelection = false)
			=> type switch
			{
				SelectedItemType.SubStructure => RequestedItemsType.LoadSubstructure,
				SelectedItemType.ConnectionPoint => bulkSelection ? RequestedItemsType.BulkLoadConnection : RequestedItemsType.LoadConnection
				, _ => throw new ArgumentOutOfRangeException(nameof(type))
			};
		/// <summary>
		/// Both connection request kinds map to ConnectionPoint, so the bulk flag is lost on the
		/// way back: ConnectionPoint with bulk true gives BulkLoadConnection, which returns
		/// ConnectionPoint.
		/// </summary>
		public static SelectedItemType Convert(this RequestedItemsType type)
			=> type switch
			{
				RequestedItemsType.LoadSubstructure => SelectedItemType.SubStructure,
				RequestedItemsType.LoadConnection => SelectedItemType.ConnectionPoint,
				RequestedItemsType.BulkLoadConnection => SelectedItemType.ConnectionPoint
				, _ => throw new ArgumentOutOfRangeException(nameof(type))
			};

        /// <summary>
        /// Matches by interface assignability with IConnectionPoint tested first, so a type
        /// implementing both interfaces yields a connection request rather than LoadSubstructure.
        /// </summary>
        public static RequestedItemsType Convert(this Type type, bool bulkSelection =false)
            => type switch
            {
                Type t when typeof(GALVENO.StructModel.Structure.IConnectionPoint).IsAssignableFrom(type) => bulkSelection ? RequestedItemsType.BulkLoadConnection : RequestedItemsType.LoadConnection,
                Type t when typeof(GALVENO.StructModel.Structure.ISubStructure).IsAssignableFrom(type) => RequestedItemsType.LoadSubstructure,
                _ => throw new ArgumentOutOfRangeException(nameof(type))
            };
    }
}
