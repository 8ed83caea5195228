using System;
using PropertyGrid.Interfaces;

namespace PropertyGrid.Atributes
{
	/// <summary>
	/// Validates what is typed into the grid item of the field it marks, by the rule of a predefined
	/// validator. The item sets the limits from its model (<see cref="MinValueAttribute"/>,
	/// <see cref="MaxValueAttribute"/>); a limit the validator doesn't give is no limit.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
	public class ValidateAttribute : Attribute
	{
		/// <param name="predefinedValidator">An <see cref="IPredefinedValidator"/> type.</param>
		public ValidateAttribute(Type predefinedValidator)
		{
			var predefined = (IPredefinedValidator)Activator.CreateInstance(predefinedValidator);
			this.ErrorMessage = predefined.ErrorMessage;
			this.ValidationClass = predefined.ValidationClass;
			this.MinValue = predefined.MinValue == null ? double.MinValue : Convert.ToDouble(predefined.MinValue);
			this.MaxValue = predefined.MaxValue == null ? double.MaxValue : Convert.ToDouble(predefined.MaxValue);
		}

		/// <summary>
		/// The message pattern: {0} the item's label, then for limits {1} the comparison, {2} the limit and
		/// {3} its unit.
		/// </summary>
		public string ErrorMessage { get; set; }

		public double MinValue { get; set; }

		public double MaxValue { get; set; }

		public IValidationClass ValidationClass { get; }

		/// <summary>
		/// The grid item validated, shown when the validation fails.
		/// </summary>
		public IItem Parent { get; set; }
	}
}
