/*
 * Connection design client for the store's current item, built on ConnectionModuleGRPC. A run
 * saves the active model's folder and the model file's write time, then imports and designs the
 * connection point. Edited data contracts are written to their working folder, with a reload of
 * the live data only when that folder matches the saved active one. Item switches queue UI-thread
 * work that disposes the module and pushes fresh plugin assemblies to the store only after the
 * model file was rewritten.
 */
using CI.ApplicationSettings.PreDesign;
using GALVENO.StructModel.Structure;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using SyneLin;
using SyneLin.ConnectionBuilder;
using PrideZa.AppAutomation;
using PrideZa.Helpers;
using PrideZa.Store;
using PrideZa.Store.Services;
using PrideZa.Store.States;
using PrideZa.Structure.AppAutomation.Common;
using PrideZa.Structure.Services;
using System;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Unity;

namespace PrideZa.Store.Helpers
{
	public class ConnectionAutomationClientGRPC : ConnectionModuleGRPC, IConnControlService, IConnDataContractUpdate, IDisposable, ICheckModule<IConnectionPoint>
	{
		private readonly ILibEntityReposFactory libEntityReposFactory;

		/// <summary>
		/// Model file path captured by RunItemFromDir; null until the first run, which makes
		/// GetLibEntityHash return string.Empty.
		/// </summary>
		private string libEntityFileName;

		private string libEntityHash;

		/// <summary>
		/// UpdateConnectionData, GetCurrentStateId and the dispatcher work in OnCurrentItemChanged
		/// all read state through this, so it has to be set first.
		/// </summary>
		public Redux.IStore<PrideZa.Store.States.State> Store { get; set; }

		protected override uint UserMode => 0x8200E0u;

		private bool disposedValue;

		public ConnectionAutomationClientGRPC(ILibEntityReposFactory libEntityReposFactory)
		{
			this.libEntityReposFactory = libEntityReposFactory;
		}

		public ConDataContract GetConnectionDataContract(string connectionWorkingDir)
		{
			return PrideZa.FSApp.SyneLinModel.IO.CheckBotSyneLinFileManager.ReadConnectionDataContract(connectionWorkingDir);
		}

		protected override int RunItemFromDir(IIdeaProject project, IConnectionPoint connectionPoint, bool useExistingTempData)
		{
			// Stores the model's containing folder; UpdateConnectionData matches incoming working
			// directories against this value.
			string text = Path.GetDirectoryName(project.BaseData.ActiveModel());
			PrideZa.FSApp.SyneLinModel.IO.CheckBotSyneLinFileManager.WriteActiveModel(this, text, null);
			// The timestamp taken here is the baseline OnCurrentItemChanged compares against to
			// spot a rewritten model file.
			libEntityFileName = project.BaseData.ActiveModel();
			libEntityHash = GetLibEntityHash();
			return ImportAndDesignCPWithIDataContract(project, connectionPoint, useExistingTempData);
		}

		public void WriteEditedConToTemp(State currentState, IConnectionPoint cp)
		{
			PrideZa.Helpers.ConnectionDataContractUpdater connectionDataContractUpdater = currentState.GetWorkingProject().GetConnectionDataContractUpdater(this);
			// A throwaway container for this edit holds the editor types, the resolved command
			// factory and the context provider that DesignConnection works with.
			using (UnityContainer unityContainer = new UnityContainer())
			{
				PrideZa.FSApp.USECASES.CheckBot.Helpers.ConnectionModuleHelper.RegisterConEditorTypes(unityContainer);
				ConnectionCommandFactory instance = unityContainer.Resolve<ConnectionCommandFactory>();
				ConModeler.ConnectionPlugIn.SelfConnectionEditorContextProvider instance2 = new ConModeler.ConnectionPlugIn.SelfConnectionEditorContextProvider(null, null, default(PreferredRounding));
				LibCommandFactory libCommandFactory = new LibCommandFactory(unityContainer, instance);
				unityContainer.RegisterInstance((ConModeler.ConnectionPlugIn.IConnectionEditorContextProvider)instance2);
				PrideZa.FSApp.USECASES.CheckBot.Helpers.ConnectionModuleHelper.DesignConnection(currentState, connectionDataContractUpdater, instance2, libCommandFactory, cp);
			}
			connectionDataContractUpdater.CleanUp();
		}

		public void UpdateConnectionData(string connectionWorkingDir, ConDataContract connectionData)
		{
			State currentState = Store.GetState();
			// Leaves early when the store has moved on to a different item than the one this
			// module runs, so nothing is written or flagged.
			if (currentState.GetCurrentItem().Id != CurrentItemId)
			{
				return;
			}
			SetItemModified(currentState.GetCurrentItem().Id);
			PrideZa.FSApp.SyneLinModel.IO.CheckBotSyneLinFileManager.WriteConnectionDataContract(connectionWorkingDir, connectionData);
			string activeModelFileName = PrideZa.FSApp.SyneLinModel.IO.CheckBotSyneLinFileManager.ReadActiveModel(this);
			if (!string.IsNullOrEmpty(activeModelFileName))
			{
				// Compared ignoring case, so folder names differing only in letter case still
				// reload ActiveConnectionData.
				if (string.Equals(connectionWorkingDir, activeModelFileName, StringComparison.InvariantCultureIgnoreCase))
				{
					ActiveConnectionData.Reload();
				}
			}
		}

		protected override Guid GetCurrentStateId()
		{
			return Store.GetState().GetCurrentItem().Id;
		}

		protected override string GetCurrentWorkingDir(IIdeaProject project, IConnectionPoint connectionPoint, bool useExistingTempData)
		{
			return project.GetConnectionWorkingDir(connectionPoint, useExistingTempData);
		}

		protected override void OnCurrentItemChanged()
		{
			// BeginInvoke queues the work on the UI thread and returns at once; the module is
			// disposed there before the timestamp check.
			Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
			{
				this.DisposeModule();
				string libEntityHash = GetLibEntityHash();
				// When the write time is the same, the plugin assemblies already in the store
				// stay, and no repository is created.
				if (string.Equals(libEntityHash, this.libEntityHash))
				{
					return;
				}
				this.libEntityHash = libEntityHash;
				IIdeaProject item = Store.GetState().GetWorkingProject();
				ILibEntityRepository libEntityRepository = PrideZa.Public.PublicExtension.CreateLibEntityRepository(libEntityReposFactory, item.BaseData.GetPartialModelCopy(), item.GetDirProvider().LibEntitiesDir);
				try
				{
					Store.Dispatch(SetPluginAssemblies(libEntityRepository.GetPluginAssemblies()));
				}
				finally
				{
					// Released in every case, including when GetPluginAssemblies or Dispatch
					// throws.
					libEntityRepository?.Dispose();
				}
			});
		}

		private string GetLibEntityHash()
		{
			// With no file on disk, or no path yet, string.Empty comes back rather than an
			// exception.
			if (!File.Exists(libEntityFileName))
			{
				return string.Empty;
			}
			DateTime lastWriteTime = new FileInfo(libEntityFileName).LastWriteTime;
			return lastWriteTime.ToString();
		}

		public void Dispose()
		{
			Dispose(disposing: true);
		}

		protected virtual void Dispose(bool disposing)
		{
			// Guards against closing twice when Dispose is called more than once.
			if (!disposedValue)
			{
				if (disposing)
				{
					this.Close();
				}
				disposedValue = true;
			}
		}
	}
}
