using System.Collections.Generic;

namespace CI.DataModel
{
	/// <summary>
	/// A model item that carries attributes: data of its own that other parts attach to it, one
	/// of each type.
	/// </summary>
	public interface IMemberAttributes
	{
		/// <summary>Attaches an attribute.</summary>
		void AddAttribute(object attribute);

		/// <summary>Detaches an attribute.</summary>
		void RemoveAttribute(object attribute);

		/// <summary>Gets the attribute of the type, or null.</summary>
		T GetAttribute<T>()
			where T : class;

		/// <summary>Tells whether an attribute of the type is attached.</summary>
		bool HasAttribute<T>()
			where T : class;

		/// <summary>Gets the attributes of the type.</summary>
		IEnumerable<T> GetAttributesOfType<T>()
			where T : class;

		/// <summary>Gets the attribute of the type; tells whether there is one.</summary>
		bool GetAttribute<T>(out T attribute)
			where T : class;
	}
}
