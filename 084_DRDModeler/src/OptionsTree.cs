/*
 * Two sealed classes with null static readonly fields, plus a static class whose one method
 * persists an application settings object.
 */
namespace DRDModeler
{
    internal sealed class OptionsTreeActionDesigner
    {
        protected internal static readonly OptionsTreeActionDesigner lastNode;
    }

    internal sealed class OptionsTreeContextStack
    {
        internal static readonly OptionsTreeContextStack lastNode;
    }

    /// <summary>A holder of the DRD editor: stores the application settings.</summary>
    internal static class OptionsTree
    {
        internal static void QuotePlugin(System.Configuration.ApplicationSettingsBase settings)
        {
            // Save stores the current user-scoped values through the settings provider; a null
            // argument throws NullReferenceException at this call.
            settings.Save();
        }
    }
}
