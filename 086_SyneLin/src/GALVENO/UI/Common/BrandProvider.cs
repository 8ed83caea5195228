using System;
using System.IO;
using System.Reflection;

namespace GALVENO.UI.Common
{
	/// <summary>
	/// The brand the program is shipped under. A brand ships its own assembly beside the program
	/// ("Brand.Oem.dll", "Brand.OemLite.dll", ...), which the program loads for the brand's texts,
	/// themes and images; with none the program runs under the basic brand.
	/// </summary>
	public static class BrandProvider
	{
		public static Brand Current { get; private set; } = Brand.Basic;

		public static Brand GetBrand()
		{
			string folder = Path.GetDirectoryName((Assembly.GetEntryAssembly() ?? typeof(BrandProvider).Assembly).Location);
			foreach (Brand brand in Enum.GetValues(typeof(Brand)))
			{
				if (brand != Brand.Basic && File.Exists(Path.Combine(folder, "Brand." + brand + ".dll")))
				{
					return brand;
				}
			}

			return Brand.Basic;
		}

		public static void Initialize(Brand brand)
		{
			Current = brand;
		}
	}
}
