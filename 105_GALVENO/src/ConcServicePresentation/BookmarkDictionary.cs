using System.Diagnostics;

namespace GALVENO.ConcServicePresentation
{
    /// <summary>
    /// Count holder. Nothing here ties Available to Max or checks either for negative values.
    /// </summary>
    internal class BookmarkDictionary
    {

        internal int Max
        {
            [DebuggerStepThrough, DebuggerNonUserCode]
            get {
                return max;
            }
            [DebuggerStepThrough, DebuggerNonUserCode]
            set {
                max = value;
            }
        }

        internal int Available
        {
            [DebuggerNonUserCode, DebuggerStepThrough]
            get {
                return available;
            }
            [DebuggerNonUserCode, DebuggerStepThrough]
            set {
                available = value;
            }
        }


        private int max, available;
    }
}
