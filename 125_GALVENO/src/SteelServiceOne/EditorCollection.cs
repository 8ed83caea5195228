namespace GALVENO.SteelServiceOne
{
	/// <summary>
	/// A store of the service's settings, read and written as typed values by section and key.
	/// ReferenceResolver keeps them in an INI file; ConfigEditor.Read takes one as the source it
	/// reads the licence settings from.
	/// </summary>
	internal interface EditorCollection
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
