namespace ConModeler.ConnectionPlugIn.Service.Results
{
    /// <summary>
    /// Instead of the ExecuteCommand I needed only the static function.
    /// </summary>
    public static class LoadResultsCommandWr
    {
        /// <summary>
        /// Runs a new LoadResultsCommand on the given parameter, so it can be called without
        /// keeping a command instance.
        /// </summary>
        public static void Execute(object parameter)
        {
            var cmd = new LoadResultsCommand();
            cmd.Execute(parameter);
        }
    }
}
