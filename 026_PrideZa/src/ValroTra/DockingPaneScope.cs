using System.Reflection;

namespace ValroTra
{
	/// <summary>A holder of the project service: Reads a property's value.</summary>
	internal static class DockingPaneScope
	{
		public static object ToggleVector(PropertyInfo property, object target)
		{
			return property.GetValue(target);
		}
	}
}
