/*
 * Enumerates the identifiers used as keys for license features in reservations and configurators.
 */
namespace PrideZa.License
{
	public enum FeatureId
	{
		ConcreteExpert,
		ConcreteEnhanced,
		PrestressExpert,
		PrestressEnhanced,
		SteelExpert,
		SteelEnhanced,
		Developer,
		Education,
		Trial,
		ChinaOnly,
		IndiaOnly,
		V10,
		V20,
		V21
	}
}
