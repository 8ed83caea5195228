namespace PrideZa.Diagnostics
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// Helps a developer follow a program that another program starts.
    /// </summary>
    public static class Tools
    {
        /// <summary>
        /// Offers to attach a debugger when the named environment variable is set, so that a
        /// developer can step into a run that a host program started.
        /// </summary>
        public static void AttachDebugger(string environmentVariableName)
        {
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable(environmentVariableName)) && !Debugger.IsAttached)
            {
                Debugger.Launch();
            }
        }
    }
}
