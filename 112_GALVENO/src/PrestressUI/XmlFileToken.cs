namespace GALVENO.PrestressUI
{
    /// <summary>
    /// Sealed class with one static readonly field of its type, null.
    /// </summary>
    internal sealed class XmlFileToken
    {
        internal static readonly XmlFileToken lastContainer;
    }
}
