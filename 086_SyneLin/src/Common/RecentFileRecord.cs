namespace SyneLin.Common
{
	/// <summary>
	/// A project file opened or saved lately, and the code of the program it belongs to.
	/// </summary>
	public class RecentFileRecord
	{
		public string FileName { get; set; }

		/// <summary>
		/// The code of the program that wrote the file (<see cref="SyneLin.WsBase.WsApp.ApplicationCode"/>, e.g. "Con").
		/// </summary>
		public string Type { get; set; }

		/// <summary>
		/// The program the file belongs to (<see cref="Type"/>).
		/// </summary>
		public string ProgramType
		{
			get => Type;
			set => Type = value;
		}
	}
}
