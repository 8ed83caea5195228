/*
 * Holds two counts, Max and Available, with no logic relating them.
 */
namespace SyneLin.LTools
{
    internal class Processes
    {
        public Processes()
        {
        }

        internal int Max { get; set; }

        internal int Available { get; set; }
    }
}
