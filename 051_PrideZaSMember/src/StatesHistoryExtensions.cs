using System.Threading;
using Prism.Ioc;

namespace PrideZa.SMember
{
	/// <summary>
	/// The member module hands its container and a token it never cancels to it when it starts.
	/// </summary>
	public static class StatesHistoryExtensions
	{
		public static void StatesHistaryHandle(this IContainerProvider containerProvider, CancellationToken cancellationToken)
		{
			// What this call stands for is in no file.
		}
	}
}
