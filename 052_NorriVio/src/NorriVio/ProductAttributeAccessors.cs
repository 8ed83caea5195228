using System.Reflection;

namespace NorriVio
{
	/// <summary>
	/// Reads what the assembly of an object (a window of the program) tells of the product: its
	/// version and its product name.
	/// </summary>
	public static class ProductAttributeAccessors
	{
		/// <summary>The version of the assembly that declares the object's type.</summary>
		public static string GetAssemblyVersion(object instance)
		{
			return SyneLin.Common.SettingsStorage.GetAssemblyVersion(instance.GetType());
		}

		/// <summary>The product name of the assembly that declares the object's type; null where it names none.</summary>
		public static string GetProductName(object instance)
		{
			return instance.GetType().Assembly.GetCustomAttribute<AssemblyProductAttribute>()?.Product;
		}
	}
}
