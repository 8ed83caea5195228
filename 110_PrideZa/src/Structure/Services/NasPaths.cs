/*
 * Holds seven settable integer-to-string dictionaries as plain properties; the empty constructor
 * assigns none of them, so each stays null until a caller sets it.
 */
using System.Collections.Generic;

namespace PrideZa.Structure.Services
{
    public class NasPaths
    {
            public NasPaths() { }
            /// <summary>
            /// No checks are made here: whatever dictionary a caller assigns is stored as given.
            /// </summary>
            public IDictionary<int, string> MnaNasDirectories { get; set; }
            public IDictionary<int, string> LbaNasDirectories { get; set; }
            public IDictionary<int, string> GmniaNasDirectories { get; set; }
            public IDictionary<int, string> ImportedNasDirectories { get; set; }
            public IDictionary<int, string> FrameLinNasDirectories { get; set; }
            public IDictionary<int, string> FrameNlaNasDirectories { get; set; }
            public IDictionary<int, string> FrameGmniaNasDirectories { get; set; }
    }
}
