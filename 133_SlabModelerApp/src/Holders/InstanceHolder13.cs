namespace Holders
{
    /// <summary>Holder of the slab modeler's App: its start's call with a value that another holder gives.</summary>
    internal static class InstanceHolder13
    {
        internal static void Invoke(object value)
        {
            // What it stands for is in no file.
        }
    }
}
