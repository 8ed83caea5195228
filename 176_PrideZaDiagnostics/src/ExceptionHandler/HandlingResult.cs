namespace PrideZa.Diagnostics.ExceptionHandler
{
    /// <summary>
    /// What an exception handler did with the exception it was given.
    /// </summary>
    public enum HandlingResult
    {
        ShowMessageBox,
    }
}
