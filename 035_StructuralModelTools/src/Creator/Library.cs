using System;

namespace StructuralModelTools.Creator
{
	/// <summary>
	/// Finds the structural model's types by their full names (as the open model's class attributes give
	/// them) and creates their instances.
	/// </summary>
	public static class Library
	{
		/// <summary>
		/// The loaded type of that full name; null where the name is empty or no loaded assembly has it.
		/// </summary>
		public static Type GetSmClassType(string typeName)
		{
			if (string.IsNullOrEmpty(typeName))
			{
				return null;
			}

			Type type = Type.GetType(typeName, false);
			if (type != null)
			{
				return type;
			}

			foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				type = assembly.GetType(typeName, false);
				if (type != null)
				{
					return type;
				}
			}

			return null;
		}

		/// <summary>
		/// A new instance of the type made by its parameterless constructor; null where the type is
		/// missing, abstract or an interface.
		/// </summary>
		public static object CreateInstance(Type type)
		{
			if (type == null || type.IsAbstract || type.IsInterface)
			{
				return null;
			}

			return Activator.CreateInstance(type, true);
		}
	}
}
