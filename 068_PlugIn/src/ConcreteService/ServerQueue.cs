namespace PlugIn.ConcreteService
{
	/// <summary>
	/// Typed key-value settings store. Keys are grouped by category, and each type has a read and
	/// write pair.
	/// </summary>
	internal interface ServerQueue
	{
		void WriteString(string category, string key, string value);

		void WriteInt(string category, string key, int value);

		void WriteDouble(string category, string key, double value);

		void WriteBool(string category, string key, bool value);

		/// <summary>
		/// Behaviour for a missing key is left to the implementation.
		/// </summary>
		string ReadString(string category, string key);

		int ReadInt(string category, string key);

		double ReadDouble(string category, string key);

		bool ReadBool(string category, string key);
	}
}
