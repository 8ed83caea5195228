/*
 * Contract for starting an automation host by id and port and exposing its IAutomation service.
 */
using PrideZa.Plugin;
using System.Threading.Tasks;

namespace ConModeler.Automation
{
    public interface IAutomationHosting
    {
        Task RunAsync(string id, int grpcPort);

        IAutomation Service { get; }
    }
}
