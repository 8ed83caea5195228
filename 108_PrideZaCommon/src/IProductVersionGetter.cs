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
	/// <summary>The seat reservation's name of version 21.</summary>
	ProductMajorVersion21 = V21,

	V21 = 21
}
