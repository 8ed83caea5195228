using System.Reflection;

namespace CI.ProductInformation
{
	/// <summary>
	/// What the running program says of itself.
	/// </summary>
	public static class ProductInformation
	{
		/// <summary>
		/// The running program's product data, read from its entry assembly's attributes.
		/// </summary>
		public static class ProductVersionProvider
		{
			/// <summary>Gets the product data of the program that runs (of this library where no program entry is known).</summary>
			public static ProductVersion Get()
			{
				Assembly assembly = Assembly.GetEntryAssembly() ?? typeof(ProductVersionProvider).Assembly;
				var product = assembly.GetCustomAttribute<AssemblyProductAttribute>();
				string name = string.IsNullOrEmpty(product?.Product) ? assembly.GetName().Name : product.Product;
				return new ProductVersion(name, assembly.GetName().Version);
			}
		}
	}
}
