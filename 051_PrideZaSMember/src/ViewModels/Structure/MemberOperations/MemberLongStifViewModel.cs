/*
 * Edits one member longitudinal stiffener record in a property grid and sends each edit back to a
 * Redux store. The constructor loads the record's values into private fields. Every property
 * setter passes OnChanged to SetProperty, and OnChanged shallow-copies the held record, hands the
 * copy to UpdateMemberData and dispatches UpdateMemberModel for the design member id.
 * BuildProperties lays out the grid, and UpdateVisibility shows or hides ShapeParam4 and LocPitch
 * depending on the stiffener type. Adding a material runs a dialog, dispatches MaterialsUpdated,
 * then rebuilds the material combo and selects the new entry.
 */
namespace PrideZa.SMember.ViewModels.Structure.MemberOperations;

using CI.DataModel;
using GALVENO.StructModel.Libraries.Material;
using CI.StructuralElements.Plates;
using GALVENO.UI.Common.Controls;
using ConModeler.ConnectionPlugIn;
using SyneLin.Common;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Controls.PropertyGrid;
using SyneLin.WsLibCssService;
using PrideZa.Diagnostics;
using PrideZa.SMemberStore;
using PrideZa.SMemberStore.States;
using Prism.Events;
using Redux;
using System;
using System.Collections.Generic;
using System.Linq;

internal class MemberLongStifViewModel : MemberOperationViewModelBase
{
	/// <summary>
	/// Passed to the reference part item in BuildProperties and used as the target id of every
	/// UpdateMemberModel dispatch.
	/// </summary>
	private readonly int designMemberId;

	/// <summary>
	/// Record given at construction and never replaced; OnChanged always works on a shallow copy of
	/// it, and when it is null no update is dispatched.
	/// </summary>
	private readonly MemberLongitudinalStiffenerData mod;

	private IIdeaLogger ideaLogger = PrideZa.Diagnostics.Logger.CreateFromCurrentAssembly();

	/// <summary>
	/// Value and translated label pairs; labels go through Language.tr once, when the type is
	/// initialized.
	/// </summary>
	public static readonly ListItemData[] WeldTypes = new ListItemData[5]
	{
		new ListItemData(WeldTypeCode.FILLET, Language.tr("Fillet weld")),
		new ListItemData(WeldTypeCode.GROOVE, Language.tr("Groove weld")),
		new ListItemData(WeldTypeCode.NONE, Language.tr("No weld")),
		new ListItemData(WeldTypeCode.USER, Language.tr("User weld")),
		new ListItemData(WeldTypeCode.CORNER, Language.tr("Corner weld"))
	};

	internal static readonly ListItemData[] PositionCodeTypesLeftRight = new ListItemData[2]
	{
		new ListItemData(PositionCode.L, Language.tr("Member left side")),
		new ListItemData(PositionCode.R, Language.tr("Member right side"))
	};

	/// <summary>
	/// Source for the Location combo; it adds the LR_VERTICAL choice to the left and right sides.
	/// </summary>
	internal static readonly ListItemData[] PositionCodeTypesLeftRightBoth = new ListItemData[3]
	{
		new ListItemData(PositionCode.L, Language.tr("Member left side")),
		new ListItemData(PositionCode.R, Language.tr("Member right side")),
		new ListItemData(PositionCode.LR_VERTICAL, Language.tr("Vertical to the linear structural member"))
	};

	/// <summary>
	/// Source for the LocType combo; picking the weaving entry changes which fields
	/// UpdateVisibility shows.
	/// </summary>
	internal static readonly ListItemData[] StiffenerTypes = new ListItemData[3]
	{
		new ListItemData(ConnectionPartType.VIRTUAL_LONGITUDINAL_STIFFENER, Language.tr("Longitudinal stiffener")),
		new ListItemData(ConnectionPartType.WEAVING_LONGITUDINAL_STIFFENER, Language.tr("Longitudinal stiffener (weaving)")),
		new ListItemData(ConnectionPartType.VIRTUAL_TRANSVERSAL_STIFFENER, Language.tr("Transverse stiffener"))
	};

	private string locPlatePath;

	private double thickness;

	private PlateShapeCode shape;

	private ConnectionPartType locType;

	private PositionCode locLocation;

	private string material;

	private double locXposition;

	private double locYposition;

	private double shapeParam1;

	private double shapeParam2;

	private double shapeParam3;

	private double shapeParam4;

	private double locRotation;

	private double locPitch;

	private string locMemberPath;

	private WeldData weld;

