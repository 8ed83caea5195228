/*
 * Supplies version 21 as the fixed product major version.
 */
namespace PrideZa.Common;

public class ProductVersionGetter : IProductVersionGetter
{
	public ProductMajorVersion ProductMajorVersion => ProductMajorVersion.V21;
}
