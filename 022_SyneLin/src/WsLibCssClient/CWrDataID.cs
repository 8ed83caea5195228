namespace SyneLin.WsLibCssClient
{
    /// <summary>
    /// Data identifiers of the wrapper
    /// </summary>
    public enum CWrDataID : int
    {
        /// <summary>
        /// Cross section
        /// </summary>
        CrossSection = 0,

        /// <summary>
        /// Material
        /// </summary>
        Material = 1,

        /// <summary>
        /// Next free identifier
        /// </summary>
        Next = 2,
    }
}
