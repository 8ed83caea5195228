/*
 * Extension methods that map between requested item kinds, selected item kinds and model interface
 * types. Mapping to SelectedItemType drops the single versus bulk distinction, so mapping back
 * restores it only through the bulkSelection flag, which defaults to false. Any unmapped value
 * throws ArgumentException with no message.
 */
using PrideZa.Store.States;
using System;
using GALVENO.StructModel.Structure;
using SyneLin.OpenModel;
using System.Windows;
using GALVENO.UI.Common.Events;
using PrideZa.Plugin;
using PrideZa.Store.Model;
using PrideZa.Store.Services;
using SyneLin.OpenModel.Connection;

namespace ValroTra
{
	internal static class QueueLoader
	{
		/// <summary>
		/// Both SingleConPoint and BulkSelection become ConPoint, so a round trip from
		/// BulkSelection returns SingleConPoint unless bulkSelection is passed as true.
		/// </summary>
		public static SelectedItemType Convert(this RequestedItemsType type)
		{
			switch (type)
			{
				case RequestedItemsType.SingleConPoint:
				case RequestedItemsType.BulkSelection:
					return SelectedItemType.ConPoint;
				case RequestedItemsType.Member:
					return SelectedItemType.Member;
				default:
					throw new ArgumentException();
			}
		}

		public static RequestedItemsType Convert(this SelectedItemType type, bool bulkSelection = false)
		{
			switch (type)
			{
				case SelectedItemType.ConPoint:
					return bulkSelection ? RequestedItemsType.BulkSelection : RequestedItemsType.SingleConPoint;
				case SelectedItemType.Member:
					return RequestedItemsType.Member;
				default:
					throw new ArgumentException();
			}
		}

		/// <summary>
		/// Compares for exact type equality, so only the interface types themselves match; a
		/// concrete class that implements IConnectionPoint throws.
		/// </summary>
		public static RequestedItemsType Convert(this Type type, bool bulkSelection = false)
		{
			if (type == typeof(IConnectionPoint))
			{
				return bulkSelection ? RequestedItemsType.BulkSelection : RequestedItemsType.SingleConPoint;
			}

			if (type == typeof(ISubStructure))
			{
				return RequestedItemsType.Member;
			}

			throw new ArgumentException();
		}
	}
}
