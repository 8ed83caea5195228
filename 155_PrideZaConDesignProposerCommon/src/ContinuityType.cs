/*
 * Whether a member ends at the joint (0) or runs through it (1).
 */
namespace PrideZa.ConDesignProposer.Common
{
	public enum ContinuityType
	{
		Ended = 0,
		Continuous = 1,
	}
}
