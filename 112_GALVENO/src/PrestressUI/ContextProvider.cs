namespace GALVENO.PrestressUI
{
	/// <summary>
	/// Typed read and write of settings keyed by category and key. The shown interface does not
	/// state what is returned for a missing key.
	/// </summary>
	internal interface ContextProvider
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
