/*
 * Presents a general weld operation on a design member as property-grid items and turns each edit
 * into a store update. The constructor loads the member's weld data into private fields without
 * going through the setters, and BuildProperties lays out the grid in categories. Most setters
 * write into the shared weld object or the MemberGeneralWeldData and then call OnChanged, which
 * makes a shallow copy and dispatches UpdateMemberOperationAction for designMemberId. The
 * weld-geometry and helper setters call UpdateVisibility instead, which shows or hides items from
 * the current placement, weld-or-contact choice, weld type code and geometry type.
 */
using CI.Common;
using CI.DataModel;
using GALVENO.UI.Common.Controls;
using ConModeler.ConnectionPlugIn;
using SyneLin.Common;
using SyneLin.Connections.Data;
using SyneLin.Controls.PropertyGrid;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using PrideZa.SMember.Properties;
using PrideZa.SMember.ViewModels.Structure;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;
using Prism.Events;
using Redux;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.SMember.ViewModels.Structure.MemberOperations
{
	internal class MemberGeneralWeldViewModel : MemberOperationViewModelBase
	{
		/// <summary>
		/// Combo items for the geometry choice, each pairing an enum value with its resource label;
		/// BuildProperties passes this array to the Weld_Contin_Partial_Intermittent combo.
		/// </summary>
		internal static readonly ListItemData[] WeldGeometryTypeEnums =
		{
			new ListItemData(WeldGeometryType.Continuous, Resources.WeldGeometryType_Continuous),
			new ListItemData(WeldGeometryType.Partial, Resources.WeldGeometryType_Partial),
			new ListItemData(WeldGeometryType.Intermittent, Resources.WeldGeometryType_Intermittent)
		};

		/// <summary>
		/// Combo items for the WeldOrContact property.
		/// </summary>
		internal static readonly ListItemData[] WeldOrContactEnums =
		{
			new ListItemData(WeldOrContact.Weld, Resources.WeldOrContact_Weld),
			new ListItemData(WeldOrContact.Contact, Resources.WeldOrContact_Contact)
		};

		/// <summary>
		/// Combo items for WeldPlacement; choosing DefinedByUserValues makes SurfaceEdgeInx visible
		/// in UpdateVisibility.
		/// </summary>
		internal static readonly ListItemData[] WeldPlacementEnums =
		{
			new ListItemData(GeneralWeldPlacement.OnPlateEdge, Resources.GeneralWeldPlacement_OnPlateEdge),
			new ListItemData(GeneralWeldPlacement.DefinedByUserValues, Resources.GeneralWeldPlacement_DefinedByUserValues)
		};

		private const string FirstPlateCategory = "fp";

		private const string SecondPlateCategory = "sp";

		/// <summary>
		/// Identifies the member both in the dispatched UpdateMemberOperationAction and in the
		/// plate path pickers built by BuildProperties.
		/// </summary>
		private readonly int designMemberId;

		/// <summary>
		/// Command data that the view model reads in UpdateViewModel and writes back in OnChanged;
		/// a null value turns OnChanged into a logged error and stops the visibility refreshes.
		/// </summary>
		private readonly MemberGeneralWeldData mod;

		private int surfaceEdgeInx;

		private WeldData weld;

		private Integers weldedEdgeIndexes;

		/// <summary>
		/// Cached first element of weldedEdgeIndexes, set by UpdateViewModel and by the
		/// WeldedEdgeInx setter; the getter ignores it and reads the list.
		/// </summary>
		private int weldedEdgeInx;

		private string weldedPlateEdgePath;

		private string weldedPlateSurfacePath;

		private WeldOrContact weldOrContact;

		private GeneralWeldPlacement weldPlacement;

		private WeldGeometryType weld_Contin_Partial_Intermittent;

		/// <summary>
		/// These four helpers mirror offset and intermittent values held in weld, so the grid can
		/// edit plain doubles in length units.
		/// </summary>
		private double beginOffsetHelper;

		private double endOffsetHelper;

		private double intermittentLengthHelper;

		private double intermittentGapHelper;

		private IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("MemberGeneralWeldViewModel", LoggerCreationOptions.Default);

		public int SurfaceEdgeInx
		{
			get
			{
				return surfaceEdgeInx;
			}
			set
			{
				SetProperty(ref surfaceEdgeInx, value, delegate
				{
					OnChanged();
				}, "SurfaceEdgeInx");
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
				// When the geometry is Partial or Intermittent, the Partial bit is ORed into the
				// incoming weld's type code before it is stored, so a newly picked weld keeps the
				// current geometry.
				if (Weld_Contin_Partial_Intermittent != WeldGeometryType.Continuous)
				{
					PluginTools.SetWeldType(value, PluginTools.SplitWeldTypeCode(value) | WeldTypeCode.Partial);
				}
				SetProperty(ref weld, value, delegate
				{
					OnChanged();
				}, "Weld");
			}
		}

		public Integers WeldedEdgeIndexes
		{
			get
			{
				return weldedEdgeIndexes;
			}
			set
			{
				SetProperty(ref weldedEdgeIndexes, value, delegate
				{
					OnChanged();
				}, "WeldedEdgeIndexes");
			}
		}

		public int WeldedEdgeInx
		{
			get
			{
				// Uses LINQ First, so it throws if the index list is empty; only the first welded
				// edge is exposed in the grid.
				return WeldedEdgeIndexes.First();
			}
			set
			{
				SetProperty(ref weldedEdgeInx, value, "WeldedEdgeInx");
				// Replaces the whole list with a one-element list, for example setting 3 gives
				// [3]; because the new list is a new object, the WeldedEdgeIndexes setter runs
				// OnChanged and the change is dispatched.
				Integers integers = new Integers();
				integers.Add(value);
				Integers weldedEdgeIndexes = integers;
				WeldedEdgeIndexes = weldedEdgeIndexes;
			}
		}

		public string WeldedPlateEdgePath
		{
			get
			{
				return weldedPlateEdgePath;
			}
			set
			{
				SetProperty(ref weldedPlateEdgePath, value, delegate
				{
					OnChanged();
				}, "WeldedPlateEdgePath");
			}
		}

		public string WeldedPlateSurfacePath
		{
			get
			{
				return weldedPlateSurfacePath;
			}
			set
			{
				SetProperty(ref weldedPlateSurfacePath, value, delegate
				{
					OnChanged();
				}, "WeldedPlateSurfacePath");
			}
		}

		public GeneralWeldPlacement WeldPlacement
		{
			get
			{
				return weldPlacement;
			}
			set
			{
				SetProperty(ref weldPlacement, value, delegate
				{
					OnChanged();
				}, "WeldPlacement");
			}
		}

		public WeldOrContact WeldOrContact
		{
			get
			{
				return weldOrContact;
			}
			set
			{
				// Contact sets the type code to Design and Weld sets it to Direct; the single flag
				// is passed directly rather than combined with SplitWeldTypeCode as the geometry
				// setter does.
				if (value == WeldOrContact.Contact)
				{
					PluginTools.SetWeldType(weld, WeldTypeCode.Design);
				}
				else
				{
					PluginTools.SetWeldType(weld, WeldTypeCode.Direct);
				}
				SetProperty(ref weldOrContact, value, delegate
				{
					OnChanged();
				}, "WeldOrContact");
			}
		}

		public WeldGeometryType Weld_Contin_Partial_Intermittent
		{
			get
			{
				return weld_Contin_Partial_Intermittent;
			}
			set
			{
				// Continuous clears the Partial bit and the other two choices set it; Partial and
				// Intermittent then differ only by whether the intermittent length and gap are
				// zero.
				if (value == WeldGeometryType.Continuous)
				{
					PluginTools.SetWeldType(Weld, PluginTools.SplitWeldTypeCode(Weld) & ~WeldTypeCode.Partial);
				}
				else
				{
					PluginTools.SetWeldType(Weld, PluginTools.SplitWeldTypeCode(Weld) | WeldTypeCode.Partial);
				}
				SetProperty(ref weld_Contin_Partial_Intermittent, value, delegate
				{
					// This callback only refreshes visibility and does not call OnChanged.
					if (mod != null)
					{
						UpdateVisibility();
					}
				}, "Weld_Contin_Partial_Intermittent");
			}
		}

		public double BeginOffsetHelper
		{
			get
			{
				return beginOffsetHelper;
			}
			set
			{
				// The weld is written before SetProperty, so the weld receives the value even when
				// the helper field already holds it.
				PluginTools.SetDoubleBeginOffset(weld, value);
				SetProperty(ref beginOffsetHelper, value, delegate
				{
					OnBeginOffsetHelperChanged();
				}, "BeginOffsetHelper");
			}
		}

		public double EndOffsetHelper
		{
			get
			{
				return endOffsetHelper;
			}
			set
			{
				PluginTools.SetDoubleEndOffset(weld, value);
				SetProperty(ref endOffsetHelper, value, delegate
				{
					OnEndOffsetHelperChanged();
				}, "EndOffsetHelper");
			}
		}

		public double IntermittentLengthHelper
		{
			get
			{
				return intermittentLengthHelper;
			}
			set
			{
				PluginTools.SetDoubleLengthHelper(weld, value);
				SetProperty(ref intermittentLengthHelper, value, delegate
				{
					if (mod != null)
					{
						UpdateVisibility();
					}
				}, "IntermittentLengthHelper");
			}
		}

		public double IntermittentGapHelper
		{
			get
			{
				return intermittentGapHelper;
			}
			set
			{
				PluginTools.SetDoubleGapHelper(weld, value);
				SetProperty(ref intermittentGapHelper, value, delegate
				{
					OnIntermittentGapHelperChanged();
				}, "IntermittentGapHelper");
			}
		}

		/// <summary>
		/// The mod field must be assigned before UpdateViewModel runs, because the later callbacks
		/// check it for null.
		/// </summary>
		public MemberGeneralWeldViewModel(IStore<SMemberState> store, IUnitsProvider units, MemberGeneralWeldData mod, int designMemberId, IEventAggregator ea)
			: base(store, units, ea)
		{
			this.mod = mod;
			this.designMemberId = designMemberId;
			// Runs with updateAll true, so helpers and the geometry type are also derived from the
			// weld; the fields are set directly, so nothing is dispatched during construction.
			UpdateViewModel(mod);
		}

		/// <summary>
		/// The "wl" name is the weld category key created in BuildProperties, so the whole category
		/// is hidden together with its items.
		/// </summary>
		internal override void UpdateVisibility()
		{
			SetPropertyVisibility("SurfaceEdgeInx", WeldPlacement == GeneralWeldPlacement.DefinedByUserValues);
			if (WeldOrContact == WeldOrContact.Contact)
			{
				SetPropertyVisibility("wl", visible: false);
				SetPropertyVisibility("Weld", visible: false);
				SetPropertyVisibility("Weld_Contin_Partial_Intermittent", visible: false);
			}
			else
			{
				SetPropertyVisibility("wl", visible: true);
				SetPropertyVisibility("Weld", visible: true);
				// The geometry combo is also hidden for user-defined placement and when the split
				// type code is exactly Shape.
				if (WeldPlacement == GeneralWeldPlacement.DefinedByUserValues || PluginTools.SplitWeldTypeCode(Weld) == WeldTypeCode.Shape)
				{
					SetPropertyVisibility("Weld_Contin_Partial_Intermittent", visible: false);
				}
				else
				{
					SetPropertyVisibility("Weld_Contin_Partial_Intermittent", visible: true);
				}
			}
			// Offset visibility follows the geometry type alone, regardless of the weld-or-contact
			// choice.
			switch (Weld_Contin_Partial_Intermittent)
			{
			case WeldGeometryType.Continuous:
				SetPropertyVisibility("BeginOffsetHelper", visible: false);
				SetPropertyVisibility("EndOffsetHelper", visible: false);
				SetPropertyVisibility("IntermittentLengthHelper", visible: false);
				SetPropertyVisibility("IntermittentGapHelper", visible: false);
				break;
			case WeldGeometryType.Intermittent:
				SetPropertyVisibility("BeginOffsetHelper", visible: true);
				SetPropertyVisibility("EndOffsetHelper", visible: true);
				SetPropertyVisibility("IntermittentLengthHelper", visible: true);
				SetPropertyVisibility("IntermittentGapHelper", visible: true);
				break;
			case WeldGeometryType.Partial:
				// Zeroing goes through the helper setters, so the weld's intermittent length and
				// gap are cleared too; UpdateViewModel then classifies the weld as Partial rather
				// than Intermittent.
				IntermittentLengthHelper = 0.0;
				IntermittentGapHelper = 0.0;
				SetPropertyVisibility("BeginOffsetHelper", visible: true);
				SetPropertyVisibility("EndOffsetHelper", visible: true);
				SetPropertyVisibility("IntermittentLengthHelper", visible: false);
				SetPropertyVisibility("IntermittentGapHelper", visible: false);
				break;
			}
		}

		protected override void BuildProperties()
		{
			// Returns without building anything unless the base class flag requests a rebuild.
			if (!m_triggerRebuild)
			{
				return;
			}
			// Both plate path pickers share these required part types, asking for a plate and an
			// eccentricity.
			RequiredPartTypeDescritionArray requiredPartTypeDescritionArray = new RequiredPartTypeDescritionArray();
			requiredPartTypeDescritionArray.AddRange(new RequiredPartTypeDescrition[]
			{
				new RequiredPartTypeDescrition(RequiredPartType.Plate, Resources.GeneralWeld_RequiredPlate),
				new RequiredPartTypeDescrition(RequiredPartType.Eccentricity, Resources.GeneralWeld_RequiredEccentricity)
			});
			RequiredPartTypeDescritionArray requiredPartTypeDescritionArray2 = requiredPartTypeDescritionArray;
			// Length unit data applied to the four helper doubles, so offsets, length and gap
			// display in the user's length unit.
			IUnitData itemRolePartCoordinateData = UnitsProvider.Units.GetUnitData(TypeUnit.Length);
			PGCategory pGCategory = CreateCategoryItem("fp", Resources.GeneralWeld_FirstPlateCategory);
			PGCombo pGCombo = CreateProperty<ListItemData[]>(pGCategory.CategoryName, "WeldPlacement", Resources.GeneralWeld_WeldPlacement, Resources.GeneralWeld_WeldPlacementDescription, WeldPlacementEnums);
			CreateProperty<ListItemData[]>(pGCategory.CategoryName, "WeldOrContact", Resources.GeneralWeld_WeldOrContact, string.Empty, WeldOrContactEnums);
			PGCategory pGCategory2 = CreateCategoryItem("sp", Resources.GeneralWeld_SecondPlateCategory);
			PGItem val = CreateProperty(pGCategory2.CategoryName, "WeldedPlateEdgePath", Resources.GeneralWeld_WeldedPlate, requiredPartTypeDescritionArray2, designMemberId, mod, Resources.GeneralWeld_WeldedPlateEdgePathDescription);
			PGItem val2 = CreateProperty<int>(pGCategory2.CategoryName, "WeldedEdgeInx", Resources.GeneralWeld_EdgeIndex, Resources.GeneralWeld_EdgeIndexDescription);
			// The surface category reuses the "sp" key of the second-plate category, with a
			// different title.
			PGCategory pGCategory3 = CreateCategoryItem("sp", Resources.GeneralWeld_SurfaceCategory);
			CreateProperty(pGCategory3.CategoryName, "WeldedPlateSurfacePath", Resources.GeneralWeld_WeldedPlate, requiredPartTypeDescritionArray2, designMemberId, mod, Resources.GeneralWeld_WeldedPlateSurfacePathDescription);
			PGItem val3 = CreateProperty<int>(pGCategory3.CategoryName, "SurfaceEdgeInx", Resources.GeneralWeld_EdgeIndex, Resources.GeneralWeld_EdgeIndexDescription);
			PGCategory pGCategory4 = CreateCategoryItem("wl", Resources.GeneralWeld_WeldCategory);
			PGItem val4 = CreateProperty(pGCategory4.CategoryName, "Weld", Resources.GeneralWeld_Weld, Resources.GeneralWeld_WeldDescription);
			PGCombo pGCombo2 = CreateProperty<ListItemData[]>(pGCategory4.CategoryName, "Weld_Contin_Partial_Intermittent", Resources.GeneralWeld_WeldGeometryType, string.Empty, WeldGeometryTypeEnums);
			PGItem val5 = CreateProperty<double>(pGCategory4.CategoryName, "BeginOffsetHelper", Resources.GeneralWeld_BeginOffset, Resources.GeneralWeld_BeginOffsetDescription, itemRolePartCoordinateData);
			PGItem val6 = CreateProperty<double>(pGCategory4.CategoryName, "EndOffsetHelper", Resources.GeneralWeld_EndOffset, Resources.GeneralWeld_EndOffsetDescription, itemRolePartCoordinateData);
			PGItem val7 = CreateProperty<double>(pGCategory4.CategoryName, "IntermittentLengthHelper", Resources.GeneralWeld_IntermittentLength, Resources.GeneralWeld_IntermittentLengthDescription, itemRolePartCoordinateData);
			PGItem val8 = CreateProperty<double>(pGCategory4.CategoryName, "IntermittentGapHelper", Resources.GeneralWeld_IntermittentGap, Resources.GeneralWeld_IntermittentGapDescription, itemRolePartCoordinateData);
		}

		protected override void UpdateViewModel(ConnectionCmdData data)
		{
			if (data is MemberGeneralWeldData mod)
			{
				// Store-driven refreshes pass updateAll false, so the helpers and geometry type
				// the user set are kept and only placement, paths, edges and weld are reloaded.
				UpdateViewModel(mod, false);
			}
		}

		private void UpdateViewModel(MemberGeneralWeldData mod, bool updateAll = true)
		{
			weldPlacement = PluginTools.GetWeldPlacement(mod);
			weldedPlateEdgePath = PluginTools.GetWeldedPlateEdgePath(mod);
			weldedPlateSurfacePath = PluginTools.GetWeldedPlateSurfacePath(mod);
			surfaceEdgeInx = PluginTools.GetSurfaceEdgeInx(mod);
			weldedEdgeIndexes = PluginTools.GetWeldedEdgeIndexes(mod);
			// Throws if the stored index list is empty, because First requires at least one
			// element.
			weldedEdgeInx = WeldedEdgeIndexes.First();
			weld = PluginTools.GetWeld(mod);
			if (updateAll)
			{
				beginOffsetHelper = PluginTools.GetDoubleBeginOffset(weld);
				endOffsetHelper = PluginTools.GetDoubleEndOffset(weld);
				intermittentLengthHelper = PluginTools.GetDoubleLengthHelper(weld);
				intermittentGapHelper = PluginTools.GetDoubleGapHelper(weld);
				// Worked cases: Partial bit clear gives Continuous whatever the helpers hold; bit
				// set with length 0 and gap 0 gives Partial; bit set with length 50 and gap 0
				// gives Intermittent.
				if ((PluginTools.SplitWeldTypeCode(Weld) & WeldTypeCode.Partial) == 0)
				{
					weld_Contin_Partial_Intermittent = WeldGeometryType.Continuous;
				}
				else if (intermittentLengthHelper == 0.0 && intermittentGapHelper == 0.0)
				{
					weld_Contin_Partial_Intermittent = WeldGeometryType.Partial;
				}
				else
				{
					weld_Contin_Partial_Intermittent = WeldGeometryType.Intermittent;
				}
			}
		}

		private void OnChanged()
		{
			// Pushes the edge list into mod, then dispatches a shallow copy so the store receives
			// a new object each time, while mod stays the instance this view model edits.
			if (mod != null)
			{
				PluginTools.SetWeldedEdgeIndexes(mod, WeldedEdgeIndexes);
				// The null-conditional chain compares to false, so a null weld or null material
				// name skips the material resolution; only a non-null name other than
				// "DefaultWeldMaterial" is re-resolved against the current store state.
				if (weld?.MaterialName?.Equals("DefaultWeldMaterial") == false)
				{
					SMemberState sMemberState = store.GetState();
					PluginTools.SetWeldMaterial(weld, PluginTools.ResolveWeldMaterial(PluginTools.GetWeldMaterial(weld), sMemberState));
				}
				MemberGeneralWeldData memberGeneralWeldData = mod.CreateShallowCopy();
				SetCommandData(memberGeneralWeldData);
				store.Dispatch(new UpdateMemberOperationAction(designMemberId, memberGeneralWeldData));
			}
			else
			{
				ideaLogger.LogError("MemberGeneralWeldViewModelBase.OnChanged() method failed, because data.matchedMemberDataOutput is null");
			}
		}

		/// <summary>
		/// The begin, end and gap helper callbacks only refresh visibility and, like the length
		/// helper, dispatch nothing.
		/// </summary>
		private void OnBeginOffsetHelperChanged()
		{
			if (mod != null)
			{
				UpdateVisibility();
			}
		}

		private void OnEndOffsetHelperChanged()
		{
			if (mod != null)
			{
				UpdateVisibility();
			}
		}

		private void OnIntermittentGapHelperChanged()
		{
			if (mod != null)
			{
				UpdateVisibility();
			}
		}
	}
}
