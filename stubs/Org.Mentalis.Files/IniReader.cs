// Stand-in for the Mentalis IniReader: reads the sections and keys of an INI file. Section and key
// names are matched without regard to case; lines starting with ';' are comments.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Org.Mentalis.Files
{
    public class IniReader
    {
        public IniReader(string file)
        {
            this.Filename = file;
        }

        public string Filename { get; set; }

        /// <summary>The lines of a section as "key=value", in file order; empty when there is no such section.</summary>
        public string[] ReadSection(string section) => this.Lines(section).ToArray();

        /// <summary>The value of a key in a section; an empty string when there is none.</summary>
        public string ReadString(string section, string key)
        {
            foreach (string line in this.Lines(section))
            {
                int at = line.IndexOf('=');
                if (at > 0 && string.Equals(line.Substring(0, at).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return line.Substring(at + 1).Trim();
                }
            }

            return string.Empty;
        }

        private IEnumerable<string> Lines(string section)
        {
            if (!File.Exists(this.Filename))
            {
                yield break;
            }

            bool inside = false;
            foreach (string raw in File.ReadAllLines(this.Filename))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith(";", StringComparison.Ordinal))
                {
                    continue;
                }

                if (line.StartsWith("[", StringComparison.Ordinal) && line.EndsWith("]", StringComparison.Ordinal))
                {
                    inside = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                }
                else if (inside)
                {
                    yield return line;
                }
            }
        }
    }
}
