using System;

namespace PropertyGrid.Atributes
{
	/// <summary>
	/// Marks a field whose item's value is written in a form of its own (the item reads the mark and
	/// nothing more of it).
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
	public class WriteAsAttribute : Attribute
	{
	}
}
