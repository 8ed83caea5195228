/*
 * Contract for starting an automation host under an id and reaching its automation service.
 */
using System.Threading.Tasks;
using PrideZa.Plugin;

namespace PrideZa.AppAutomation
{
	public interface IAutomationHosting
	{
		Task RunAsync(string id);

		IAutomation Service { get; }
	}
}
