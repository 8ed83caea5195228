namespace PrideZa.SMember.Services
{
	using System.IO;
	using System.Linq;
	using SyneLin;
	using SyneLin.MPRL;
	using PrideZa.SMemberStore.Services;

	/// <summary>
	/// Import from 3D connections
	/// </summary>
	public partial class IdeaDesignerImport : IImportService
	{
		private readonly IMprlManager rootCategory;

		/// <summary>
		/// Initializes a new instance of the <see cref="IdeaDesignerImport"/> class.
		/// </summary>
		/// <param name="mprl">MPRL manager</param>
		public IdeaDesignerImport(IMprlManager mprl)
		{
			// The manager is only stored here; import goes through ImportFromConnections, whose
			// code is in another part of this partial class.
			this.rootCategory = mprl;
		}

		/// <summary>
		/// Import the project from connections in 3D workspace
		/// </summary>
		/// <param name="projectFileName">3d connection file</param>
		/// <returns>Returns ProjectModel or null when no connection can be imported.</returns>
		public IIdeaProject Import(string projectFileName)
		{
			return this.ImportFromConnections(projectFileName);
		}

		/// <summary>
		/// Saves the Idea project.
		/// </summary>
		/// <param name="fileName">File name.</param>
		/// <param name="project">Idea project data.</param>
		public void SaveProject(string fileName, byte[] project)
		{
			try
			{
				// An existing file is removed first, so the new contents fully replace the old
				// ones.
				if (File.Exists(fileName))
				{
					File.Delete(fileName);
				}

				// FileMode.Create makes a new file or truncates an existing one, and the byte
				// array is written whole.
				using (FileStream fs = File.Open(fileName, FileMode.Create, FileAccess.Write))
				{
					fs.Write(project, 0, project.Length);
				}
			}
			catch
			{
				throw;
			}
		}
	}
}
