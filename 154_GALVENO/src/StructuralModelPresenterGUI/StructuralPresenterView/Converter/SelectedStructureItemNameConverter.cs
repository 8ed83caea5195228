/*
 * Builds a display name for a selected structural item, for one-way WPF bindings. The value's type
 * is tested in a fixed order: a design member or connection point gives its Name, a Point3D gives
 * its Id, and a substructure gives its Name or a generated label. A one-item list is unwrapped by
 * calling Convert again on its item, and a list of several substructures gives a count label.
 * Anything else yields an empty string.
 */
using CI.Geometry3D;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using GALVENO.StructModel.Structure;
using CI.Common.CheckMember;

namespace GALVENO.StructuralModelPresenterGUI.StructuralPresenterView.Converter
{
	public class SelectedStructureItemNameConverter : IValueConverter
	{
		static IValueConverter instance = null;

		public static IValueConverter Instance
		{
			// The instance is created on the first read and reused afterwards.
			get { return instance ?? (instance = new SelectedStructureItemNameConverter()); }
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value is IDesignMember)
				return (value as IDesignMember).Name;
			if (value is Point3D)
				return (value as Point3D).Id.ToString();
			if (value is IConnectionPoint)
				return (value as IConnectionPoint).Name;
			if (value is ISubStructure)
			{
				// A null or empty Name falls back to the number, so SubStructureNo 3 shows as
				// ST_3.
				if (!string.IsNullOrEmpty((value as ISubStructure).Name))
					return (value as ISubStructure).Name;
				else
					return "ST_" + (value as ISubStructure).SubStructureNo;
			}
			else if (value is System.Collections.IList)
			{
				System.Collections.IList connected = value as System.Collections.IList;
				// An empty list skips this block and returns an empty string.
				if (connected.Count > 0)
				{
					// A list of several items that are not all substructures also ends in an empty
					// string.
					if (connected.Count == 1)
						return Convert(value: connected[0], targetType, parameter, culture);
					else if (connected is IList<ISubStructure> || connected.Cast<object>().All(item => item is ISubStructure))
						return "ST_" + connected.Count;
				}
			}

			return string.Empty;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Names cannot be turned back into items, so the binding must be one-way.
			throw new NotSupportedException();
		}
	}
}
