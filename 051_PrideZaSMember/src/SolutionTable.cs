using System;
using System.Reflection;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: finds a property of a type by its name.</summary>
	internal static class SolutionTable
	{
		internal static PropertyInfo UpdateDirectory(Type type, string name)
		{
			return type.GetProperty(name);
		}
	}
}
