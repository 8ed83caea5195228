namespace Holders
{
    /// <summary>Holder of the slab modeler's App, called with the number 2 as the program is first set up.</summary>
    internal static class InstanceHolder84
    {
        internal static void Invoke(int value)
        {
            // What it stands for is in no file.
        }
    }
}
