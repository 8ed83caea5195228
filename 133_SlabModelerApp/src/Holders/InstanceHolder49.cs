namespace Holders
{
    /// <summary>Holder of the slab modeler's App: the value that its start hands on to another holder.</summary>
    internal static class InstanceHolder49
    {
        internal static object Invoke()
        {
            // What it stands for is in no file: it gives its type's default.
            return null;
        }
    }
}
