using System;

namespace GALVENO.Results
{
    /// <summary>
    /// Conversions of the 64-bit values read from the solver's result files.
    /// </summary>
    public static class Int64Extensions
    {
        /// <summary>
        /// The value narrowed to an int, as the readers narrow the ids and counts they read.
        /// </summary>
        public static int AsInt(this long value)
        {
            return (int)value;
        }
    }
}
