/*
 * Exposes one weld's material, weld type and size to a property grid. Each setter clones the
 * parent WeldData, changes the clone, passes it to UpdateModel and then raises OptionChanged. The
 * constructor builds the material list once, and its contents depend on the country code: for the
 * two kBLR_EN_NA codes it holds project steel materials, and for other codes it holds steel
 * entries from the cross-section database. Two commands step Size up or down on a unit grid chosen
 * from the symbol the size converter reports. The editor service supplies a material control row
 * for the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using CI.Common.Extensions.Extensions.Context;
using CI.Common.UnitConverters;
using CI.DataModel;
using GALVENO.StructModel.Libraries.Material;
using IdeaOut_GUID;
using SyneLin.Connections.Data;
using SyneLin.Controls.ObjectEditors;
using SyneLin.Controls.PropertyGrid;
using SyneLin.Controls.PropertyGrid.Associations;
using SyneLin.Controls.PropertyGrid.Editors;
using SyneLin.MprlModel;
using SyneLin.MprlModel.DataBases;
using PrideZa.SMemberStore;
using PrideZa.SMemberStore.States;
using Prism.Commands;

namespace PrideZa.SMember.PropertyGrid
{
	/// <summary>
	/// Represents the property grid item for the weld data.
	/// </summary>
	/// 
	public class WeldDataPGItem : PGItem, IPropertyGridEditorService
	{
		/// <summary>
		/// Pairs a display name with an ID; ToString returns the name, so a list control shows the
		/// name.
		/// </summary>
		public class MaterialLstItem
		{
			public MaterialLstItem(string name, int id)
			{
				Name = name;
				ID = id;
			}
			public string Name { get; set; }
			public int ID { get; set; }
			public override string ToString()
			{
				return Name;
			}
		}

		/// <summary>
		/// Size increments: one sixteenth of 0.0254 (1/16 inch in metres) for imperial units, and
		/// 0.5 mm for metric units.
		/// </summary>
		internal const double imperialStep = 0.0254 / 16.0;
		internal const double metricStep = 0.5 / 1000;

		#region Private Fields

		/// <summary>
		/// The size converter.
		/// </summary>
		private IValueConverter sizeConverter;

		/// <summary>
		/// Filled only by CreateMaterialList in the constructor and never refreshed afterwards.
		/// </summary>
		private List<MaterialLstItem> materialLst;
		private SMemberState myState;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="WeldDataPGItem"/> class. 
		/// Constructor.
		/// </summary>
		/// <param name="propertyName">The property name.</param>
		/// <param name="parent">The parent control.</param>
		/// <param name="state">The operation</param>
		public WeldDataPGItem(string propertyName, object parent, SMemberState state)
			: base(propertyName, parent)
		{
			myState = state;
			sizeConverter = new ThicknessUnitConverter();
			// Must run after myState is assigned, because the list depends on the state's country
			// code and project.
			CreateMaterialList();

			DecreaseThicknessCommand = new DelegateCommand(OnDecreaseThickness);
			IncreaseThicknessCommand = new DelegateCommand(OnIncreaseThickness);
		}

		#endregion

		#region Public properties

		#region Materials

		private void CreateMaterialList()
		{
			if (myState.CodeSettingsSnapshot.CountryCode == GALVENO.CountryCode.kBLR_EN_NA || myState.CodeSettingsSnapshot.CountryCode == GALVENO.CountryCode.kBLR_EN_NA_2021)
			{
				// The first entry, with ID -1, stands for the default material; the Material
				// setter detects it by comparing with First() and stores an empty name.
				this.materialLst = new List<MaterialLstItem>
				{
					new MaterialLstItem(Localizer.GetString("Tools_PropertyGrid_WeldPG_UseAsDefault", Localizer.DefaultCulture), -1)
				};

				foreach (var item in myState.Project.StructuralModel.Materials.Items.OfType<IMatSteel>())
				{
					materialLst.Add(new MaterialLstItem(item.Name, item.Id));
				}
				return;
			}
			else
			{
				this.materialLst = new List<MaterialLstItem>();

				// find all steel materials
				SyneLin.MprlModel.IStorage storage = SyneLin.MprlModel.StorageManager.Instance.getStorage(SyneLin.MprlModel.StorageManager.StorageType.kCrossSections, null, null);
				SyneLin.MprlModel.IStorage boltStore = storage;
				SyneLin.MprlModel.MprlFilter boltFilter = new SyneLin.MprlModel.MprlFilter();
				boltFilter.SetMprlTypeOn(SyneLin.MprlModel.TableContainerType.CrossSections);
				boltFilter.SetMatElemTypeOn(SyneLin.MprlModel.MaterialType.Steel); // require steel only, so strength will be prepared correctly
				boltFilter.SetCountryCode(myState.CodeSettingsSnapshot.CountryCode);
				IList<DatabaseTableDescription> allTypes = boltStore.GroupNames(boltFilter);
				// Only the first group that GroupNames returns is read.
				IList<IMprlElementHeader> allMaterials = storage.DataLst(allTypes.First());

				// IDs here are positions in the list, not database identifiers; for these codes
				// the Material setter stores the name.
				int counter = 0;
				foreach (var item in allMaterials)
				{
					materialLst.Add(new MaterialLstItem(item.MprlName, counter++));
				}
				return;
			}
		}

		/// <summary>
		/// Gets materials
		/// </summary>
		public IList<MaterialLstItem> Materials
		{
			get
			{
				return materialLst;
			}
		}

		public MaterialLstItem Material
		{
			get
			{
				WeldData data = this.ParentModel as WeldData;
				// Exact name match against the stored MaterialName; the result is returned only
				// for country codes other than the two kBLR_EN_NA codes.
				MaterialLstItem resultItem = materialLst.Find(m => m.Name == data.MaterialName);

				// An empty name selects the first entry, which is the default entry for the
				// kBLR_EN_NA codes.
				if (string.IsNullOrEmpty(data.MaterialName))
				{
					return materialLst?.FirstOrDefault();
				}

				if (myState.CodeSettingsSnapshot.CountryCode == GALVENO.CountryCode.kBLR_EN_NA || myState.CodeSettingsSnapshot.CountryCode == GALVENO.CountryCode.kBLR_EN_NA_2021)
				{
					Int32 parsedId;
					// The prefix is stripped and the rest parsed, so "MATERIAL_PREFIX12" gives 12;
					// the item is returned only while a project steel with Id 12 exists, otherwise
					// the getter returns null.
					if (Int32.TryParse(data.MaterialName.Replace("MATERIAL_PREFIX", ""), out parsedId))
					{
						foreach (var item in myState.Project.StructuralModel.Materials.Items.OfType<IMatSteel>())
						{
							if (item.Id == parsedId)
							{
								// find the material in list
								return materialLst.Find(m => m.ID == parsedId);
							}
						}

					}
				}
				else
				{
					return resultItem;
				}
				return null;
			}
			set
			{
				var primItem = this.ParentModel as WeldData;
				var selectedItem = primItem as WeldData;

				// Compares the chosen item's name with the stored MaterialName; if they are equal,
				// including both null, nothing changes and no notification is raised.
				string primItemId = value != null ? value.Name : null;
				string selectedItemId = selectedItem != null ? selectedItem.MaterialName : null;
				if (primItemId == selectedItemId)
				{
					return;
				}
				// The parent model is not edited in place; the clone carries the change into
				// UpdateModel.
				WeldData selPrimLstItm = (this.ParentModel as ICopyable).Clone() as WeldData;

				if (myState.CodeSettingsSnapshot.CountryCode == GALVENO.CountryCode.kBLR_EN_NA || myState.CodeSettingsSnapshot.CountryCode == GALVENO.CountryCode.kBLR_EN_NA_2021)
				{
					//если дефолтный листовой предел тякучести станали для которого оставляем пусто
					if (value == materialLst.First())
					{
						selPrimLstItm.MaterialName = "";
					}
					else
					{
						// For example, ID 7 becomes "MATERIAL_PREFIX7", which the getter parses
						// back to find the item.
						selPrimLstItm.MaterialName = "MATERIAL_PREFIX" + value.ID;
					}
				}
				else
				{
					selPrimLstItm.MaterialName = value.Name;
				}

				
				// update model with clon
				UpdateModel(this, selPrimLstItm);
				OptionChanged("Material");
			}
		}

		public WeldTypeCode WeldType
		{
			get
			{
				return (this.ParentModel as WeldData).WeldType;
			}

			set
			{
				WeldData selPrimLstItm = (this.ParentModel as ICopyable).Clone() as WeldData;

				selPrimLstItm.WeldType = value;

				// update model with clon
				UpdateModel(this, selPrimLstItm);
				OptionChanged("WeldType");
			}
		}

		public double Size
		{
			get
			{
				return (this.ParentModel as WeldData).Size;
			}

			set
			{
				// A negative size is rejected without a model change; OptionChanged is queued on
				// the dispatcher so Size is notified again with the unchanged value after the
				// current edit. Values between -1e-06 and 0 are accepted.
				if (value < -1e-06)
				{
					Dispatcher.CurrentDispatcher.InvokeAsync(new Action(() =>
					{
						OptionChanged("Size");
					}));

					return;
				}

				// Changes smaller than 1e-05 are ignored, which avoids cloning and notifying when
				// the value has not really changed.
				if (Math.Abs((this.ParentModel as WeldData).Size - value) < 1e-05)
				{
					return;
				}

				WeldData selPrimLstItm = (this.ParentModel as ICopyable).Clone() as WeldData;

				selPrimLstItm.Size = value;

				// update model with clon
				UpdateModel(this, selPrimLstItm);
				OptionChanged("Size");
			}
		}
		#endregion
		#region SizeConverter
		/// <summary>
		/// Gets the size converter.
		/// </summary>
		/// <value>The size converter.</value>
		public IValueConverter SizeConverter
		{
			get
			{
				return sizeConverter;
			}
		}
		#endregion

		#region EnableFilletWeldOptions
		/// <summary>
		/// Gets the EnableFilletWeldOptions.
		/// </summary>
		public bool EnableFilletWeldOptions
		{
			get
			{
				return true;
			}
		}
		#endregion
		#region IncreaseThicknessCommand & DecreaseThicknessCommand
		/// <summary>
		/// Gets the DecreaseThicknessCommand and IncreaseThicknessCommand.
		/// </summary>

		public ICommand DecreaseThicknessCommand { get; set; }
		public ICommand IncreaseThicknessCommand { get; set; }

		#endregion

		#endregion

		#region Event handlers

		/// <summary>
		/// Increases the weld thickness by one step.
		/// </summary>
		void OnIncreaseThickness()
		{
			// A size of zero is replaced by the default thickness instead of being stepped.
			if (Math.Abs(Size) < 1e-05)
			{
				this.Size = GetDefaultWeldThickness();
				return;
			}

			double step = IsImperialUnit() ? imperialStep : metricStep;

			// The remainder shows whether Size lies on the step grid. Metric example: 0.0042 %
			// 0.0005 = 0.0002, which is off the grid, so Size moves up to 0.0045. A remainder near
			// 0 or near step counts as on the grid, so 0.004 also becomes 0.0045.
			double rest = Size % step;
			if (rest < 1e-06 || rest + 1e-06 > step)
			{
				Size = Size + step;
			}
			else
			{
				Size = Size + (step - rest);
			}
		}

		void OnDecreaseThickness()
		{
			if (Math.Abs(Size) < 1e-05)
			{
				this.Size = GetDefaultWeldThickness();
				return;
			}

			double step = IsImperialUnit() ? imperialStep : metricStep;

			double rest = Size % step;
			if (rest < 1e-06 || rest + 1e-06 > step)
			{
				// The decrease never goes below one step. With a metric step, 0.0005 stays at
				// 0.0005, and 0.001 becomes 0.0005.
				if ((Size - step) < step)
				{
					Size = step;
				}
				else
				{
					Size = Size - step;
				}
			}
			else
			{
				// An off-grid size snaps down to the grid line below it, for example 0.0042
				// becomes 0.004.
				Size = Size - rest;
			}
		}

		#endregion

		#region private methods

		bool IsImperialUnit()
		{
			// Converts 1.0 with an empty parameter and treats the resulting text as the unit
			// symbol; only "in" and "ft" count as imperial.
			string symbol = sizeConverter.Convert(1.0, typeof(string), "", null).ToString();
			if (symbol == "in" || symbol == "ft")
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		private double GetDefaultWeldThickness()
		{
			if (IsImperialUnit())
			{
				// The imperial default is 0.00635 (1/4 inch in metres); the metric default below
				// is 4 mm.
				return 0.00635;
			}
			return 0.004;
		}
		#endregion

		#region interface IPropertyGridEditorService

		/// <summary>
		/// Creates the probably editor. If not create it, return null.
		/// </summary>
		/// <param name="pgItem">The Element Property Grid Item to be edited.</param>
		/// <param name="label">The Property Grid Label for the gui.</param>
		/// <returns>A new instance of ValueEditorBase, associated with the pgItem.</returns>
		ValueEditorBase IPropertyGridEditorService.CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel label)
		{
			// The material control's source is chosen by country code and is created with an empty
			// initial selection; the grid label and item are then wrapped in a RowEditor.
			Control control = PGHelper.CreateMaterial(PGHelper.GetMaterialSource(myState.CodeSettingsSnapshot.CountryCode), "");

			FEConnection.FEConPgClientApi.SetToolTip(control, pgItem);

			// return new custom editor for the property row
			return new RowEditor(label, pgItem, control, 22, 22);
		}

		#endregion
	}
}
