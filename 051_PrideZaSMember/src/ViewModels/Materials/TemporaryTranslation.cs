/*
 * Holds one process-wide string map and answers lookups against it. The static constructor builds
 * the map once, and GetTranslation consults it, returning the input unchanged when the check
 * against the map fails. A private method holds a fixed series of calls that each pass the same
 * map, a Page value and a value from another invoker.
 */
using System.Collections.Generic;

namespace PrideZa.SMember.ViewModels.Materials
{
    public static class TemporaryTranslation
    {
        /// <summary>
        /// Readonly, so only the static constructor assigns it; every helper call below receives
        /// this same dictionary object by reference.
        /// </summary>
        private static readonly Dictionary<string, string> translation;
        /// <summary>
        /// The runtime runs this once, before the class is first used, so every GetTranslation call
        /// sees the assigned map; if it throws, each later access to the type throws
        /// TypeInitializationException.
        /// </summary>
        static TemporaryTranslation()
        {
            translation = ConditionResolverXmlFileInvoker.UpdateDirectory();
            // Runs only after the map is assigned, and its result is discarded.
            LineSettingsXmlFileInvoker.UpdateDirectory();
        }
        /// <summary>
        /// Twenty-three calls in fixed order, each passing the shared map, a Page value selected by
        /// a numeric argument, and a value from one of several invokers. The first nine take that
        /// value from StreamScope, the next nine from BuilderDictionary, and the last five from a
        /// different invoker each.
        /// </summary>
        private static void InitTranslation()
        {
            LineTypeXmlFileInvoker.UpdateDirectory(translation,Page.UpdateDirectory(35500),StreamScopeXmlFileInvoker.UpdateDirectory());
            LineTypeXmlFileInvoker.UpdateDirectory(translation,Page.UpdateDirectory(35525),StreamScopeXmlFileInvoker.UpdateDirectory());
            LineTypeXmlFileInvoker.UpdateDirectory(translation,Page.UpdateDirectory(35548),StreamScopeXmlFileInvoker.UpdateDirectory());
            LineTypeXmlFileInvoker.UpdateDirectory(translation,Page.UpdateDirectory(35571),StreamScopeXmlFileInvoker.UpdateDirectory());
            LineTypeXmlFileInvoker.UpdateDirectory(translation,Page.UpdateDirectory(35596),StreamScopeXmlFileInvoker.UpdateDirectory());
            LineTypeXmlFileInvoker.UpdateDirectory(translation,Page.UpdateDirectory(35619),StreamScopeXmlFileInvoker.UpdateDirectory());
            LineTypeXmlFileInvoker.UpdateDirectory(translation,Page.UpdateDirectory(35642),StreamScopeXmlFileInvoker.UpdateDirectory());
            LineTypeXmlFileInvoker.UpdateDirectory(translation,Page.UpdateDirectory(35665),StreamScopeXmlFileInvoker.UpdateDirectory());
            LineTypeXmlFileInvoker.UpdateDirectory(translation,Page.UpdateDirectory(35688),StreamScopeXmlFileInvoker.UpdateDirectory());
            LineTypeXmlFileInvoker.UpdateDirectory(translation,Page.UpdateDirectory(35711),BuilderDictionaryXmlFileInvoker.UpdateDirectory());
            LineTypeXmlFileInvoker.UpdateDirectory(translation,Page.UpdateDirectory(35740),BuilderDictionaryXmlFileInvoker.UpdateDirectory());
            LineTypeXmlFileInvoker.UpdateDirectory(translation,Page.UpdateDirectory(35769),BuilderDictionaryXmlFileInvoker.UpdateDirectory());
            LineTypeXmlFileInvoker.UpdateDirectory(translation,Page.UpdateDirectory(35798),BuilderDictionaryXmlFileInvoker.UpdateDirectory());
            LineTypeXmlFileInvoker.UpdateDirectory(translation,Page.UpdateDirectory(35829),BuilderDictionaryXmlFileInvoker.UpdateDirectory());
            LineTypeXmlFileInvoker.UpdateDirectory(translation,Page.UpdateDirectory(35858),BuilderDictionaryXmlFileInvoker.UpdateDirectory());
            LineTypeXmlFileInvoker.UpdateDirectory(translation,Page.UpdateDirectory(35887),BuilderDictionaryXmlFileInvoker.UpdateDirectory());
            LineTypeXmlFileInvoker.UpdateDirectory(translation,Page.UpdateDirectory(35916),BuilderDictionaryXmlFileInvoker.UpdateDirectory());
            LineTypeXmlFileInvoker.UpdateDirectory(translation,Page.UpdateDirectory(35945),BuilderDictionaryXmlFileInvoker.UpdateDirectory());
            LineTypeXmlFileInvoker.UpdateDirectory(translation,Page.UpdateDirectory(35974),ResourceSiteXmlFileInvoker.UpdateDirectory());
            LineTypeXmlFileInvoker.UpdateDirectory(translation,Page.UpdateDirectory(36009),FileScopeXmlFileInvoker.UpdateDirectory());
            LineTypeXmlFileInvoker.UpdateDirectory(translation,Page.UpdateDirectory(36034),OptionsSetXmlFileInvoker.UpdateDirectory());
            LineTypeXmlFileInvoker.UpdateDirectory(translation,Page.UpdateDirectory(36047),ConfigProviderXmlFileInvoker.UpdateDirectory());
            LineTypeXmlFileInvoker.UpdateDirectory(translation,Page.UpdateDirectory(36060),DialogTreeXmlFileInvoker.UpdateDirectory());
        }
        /// <summary>
        /// The value from the map comes back only when the first helper accepts the input.
        /// Otherwise the same string is returned, so callers always get a usable string and need no
        /// separate not-found check.
        /// </summary>
        public static string GetTranslation(string input)
        {
            if (ImageAttributeXmlFileInvoker.UpdateDirectory(translation,input))
            {
                return PluginServiceXmlFileInvoker.UpdateDirectory(translation,input);
            }
            return input;
        }
    }
}
