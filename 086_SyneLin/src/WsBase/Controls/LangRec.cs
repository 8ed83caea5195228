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

		/// <inheritdoc/>
		public override string ToString() => Name;
	}
}
