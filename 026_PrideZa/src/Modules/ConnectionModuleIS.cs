/*
 * Runs connection checks and caches per-connection-point data read from disk. RunItemFromDir
 * stores a model id, which is the model file's last write time in ticks, before the base run.
 * OnCurrentItemChanged compares that id with a fresh one and either just marks the new active item
 * or reloads the whole assembly model into the store. InitItem loads a point's summary and check
 * results into a dictionary keyed by point id, extracting the point from the project first when it
 * is not cached. DeleteItem removes the point's files and its entry.
 */
using GALVENO.ArchiveTools;
using GALVENO.StructModel.Structure;
using ConModeler.Data;
using SyneLin;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Message;
using PrideZa.AppAutomation;
using PrideZa.Events;
using PrideZa.Store.Model;
using PrideZa.Store.States;
using ModelCreatorLighter;
using Prism.Events;
using Redux;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace PrideZa.Modules
{
	public class ConnectionModuleIS : ConnectionModuleGRPC
	{
		private readonly Dictionary<int, ProjItemConnectionData> projItemConnectionData = new Dictionary<int, ProjItemConnectionData>();
		private readonly IStore<State> store;
		private readonly ILibEntityReposFactory libEntityReposFactory;
		private readonly IEventAggregator eventAggregator;
		private string modelId;
		protected override uint UserMode { get; } = 31391968u;

		public ConnectionModuleIS(IStore<State> store, ILibEntityReposFactory libEntityReposFactory, IEventAggregator eventAggregator)
		{
			this.libEntityReposFactory = libEntityReposFactory;
			this.eventAggregator = eventAggregator;
			this.store = store;
		}

		protected override int RunItemFromDir(IIdeaProject project, IConnectionPoint connectionPoint, bool useExistingTempData)
		{
			string modelFilePath = project.ProjectLocation.ModelFilePath;
			string modelDir = Path.GetDirectoryName(modelFilePath);
			// The id is taken before the base run so that a later item change can tell whether the
			// model file was rewritten since.
			modelId = GetModelHash(modelFilePath);
			InitOnlineCheckerData(modelDir, null);
			return base.RunItemFromDir(project, connectionPoint, useExistingTempData);
		}

		protected override Guid GetCurrentStateId()
		{
			return store.GetState().ModuleState.Id;
		}

		public override ModuleStatus Status
		{
			get => base.Status;
			protected set
			{
				// The old value is compared before assigning, so ModulStatusEvent is published
				// only when the status really changes, not on every set.
				bool statusChanged = Status != value;
				base.Status = value;
				if (statusChanged)
					eventAggregator?.GetEvent<ModulStatusEvent>().Publish(this);
			}
		}

		protected override string GetCurrentWorkingDir(IIdeaProject project, IConnectionPoint connectionPoint, bool useExistingTempData)
		{
			return project.GetConnectionPointDir(connectionPoint, useExistingTempData);
		}

		protected override void OnCurrentItemChanged()
		{
			IIdeaProject activeProject = store.GetState().Project;
			if (activeProject == null)
				return;

			string newModelId = GetModelHash(activeProject.ProjectLocation.ModelFilePath);
			// Equal strings mean the file's write time is unchanged. Two missing files both give
			// an empty string and also count as unchanged.
			bool modelChanged = !string.Equals(newModelId, modelId);
			if (!modelChanged)
			{
				// ST model is the same, only active item was changed in Idea => do not update the ST model.
				store.Dispatch(ConnectionPlugin.SetOneActiveItemAction(CurrentItem.Id));
			}
			else
			{
				modelId = newModelId;
				ILibEntityRepository libRepository = libEntityReposFactory.GetRepository(activeProject.ProjectLocation.ProjectDataDir, activeProject.Settings.DesignCode);
				// The repository is disposed in finally, so it is released even when building or
				// dispatching the assembly model throws.
				try
				{
					store.Dispatch(ConnectionPlugin.ReloadAssemblyModelAction(
						ConnectionPlugin.GetAssemblyModel(libRepository.Model),
						CurrentItem.Id));
				}
				finally
				{
					libRepository?.Dispose();
				}
			}

			CloseView();
		}

		/// <summary>
		/// Returns the UTC last write time as a tick count string, which stays the same until the
		/// file is written again. A missing file yields an empty string.
		/// </summary>
		private static string GetModelHash(string modelFilePath)
		{
			if (!File.Exists(modelFilePath))
				return string.Empty;

			DateTime lastFileModifiedDate = File.GetLastWriteTimeUtc(modelFilePath);
			return lastFileModifiedDate.Ticks.ToString();
		}

		public override object InitItem(IIdeaProject project, IConnectionPoint con, bool forceRefresh)
		{
			// A point that is not yet cached is first extracted from the project's result file
			// into its directory. connectionPointData stays null, so the load below always runs
			// for it.
			if (!projItemConnectionData.TryGetValue(con.Id, out ProjItemConnectionData connectionPointData))
			{
				checkModuleLogger.IdeaConsoleLog($"status exists == false, id={con.Id}, dir='{project.ProjectLocation}', outputFiles='{con.ResultFile}'");
				ReloadItemFromProject(project.ProjectLocation, con);
			}

			// This branch runs when the caller forces a refresh or nothing is cached. Otherwise
			// the cached object is returned unchanged.
			if (forceRefresh || connectionPointData == null)
			{
				string connectionPointDir = project.ProjectLocation.GetConnectionPointDir(con);
				string connectionPointSummaryPath = IOTools.CombinePaths(connectionPointDir, SummaryFile.CONNECTION_POINT_FILENAME_DEFAULT, SyneLinConstants.ProjectResultsDataDirName);
				if (File.Exists(connectionPointSummaryPath))
				{
					ConDataContract conDataContract = ConDataContract.LoadFromFile(connectionPointSummaryPath);
					ConnData connData = conDataContract?.Connections?.FirstOrDefault().Value;
					if (connData != null)
					{
						connectionPointData = new ProjItemConnectionData
						{
							WorkingDir = connectionPointDir,
							ConnectionId = connData.Header.Id.ToString(),
							ConnData = connData
						};

						string resultFile = connectionPointData.ResultFileName;
						// Without a result file the entry is still cached, with CheckResSummary
						// and Messages left null.
						if (File.Exists(resultFile))
						{
							using (FileStream stream = new FileStream(resultFile, FileMode.Open, FileAccess.Read))
							{
								ConnectionCheckRes checkRes = new XmlSerializer(typeof(ConnectionCheckRes)).Deserialize(stream) as ConnectionCheckRes;
								connectionPointData.CheckResSummary = checkRes.CheckResSummary;
								OpenMessages openMessages = checkRes.Messages;
								connectionPointData.Messages = openMessages?.Messages;
							}
						}

						projItemConnectionData[con.Id] = connectionPointData;
						return connectionPointData;
					}
				}

				// This is reached only when the summary file or its connection is missing. A
				// forced refresh of a cached point then drops the entry and returns null, and an
				// uncached point falls through and also yields null.
				if (connectionPointData != null)
				{
					projItemConnectionData.Remove(con.Id);
					return null;
				}
			}

			return connectionPointData;
		}

		private void ReloadItemFromProject(ProjectLocationInfo projectLocation, IConnectionPoint connectionPoint)
		{
			// Nothing is extracted when the point has no result file or when the resolved file
			// does not exist.
			if (connectionPoint.ResultFile == null)
				return;

			string filePath = IOTools.GetPath(projectLocation.ProjectFile, connectionPoint.ResultFile);
			string connectionPointDir = projectLocation.GetConnectionPointDir(connectionPoint);

			ProjectExtractor extractor = ProjectExtractor.FastExtractor();

			if (File.Exists(filePath))
				extractor.ExtractFile(filePath, connectionPointDir);
		}

		public override void DeleteItem(IConnectionPoint item)
		{
			// Points that were never cached are ignored. Otherwise both image-related files are
			// deleted and the entry is dropped, so the next InitItem rebuilds it.
			if (projItemConnectionData.TryGetValue(item.Id, out var old))
			{
				IOTools.DeleteIfExists(old.ImageFileName);
				IOTools.DeleteIfExists(IOTools.GetPath(old.ImageFileName, SaveFrmImage.DEFAULT_NAME));
				projItemConnectionData.Remove(item.Id);
			}
		}
	}
}
