// The licence's count of a service's uses is kept by the licence server, which is not here:
// every use is refused, whatever service, setting or date it is asked with.
namespace SyneLin.WsBase.DataProvider
{
	/// <summary>
	/// A service whose every use the licence validates: <see cref="NotifyServiceUse"/> tells the
	/// licence of one use of the licensed service numbered <c>serviceId</c> and hands back its answer,
	/// which the service checks against <see cref="AccessValidationResult.OK"/>.
	/// </summary>
	public abstract class AccessValidatedServiceBase
	{
		protected AccessValidationResult NotifyServiceUse(int serviceId)
		{
			return AccessValidationResult.Refused;
		}
	}
}
