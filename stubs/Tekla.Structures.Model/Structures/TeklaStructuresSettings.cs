// Stand-in for Tekla Structures' TeklaStructuresSettings (host API, not served): the host's advanced
// options. The stand-in host has none set: no option is read and the value is left as it is.
namespace Tekla.Structures
{
    public static class TeklaStructuresSettings
    {
        public static bool GetAdvancedOption(string variableName, ref bool value) => false;
    }
}