	/// <summary>
	/// Assigned only in BuildProperties, inside its IsReadOnly branch; UpdateMaterialsCollection
	/// casts it to PGCombo to replace its choices.
	/// </summary>
	private PGItem materialsCombo;

	/// <summary>
	/// Like every property below, the setter gives OnChanged to SetProperty, so an edit through the
	/// property leads to a store dispatch; writing the backing field directly does not.
	/// </summary>
	public PositionCode LocLocation
	{
		get
		{
			return locLocation;
		}
		set
		{
			SetProperty(ref locLocation, value, OnChanged, "LocLocation");
		}
	}

	public string LocMemberPath
	{
		get
		{
			return locMemberPath;
		}
		set
		{
			SetProperty(ref locMemberPath, value, OnChanged, "LocMemberPath");
		}
	}

	public double LocPitch
	{
		get
		{
			return locPitch;
		}
		set
		{
			SetProperty(ref locPitch, value, OnChanged, "LocPitch");
		}
	}

	public string LocPlatePath
	{
		get
		{
			return locPlatePath;
		}
		set
		{
			SetProperty(ref locPlatePath, value, OnChanged, "LocPlatePath");
		}
	}

	public double LocRotation
	{
		get
		{
			return locRotation;
		}
		set
		{
			SetProperty(ref locRotation, value, OnChanged, "LocRotation");
		}
	}

	public ConnectionPartType LocType
	{
		get
		{
			return locType;
		}
		set
		{
			SetProperty(ref locType, value, OnChanged, "LocType");
		}
	}

	public double LocXposition
	{
		get
		{
			return locXposition;
		}
		set
		{
			SetProperty(ref locXposition, value, OnChanged, "LocXposition");
		}
	}

	public double LocYposition
	{
		get
		{
			return locYposition;
		}
		set
		{
			SetProperty(ref locYposition, value, OnChanged, "LocYposition");
		}
	}

	public string PlateMaterialName
	{
		get
		{
			return material;
		}
		set
		{
			SetProperty(ref material, value, OnChanged, "PlateMaterialName");
		}
	}

	public PlateShapeCode Shape
	{
		get
		{
			return shape;
		}
		set
		{
			SetProperty(ref shape, value, OnChanged, "Shape");
		}
	}

	public double ShapeParam1
	{
		get
		{
			return shapeParam1;
		}
		set
		{
			SetProperty(ref shapeParam1, value, OnChanged, "ShapeParam1");
		}
	}

	public double ShapeParam2
	{
		get
		{
			return shapeParam2;
		}
		set
		{
			SetProperty(ref shapeParam2, value, OnChanged, "ShapeParam2");
		}
	}

	public double ShapeParam3
	{
		get
		{
			return shapeParam3;
		}
		set
		{
			SetProperty(ref shapeParam3, value, OnChanged, "ShapeParam3");
		}
	}

	public double ShapeParam4
	{
		get
		{
			return shapeParam4;
		}
		set
		{
			SetProperty(ref shapeParam4, value, OnChanged, "ShapeParam4");
		}
	}

	public double Thickness
	{
		get
		{
			return thickness;
		}
		set
		{
			SetProperty(ref thickness, value, OnChanged, "Thickness");
		}
	}

	public WeldData Weld
	{
		get
		{
			return weld;
		}
		set
		{
			SetProperty(ref weld, value, OnChanged, "Weld");
		}
	}

	/// <summary>
	/// The fields are filled through UpdateViewModel, which writes backing fields, so building the
	/// object dispatches nothing.
	/// </summary>
	public MemberLongStifViewModel(IStore<SMemberState> store, IUnitsProvider units, MemberLongitudinalStiffenerData mod, int designMemberId, IEventAggregator ea)
		: base(store, units, ea)
	{
		this.mod = mod;
		this.designMemberId = designMemberId;
		UpdateViewModel(mod);
	}

	internal override void UpdateVisibility()
	{
		// The two calls are opposite: for the weaving type ShapeParam4 is shown and LocPitch
		// hidden, and for the virtual longitudinal or transverse type it is the other way round.
		ViewPropertyHelper.SetBrowsable(this, "ShapeParam4", LocType == ConnectionPartType.WEAVING_LONGITUDINAL_STIFFENER);
		ViewPropertyHelper.SetBrowsable(this, "LocPitch", LocType != ConnectionPartType.WEAVING_LONGITUDINAL_STIFFENER);
	}

