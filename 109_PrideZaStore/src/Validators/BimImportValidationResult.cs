/*
 * Wraps the outcome kind of validating a BIM import.
 */
namespace PrideZa.Store.Validators
{
	public struct BimImportValidationResult
	{
		public BimImportValidationResultType Result { get; set; }
	}
}
