using System;
using System.Windows;
using System.Windows.Controls;

using System.Globalization;
using Telerik.Windows.Controls;
using PrideZa.ViewModels;
using PrideZa.Store.States;

namespace PrideZa.Views
{
	/// <summary>
	/// Converts ProjectItem/ProjectGroup to old style context menu, may be for de Look.
	/// </summary>
	public class ContextMenuConverter : System.Windows.Data.IValueConverter
	{
		public ContextMenuConverter()
		{
		}

		/// <summary>
		/// Context menu for connection group node
		/// </summary>
		public RadContextMenu ConnectionGroupMenu { get; set; }

		/// <summary>
		/// Context menu for connection node
		/// </summary>
		public RadContextMenu ConnectionItemMenu { get; set; }

		/// <summary>
		/// Context menu for substructure group node
		/// </summary>
		public RadContextMenu SubstructureGroupMenu { get; set; }

		/// <summary>
		/// Context menu for substructure node
		/// </summary>
		public RadContextMenu SubstructureItemMenu { get; set; }

		#region IValueConverter
		/// <summary>
		/// Converts value to acocioted context menu
		/// </summary>
		/// <param name="value">ProjectItem or ProjectGroup</param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// A group and an item of the same type get different menus, so groups are tested first
			// and each kind keeps its own pair of properties.
			if (value is ProjectGroup group)
			{
				// Only Connection and Substructure groups have menus; any other type falls through
				// to null.
				switch (group.Type)
				{
					case SelectedItemType.Connection:
						return ConnectionGroupMenu;
					case SelectedItemType.Substructure:
						return SubstructureGroupMenu;
				}
			}
			else if (value is ProjectItem item)
			{
				// Items of any type other than Connection or Substructure fall through to null,
				// leaving the node without a context menu.
				switch (item.Type)
				{
					case SelectedItemType.Connection:
						return ConnectionItemMenu;
					case SelectedItemType.Substructure:
						return SubstructureItemMenu;
				}
			}
			// Null is also returned for values that are neither a group nor an item, and for a
			// menu property left unset.
			return null;
		}


		public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Menus are chosen one way only; binding back from a menu to an item is not possible.
			throw new NotSupportedException();
		}
		#endregion
	}
}
