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

	/// <summary>The seat reservation's name of version 21. It stands after V21 so that Mono prints
	/// the value as V21, the product version the seat request sends.</summary>
	, ProductMajorVersion21 = V21
}
