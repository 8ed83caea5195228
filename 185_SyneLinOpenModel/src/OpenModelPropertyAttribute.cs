using System;

namespace SyneLin.OpenModel
{
	/// <summary>
	/// Names the structural model property that an open model property is copied to, where the two
	/// names differ.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
	public sealed class OpenModelPropertyAttribute : Attribute
	{
		public OpenModelPropertyAttribute(string structuralModelName)
		{
			StructuralModelName = structuralModelName;
		}

		public string StructuralModelName { get; }
	}
}