	protected override void BuildProperties()
	{
		// The whole grid, including the weld category and the material combo, is created only in
		// this branch; otherwise no items are added.
		if (IsReadOnly)
		{
			RequiredPartTypeDescritionArray val = new RequiredPartTypeDescritionArray();
			// The reference part item is given this single requirement, so it asks for a plate
			// part and shows the message as the reason.
			val.Add(new RequiredPartTypeDescrition[1] { new RequiredPartTypeDescrition(RequiredPartType.REQUIRED_PLATE, Language.tr("Plate type is needed as base for stiffener.")) });
			RequiredPartTypeDescritionArray arr = val;
			// The angle unit is used for Rotation and Pitch; the length unit serves Thickness,
			// both positions and the shape parameters.
			IUnitData magnitudeUnit = SyneLin.Common.UnitsExtension.GetMagnitudeUnit(UnitsHelper.GetUnitsProvider(this), TypeUnit.Angle);
			IUnitData magnitudeUnit2 = SyneLin.Common.UnitsExtension.GetMagnitudeUnit(UnitsHelper.GetUnitsProvider(this), TypeUnit.Length);
			ViewModelPropertyHelper.CreateCategory(this, "Designer", Language.tr("Designer"), null);
			ViewModelPropertyHelper.CreateReferencePartItem(this, "Designer", "LocPlatePath", Language.tr("Reference part"), arr, designMemberId, mod, Language.tr("Reference part of the connection"), null, useBrackets: false, null);
			ViewModelPropertyHelper.CreateGroup(this, "Designer", "Thickness", Language.tr("Thickness"), string.Empty, magnitudeUnit2, null, useBrackets: false, null);
			ViewModelPropertyHelper.CreateCombo(this, "Designer", "LocType", Language.tr("Stiffener type"), Language.tr("Type of longitudinal stiffener"), StiffenerTypes, null, "Value", "Text", useBrackets: false, null);
			ViewModelPropertyHelper.CreateCombo(this, "Designer", "LocLocation", Language.tr("Location"), Language.tr("Position of the stiffener towards the member"), PositionCodeTypesLeftRightBoth, null, "Value", "Text", useBrackets: false, null);
			materialsCombo = ViewModelPropertyHelper.CreateMaterialCombo(this, "Designer", "PlateMaterialName", Language.tr("Material of the plate"), OnAddMaterial, null, useBrackets: false, null);
			ViewModelPropertyHelper.CreateGroup(this, "Designer", "LocXposition", Language.tr("Position X"), Language.tr("Position of the longitudinal stiffener with origin at the beginning of the linear structural member."), magnitudeUnit2, null, useBrackets: false, null);
			ViewModelPropertyHelper.CreateGroup(this, "Designer", "LocYposition", Language.tr("Position Y"), Language.tr("Position of the longitudinal stiffener with respect to the pitch and member's local y-axis."), magnitudeUnit2, null, useBrackets: false, null);
			// ShapeParam1 gets no grid entry here, so its value is only loaded from the record and
			// written back with the rest.
			ViewModelPropertyHelper.CreateGroup(this, "Designer", "ShapeParam2", Language.tr("Param2"), Language.tr("Parameter 2"), magnitudeUnit2, null, useBrackets: false, null);
			ViewModelPropertyHelper.CreateGroup(this, "Designer", "ShapeParam3", Language.tr("Param3"), Language.tr("Parameter 3"), magnitudeUnit2, null, useBrackets: false, null);
			ViewModelPropertyHelper.CreateGroup(this, "Designer", "ShapeParam4", Language.tr("Param4"), Language.tr("Parameter 4"), magnitudeUnit2, null, useBrackets: false, null);
			ViewModelPropertyHelper.CreateGroup(this, "Designer", "LocRotation", Language.tr("Rotation"), Language.tr("Rotation"), magnitudeUnit, null, useBrackets: false, null);
			ViewModelPropertyHelper.CreateGroup(this, "Designer", "LocPitch", Language.tr("Pitch"), Language.tr("Pitch"), magnitudeUnit, null, useBrackets: false, null);
			ViewModelPropertyHelper.CreateCategory(this, "Welds", Language.tr("Welds"), null);
			ViewModelPropertyHelper.CreateWeldItem(this, "Welds", "Weld", Language.tr("Weld"), Language.tr("Weld of the connection part"), null, useBrackets: false, null);
		}
	}

	/// <summary>
	/// Data of any other type is ignored and leaves the fields as they are.
	/// </summary>
	protected override void UpdateViewModel(ConnectionCmdData data)
	{
		if (data is MemberLongitudinalStiffenerData model)
		{
			UpdateViewModel(model);
		}
	}

