namespace SyneLin.Controls
{
    /// <summary>
    /// Handles the answer of a message dialog.
    /// </summary>
    public delegate void MessageDialogEventFuncs(object sender, MessageDialogArgs arg);
}
