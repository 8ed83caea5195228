namespace CssModeler.Data
{
    /// <summary>
    /// The axes the internal forces of a load matrix are given in.
    /// </summary>
    public enum TypeSystem
    {
        Principal
    }
}
