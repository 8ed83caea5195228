namespace GALVENO.SteelServiceOne {
    /// <summary>
    /// Summary description for TextFileService.
    /// </summary>
    sealed class TextFileService {
        /// <summary>
        /// Always null; readonly bars assignment outside this class, which never sets it.
        /// </summary>
        protected internal static readonly TextFileService previousData;
    }
}
