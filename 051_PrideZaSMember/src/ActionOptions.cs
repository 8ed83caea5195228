using System.Reflection;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: reads a property's value from an object.</summary>
	internal static class ActionOptions
	{
		internal static object UpdateDirectory(PropertyInfo property, object source)
		{
			return property.GetValue(source);
		}
	}
}
