namespace PrideZa.Common;

public interface IProductVersionGetter
{
	/// <summary>
	/// Exposes the product's major version as an enum value.
	/// </summary>
	ProductMajorVersion ProductMajorVersion { get; } 
}

public enum ProductMajorVersion
{
	V21 = 21
}
