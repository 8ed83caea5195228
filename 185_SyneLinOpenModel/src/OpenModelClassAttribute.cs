using System;

namespace SyneLin.OpenModel
{
	/// <summary>
	/// Names the structural model class that an open model class is converted to, and the interface
	/// under whose container the converted item is kept (full type names).
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
	public sealed class OpenModelClassAttribute : Attribute
	{
		public OpenModelClassAttribute(string structuralModelClass, string structuralModelInterface = null)
		{
			StructuralModelClass = structuralModelClass;
			StructuralModelInterface = structuralModelInterface;
		}

		/// <summary>
		/// The full name of the structural model class created for the open object.
		/// </summary>
		public string StructuralModelClass { get; }

		/// <summary>
		/// The full name of the structural model interface whose container keeps the item; null where the
		/// item is kept in no container.
		/// </summary>
		public string StructuralModelInterface { get; }

		/// <summary>
		/// The structural model class's name, as the factory's creators read it.
		/// </summary>
		public string Name => StructuralModelClass;
	}
}
