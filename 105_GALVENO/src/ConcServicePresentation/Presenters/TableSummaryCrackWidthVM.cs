/*
 * Declares a public class with no fields, properties or methods.
 */
namespace GALVENO.ConcServicePresentation.Presenters
{
	public class TableSummaryCrackWidthVM
	{

	}
}
