using System;
using System.Collections.Generic;
using System.Linq;

namespace GALVENO.PrestressUI
{
    /// <summary>internal class makes toolbox context</summary>
    internal class ToolboxContext
    {
        /// <summary>
        /// Parses entries separated by "#@#", each holding a name and a date separated by ";@;"; a
        /// null text gives an empty list.
        /// </summary>
        internal ToolboxContext(string databaseFile)
        {
            if (databaseFile == null)
                databaseFile = "";

            System.Globalization.CultureInfo provider = System.Threading.Thread.CurrentThread.CurrentCulture; ;
            List = new List<AssistantStream>();

            foreach (string a in databaseFile.Split(new string[] { "#@#" }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] b = a.Split(new string[] { ";@;" }, StringSplitOptions.RemoveEmptyEntries);
                // Entries without exactly two non-empty fields are skipped.
                if (b.Length == 2)
                {
                    string name = b[0];
                    string type = "Information";
                    // A name starting with "err" marks a Critical entry; the first two characters
                    // are removed from the name.
                    if (name.StartsWith("err"))
                    {
                        name = name.Substring(2);
                        type = "Critical";
                    }

                    DateTime dt;
                    // Entries whose date matches neither accepted format are dropped without
                    // error.
                    if (DateTime.TryParseExact(b[1], new string[] { Cryption.w.aa(), Cryption.w.ab() }, provider, System.Globalization.DateTimeStyles.AdjustToUniversal, out dt))
                    {
                        List<AssistantStream> c = List;
                        AssistantStream d = new AssistantStream();
                        // Moves the date to the last second of its day, so a midnight value
                        // becomes 23:59:59 of that day.
                        d.Date = dt.AddDays(1).AddSeconds(-1);
                        d.Name = name;
                        d.Type = type;
                        c.Add(d);
                    }
                }
            }
        }

        /// <summary>method gives the date of the Information entry with the given name</summary>
        /// <param name="url">name of the entry</param>
        /// <returns>null if there is no such entry otherwise its date</returns>
        internal DateTime? AAExistCritique(string url)
        {
            return AAExistCritique(url, "Information");
        }

        /// <summary>method gives the date of the Critical entry with the given name</summary>
        /// <param name="url">name of the entry</param>
        /// <returns>null if there is no such entry otherwise its date</returns>
        internal DateTime? AAExistImportant(string url)
        {
            return AAExistCritique(url, "Critical");
        }

        /// <summary>
        /// Name and kind must match exactly and case-sensitively; the first match wins when names
        /// repeat.
        /// </summary>
        DateTime? AAExistCritique(string url, string assistantType)
        {
            XmlFileProvider providerObject = new XmlFileProvider();
            providerObject.name = url;
            providerObject.type = assistantType;
            DateTime? returnV;
            returnV = null;
            AssistantStream s = List.FirstOrDefault(providerObject.StrictColumn);
            if (s != null)
            {
                returnV = s.Date;
            }

            return returnV;
        }

        /// <summary>entries of Assistant window</summary>
        internal List<AssistantStream> List { get => list; set => list = value; }
        List<AssistantStream> list;

        /// <summary>
        /// Carries the search values for the match predicate passed to FirstOrDefault.
        /// </summary>
        class XmlFileProvider
        {
            internal string name;
            internal string type;
            internal bool StrictColumn(AssistantStream a)
            {
                return string.Equals(a.Name, name) && string.Equals(a.Type, type);
            }
        }
    }
}
