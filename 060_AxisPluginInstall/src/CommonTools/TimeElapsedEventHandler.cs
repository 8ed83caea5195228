namespace CommonTools
{
    /// <summary>
    /// Handler of RunShell.ElapsedTime: called once a second while a started process runs.
    /// </summary>
    public delegate void TimeElapsedEventHandler(object sender, TimeElapsedEventArgs e);
}
