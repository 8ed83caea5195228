/*
 * Declares typed storage for settings: strings, ints, doubles and bools are written and read back,
 * each addressed by a category name plus a key within it.
 */
using Microsoft.Win32;

namespace GALVENO.PrestressUI
{
    internal interface MenuHelper
    {
        void WriteString(string category, string key, string value);
        void WriteInt(string category, string key, int value);
        void WriteDouble(string category, string key, double value);
        void WriteBool(string category, string key, bool value);

        /// <summary>
        /// Each Read method takes the same category and key pair its matching Write method takes.
        /// </summary>
        string ReadString(string category, string key);
        int ReadInt(string category, string key);
        double ReadDouble(string category, string key);
        bool ReadBool(string category, string key);
    }
}
