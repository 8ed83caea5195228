using System;
using System.Reflection;

namespace ValroTra
{
	/// <summary>A holder of the project service: Finds a property of a type.</summary>
	internal static class ToolbarManager
	{
		public static PropertyInfo ToggleVector(Type type, string name, BindingFlags bindingAttr)
		{
			return type.GetProperty(name, bindingAttr);
		}
	}
}
