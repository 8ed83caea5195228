/*
 * Stores typed settings as text in a MenuItemConverter, keyed by category and key. The writers
 * turn ints and bools into text with the current culture, and doubles with the invariant culture
 * in G format. The readers fetch that text and parse it back, returning 0, 0.0 or false when
 * parsing fails or nothing is stored.
 */
using System.Globalization;

namespace GALVENO.PrestressUI
{
    internal class ReferenceOptions : NetworkProvider
    {
        private readonly MenuItemConverter storage;

        public ReferenceOptions(string path)
        {
            storage = new MenuItemConverter(path);
        }

        public void WriteString(string category, string key, string value)
        {
            storage.SplitPath(category, key, value);
        }

        public void WriteInt(string category, string key, int value)
        {
            string a = value.ToString();
            storage.SplitPath(category, key, a);
        }

        public void WriteDouble(string category, string key, double value)
        {
            // The invariant culture keeps a dot separator, so 2.5 is written as "2.5" under any
            // locale and ReadDouble parses it the same way.
            string a = value.ToString("G", CultureInfo.InvariantCulture);
            storage.SplitPath(category, key, a);
        }

        public void WriteBool(string category, string key, bool value)
        {
            // Gives "True" or "False", which bool.TryParse accepts regardless of case.
            string a = value.ToString();
            storage.SplitPath(category, key, a);
        }

        public string ReadString(string category, string key)
        {
            return storage.SplitPath(category, key);
        }

        public int ReadInt(string category, string key)
        {
            string text = storage.SplitPath(category, key);
            int result = 0;
            // The TryParse result is ignored; on failure result is set to 0, so "abc" reads back
            // as 0.
            int.TryParse(text, out result);
            return result;
        }

        public double ReadDouble(string category, string key)
        {
            string s = storage.SplitPath(category, key);
            double result = 0.0;
            double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out result);
            return result;
        }

        public bool ReadBool(string category, string key)
        {
            string text = storage.SplitPath(category, key);
            bool result = false;
            bool.TryParse(text, out result);
            return result;
        }
    }
}
