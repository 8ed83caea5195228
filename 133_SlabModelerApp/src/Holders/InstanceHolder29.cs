namespace Holders
{
    /// <summary>Holder of the slab modeler's App, called last as the program is first set up.</summary>
    internal static class InstanceHolder29
    {
        internal static void Invoke()
        {
            // What it stands for is in no file.
        }
    }
}
