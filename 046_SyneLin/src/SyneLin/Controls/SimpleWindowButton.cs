namespace SyneLin.Controls
{
    /// <summary>
    /// The result buttons a <see cref="SimpleWindow"/> shows. The callers name OK and Cancel under
    /// two spellings; both are the one set.
    /// </summary>
    public enum SimpleWindowButton
    {
        OkCancel,
        Ok_Cancel = OkCancel,
    }
}
