namespace SyneLin.WsBase.Controls
{
	/// <summary>
	/// A language the program's texts can be shown in.
	/// </summary>
	public class LangRec
	{
		/// <summary>
		/// A language of the given native name and .NET culture name.
		/// </summary>
		public LangRec(string name, string lang)
		{
			Name = name;
			Lang = lang;
		}

		/// <summary>
		/// The language's own name for itself.
		/// </summary>
		public string Name { get; }

		/// <summary>
		/// The culture name as .NET uses it, e.g. "cs-CZ".
		/// </summary>
		public string Lang { get; }

		/// <summary>
		/// The culture name in capitals, as the launcher keeps the language chosen, e.g. "CS-CZ".
		/// </summary>
		public string Tag => Lang?.ToUpperInvariant();

		/// <inheritdoc/>
		public override string ToString() => Name;
	}
}
