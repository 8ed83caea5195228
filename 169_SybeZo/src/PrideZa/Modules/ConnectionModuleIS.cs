/*
 * Connects a connection module to the Redux store and to per-connection files on disk.
 * RunItemFromDir records the project file's last-write stamp and sets the working directory to the
 * project folder. OnCurrentItemChanged takes the stamp again and reloads library entities into the
 * store only when it differs. InitItem extracts a connection's archive on first use, reads its
 * connection and result files into a ProjItemConnectionData and caches it by connection point Id.
 * RemoveItem deletes the folders of a cached entry.
 */
using ConModeler;
using ConModeler.Data;
using SyneLin;
using SyneLin.IdeaProject;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Message;
using SyneLin.WsBasicTypes;
using PrideZa.AppAutomation;
using PrideZa.Store;
using PrideZa.Store.Model;
using PrideZa.Store.States;
using Redux;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace PrideZa.Modules
{
	public class ConnectionModuleIS : ConnectionModule
	{
		private readonly IStore<State> store;

		private string lastProjectTimeStamp;

		private readonly ILibEntityReposFactory libEntityReposFactory;

		/// <summary>
		/// Keyed by connection point Id. An entry exists only after InitItem has found the
		/// connection file, and RemoveItem acts only on Ids present here.
		/// </summary>
		private readonly Dictionary<int, ProjItemConnectionData> connectionDataCache = new Dictionary<int, ProjItemConnectionData>();

		protected override uint UserMode
		{
			get
			{
				return 192u;
			}
		}

		public ConnectionModuleIS(IStore<State> store, ILibEntityReposFactory libEntityReposFactory)
		{
			this.libEntityReposFactory = libEntityReposFactory;
			this.store = store;
		}

		protected override int RunItemFromDir(IIdeaProject project, GALVENO.StructModel.Structure.IConnectionPoint connectionPoint, bool useExistingTempData)
		{
			string projectFileName = project.LocationInfo.FileName;
			string projectDir = Path.GetDirectoryName(projectFileName);
			// The stamp is taken before the base run, so the next OnCurrentItemChanged finds no
			// change and only refreshes the current item, unless the project file was rewritten in
			// the meantime.
			lastProjectTimeStamp = GetFileTimeStamp(projectFileName);
			SetWorkingDir(projectDir, null);
			return base.RunItemFromDir(project, connectionPoint, useExistingTempData);
		}

		protected override Guid GetCurrentStateId()
		{
			return store.GetState().ProjectState.StateId;
		}

		protected override string GetCurrentWorkingDir(IIdeaProject project, GALVENO.StructModel.Structure.IConnectionPoint connectionPoint, bool useExistingTempData)
		{
			return base.GetCurrentWorkingDir(project, connectionPoint, useExistingTempData);
		}

		protected override void OnCurrentItemChanged()
		{
			IIdeaProject project = store.GetState().Project;
			if (project == null)
			{
				return;
			}
			string timeStamp = GetFileTimeStamp(project.LocationInfo.FileName);
			// lastProjectTimeStamp starts as null, so the first comparison never matches, even
			// when the file is missing and the stamp is an empty string; the library is therefore
			// loaded once.
			if (!string.Equals(timeStamp, lastProjectTimeStamp))
			{
				lastProjectTimeStamp = timeStamp;
				using (ILibEntityRepository repository = libEntityReposFactory.Create(project.LocationInfo.LibraryPath, project.ProjectData.CodeType))
				{
					// The library is read from the project's library path for its code type, and
					// RefreshCurrentItem is carried inside the SetLibrary action rather than
					// dispatched on its own.
					store.Dispatch(LibraryActions.SetLibrary(repository.GetEntities().ToImmutableList(), StoreActions.RefreshCurrentItem()));
				}
			}
			else
			{
				store.Dispatch(StoreActions.RefreshCurrentItem());
			}
			base.OnCurrentItemChanged();
		}

		/// <summary>
		/// Returns the local last-write time in ticks as a decimal string, or an empty string when
		/// the file does not exist, so a file that stays missing compares equal to itself.
		/// </summary>
		private static string GetFileTimeStamp(string fileName)
		{
			if (!File.Exists(fileName))
			{
				return string.Empty;
			}
			DateTime lastWriteTime = new FileInfo(fileName).LastWriteTime;
			return lastWriteTime.Ticks.ToString();
		}

		public override object InitItem(IIdeaProject project, GALVENO.StructModel.Structure.IConnectionPoint con, bool forceRefresh)
		{
			ProjItemConnectionData connectionData;
			// A cache miss extracts the archive first and leaves connectionData null, which forces
			// the read below. A cache hit without forceRefresh returns the cached object without
			// touching the disk.
			if (!connectionDataCache.TryGetValue(con.Id, out connectionData))
			{
				ExtractConnectionArchive(project.LocationInfo, con);
			}
			if (forceRefresh || connectionData == null)
			{
				string workingDir = ConnectionPathHelper.GetWorkingDir(project.LocationInfo, con);
				string connectionFile = Path.Combine(workingDir, EncryptedStrings.Get(15931), EncryptedStrings.Get(15954));
				if (File.Exists(connectionFile))
				{
					// Only the first connection in the loaded file is used. Its header Id becomes
					// ConnectionId, from which the result file path is built.
					ConnData connData = ConnDataSerializer.LoadFromFile(connectionFile).Connections.First().Value;
					connectionData = new ProjItemConnectionData();
					connectionData.Root = workingDir;
					connectionData.ConnectionId = connData.Header.Id.ToString();
					connectionData.ConnectionData = connData;
					string resultsFile = connectionData.ResultsFilePath;
					// Without a result file, ResultsData and MessageData stay null. MessageData is
					// also null when the result holds no message block.
					if (File.Exists(resultsFile))
					{
						using (FileStream stream = new FileStream(resultsFile, FileMode.Open, FileAccess.Read))
						{
							ConnectionCheckRes checkRes = new XmlSerializer(typeof(ConnectionCheckRes)).Deserialize(stream) as ConnectionCheckRes;
							connectionData.ResultsData = checkRes.CheckResSummary;
							OpenMessages messages = checkRes.Messages;
							connectionData.MessageData = messages?.Messages;
						}
					}
					connectionDataCache[con.Id] = connectionData;
				}
				else if (connectionData != null)
				{
					// A cached entry whose connection file has disappeared is dropped and null is
					// returned. A cache miss with no file falls through and also returns null.
					connectionDataCache.Remove(con.Id);
					return null;
				}
			}
			return connectionData;
		}

		private void ExtractConnectionArchive(ProjectLocationInfo location, GALVENO.StructModel.Structure.IConnectionPoint connectionPoint)
		{
			// The archive is a file named after the connection point in the project directory.
			// When it is absent nothing is extracted, and InitItem then finds no connection file.
			string archiveFile = Path.Combine(location.ProjectDir, connectionPoint.Name);
			string workingDir = ConnectionPathHelper.GetWorkingDir(location, connectionPoint);
			GALVENO.ArchiveTools.ProjectExtractor extractor = new GALVENO.ArchiveTools.ProjectExtractor();
			if (File.Exists(archiveFile))
			{
				extractor.Extract(archiveFile, workingDir);
			}
		}

		public override void RemoveItem(GALVENO.StructModel.Structure.IConnectionPoint item)
		{
			ProjItemConnectionData connectionData;
			// Connection points never loaded through InitItem are not in the cache, so their
			// working files stay on disk.
			if (connectionDataCache.TryGetValue(item.Id, out connectionData))
			{
				FileHelper.Delete(connectionData.Root);
				FileHelper.Delete(Path.Combine(connectionData.Root, EncryptedStrings.Get(15975)));
				connectionDataCache.Remove(item.Id);
			}
		}
	}
}
