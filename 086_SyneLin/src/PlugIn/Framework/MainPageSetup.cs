using System.Reflection;

namespace SyneLin.PlugIn.Framework
{
	/// <summary>
	/// What a program's main page is set up with: the name its docking layout is kept under and what the
	/// page and the program show.
	/// </summary>
	public class MainPageSetup
	{
		/// <summary>
		/// The name the page's docking layout is kept under.
		/// </summary>
		public string LayoutID { get; set; }

		public string ApplicationName { get; set; }

		public string Title { get; set; }

		/// <summary>
		/// The assembly whose resources the page shows.
		/// </summary>
		public Assembly ResourceAssembly { get; set; }

		/// <summary>
		/// The assembly and resource name of the layout the program ships.
		/// </summary>
		public Assembly InitialLayoutAssembly { get; set; }

		public string InitialLayoutName { get; set; }

		/// <summary>
		/// Where the program reads its input from and writes its output to, when another program starts it.
		/// </summary>
		public string ImportPath { get; set; }

		public string ExportPath { get; set; }

		/// <summary>
		/// The HTML front end: its source, the controller it starts with and its first page.
		/// </summary>
		public string HtmlSource { get; set; }

		public string DefaultController { get; set; }

		public string IndexPage { get; set; }

		/// <summary>
		/// The product's name, the folder its settings are kept in and the controller the page starts
		/// (an assembly-qualified type name).
		/// </summary>
		public string ProductName { get; set; }

		public string AppSettings { get; set; }

		public string MainController { get; set; }
	}
}
