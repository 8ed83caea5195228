/*
 * Contract for storing and reading string, int, double and bool values addressed by a category and
 * a key, with one write method and one read method for each type.
 */
namespace SyneLin.LTools
{
    internal interface IDataSerializer
    {
        void WriteString(string category, string key, string value);
        void WriteInt(string category, string key, int value);
        void WriteDouble(string category, string key, double value);
        void WriteBool(string category, string key, bool value);

        string ReadString(string category, string key);
        int ReadInt(string category, string key);
        double ReadDouble(string category, string key);
        bool ReadBool(string category, string key);
    }
}
