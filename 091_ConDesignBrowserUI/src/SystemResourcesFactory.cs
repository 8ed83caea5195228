/*
 * Supplies timers to ISystemResourcesFactory consumers as UI timer instances.
 */
using PrideZa.Common.Tools;

namespace ConDesignBrowserUI
{
    class SystemResourcesFactory : ISystemResourcesFactory
    {
        public ITimer CreateTimer()
        {
            return new Utilities.TimerUI();
        }
    }

}
