/*
 * A view model exposes a reinforcement object, held as the context, to a property grid: its name,
 * active and optimized flags, library item and nonconformity issues, with a change notice after
 * each edit. Edits to Name, IsActive and IsOptimized write to the context and then call its
 * Update. The library item view model is built lazily on the first read of LibItem and cached
 * until CloseLibItem or Refresh discards it. Refresh keeps the cached view model only when its
 * records match the context's by key, class and id, and it copies the new data across.
 */
using System.Windows;
using System.Windows.Controls;
using SyneLin.Controls.PropertyGrid;
using SyneLin.DRDesign;
using SyneLin.WsBase;
using GALVENO.Services.NonConformity;
using SyneLin.WsLib;
using CI.Common;
using System;
using System.Collections.Generic;
using Unity;

namespace DRDModeler.DRDPlugIn
{
	public class ReinforVM : DiViewModel<ReinforWr>, IPGViewModel
	{
		private LibDataItemVM myLibItem;

		private bool editationCheckBoxEnabled;

		private List<INonConformityIssue> nonconformity;

		public ReinforVM(IUnityContainer container)
			: base(container)
		{
			EditationCheckBoxEnabled = true;
		}

		private void InitializeLibItem()
		{
			if (myLibItem == null)
			{
				myLibItem = CreateLibItem();
				// The LibItem getter calls this method, so this notice fires only when the view
				// model is first created, letting bindings read it again.
				OnPropertyChanged("LibItem");
			}
		}

		public LibDataItemVM CreateLibItem()
		{
			LibDataItemVM libItem = null;
			IDalWsLibMulti dal = myContext.Container.Resolve<IDalWsLibMulti>("ReinforLib");
			// The last argument applies a chosen library record to the context, and a null
			// selection is ignored.
			libItem = new LibDataItemVM(dal, myContext.WsCommon, myContext.Project, myContext.Container.Resolve<IDRDEditorWr>(), base.Container, myLibProvider, delegate(LibItemData r)
			{
				if (r != null)
				{
					myContext.ApplyLibItem(r);
				}
			});
			// Initialize runs this callback. When the context has no library item, the view
			// model's item gets a default context block and becomes the context's item. An item
			// that is already present but has no context block also gets one.
			Action<bool> value = delegate(bool b)
			{
				if (myContext.LibItem == null)
				{
					LibItemData def = libItem.LibItem;
					IntParam libIndex = new IntParam();
					DefLibInfo.SetLibIndex(libIndex, myLibProvider);
					def.ContextBlock = DefLibInfo.CreateContextBlock(libIndex);
					myContext.LibItem = libItem.LibItem;
				}
				if (libItem.LibItem != null && libItem.LibItem.ContextBlock == null)
				{
					LibItemData def2 = libItem.LibItem;
					IntParam libIndex2 = new IntParam();
					DefLibInfo.SetLibIndex(libIndex2, myLibProvider);
					def2.ContextBlock = DefLibInfo.CreateContextBlock(libIndex2);
					myContext.LibItem = libItem.LibItem;
				}
			};
			libItem.Initialize(value, myContext.LibItem);
			return libItem;
		}

		public void CloseLibItem()
		{
			if (myLibItem != null)
			{
				myLibItem.Dispose();
				myLibItem = null;
				OnPropertyChanged("LibItem");
			}
		}

		public string Name
		{
			get
			{
				return myContext.Name;
			}
			set
			{
				// Setting the current name again does nothing. A name already used by another
				// reinforcement in the editor's model is rejected: the context keeps its old name,
				// and the notice tells the binding to read it back.
				if (!string.Equals(myContext.Name, value))
				{
					IDRDEditorWr editor = myContext.Container.Resolve<IDRDEditorWr>();
					foreach (ReinforWr reinfor in editor.Model.GetUniqueChildren<ReinforWr>())
					{
						if (string.Equals(reinfor.Name, value))
						{
							OnPropertyChanged("Name");
							return;
						}
					}
					myContext.Name = value;
					myContext.Update();
					OnPropertyChanged("Name");
				}
			}
		}

