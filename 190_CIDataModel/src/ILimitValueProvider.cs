using System.Windows.Controls;
using System.Windows.Data;

namespace CI.DataModel
{
	/// <summary>
	/// Gives the rule that checks the values of a property.
	/// </summary>
	public interface ILimitValueProvider
	{
		/// <summary>Gets the rule for the property of the owner, or null where it has no limits.</summary>
		ValidationRule GetValidator(object propertyOwner, string propertyName, IValueConverter converter = null);
	}
}
