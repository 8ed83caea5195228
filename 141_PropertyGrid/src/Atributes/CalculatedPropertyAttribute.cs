using System;

namespace PropertyGrid.Atributes
{
	/// <summary>
	/// Marks a field whose item shows a calculated value: it is never validated and stays read-only.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
	public class CalculatedPropertyAttribute : Attribute
	{
	}
}
