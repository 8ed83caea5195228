/*
 * Runs member checks and caches per-substructure member data. RunCheckApplication creates the
 * project data service for the started check process. OnCurrentItemChanged relies on that service
 * to load the model block, read the summary inside a read-only transaction and dispatch it to the
 * store, so a check process must have been started first. InitItem builds and caches image and
 * result paths per substructure id, and DeleteItem removes the cached files.
 */
using CI.DataModel;
using CI.DataModel.Transactions;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using SyneLin;
using SyneLin.MPRL;
using SyneLin.OpenModel.Result;
using PrideZa.AppAutomation;
using PrideZa.AppAutomation.ProjectData;
using PrideZa.BimImporter;
using PrideZa.Events;
using PrideZa.Store.Model;
using PrideZa.Store.States;
using PrideZa.Structure.Presentation.ResultsData;
using Prism.Events;
using Redux;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace PrideZa.Modules
{
	public class MemberModuleIS : MemberModuleGRPC
	{
		/// <summary>
		/// The cache is keyed by ISubStructure.Id. InitItem rebuilds an entry after
		/// OnCurrentItemChanged or DeleteItem removes it.
		/// </summary>
		private readonly Dictionary<int, ProjItemMemberData> projItemMemberData = new Dictionary<int, ProjItemMemberData>();
		private readonly IStore<State> store;
		private readonly IMprlManager mprlManager;
		private readonly IEventAggregator eventAggregator;
		private readonly IProjectDataClientFactory projectDataClientFactory;
		private IProjectDataService projectDataService;

		public MemberModuleIS(IStore<State> store, IMprlManager mprl, IEventAggregator eventAggregator, IProjectDataClientFactory projectDataClientFactory)
		{
			this.eventAggregator = eventAggregator;
			this.store = store;
			this.mprlManager = mprl;
			this.projectDataClientFactory = projectDataClientFactory;
		}

		public override ModuleStatus Status
		{
			get => base.Status;
			protected set
			{
				bool statusChanged = Status != value;
				base.Status = value;
				if (statusChanged)
				{
					eventAggregator?.GetEvent<ModulStatusEvent>().Publish(this);
				}
			}
		}

		protected override Process RunCheckApplication(string applicationExePath, string sharedLibDir, IModuleStartParam<ISubStructure> param)
		{
			var checkProcess = base.RunCheckApplication(applicationExePath, sharedLibDir, param);
			// The service is tied to the new process by its id, and each new run replaces the
			// previous service.
			projectDataService = projectDataClientFactory.Create(checkProcess.Id.ToString());

			return checkProcess;
		}

		protected override int RunItemFromDir(IIdeaProject project, ISubStructure subStructure, bool useExistingTempData)
		{
			string workingDir = Path.GetDirectoryName(project.ProjectLocation.ModelFilePath);
			ModuleStartParam<ISubStructure> param = new ModuleStartParam<ISubStructure>
			{
				InputStructure = subStructure,
				Project = project
			};
			// The working dir is the folder of the model file, and it is set before the base run
			// starts.
			base.InitOnlineCheckerData(workingDir, param);
			return base.RunItemFromDir(project, subStructure, useExistingTempData);
		}

		protected override Guid GetCurrentStateId()
		{
			return store.GetState().ModuleState.Id;
		}

		protected override string GetCurrentWorkingDir(IIdeaProject project, ISubStructure subStructure, bool useExistingTempData)
		{
			return project.ProjectLocation.GetWorkingDir();
		}

		protected override void OnCurrentItemChanged()
		{
			checkModuleLogger.IdeaConsoleLog("");
			var state = store.GetState();
			if (state?.Project == null)
				return;

			IStructuralModel structuralModel = RedHelper.GetActiveStructuralModel(state);
			// The stream is disposed in finally, so it is released even if SetImage throws.
			MemoryStream imageStream = new MemoryStream(projectDataService.LoadBlockFromStore(ProjectData.Model));
			try
			{
				checkModuleLogger.IdeaConsoleLog("");
				structuralModel.SetImage(imageStream, mprlManager);
			}
			finally
			{
				imageStream?.Dispose();
			}

			ContainerStorageImmutable result = null;

			// StopTransaction runs in finally, so the transaction is closed even when reading the
			// summary throws.
			structuralModel.TransactionStorage.StartTransaction(TransactionType.ReadOnly);
			try
			{
				checkModuleLogger.IdeaConsoleLog("");
				result = SummaryFile.Read(structuralModel.TransactionStorage);
			}
			finally
			{
				structuralModel.TransactionStorage.StopTransaction();
			}

			// Dropping the cache entry makes the next InitItem for this item reread its files.
			projItemMemberData.Remove(CurrentItem.Id);

			store.Dispatch(new MemberPlugin.SetSelectedDataAction(result));
			CloseView();
		}

		public override object InitItem(IIdeaProject project, ISubStructure subStructure, bool forceRefresh)
		{
			checkModuleLogger.IdeaConsoleLog($"status exists == false, name={subStructure?.Name}, id={subStructure?.Id}");
			// A cached entry is returned as it is unless a refresh is forced.
			if (forceRefresh || !projItemMemberData.TryGetValue(subStructure.Id, out ProjItemMemberData memberPointData))
			{
				string workingDir = project.ProjectLocation.GetWorkingDir(subStructure.Id);
				string imageFilePath = IOTools.CombinePaths(workingDir, SummaryFile.IMAGES_FILENAME_DEFAULT, SyneLinConstants.ProjectResultsDataDirName);
				string resultsFilePath = IOTools.GetFullPath(workingDir, SaveFrmImage.DEFAULT_NAME);
				memberPointData = new ProjItemMemberData
				{
					ImageFileName = imageFilePath,
					Root = workingDir
				};

				// Results stays null when no results file exists, and the entry is cached anyway.
				if (File.Exists(resultsFilePath))
				{
					memberPointData.Results = SummaryResults.Load(resultsFilePath);
				}

				projItemMemberData[subStructure.Id] = memberPointData;
			}

			return memberPointData;
		}

		public override void DeleteItem(ISubStructure item)
		{
			checkModuleLogger.IdeaConsoleLog($"delete item, name={item?.Name}, id={item?.Id}");
			if (projItemMemberData.TryGetValue(item.Id, out var old))
			{
				IOTools.DeleteIfExists(old.ImageFileName);
				// Entries built by InitItem set Root to the working dir. The image's folder is
				// removed only for an entry whose Root is null.
				if (old.Root == null)
				{
					string memberStatusDir = Path.GetDirectoryName(old.ImageFileName);
					IOTools.DeleteDirectoryIfExists(memberStatusDir);
				}

				projItemMemberData.Remove(item.Id);
			}
		}
	}
}
