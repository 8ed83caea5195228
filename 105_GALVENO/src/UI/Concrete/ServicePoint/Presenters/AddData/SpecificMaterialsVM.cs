/*
 * Lets the user swap or export the materials of one kind held in the project's container storage,
 * where M selects the container and T filters its entries. The constructor wires two Prism
 * commands that are both enabled by IsEnabled, and preselects the first T in the container.
 * ChangeMaterial fetches an item from the material library and, when its Id is new, repoints the
 * default material, every reinforced section and the structural model's conversion table from the
 * old material to the new one before removing the old one. SaveMaterialToMPRL converts the
 * selection and passes it to a command that adds it to the user database. OnMaterialsChanged
 * resets the selection and re-notifies the dependent properties.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Sync;
using SyneLin.MprlEditor.Commands;
using SyneLin.MprlModel;
using SyneLin.MprlModel.DataContract;
using StructuralModelTools.SupportForMprl;
using CI.DataModel;
using CI.Common;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.AddData
{
	public class SpecificMaterialsVM<M, T> : NotifyPropertyChangedImpl
		where M : class, IMaterial
		where T : class, IMaterial
	{

		private readonly SingleCheckViewModel _viewModel;
		private T _selectedMaterial;
		public SpecificMaterialsVM(SingleCheckViewModel viewModel)
		{
			_viewModel = viewModel;
			ChangeMaterialInProjectCommand = new Prism.Commands.DelegateCommand<object>(ChangeMaterial, CanChangeMaterial);
			SaveMaterialToMPRLCommand = new Prism.Commands.DelegateCommand<object>(SaveMaterialToMPRL, CanSaveMaterialToMPRL);

			// nacitam si existujici selectied Material
			MprlControler = viewModel.GetMatMprlToProjectControl();
			// Yields null when the container holds no T, which makes the Show* flags and
			// ShowBasePresenter false.
			SelectedMaterial = Storage.GetContainer<M>().OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// A new collection is built on every read, so a view sees the container's current content
		/// only after a "Materials" notification, as RemoveMaterial and OnMaterialsChanged raise.
		/// </summary>
		public ObservableCollection<T> Materials => new ObservableCollection<T>(Storage.GetContainer<M>().OfType<T>());

		public Prism.Commands.DelegateCommand<object> ChangeMaterialInProjectCommand { get; set; }
		public Prism.Commands.DelegateCommand<object> SaveMaterialToMPRLCommand { get; set; }

		public IContainerStorage Storage => _viewModel.Project.ContainerStorage;

		public CountryCode Code => _viewModel.Project.ProjectData.Code;

		public T SelectedMaterial
		{
			get => _selectedMaterial;
			set
			{
				// Only "SelectedMaterial" is notified here; the Show* flags and ShowBasePresenter
				// that depend on it are re-notified only by OnMaterialsChanged.
				_selectedMaterial = value;
				OnPropertyChanged("SelectedMaterial");
			}
		}

		public IMprlItemToProjectControl MprlControler { get; private set; }

		public bool ShowEN => Code == CountryCode.EN && SelectedMaterial != null;

		public bool ShowSIA => Code == CountryCode.SIA && SelectedMaterial != null;

		public bool ShowGFRP => Code == CountryCode.GFRP && SelectedMaterial != null;

		public bool HideIfGFRP => (Code != CountryCode.GFRP) && !_viewModel.Project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.GFRP);

		public virtual bool IsEnabled
		{
			get
			{
				// The exact type argument is compared, so a T deriving from IMatReinforcement
				// takes the other branch. Reinforcement is editable only without ULS reinforcement
				// functionality, any other material only with ULS concrete functionality.
				if (typeof(T) == typeof(IMatReinforcement))
				{
					return !_viewModel.Project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.RCS_ULS_Reinforcement);
				}
				else
				{
					return _viewModel.Project.RcsModeler.GetFunctionality().Contains(RcsFuncion.RCS_ULS_Concrete);
				}
			}
		}

		public bool ShowBasePresenter => SelectedMaterial != null;

		public int DefaultMaterialId => _viewModel.Project.ProjectOperations.GetDefaultMaterialId(typeof(T));

		private List<int> GetMaterialIdsFromContainer()
		{
			return Storage.GetContainer<M>().Select(material => material.Id).ToList();
		}

		private void RemoveMaterial()
		{
			var selectedMaterial = SelectedMaterial;
			if (selectedMaterial == null)
			{
				return;
			}
			Storage.GetContainer<M>().Remove(selectedMaterial as M);
			Storage.GetContainer<M>().Refresh(true);
			OnPropertyChanged("Materials");
		}

		private Type GetMaterialType()
		{
			return typeof(T);
		}

		private bool CanChangeMaterial(object arg)
		{
			return IsEnabled;
		}

		private void ChangeMaterial(object obj)
		{
			// The command parameter becomes the selection even when the swap is later skipped.
			SelectedMaterial = obj as T;
			if (SelectedMaterial == null || MprlControler == null)
				return;

			// ulozim si seznam Id materialu ve storage pro porovnani
			List<int> materialIds = GetMaterialIdsFromContainer();

			// With the Id list taken before this call, an item whose Id already exists is ignored:
			// if the container holds Ids 3 and 5, a returned Id 5 changes nothing, while Id 7
			// proceeds with the swap.
			var material = MprlControler.GetNewItemFromMPRL(GetMaterialType(), Storage, false) as IMaterial;
			if (material != null && !materialIds.Contains(material.Id))
			{
				//before change check if the selected material is used as dafault material
				ChangeDefaultMaterial(material);
				// Sections are updated by the old material's Id, so this must run before the
				// selection is replaced.
				foreach (var section in _viewModel.Project.ReinfSections.OfType<IReinforcedSection>())
				{
					section.ChangeMaterial(SelectedMaterial.Id, material);
				}

				// propojeni analyticalModelu
				if (_viewModel.Project.StructuralModelFake != null)
				{
					var conversionTable = _viewModel.Project.StructuralModelFake.GetConversionTableForMaterial();
					if (conversionTable != null)
					{
						Int32 modelID = 0;
						// The modeller Id paired with the old material is kept and re-paired with
						// the new one, so the analytical model keeps the same reference.
						if (conversionTable.TryGetModellerMaterialID(SelectedMaterial, out modelID))
						{
							conversionTable.RemoveMaterialPair(modelID);
							conversionTable.AddMaterialPair(material, modelID);
						}
					}
				}

				// RemoveMaterial removes whatever is selected, so the old material must still be
				// selected here and the new one is assigned only afterwards.
				RemoveMaterial();
				SelectedMaterial = material as T;
			}
		}
		private bool CanSaveMaterialToMPRL(object arg)
		{
			return IsEnabled;
		}
		private void SaveMaterialToMPRL(object obj)
		{
			SelectedMaterial = obj as T;
			if (SelectedMaterial == null)
				return;

			MprlElementData mprlElementData = SMToMprlElementDataConverter.Convert(SelectedMaterial);
			AddMprlElementDataToUserDBCmd cmd = new AddMprlElementDataToUserDBCmd();
			AddMprlElementDataToUserDBCmdArg arg = new AddMprlElementDataToUserDBCmdArg();


			var materialType = mprlElementData.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.MaterialType");
			var tableContainerTypeResult = TableContainerType.Concrete;
			// Only a carbon fiber composite material goes to the CarbonFiberComposite table; every
			// other type falls back to Concrete.
			if (materialType.Value.ToString() == MaterialType.CarbonFiberComposite.ToString())
			{
				tableContainerTypeResult = TableContainerType.CarbonFiberComposite;
			}

			arg.MprlElement = mprlElementData;
			arg.ContainerType = tableContainerTypeResult;
			arg.WindowOwner = null;
			cmd.Execute(arg);
		}
		private void ChangeDefaultMaterial(IMaterial newMaterial)
		{
			// The default stays untouched unless the material being replaced is the current
			// default.
			if (SelectedMaterial.Id != DefaultMaterialId)
			{
				return;
			}
			_viewModel.Project.ProjectOperations.SetDefaultMaterial(newMaterial);
		}

		public void OnMaterialsChanged()
		{
			// The selection resets to the first T in the container, discarding any earlier choice.
			SelectedMaterial = Storage.GetContainer<M>().OfType<T>().FirstOrDefault();
			OnPropertyChanged("SelectedMaterial");
			OnPropertyChanged("ShowGFRP");
			OnPropertyChanged("ShowSIA");
			OnPropertyChanged("ShowEN");
			OnPropertyChanged("ShowBasePresenter");
			OnPropertyChanged("Materials");
		}
	}
}
