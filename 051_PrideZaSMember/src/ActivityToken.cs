using System;
using System.Reflection;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the type of a property.</summary>
	internal static class ActivityToken
	{
		internal static Type UpdateDirectory(PropertyInfo property)
		{
			return property.PropertyType;
		}
	}
}
