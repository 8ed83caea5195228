using System;

namespace CI.ProductInformation
{
	/// <summary>
	/// A program's name and version, as messages name the program.
	/// </summary>
	public class ProductVersion
	{
		public ProductVersion(string productName, Version version)
		{
			this.ProductName = productName;
			this.Version = version;
		}

		/// <summary>Gets the product's name.</summary>
		public string ProductName { get; }

		/// <summary>Gets the product's version.</summary>
		public Version Version { get; }
	}
}
