namespace PrideZa.SMemberStore.States
{
    /// <summary>
    /// Selected view of the application
    /// </summary>
    public enum SelectedViewEnum
    {
        /// <summary>
        /// Explicit values keep Design as the zero default and the stored numbers stable.
        /// </summary>
        Design = 0,

        Check = 1,
    }
}
