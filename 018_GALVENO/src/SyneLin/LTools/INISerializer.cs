/*
 * Implements IDataSerializer over one INI file, turning typed values into strings for IniFileRW on
 * write and parsing them back on read. Reads never throw on bad content: a missing key or text
 * that does not parse gives 0, 0.0 or false.
 */
using System.Globalization;

namespace SyneLin.LTools
{
    internal class INISerializer : IDataSerializer
    {
        private readonly IniFileRW iniFile;

        public INISerializer(string path)
        {
            this.iniFile = new IniFileRW(path);
        }

        public void WriteString(string category, string key, string value)
        {
              this.iniFile.WritePrivateProfileString(category, key, value);
        }
        public void WriteInt(string category, string key, int value)
        {
            var strValue = value.ToString();
            this.iniFile.WritePrivateProfileString(category, key, strValue);
        }

        public void WriteDouble(string category, string key, double value)
        {
            // Invariant culture keeps the decimal separator a "." whatever the user's locale,
            // matching the invariant parse in ReadDouble.
            var strValue = value.ToString("G", CultureInfo.InvariantCulture);
            this.iniFile.WritePrivateProfileString(category, key, strValue);
        }

        public void WriteBool(string category, string key, bool value)
        {
            // bool.ToString writes "True" or "False", which bool.TryParse reads back
            // case-insensitively.
            var strValue = value.ToString();
            this.iniFile.WritePrivateProfileString(category, key, strValue);
        }

        public string ReadString(string category, string key)
        {
            return this.iniFile.GetPrivateProfileString(category, key);
        }

        public int ReadInt(string category, string key)
        {
            var tempStr = this.iniFile.GetPrivateProfileString(category, key);
            var v = 0;
            // The TryParse result is ignored. On failure it sets v to 0, so a stored "abc" reads
            // the same as a stored "0".
            int.TryParse(tempStr, out v);
            return v;
        }

        public double ReadDouble(string category, string key)
        {
            var tempStr = this.iniFile.GetPrivateProfileString(category, key);
            double v = 0.0;
            double.TryParse(tempStr, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out v);
            return v;
        }

        public bool ReadBool(string category, string key)
        {
            var tempStr = this.iniFile.GetPrivateProfileString(category, key);
            var v = false;
            bool.TryParse(tempStr, out v);
            return v;
        }
    }
}
