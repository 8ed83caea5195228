/*
 * Access rights held in authorization lists; values run from 0 in declared order.
 */
namespace PrideZa.ConDesignProposer.Common
{
	public enum Permission
	{
		Admin,
		Create,
		Delete,
		Modify,
		Read
	}
}
