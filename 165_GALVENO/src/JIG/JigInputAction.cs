namespace GALVENO.JIG
{
    /// <summary>
    /// Enumerator for user input to end or restart JIG Service
    /// </summary>
    public enum JigInputAction
    {
        /// <summary>
        /// None means no input has arrived yet.
        /// </summary>
        None,
        Start,
        Restart,
        End
    }
}
