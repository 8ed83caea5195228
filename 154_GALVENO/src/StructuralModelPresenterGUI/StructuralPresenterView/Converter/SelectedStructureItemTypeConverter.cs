/*
 * Maps a selected structural item to a type label from the Strings resources. Design members,
 * points, connection points and substructures are tested in that order. A list whose items are all
 * substructures takes the label of its first item, and any other list gives an empty string. A
 * value that is not a list is read as a ConnectedMemberType, and only Beam and Column have labels.
 */
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace GALVENO.StructuralModelPresenterGUI.StructuralPresenterView.Converter
{
	public class SelectedStructureItemTypeConverter : IValueConverter
	{
		static IValueConverter instance = null;

		public static IValueConverter Instance
		{
			get { return instance ?? (instance = new SelectedStructureItemTypeConverter()); }
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value is CI.Common.CheckMember.IDesignMember)
			{
				return Strings.GENERAL_01;
			}
			else if (value is IPoint3D)
			{
				return Strings.GENERAL_02;
			}
			else if (value is IConnectionPoint)
			{
				return Strings.GENERAL_03;
			}
			else if (value is ISubStructure)
			{
				return Strings.GENERAL_05;
			}

			// The `as` cast gives null for anything that is not a list, which sends the value to
			// the enum branch below.
			System.Collections.IList connected = value as System.Collections.IList;
			if (connected != null)
			{
				if (connected.Count > 0)
				{
					// The first item is a substructure here, so the call returns the substructure
					// label.
					if (connected is IList<ISubStructure> || connected.Cast<object>().All(item => item is ISubStructure))
						return Convert(connected[0], targetType, parameter, culture);
				}
			}
			else
			{
				// Non-list values must box a ConnectedMemberType for this unboxing cast to
				// succeed.
				switch ((ConnectedMemberType)value)
				{
					case ConnectedMemberType.Beam: return Strings.GENERAL_04;
					case ConnectedMemberType.Column: return Strings.GENERAL_05;
					// Enum values other than Beam and Column get no label.
					default: return string.Empty;
				}

			}

			return string.Empty;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Labels cannot be mapped back to items, so only one-way bindings work.
			throw new NotSupportedException();
		}
	}
}
