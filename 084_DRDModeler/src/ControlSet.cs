namespace DRDModeler
{
    /// <summary>A holder of the DRD modeler: conditions that take nothing.</summary>
    internal static class ControlSet
    {
        // What this holder stands for is in no file: it takes nothing, so it gives its type's default.
        internal static bool QuotePlugin()
        {
            return false;
        }

        // What this holder stands for is in no file: it takes nothing, so it gives its type's default.
        internal static bool IsActive()
        {
            return false;
        }
    }
}
