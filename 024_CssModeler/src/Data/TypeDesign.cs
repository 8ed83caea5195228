namespace CssModeler.Data
{
    /// <summary>
    /// The limit state a load matrix is checked for.
    /// </summary>
    public enum TypeDesign
    {
        ULS,
        SLSchar,
        SLSfreq,
        SLSquasi
    }
}
