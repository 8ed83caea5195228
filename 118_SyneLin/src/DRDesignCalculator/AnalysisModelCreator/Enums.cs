/*
 * Declares two plain enums; their values have no explicit numbers, so each counts from zero.
 */
namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public enum eCalculationType
	{
		Effective,
		Geometric,
		ExactIntersections,
		NoInfluence
	}

	public enum eOutlineOrientation
	{
		ZPlusLCS,
		ZMinusLCS,
		YPlusLCS,
		YMinusLCS
	}
}
