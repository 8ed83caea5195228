using GALVENO.Services.Common;
using PrideZa;
using System;
using System.IO;

namespace SyneLin
{
	/// <summary>
	/// One open design project: its service input, working folder, library repository, location
	/// and info. IdeaProject implements it.
	/// </summary>
	public interface IIdeaProject : IDisposable
	{
		event EventHandler ProjectClosing;

		IServiceInputParam ServiceInputParam { get; }

		bool DeleteTempDirOnClose { get; set; }

		bool IsFromIdeaFile { get; }

		ILibEntityRepository LibraryEntityRepository { get; set; }

		ProjectLocationInfo ProjectLocation { get; set; }

		/// <summary>The project's location under the name 020's CloseProjectAction reads it by.</summary>
		ProjectLocationInfo ProjectLocationInfo { get; }

		ProjectInfo ProjectInfo { get; set; }

		/// <summary>The project's info, which names its design code (020's OpenProjectAction reads DesignCode.CountryId).</summary>
		ProjectInfo DesignCode { get; }

		string ProjectPath { get; }

		void Close();

		void CommitChanges();

		void CreateFromStream(Stream projectStream, string projWorkingDir = null);

		void DeleteCheckResults();

		void ExtractProjectToDir(string projectPath, string projWorkingDir = null);

		string New(string projWorkingDir = null);

		IServiceInputParam Open(string projectPath, string projWorkingDir = null);

		IServiceInputParam OpenProjectFromDir(string path, ILibEntityRepository libEntityRepository = null, Stream structModelDb = null);

		void Save();

		void SaveAs(string fileName);

		void UpdateResult(IServiceInputParam sourceProj);

		/// <summary>The project's folder (the root of its location), as the member module names it.</summary>
		string ProjectFolder { get; }

		/// <summary>
		/// The folder under which the project's telemetry keeps its sessions (051's TelemetryService); taken as the project's temp
		/// folder, whose subfolders' telemetry files 020's CloseProjectAction copies into the project when it closes.
		/// </summary>
		string NetworkId { get; }

		/// <summary>The project's settings (its design code), as the member module reads them; null while the project has no info.</summary>
		PrideZa.Store.IProjectSettingsCBT Settings { get; }

		/// <summary>The project's model data (its service input), as 051's ContainerStorageService reads it.</summary>
		IServiceInputParam ProjectData { get; }
	}
}
