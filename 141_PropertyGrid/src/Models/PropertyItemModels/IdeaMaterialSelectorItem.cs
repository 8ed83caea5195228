/*
 * Offers the materials in a shared container as combo-box choices of one material kind, and lets
 * the user add one through a system material dialog. The constructor fills ItemSource once,
 * keeping only steel, concrete or bolt-grade materials to match the kind, so any other kind adds
 * nothing. The selection setters pass through to the base combo box, and a new value is reported
 * through DataChanged. The add command converts the dialog result and appends it only when no
 * listed item has the same name.
 */
using CI.DataModel;
using CI.ProjectData;
using GALVENO.StructModel.Libraries.Material;
using SyneLin;
using SyneLin.WsLibCssService;
using PrideZa.Diagnostics;
using PropertyGrid.Extra;
using Prism.Commands;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

namespace PropertyGrid.Models.PropertyItemModels
{
	public class IdeaMaterialSelectorItem : IdeaComboBox
	{
		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("checkbot.MaterialsTab.SelectMaterialDialog");

		public IdeaMaterialSelectorItem(string label, string tooltip, MaterialType materialType,
		ITalvoRixlicationState state, CodeType codeType, IContainer<IMaterial> stateMaterialContainer, IIdeaProject project, int defaultIndex = 0,
			 params IdeaComboItem[] propertyItems) : base(label, tooltip, defaultIndex, propertyItems)
		{
			// The command can be built before the properties it reads are set because those
			// properties are read only when the command runs.
			AddMaterialCommand = new DelegateCommand(ExecuteAddMaterialDialog);
			MaterialType = materialType;
			CodeType = codeType;
			Materials = stateMaterialContainer;
			IdeaProject = project;
			State = state;

			if (materialType == MaterialType.Steel)
			{
				foreach (IMaterial iMaterial in Materials.Where(temp => temp is IMatSteel))
				{
					ItemSource.Add(
						new IdeaComboItem(
							iMaterial.Name,
							iMaterial));
				}
			}
			else if (materialType == MaterialType.Concrete)
			{

				foreach (IMaterial iMaterial in Materials.Where(temp => temp is IMatConcrete))
				{
					ItemSource.Add(
						new IdeaComboItem(
							iMaterial.Name,
							iMaterial));
				}
			}
			else if (materialType == MaterialType.BoltGrade)
			{

				foreach (IMaterial iMaterial in Materials.Where(temp => temp is IMatBoltGrade))
				{
					ItemSource.Add(
						new IdeaComboItem(
							iMaterial.Name,
							iMaterial));
				}
			}


			OnPropertyChanged(nameof(ItemSource));
		}

		/// <summary>
		/// This overload uses an empty tooltip, and its state and material type parameters come in
		/// a different order than in the main constructor.
		/// </summary>
		public IdeaMaterialSelectorItem(string label, ITalvoRixlicationState state, MaterialType materialType,
		CodeType codeType, IContainer<IMaterial> stateMaterialContainer, IIdeaProject project,
			int defaultIndex = 0, params IdeaComboItem[] propertyItems) : this(label, "", materialType, state, codeType, stateMaterialContainer, project, defaultIndex, propertyItems)
		{
		}

		public override ObservableCollection<PropertyItem> ItemSource { get; set; }

		public CodeType CodeType { get; }

		public IIdeaProject IdeaProject { get; }

		public MaterialType MaterialType { get; }

		public ITalvoRixlicationState State { get; }

		public IContainer<IMaterial> Materials { get; }

		public override IdeaComboItem SelectedItem
		{
			get => base.SelectedItem;
			set
			{
				base.SelectedItem = value;
				// A null selection leaves InternalValue at the previous material, but the change
				// is still raised.
				if (value != null)
				{
					InternalValue = value.InternalValue;
				}
				OnPropertyChanged(nameof(SelectedItem));
			}
		}

		public override object SelectedValue
		{
			get => base.SelectedValue;
			set
			{
				base.SelectedValue = value;
				OnPropertyChanged(nameof(SelectedValue));
				// The value is cast to IMaterial, so null gives a null ChangedMaterial and a value
				// of any other type throws InvalidCastException.
				DataChanged(new ChangedMaterialEventArgs
				{
					ChangedMaterial = (IMaterial)value
				});
			}
		}

		public ICommand AddMaterialCommand { get; }

		private void ExecuteAddMaterialDialog()
		{
			try
			{
				var elementData = ExecuteSystemMaterial.ExecuteAddSystemMaterialDialog(CodeType, MaterialType);
				if (elementData.MprlElement == null)
				{
					return;
				}

				IMaterial iMaterial = ExecuteSystemMaterial.ConvertToIMaterial(elementData, CodeType, Materials, IdeaProject);
				if (iMaterial == null)
				{
					return;
				}

				// This query is deferred, and it expects every item to be an IdeaComboItem that
				// holds an IMaterial.
				var matchingMaterial = ItemSource.Select(temp => new { temp, name = ((IMaterial)((IdeaComboItem)temp).SelectValue).Name })
					.Where(c => c.name == iMaterial.Name)
					.Select(c => c.temp);


				// Names are compared with exact string equality, and a name already in the list
				// means nothing is added or raised.
				if (!matchingMaterial.Any())
				{
					ItemSource.Add(new IdeaComboItem(iMaterial.Name, iMaterial));
					// Because the query is deferred, First re-enumerates ItemSource after the Add
					// and finds the item just added, so NewMaterial is the new material.
					DataChanged(new AddMaterialEventArgs
					{
						NewMaterial = (IMaterial)((IdeaComboItem)matchingMaterial.First()).SelectValue
					});
				}
			}
			catch (Exception exception)
			{
				// An exception from the dialog, the conversion or the list update is logged and
				// not rethrown.
				ideaLogger.LogError(@"Add material failed.", exception);
			}
		}
	}

	public class AddMaterialEventArgs : EventArgs
	{
		public IMaterial NewMaterial { get; set; }
	}

	public class ChangedMaterialEventArgs : EventArgs
	{
		public IMaterial ChangedMaterial { get; set; }
	}

}
