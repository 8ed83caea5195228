/*
 * Implements IDataSerializer over an INI file. Each value is turned into text and back through one
 * IniFileRW bound to the path given at construction.
 */
using System;

using System.Globalization;

namespace SyneLin.LTools
{
    class INISerializer : IDataSerializer
    {
        private readonly IniFileRW iniFile;
        public INISerializer(String path)
        {
            iniFile = new IniFileRW(path);
        }

        public void WriteString(String category, String key, String value)
        {
            iniFile.WritePrivateProfileString(category, key, value);
        }

        public void WriteInt(String category, String key, Int32 value)
        {
            String text = value.ToString();
            iniFile.WritePrivateProfileString(category, key, text);
        }

        public void WriteDouble(String category, String key, Double value)
        {
            // Doubles use the invariant culture in both directions, so the decimal point is
            // written and read the same way whatever the machine's culture.
            String text = value.ToString("G", CultureInfo.InvariantCulture);
            iniFile.WritePrivateProfileString(category, key, text);
        }

        public void WriteBool(String category, String key, Boolean value)
        {
            // Writes "True" or "False", which Boolean.TryParse reads back without regard to case.
            String text = value.ToString();
            iniFile.WritePrivateProfileString(category, key, text);
        }

        public String ReadString(String category, String key)
        {
            return iniFile.GetPrivateProfileString(category, key);
        }

        /// <summary>
        /// Int32 text is written and read with the current culture. A missing, empty or malformed
        /// value yields 0, because TryParse sets its out argument to 0 on failure. The bool and
        /// double readers fall back to false and 0.0 in the same way.
        /// </summary>
        public Int32 ReadInt(String category, String key)
        {
            String privateProfileString = iniFile.GetPrivateProfileString(category, key);
            Int32 result = 0;
            Int32.TryParse(privateProfileString, out result);
            return result;
        }

        public Double ReadDouble(String category, String key)
        {
            String privateProfileString = iniFile.GetPrivateProfileString(category, key);
            Double result = 0.0;
            Double.TryParse(privateProfileString, NumberStyles.Float, CultureInfo.InvariantCulture, out result);
            return result;
        }

        public Boolean ReadBool(String category, String key)
        {
            String privateProfileString = iniFile.GetPrivateProfileString(category, key);
            Boolean result = false;
            Boolean.TryParse(privateProfileString, out result);
            return result;
        }
    }

}
