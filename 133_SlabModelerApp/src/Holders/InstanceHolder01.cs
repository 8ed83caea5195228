namespace Holders
{
    /// <summary>Holder of the slab modeler's App, called with the program's text 407 as it is first set up.</summary>
    internal static class InstanceHolder01
    {
        internal static void Invoke(string text)
        {
            // What it stands for is in no file.
        }
    }
}
