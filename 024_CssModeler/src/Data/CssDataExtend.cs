/*
 * Brings loaded project data up to the current version; a true return means the data was changed.
 */
using System;

namespace CssModeler.Data
{
    public static class CssDataExtend
    {
        public const int ActualVersion = 0;

        public static bool NewVersionUpdate(this CssDataContract data)
        {
            CommonUpdate(data);
            // Only a negative version is raised to 0; other versions pass unchanged.
            if (data.Version < 0)
            {
                data.Version = 0;
                return true;
            }
            return false;
        }

        private static void CommonUpdate(CssDataContract data)
        {
        }
    }
}
