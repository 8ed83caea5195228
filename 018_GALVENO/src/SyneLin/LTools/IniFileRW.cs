/*
 * Thin wrapper over the kernel32 profile functions that binds each section/key read or write to
 * the file path given at construction.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace SyneLin.LTools
{
    internal class IniFileRW
    {
        internal string path;

        [DllImport("kernel32.dll")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32.dll")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        internal IniFileRW(string path)
        {
            this.path = path;
        }

        internal void WritePrivateProfileString(string section, string key, string value)
        {
            WritePrivateProfileString(section, key, value, this.path);
        }

        internal string GetPrivateProfileString(string section, string key)
        {
            StringBuilder temp = new StringBuilder(255);
            // The empty default makes a missing key read as "". The 255-character buffer holds at
            // most 254 characters plus the terminator, so longer values come back truncated.
            GetPrivateProfileString(section, key, "", temp, 255, this.path);
            return temp.ToString();
        }
    }
}
