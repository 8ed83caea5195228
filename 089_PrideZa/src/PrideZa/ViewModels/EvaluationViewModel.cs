/*
 * Pairs a product with a module as one value, holds a product alongside its section view model,
 * and supplies a comparer so product–module pairs can be matched by both parts when used as keys
 * in hashed collections.
 */
using CI.Common.Extensions;
using CI.MainApp;
using CI.MainApp.ViewModels.Commands;
using SyneLin.OpenModel;
using PrideZa.BimApiLink.SyncWrapper;
using PrideZa.CadToModel.Manager;
using PrideZa.WorkingSetUsage;
using PrideZa.WpfControls;
using PrideZa.ViewModels.Templates;
using PrideZa.WpfControls.ModelEditing;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;
using Bim = PrideZa.ViewModels;

namespace PrideZa.ViewModels
{
	internal struct ProductModule
	{
		public Product Product;
		public Bim.Module Module;
		
		public ProductModule(Product product, Bim.Module module)
		{
			Product = product;
			Module = module;
		}
		public override string ToString()
		{
			return $"{nameof(ProductModule)} {Product} {Module}";
		}
	}
	internal class ProductViewModel
	{
        public ProductViewModel()
        {
        }
        public Product Product { get; set; }
		public Bim.SectionViewModel ViewModel { get; set; }
	}
	internal sealed class ProMoEqualityComparer : IEqualityComparer<ProductModule>
	{
		public ProMoEqualityComparer()
		{
		}

		/// <summary>
		/// Two pairs match only when both their products and their modules compare equal with ==.
		/// </summary>
		public bool Equals(ProductModule x, ProductModule y)
		{
			return x.Product == y.Product && x.Module == y.Module;
		}
		public int GetHashCode(ProductModule obj)
		{
			// The module hash is shifted 16 bits left and ORed over the product hash, so its upper
			// 16 bits are lost; e.g. product hash 0x1 and module hash 0x1 give 0x10001.
			return obj.Product.GetHashCode() | (obj.Module.GetHashCode() << 16);
		}
	}
}
