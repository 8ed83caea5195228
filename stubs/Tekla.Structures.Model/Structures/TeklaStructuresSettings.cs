// Stand-in for Tekla Structures' TeklaStructuresSettings (host API, not served): the host's advanced options,
// as set in the stand-in; an option that is not set leaves the value as it is and answers false.
using System.Collections.Generic;

namespace Tekla.Structures
{
    public static class TeklaStructuresSettings
    {
        public static Dictionary<string, bool> Options { get; } = new Dictionary<string, bool>();

        public static bool GetAdvancedOption(string name, ref bool value)
        {
            if (!Options.TryGetValue(name, out bool set))
                return false;
            value = set;
            return true;
        }
    }
}
