/*
 * Hosts an IPrideZaApp service for automation, passing the application name, version and home page
 * from CmvInfo to the base class.
 */
using PrideZa.AppAutomation;
using PrideZa.Plugin;

namespace PrideZa.Services
{
    public class PrideZaAutomationHosting : AutomationHosting<IPrideZaApp, IApplicationBIM>
    {
        public PrideZaAutomationHosting(IPrideZaApp hostedService)
            : base(hostedService, CmvInfo.ApplicationName, CmvInfo.ApplicationVersion, CmvInfo.HomePageUrl)
        {
        }
    }
}
