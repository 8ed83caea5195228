/*
 * Runs connection design for the store's current item on top of ConnectionModule. RunItemFromDir
 * records the active model's folder and the model file's timestamp, then imports and designs the
 * connection point. UpdateConnectionData writes an edited data contract back to disk and reloads
 * the live data only when that folder is the recorded active one. OnCurrentItemChanged later
 * disposes the module on the UI thread and refreshes plugin assemblies in the store only if the
 * model file's timestamp has moved.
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
	public class ConnectionAutomationClient : ConnectionModule, IConnControlService, IConnDataContractUpdate, IDisposable, ICheckModule<IConnectionPoint>
	{
		private readonly ILibEntityReposFactory libEntityReposFactory;

		/// <summary>
		/// Path of the active model file, set by RunItemFromDir; while it is still null,
		/// GetLibEntityHash returns string.Empty.
		/// </summary>
		private string libEntityFileName;

		private string libEntityHash;

		/// <summary>
		/// Must be assigned before UpdateConnectionData, GetCurrentStateId or the queued work of
		/// OnCurrentItemChanged runs, since each reads state through it.
		/// </summary>
		public Redux.IStore<PrideZa.Store.States.State> Store { get; set; }

		protected override uint UserMode => 0x8200E0u;

		private bool disposedValue;

		public ConnectionAutomationClient(ILibEntityReposFactory libEntityReposFactory)
		{
			this.libEntityReposFactory = libEntityReposFactory;
		}

		public ConDataContract GetConnectionDataContract(string connectionWorkingDir)
		{
			return PrideZa.FSApp.SyneLinModel.IO.CheckBotSyneLinFileManager.ReadConnectionDataContract(connectionWorkingDir);
		}

		protected override int RunItemFromDir(IIdeaProject project, IConnectionPoint connectionPoint, bool useExistingTempData)
		{
			// The folder holding the model, not the file itself, is what UpdateConnectionData
			// later compares working directories against.
			string text = Path.GetDirectoryName(project.BaseData.ActiveModel());
			PrideZa.FSApp.SyneLinModel.IO.CheckBotSyneLinFileManager.WriteActiveModel(this, text, null);
			// Remembers the file and its current timestamp so a later item switch can tell whether
			// the file was rewritten.
			libEntityFileName = project.BaseData.ActiveModel();
			libEntityHash = GetLibEntityHash();
			return ImportAndDesignCPWithIDataContract(project, connectionPoint, useExistingTempData);
		}

		public void WriteEditedConToTemp(State currentState, IConnectionPoint cp)
		{
			PrideZa.Helpers.ConnectionDataContractUpdater connectionDataContractUpdater = currentState.GetWorkingProject().GetConnectionDataContractUpdater(this);
			// Container scoped to this one edit: editor types are registered, the command factory
			// is resolved and the context provider is added before DesignConnection uses them.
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
			// An update for any item other than the one this module is running is dropped, leaving
			// files and the modified flag untouched.
			if (currentState.GetCurrentItem().Id != CurrentItemId)
			{
				return;
			}
			SetItemModified(currentState.GetCurrentItem().Id);
			PrideZa.FSApp.SyneLinModel.IO.CheckBotSyneLinFileManager.WriteConnectionDataContract(connectionWorkingDir, connectionData);
			string activeModelFileName = PrideZa.FSApp.SyneLinModel.IO.CheckBotSyneLinFileManager.ReadActiveModel(this);
			if (!string.IsNullOrEmpty(activeModelFileName))
			{
				// Case-insensitive, so Work\Con1 and work\con1 count as the same folder and the
				// in-memory data is reloaded.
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
			// Posted asynchronously to the UI dispatcher, so the disposal and check below happen
			// after this override has returned.
			Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
			{
				this.DisposeModule();
				string libEntityHash = GetLibEntityHash();
				// An unchanged timestamp means the store's plugin assemblies are still current;
				// the module has been disposed either way.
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
					// Disposed even when reading assemblies or dispatching throws.
					libEntityRepository?.Dispose();
				}
			});
		}

		private string GetLibEntityHash()
		{
			// A missing file, or a null path before any run, yields string.Empty instead of
			// throwing.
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
			// The flag makes repeated Dispose calls close the module only once.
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
