using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SyneLin.Common;
using SyneLin.WsBase;
using SyneLin.WsLib;
using SyneLin.WsLibCssClient;
using SyneLin.WsLibCssService;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// View model of one bolt assembly of the project (<see cref="BoltAssemblyDataWr"/>) in the connection
	/// editor's lists and dialogs: its library item (the assembly's library data in the item grid, over the
	/// "Fastener" library service), the user's edit of an assembly taken from the MPRL and its saving back
	/// into the MPRL.
	/// </summary>
	public class BoltAssemblyDataVM : DiViewModel<BoltAssemblyDataWr>
	{
		private LibCssItemVM myLibItem;

		public BoltAssemblyDataVM(IUnityContainer container) : base(container)
		{
		}

		public string Name => Wrapper.Name;

		/// <summary>Whether the user has edited the assembly since it was taken from the MPRL.</summary>
		public bool IsUserEdit => Wrapper.MprlId?.UserEdit == true;

		/// <summary>The button that saves the assembly into the MPRL shows for an edited assembly only.</summary>
		public Visibility MprlButtonVisibility => IsUserEdit ? Visibility.Visible : Visibility.Collapsed;

		/// <summary>
		/// The assembly's library item, opened on the "Fastener" library service with the assembly's data;
		/// each edit goes back into the assembly.
		/// </summary>
		public LibCssItemVM LibItem
		{
			get
			{
				if (myLibItem == null)
				{
					Guid typeId = Wrapper.GetReal().TypeId;
					myLibItem = new LibCssItemVM(typeId, data => Wrapper.LibData = data, null) { IsExchangeMaterial = IsUserEdit };
					myLibItem.Initialize(Container.Resolve<IDalLibModel>("Fastener"), DataSerializer<GuidParam>.WriteBIN(new GuidParam { Value = typeId }),
						Container.Resolve<IDictionary<int, IUnitData>>(), Wrapper.LibData, null);
				}
				return myLibItem;
			}
		}

		/// <summary>Marks the assembly as edited by the user; its library item opens again for the edit.</summary>
		public void SetUserEdit()
		{
			if (IsUserEdit)
				return;
			FastenerMprlData mprl = Wrapper.MprlId ?? new FastenerMprlData();
			Wrapper.MprlId = new FastenerMprlData { Name = mprl.Name, TableId = mprl.TableId, Type = mprl.Type, CountryCode = mprl.CountryCode, UserEdit = true };
			CloseLibItem();
			AllPropertyRefresh();
		}

		public void CloseLibItem()
		{
			if (myLibItem != null)
			{
				myLibItem.Dispose();
				myLibItem = null;
			}
		}

		/// <summary>
		/// Saves the assembly's library data into the MPRL; the callback gets the new MPRL identification,
		/// or null when the library did not take it.
		/// </summary>
		public void AddIntoMprl(Action<FastenerMprlData> callback)
		{
			Container.Resolve<IDalLibModel>("Fastener").AddLibItemIntoMprl(Wrapper.LibData, result => callback(result as FastenerMprlData), Wrapper.MprlId);
		}

		/// <summary>
		/// The project's materials that an assembly's material rows offer: of each kind that the project
		/// holds, the material that <paramref name="getMprlId"/> gives for it, with its id.
		/// </summary>
		public static List<MaterialData> PrepareDbMaterial(DiWrapperDictionary<MaterialData, MaterialDiWrapper> materials, Func<MaterialType, MaterialMprlData> getMprlId)
		{
			var list = new List<MaterialData>();
			foreach (MaterialType type in materials.List.Select(m => m.MaterialType).Distinct())
			{
				MaterialMprlData id = getMprlId(type);
				MaterialDiWrapper material = materials.List.FirstOrDefault(m => m.IdMprl == id);
				if (id == null || material == null)
					continue;
				MaterialMprlData mprl = MaterialMprlData.Copy(id);
				mprl.Id = material.Id;
				list.Add(new MaterialData { Id = material.Id, IdMprl = mprl });
			}
			return list;
		}
	}
}
