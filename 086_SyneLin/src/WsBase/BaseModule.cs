namespace SyneLin.WsBase
    {
    /// <summary>
    /// What a program's module reads from the program's arguments (051's member module: the folder of
    /// an automated run's report).
    /// </summary>
    public static class BaseModule
        {
        /// <summary>
        /// The argument's text: false, with a null value, when the program was started without it or
        /// before its arguments were read.
        /// </summary>
        public static bool GetStringValue(ProgramArguments arguments, string argument, out string value)
            {
            value = null;
            return arguments != null && arguments.TryGetValue(argument, out value);
            }
        }
    }
