namespace GALVENO.PrestressUI
{
    /// <summary>
    /// Sealed class; its lone static readonly self-typed field reads null.
    /// </summary>
    internal sealed class XmlFileEditor
    {
        protected internal static readonly XmlFileEditor lastContainer;
    }
}
