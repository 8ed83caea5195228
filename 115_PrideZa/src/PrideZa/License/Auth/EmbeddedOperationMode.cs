namespace PrideZa.License.Auth
{
    /// <summary>
    /// Backend runs in two modes - embedded or standalone.
    /// The difference is in handling local storage.
    /// </summary>
    public enum EmbeddedOperationMode
    {
        /// <summary>
        /// Standalone mode, IDEA Backend not switched to EmbeddedXXXXStorage.
        /// </summary>
        StandaloneMode,

        /// <summary>
        /// IDEA Backend switches to embedded storage.
        /// </summary>
        EmbeddedMode,

        /// <summary>
        /// The embedded operation is not active: the standalone mode under the name the launcher uses.
        /// </summary>
        Inactive = StandaloneMode,

        // Values that files of another version name (ConnectionModelChecker): appended, so stored numbers keep theirs.
        ConnectionPlugIn = 2
    }
}
