using SyneLin.WsBase;

namespace PrideZa.ViewModels
{
	/// <summary>
	/// The file extensions by which the launcher tells which module opens a file. The suite's own
	/// project files end in <see cref="WsApp.BaseFileBinExtension"/> and the program's code (".ideaCon",
	/// ".ideaBeam"); the importers read the analysis programs' own model files.
	/// </summary>
	internal static class Extensions
	{
		public const string Rcs32 = ".rcs";
		public const string Rcs64 = WsApp.BaseFileBinExtension + "Rcs";
		public const string Beam = WsApp.BaseFileBinExtension + "Beam";
		public const string Column = WsApp.BaseFileBinExtension + "Column";
		public const string Frame = WsApp.BaseFileBinExtension + "Frame";
		public const string Gcss = WsApp.BaseFileBinExtension + "Gcss";
		public const string Slab = WsApp.BaseFileBinExtension + "Slab";
		public const string Corbel = WsApp.BaseFileBinExtension + "Corbel";
		public const string Detail = WsApp.BaseFileBinExtension + "Detail";
		public const string Connection = WsApp.BaseFileBinExtension + "Con";
		public const string Bim = WsApp.BaseFileBinExtension + "Bim";
		public const string Axis = ".axs";
		public const string MidasCivil = ".mcb";
		public const string MidasGen = ".mgb";
		/// <summary>
		/// RFEM's files end in ".rf" and the version's digit; the launcher tests the first three characters.
		/// </summary>
		public const string RFEM = ".rf";
		public const string Nexis = ".esa";
		public const string SEN = ".esax";
		public const string Robot = ".rtd";
		public const string SAP2000 = ".sdb";
	}
}
