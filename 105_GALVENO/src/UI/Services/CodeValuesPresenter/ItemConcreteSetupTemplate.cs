/*
 * Template that turns a stored value into display text; the enum version maps keys to labels and
 * returns an empty string for keys it lacks.
 */
using System.Collections.Generic;

namespace GALVENO.UI.Services.CodeValuesPresenter
{
	public abstract class ItemConcreteSetupTemplate
	{
		public abstract string GetValue(object value);
	}

	public class ItemConcreteSetupTemplateEnum : ItemConcreteSetupTemplate
	{
		IDictionary<object, string> enumValues;

		public ItemConcreteSetupTemplateEnum()
		{
			this.enumValues = new Dictionary<object, string>();
		}

		public void AddItem(object key, string description)
		{
			// Dictionary.Add throws ArgumentException on a duplicate key.
			this.enumValues.Add(key, description);
		}

		public override string GetValue(object value)
		{
			string result = string.Empty;
			// Keys are boxed, so a lookup matches only an equal value of the same type, such as
			// IntDiagCheckMethod.NuMM giving "NuMM".
			if (!this.enumValues.TryGetValue(value, out result))
				result = string.Empty;
			return result;
		}
	}
}
