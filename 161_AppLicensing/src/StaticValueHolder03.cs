namespace App.Licensing
{
    /// <summary>
    /// A value holder of <see cref="AssemblyInvoker"/>: the argument array its no-argument wrappers
    /// hand to the method they invoke, that is, no arguments.
    /// </summary>
    internal static class StaticValueHolder03
    {
        internal static readonly object[] Value = new object[0];
    }
}