		public bool EditationCheckBoxEnabled
		{
			get
			{
				return editationCheckBoxEnabled;
			}
			set
			{
				editationCheckBoxEnabled = value;
				OnPropertyChanged("EditationCheckBoxEnabled");
			}
		}

		public bool IsActive
		{
			get
			{
				return SyneLin.WsBase.DiViewModelHelper.GetIsActive(myContext);
			}
			set
			{
				SyneLin.WsBase.DiViewModelHelper.SetIsActive(myContext, value);
				myContext.Update();
				OnPropertyChanged("IsActive");
				// Once the flag is stored, the editor view model is told to update whatever
				// depends on active state. A null result from Resolve is skipped.
				IDRDEditorVM val = base.Container.Resolve<IDRDEditorVM>();
				if (val != null)
				{
					val.UpdateBasedOnIsActive();
				}
			}
		}

		public bool IsOptimized
		{
			get
			{
				return SyneLin.WsBase.DiViewModelHelper.GetIsOptimized(myContext);
			}
			set
			{
				SyneLin.WsBase.DiViewModelHelper.SetIsOptimized(myContext, value);
				myContext.Update();
				OnPropertyChanged("IsOptimized");
			}
		}

		public bool CanOptimize
		{
			get
			{
				// Optimization is offered only when ContainsAnyCommand finds one of these five
				// bar-creation command ids in the workspace.
				List<Guid> val = new List<Guid>();
				val.Add(DRDesignCmdTypes.CreateGroupReinfBarsCommandGuid);
				val.Add(DRDesignCmdTypes.CreateInclinedReinfBarCommandGuid);
				val.Add(DRDesignCmdTypes.CreateReinfAroundDeviceCommandGuid);
				val.Add(DRDesignCmdTypes.CreateReinfAroundOpeningCommandGuid);
				val.Add(DRDesignCmdTypes.CreateSingleReinfBarCommandGuid);
				return val.ContainsAnyCommand(myContext.WsCommon);
			}
		}

		public LibDataItemVM LibItem
		{
			get
			{
				// Reading this property builds the library view model if it does not exist yet.
				InitializeLibItem();
				return myLibItem;
			}
		}

		public List<INonConformityIssue> Nonconformity
		{
			get
			{
				return nonconformity;
			}
			set
			{
				nonconformity = value;
				OnPropertyChanged("Nonconformity");
			}
		}

		public IEnumerable<IPropertyGridItem> PropertyCollection
		{
			get
			{
				return GetModelObject().PropertiesGridHelper;
			}
		}

		public void Refresh()
		{
			// Nothing is done when no view model has been built yet, or when it already holds the
			// same item instance as the context.
			if (myLibItem == null || myLibItem.LibItem == myContext.LibItem)
			{
				return;
			}
			// The flag means the cached view model must be thrown away. It starts as true, so a
			// difference in record counts always forces a rebuild.
			bool flag = true;
			if (myLibItem.LibItem.Records.Count == myContext.LibItem.Records.Count)
			{
				flag = false;
				foreach (KeyValuePair<int, DataRec> current in myContext.LibItem.Records)
				{
					// The lookup checks that every key in the context's records also exists in the
					// cached item. Equal counts alone do not guarantee this.
					DataRec val;
					if (myLibItem.LibItem.Records.TryGetValue(current.Key, out val) && val.Cls == current.Value.Cls && val.Id == current.Value.Id)
					{
						// A matching record takes the context's data, which keeps the cache in
						// step without rebuilding it.
						val.Data = current.Value.Data;
						continue;
					}
					flag = true;
					break;
				}
			}
			if (flag)
			{
				// After disposal, the next read of LibItem builds a fresh view model from the
				// context. The notice below is raised in both branches.
				myLibItem.Dispose();
				myLibItem = null;
			}
			else
			{
				myLibItem.Refresh();
			}
			OnPropertyChanged("LibItem");
		}
	}
}
