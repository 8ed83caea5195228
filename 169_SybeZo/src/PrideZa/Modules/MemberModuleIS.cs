/*
 * Runs and caches per-substructure data for a member module, reading shared state from a Redux
 * store. InitItem fills the items cache lazily, keyed by an int taken from each substructure.
 * RemoveItem acts only on keys already cached. OnCurrentItemChanged reads a structural model out
 * of the current store state under a Read transaction, then passes a value built from that read,
 * together with the store, to a further call.
 */
using System;
using System.Collections.Generic;
using CI.DataModel;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using SybeZo;
using SyneLin;
using SyneLin.MPRL;
using PrideZa.AppAutomation;
using PrideZa.Store.Model;
using PrideZa.Store.States;
using Redux;

namespace PrideZa.Modules
{
	public class MemberModuleIS : MemberModule
	{
		private readonly IStore<State> store;

		private readonly IMprlManager mprlManager;

		/// <summary>
		/// Cache of per-substructure data, keyed by the int that StoreFactory.NavigateRegistry
		/// yields for a substructure; InitItem fills it and RemoveItem reads it.
		/// </summary>
		private readonly Dictionary<int, ProjItemMemberData> items = new Dictionary<int, ProjItemMemberData>();

		public MemberModuleIS(IStore<State> store, IMprlManager mprl)
		{
			this.store = store;
			mprlManager = mprl;
		}

		/// <summary>
		/// Builds an XML path from the project and packs the project and substructure into one
		/// start parameter. It hands the path and that parameter, with this module, to one call,
		/// then returns the result of a second call made with the original arguments.
		/// </summary>
		protected override int RunItemFromDir(IIdeaProject project, ISubStructure subStructure, bool useExistingTempData)
		{
			string xmlPath = StubSettings.NavigateRegistry(QueueToken.NavigateRegistry(SelectionDictionary.NavigateRegistry(project)));
			ModuleStartParam<ISubStructure> moduleStartParamMember = PcitureList.NavigateRegistry();
			SelectionSite.NavigateRegistry(moduleStartParamMember, project);
			TreeNodeInvoker.NavigateRegistry(moduleStartParamMember, subStructure);
			ModuleStartParam<ISubStructure> arg = moduleStartParamMember;
			XmlFileSerializer.NavigateRegistry(this, xmlPath, arg);
			return MemoryManager.NavigateRegistry(this, project, subStructure, useExistingTempData);
		}

		protected override Guid GetCurrentStateId()
		{
			return ResourceEventArgs.NavigateRegistry(PluginOptions.NavigateRegistry(PluginTable.NavigateRegistry(store)));
		}

		/// <summary>
		/// Only the project decides the result; subStructure and useExistingTempData are not read.
		/// </summary>
		protected override string GetCurrentWorkingDir(IIdeaProject project, ISubStructure subStructure, bool useExistingTempData)
		{
			return TemplateLoader.NavigateRegistry(SelectionDictionary.NavigateRegistry(project));
		}

		protected override void OnCurrentItemChanged()
		{
			IStructuralModel structuralModel = TextFileManager.NavigateRegistry(AspectTree.NavigateRegistry(OutlineManager.NavigateRegistry(PluginTable.NavigateRegistry(store))));
			ProcessStream.NavigateRegistry(structuralModel, mprlManager);
			// Starts null; if the read below throws, the exception leaves the method after the
			// finally block, so the call on the last line never receives null.
			ContainerStorageImmutable containerStorageImmutable = null;
			VectorInvoker.NavigateRegistry(EditorSet.NavigateRegistry(structuralModel), TransactionType.Read);
			try
			{
				containerStorageImmutable = BookmarkStack.NavigateRegistry(EditorSet.NavigateRegistry(structuralModel));
			}
			finally
			{
				Domain.NavigateRegistry(EditorSet.NavigateRegistry(structuralModel));
			}
			bool flag = PathManager.NavigateRegistry(items, StoreFactory.NavigateRegistry(DockingPaneStack.NavigateRegistry(this)));
			EditorContext.NavigateRegistry(store, ProcessSet.NavigateRegistry(containerStorageImmutable));
		}

		public override object InitItem(IIdeaProject project, ISubStructure subStructure, bool forceRefresh)
		{
			// Rebuilds the entry when forceRefresh is set or the key is not yet cached; otherwise
			// the cached value is returned as is. Example: a second call for the same substructure
			// with forceRefresh false skips every step below.
			if (forceRefresh || !MenuItem.NavigateRegistry(items, StoreFactory.NavigateRegistry(subStructure), out var value))
			{
				string inputDir = SelectionFactory.NavigateRegistry(SelectionDictionary.NavigateRegistry(project), StoreFactory.NavigateRegistry(subStructure));
				string names = ToolboxEditor.NavigateRegistry(inputDir, PcitureAttribute.NavigateRegistry(15980), PcitureAttribute.NavigateRegistry(16034));
				string activeKey = FormAttribute.NavigateRegistry(SelectionDictionary.NavigateRegistry(project), StoreFactory.NavigateRegistry(subStructure), throwException: true);
				value = QueueStack.NavigateRegistry();
				DriveProvider.NavigateRegistry(value, names);
				DeviceResolver.NavigateRegistry(value, inputDir);
				// The third value is set only when this check on activeKey passes, so a built
				// entry may lack it.
				if (EditorService.NavigateRegistry(activeKey))
				{
					ContextSettings.NavigateRegistry(value, TreeNodeStack.NavigateRegistry(activeKey));
				}
				BookmarkCollection.NavigateRegistry(items, StoreFactory.NavigateRegistry(subStructure), value);
			}
			return value;
		}

		public override void RemoveItem(ISubStructure item)
		{
			// Nothing happens for a substructure whose key is not cached.
			if (MenuItem.NavigateRegistry(items, StoreFactory.NavigateRegistry(item), out var value))
			{
				ToolboxAttribute.NavigateRegistry(ProcessEventArgs.NavigateRegistry(value));
				if (!ComponentEditor.NavigateRegistry(ProcessEventArgs.NavigateRegistry(value)))
				{
					NetworkDictionary.NavigateRegistry(ProcessEventArgs.NavigateRegistry(value));
				}
				bool flag = PathManager.NavigateRegistry(items, StoreFactory.NavigateRegistry(item));
			}
		}
	}
}
