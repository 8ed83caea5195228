namespace SyneLin.WsBase
    {
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;

    /// <summary>
    /// Represents a command line argument.
    /// </summary>
    [DebuggerDisplay("{Argument}: {Value}")]
    public sealed class ProgramArgument
        {
        public ProgramArgument(string argument, string value)
            {
            this.Argument = argument;
            this.Value = value;
            }

        public string Argument { get; }

        public string Value { get; }
        }

    /// <summary>
    /// Represents command line arguments.
    /// </summary>
    public sealed class ProgramArguments
        {
        /// <summary>
        /// Gets a type of analysis to start.
        /// </summary>
        public const string AnalysisType    = "-analysis-type";
        /// <summary>
        /// Gets a prideza mode to start.
        /// </summary>
        public const string ApplicationMode = "-app-mode";
        /// <summary>
        /// Determines an output path.
        /// </summary>
        public const string Output          = "-output";
        /// <summary>
        /// Gets a project file path.
        /// </summary>
        public const string Project         = "-project";

        /// <summary>
        /// Kept in command-line order. Lookups take the first exact, case-sensitive name match, so
        /// later duplicates are ignored.
        /// </summary>
        private readonly IReadOnlyList<ProgramArgument> arguments;

        internal ProgramArguments(IReadOnlyList<ProgramArgument> args)
            {
            this.arguments = args;
            }

        /// <summary>
        /// The running program's arguments, as its ApplicationBase parsed them at the start (051's
        /// member module); null before.
        /// </summary>
        public static ProgramArguments Current => ApplicationBase.Arguments;

        /// <summary>
        /// Gets the value of integer argument. If argument is not specified then default value is returned.
        /// </summary>
        public int GetValueOrDefault(string argument, int defaultValue)
            {
            // A missing argument and a non-integer value both yield defaultValue.
            ProgramArgument arg = this.arguments.FirstOrDefault(a => a.Argument == argument);

            int value;
            if (arg != null && int.TryParse(arg.Value, out value))
                {
                return value;
                }

            return defaultValue;
            }
     
        /// <summary>
        /// Names match case-insensitively. Numeric strings also parse, even when the number is not
        /// defined in TEnum.
        /// </summary>
        public TEnum GetValueOrDefault<TEnum>(string argument, TEnum defaultValue) where TEnum : struct //enum
            {
            ProgramArgument arg = this.arguments.FirstOrDefault(a => a.Argument == argument);

            TEnum value;
            if (arg != null && System.Enum.TryParse(arg.Value, true, out value))
                {
                return value;
                }

            return defaultValue;
            }
        /// <summary>
        /// Tries get a string value of given argument.
        /// </summary>
        public bool TryGetValue(string argument, out string value)
            {
            // Returns true whenever the argument is present, even with an empty value, e.g.
            // "-project" alone gives "".
            ProgramArgument arg = this.arguments.FirstOrDefault(a => a.Argument == argument);

            value = arg?.Value;

            return arg != null;
            }
        public bool TryGetValue(string argument, out bool value)
            {          
            // bool.TryParse accepts only "true" or "false" in any case, so "1" fails. Returns
            // false when the argument is absent or unparsable.
            ProgramArgument arg = this.arguments.FirstOrDefault(a => a.Argument == argument);
            if (arg != null) 
                return (bool.TryParse(arg.Value,out value));
            else
                value = false;
            return false;
            }
        public bool TryGetValue(string argument, out int value)
            {            
            // value is 0 when the argument is absent or not an integer.
            ProgramArgument arg = this.arguments.FirstOrDefault(a => a.Argument == argument);
            if (arg != null)
               return  (int.TryParse(arg.Value, out value));
            else
                value = 0;
            return false;
            }


        /// <summary>
        /// Tries get a value of given enumeration.
        /// </summary>
        public bool TryGetValue<TEnum>(string argument, out TEnum value) where TEnum : struct //enum
            {
            ProgramArgument arg = this.arguments.FirstOrDefault(a => a.Argument == argument);

            if (arg != null)
                {
                return System.Enum.TryParse(arg.Value, true, out value);
                }
            else
                {
                value = default(TEnum);
                }

            return false;
            }
        }
    }
