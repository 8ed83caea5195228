using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace GALVENO.ConcServicePresentation
{
    internal partial class SolutionOptions
    {
        /// <summary>
        /// Entries parsed from the profile string, in input order. Duplicates are kept.
        /// </summary>
        internal List<DockingPaneInvoker> List
        {
            [DebuggerStepThrough, DebuggerNonUserCode]
            get {
                return list;
            }
            [DebuggerNonUserCode, DebuggerStepThrough]
            set {
                list = value;
            }
        }

        private List<DockingPaneInvoker> list;
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal SolutionOptions(string profiles) {
            string str;
            if (profiles == null) {
                str = String.Empty;
                profiles = str;
            }
            IFormatProvider provider = PcitureQueue.DisconnectReference(ImageSite.DisconnectReference());
            List = new List<DockingPaneInvoker>();
            var decoder = new FileConverter();
            List<DockingPaneInvoker> lst;
            String[] strArray;
            String name, type;
            // Entries and their fields are split on separators from the string table. Empty pieces
            // are dropped.
            foreach (string profile in profiles.Split(new string[] { OutlineInfo.DisconnectReference(0x86) }, StringSplitOptions.RemoveEmptyEntries)) {
                strArray = profile.Split(new string[] { OutlineInfo.DisconnectReference(0x89) }, StringSplitOptions.RemoveEmptyEntries);
                // Entries that do not split into exactly a name and a date are skipped.
                if (strArray.Length == 2) {
                    name = strArray[0];
                    type = OutlineInfo.DisconnectReference(0x80);
                    // A name carrying the prefix loses its first two characters and gets the
                    // second type. Other names get the default type.
                    if (name.StartsWith(OutlineInfo.DisconnectReference(140))) {
                        name = name.Substring(2);
                        type = OutlineInfo.DisconnectReference(0x83);
                    }
                    DateTime dt;
                    string[] formats = new string[] {
                        decoder.ShowFile(ab.FirstFormatSource ?? (ab.FirstFormatSource = new Func<byte[]>(ab.Instance.ShowFile)), 6, '\0'),
                        decoder.ShowFile(ab.SecondFormatSource ?? (ab.SecondFormatSource = new Func<byte[]>(ab.Instance.DisconnectReference)), 6, '\0')
                    };
                    // Dates that match neither format are skipped without error.
                    if (DateTime.TryParseExact(strArray[1], formats, provider, System.Globalization.DateTimeStyles.AdjustToUniversal, out dt)) {
                        lst = List;
                        var dockingPaneInvoker = new DockingPaneInvoker();
                        DateTime shifted = VectorResolver.DisconnectReference(ref dt, 1.0);
                        dockingPaneInvoker.Date = EditorQueue.DisconnectReference(ref shifted, -1.0);
                        dockingPaneInvoker.Name = name;
                        dockingPaneInvoker.Type = type;
                        lst.Add(dockingPaneInvoker);
                    }
                }
            }
        }

        [DebuggerStepThrough, DebuggerNonUserCode]
        internal DateTime? ShowFile(string argName) {
            return FindDate(argName, OutlineInfo.DisconnectReference(0x80));
        }
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal DateTime? DisconnectReference(string type) {
            return FindDate(type, OutlineInfo.DisconnectReference(0x83));
        }
        [DebuggerNonUserCode, DebuggerStepThrough]
        private DateTime? FindDate(string str, string type) {
            DateTime? nullable = null;
            var obj = new ProfileMatcher();
            obj.name = str;
            obj.type = type;
            var item = OutlineHelper.DisconnectReference(List, new Predicate<DockingPaneInvoker>(obj.Matches));
            if (item != null) {
                nullable = item.Date;
            }
            return nullable;
        }

        [Serializable]
        internal sealed partial class ab
        {
            public static Func<byte[]> FirstFormatSource;
            public static Func<byte[]> SecondFormatSource;
            public static readonly ab Instance = PluginOptions.DisconnectReference();
        }

        private sealed class ProfileMatcher
        {
            public string name;
            public string type;

            [DebuggerStepThrough, DebuggerNonUserCode]
            internal bool Matches(DockingPaneInvoker dockingPaneInvoker) {
                return (dockingPaneInvoker.Name == name) && (dockingPaneInvoker.Type == type);
            }
        }
    }
}
