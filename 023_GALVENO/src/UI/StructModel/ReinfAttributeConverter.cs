/*
 * Binds to the reinforcement type held in an object's structural reinforcement attribute. Convert
 * reads the type and remembers the source object. ConvertBack writes the edited type into that
 * remembered object and returns the object, so it relies on an earlier Convert.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using CI.DataModel;
using GALVENO.Services.Common;

namespace GALVENO.UI.StructModel
{
	public class ReinfAttributeConverter : IValueConverter
	{
		private IMemberAttributes ma;

		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value is IMemberAttributes)
			{
				this.ma = value as IMemberAttributes;

				if (this.ma.HasAttribute<IStructuralReinforcementAttribute>())
				{
					return this.ma.GetAttribute<IStructuralReinforcementAttribute>().ReinforcementType;
				}
			}
			// DoNothing leaves the bound target unchanged when the value carries no reinforcement
			// attribute.
			return Binding.DoNothing;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (this.ma != null)
			{
				if (this.ma.HasAttribute<IStructuralReinforcementAttribute>())
				{
					// A value that isn't an IReinforcementType is stored as null.
					this.ma.GetAttribute<IStructuralReinforcementAttribute>().ReinforcementType = value as IReinforcementType;
				}
				return this.ma;
			}

			return DependencyProperty.UnsetValue;
		}

		#endregion IValueConverter Members
	}
}