	/// <summary>
	/// Writes backing fields instead of properties, so reloading raises no OnChanged and no
	/// dispatch. Shape parameters are read at indices 0 to 3, while rotation and pitch are read
	/// only at index 0.
	/// </summary>
	private void UpdateViewModel(MemberLongitudinalStiffenerData model)
	{
		locMemberPath = model.MemberPath;
		locPlatePath = model.PlatePath;
		thickness = model.Thickness;
		shape = model.Shape;
		locType = model.Type;
		locLocation = model.Location;
		material = model.PlateMaterialName;
		locXposition = model.Xposition;
		locYposition = model.Yposition;
		shapeParam1 = model.GetShapeParams(0);
		shapeParam2 = model.GetShapeParams(1);
		shapeParam3 = model.GetShapeParams(2);
		shapeParam4 = model.GetShapeParams(3);
		locRotation = model.GetRotation(0);
		locPitch = model.GetPitch(0);
		weld = model.Weld;
	}

	private void OnAddMaterial()
	{
		// The state is read before the dialog opens, so the close callback works with this
		// snapshot's database and not with a later state.
		SMemberState state = store.GetState();
		new MaterialWindow(state.OutlineType == 2, onCloseAction: delegate(MaterialMprlData mat)
		{
			// A null result means nothing is added and nothing is dispatched.
			if (mat != null)
			{
				// The new key is one above the database's MaterialMinValue; with a value of 5 the
				// material gets key 6.
				int next_key = state.Database.MaterialMinValue + 1;
				mat.Key = next_key;
				IMaterial material = new MaterialData(mat).ToIMaterial();
				List<IMaterial> list2 = new List<IMaterial>();
				list2.Add(material);
				List<IMaterial> list = list2;
				store.Dispatch(ActionCreator.MaterialsUpdated(list));
				// The selection string uses the same form as the combo values built in
				// UpdateMaterialsCollection, so key 6 selects the entry "[6".
				UpdateMaterialsCollection("[" + material.Key);
				// Called after the field is set, so the dispatched copy can carry the new
				// material.
				OnChanged();
			}
		}).ShowDialog();
	}

	/// <summary>
	/// The list starts with an empty value labelled "No material", followed by each database
	/// material ordered by key, with value "[" plus the key and the material's name as text.
	/// </summary>
	private void UpdateMaterialsCollection(string materialName)
	{
		SMemberState state = store.GetState();
		List<Tuple<string, string>> list = new List<Tuple<string, string>>();
		list.Add(new Tuple<string, string>(string.Empty, Language.tr("No material")));
		List<Tuple<string, string>> list2 = list;
		foreach (IMaterial item in from x in state.Database.Materials.Values
			orderby x.Key
			select x)
		{
			list2.Add(new Tuple<string, string>("[" + item.Key, item.GetName()));
		}
		(materialsCombo as PGCombo).SetAvailableValues(list2);
		// The string becomes the selected material, and the notification is raised for
		// "PlateMaterialName".
		material = materialName;
		// The field was set directly, so this notification is the only way the grid learns of the
		// new selection.
		RaisePropertyChenged("PlateMaterialName");
	}

	private void OnChanged()
	{
		if (mod != null)
		{
			WeldData weldData = weld;
			// Weld sizes are recalculated only when the weld and its material are both non-null
			// and the material does not begin with "["; with a null weld or material the chain
			// gives null, which is not equal to false, so the step is skipped.
			if (weldData?.Material?.StartsWith("[") == false)
			{
				SMemberState state = store.GetState();
				// The effective throat is found from the weld's plate id and the current state
				// before the auto sizes are applied to the weld.
				MemberHandler.UpdateAutoWeldSizes(weld, MemberHandler.GetWeldEffectiveThroat(MemberHandler.GetPlateId(weld), state));
			}
			// The copy keeps the held record unchanged; UpdateMemberData receives the copy, and
			// the dispatch sends it for the design member id.
			MemberLongitudinalStiffenerData memberLongitudinalStiffenerData = ModelItemHelper.CreateShallowCopy(mod);
			MemberLongitudinalStiffenerData memberLongitudinalStiffenerData2 = memberLongitudinalStiffenerData;
			UpdateMemberData(memberLongitudinalStiffenerData2);
			store.Dispatch(ActionCreator.UpdateMemberModel(designMemberId, memberLongitudinalStiffenerData2));
		}
		else
		{
			// Without a record there is nothing to copy, so the edit is only logged and the store
			// is not updated.
			ideaLogger.Warn("Missing model", null);
		}
	}
}
