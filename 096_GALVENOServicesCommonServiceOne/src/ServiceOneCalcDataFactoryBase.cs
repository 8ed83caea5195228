/*
 * Declares an empty, non-abstract class with no members or behavior.
 */
namespace GALVENO.Services.Common.ServiceOne
{
	public class ServiceOneCalcDataFactoryBase
	{
	}
}
