/*
 * Parses a semicolon-separated list of name=date entries into FeatureExpiration records and looks
 * up a feature's expiry by name. Names prefixed "f." are stored without the prefix as type "F";
 * all others are stored as type "N". The two public lookups differ only in which type they search.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SyneLin.LTools
{
    internal class FeatureExpiration
    {
        public FeatureExpiration()
        {
        }

        internal string Name { get; set; }

        internal string Type { get; set; }

        internal DateTime Date { get; set; }
    }

    internal class FeatureExpirationInfo
    {
        internal FeatureExpirationInfo(string fieldValue)
        {
            // Null input is treated as empty, which gives an empty List rather than an exception.
            fieldValue = fieldValue ?? string.Empty;

            var format = CultureInfo.InvariantCulture.DateTimeFormat;

            List = new List<FeatureExpiration>();

            StringEncoder enc = new StringEncoder();
            var expirations = fieldValue.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var expiration in expirations)
            {
                var valueName = expiration.Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries);
                // Because of RemoveEmptyEntries, "a==x" still yields two parts and is kept.
                // "a=x=y" yields three parts and is silently dropped, as is an entry with no "=".
                if (valueName.Length == 2)
                {
                    var type = "N";
                    var name = valueName[0];
                    if (name.StartsWith("f."))
                    {
                        name = name.Substring(2);
                        type = "F";
                    }

                    DateTime date;
                    // The date is tried against two encoded formats using invariant culture; an
                    // entry whose date matches neither is skipped without error.
                    if (DateTime.TryParseExact(valueName[1], new string[] { enc.Decrypt(() => new byte[]{ 0x62, 0x7, 0x6C, 0x9, 0x25, 0xB, 0x41, 0xD, 0x43, 0xF, 0x3F, 0x11, 0x6B, 0x13, 0x6D, 0x15, 0x6F, 0x17, 0x61, 0x19 }, 6), enc.Decrypt(() => new byte[]{ 0x62, 0x7, 0x27, 0x9, 0x47, 0xB, 0x23, 0xD, 0x77, 0xF, 0x69, 0x11, 0x6B, 0x13, 0x6D, 0x15 }, 6) }, format, DateTimeStyles.AdjustToUniversal, out date))
                    {
                        // Stores the last second of the parsed day, so a date read as day D
                        // 00:00:00 becomes day D 23:59:59 and the feature stays valid through that
                        // whole day.
                        List.Add(new FeatureExpiration() { Date = date.AddDays(1).AddSeconds(-1), Name = name, Type = type });
                    }
                }
            }
        }

        internal DateTime? GetFeatureExpirationDate(string name)
        {
            return GetFeatureExpirationDate(name, "N");
        }

        internal DateTime? GetFloatingFeatureExpirationDate(string name)
        {
            return GetFeatureExpirationDate(name, "F");
        }

        private DateTime? GetFeatureExpirationDate(string name, string type)
        {
            DateTime? dt = null;
            // Find returns the first match, so when a name appears twice with the same type the
            // earlier entry wins; no match gives null.
            var item = List.Find((x) => x.Name == name && x.Type == type);
            if (item != null)
            {
                dt = item.Date;
            }
            return dt;
        }

        internal List<FeatureExpiration> List { get; set; }
    }
}
