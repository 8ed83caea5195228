namespace PrideZa.Services
{
	/// <summary>
	/// Plain form of a name mapping with no change notification; unlike Conversion it carries a
	/// Regex string and a SkipSerialization flag, and keeps Date as a string.
	/// </summary>
	public class PersistentConversion
	{
		private string groupId;
		private string group;
		private string original;
		private string newText;
		private string code;
		/// <summary>
		/// Kept as text; nothing in this class compiles or checks the pattern.
		/// </summary>
		private string regex;
		private bool skipSerialization;
		private string date;
		private string link;
		private string sourceProject;

		public PersistentConversion()
		{

		}

		/// <summary>
		/// Gets or sets the group ID.
		/// </summary>
		public string GroupId { get => groupId; set => groupId = value; }

		/// <summary>
		/// Gets or sets the Group
		/// </summary>
		public string Group { get => group; set => group = value; }

		/// <summary>
		/// Gets or sets the original
		/// </summary>
		public string Original { get => original; set => original = value; }

		/// <summary>
		/// Gets or sets the new name
		/// </summary>
		public string New { get => newText; set => newText = value; }

		/// <summary>
		/// Gets or sets the Code
		/// </summary>
		public string Code { get => code; set => code = value; }

		/// <summary>
		/// Gets or sets the Regex
		/// </summary>
		public string Regex { get => regex; set => regex = value; }

		/// <summary>
		/// Gets or sets a value indicating whether do not serialize this conversion
		/// </summary>
		public bool SkipSerialization { get => skipSerialization; set => skipSerialization = value; }

		/// <summary>
		/// A string, not a DateTime, so any parsing happens outside this class.
		/// </summary>
		public string Date { get => date; set => date = value; }

		public string Link { get => link; set => link = value; }

		public string SourceProject { get => sourceProject; set => sourceProject = value; }
	}
}
