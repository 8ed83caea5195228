/*
 * Edits a member cut-beam operation in a property grid. The constructor copies the
 * MemberCutBeamData fields into backing fields, and BuildProperties lays out grid rows bound to
 * the properties. Each property change runs OnChanged, which writes every value back to the shared
 * model, resolves weld materials and dispatches a copy to the store with an undo entry. The store
 * state is read both to list the selectable beams and to resolve the modified beam from its path.
 */
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using GALVENO.UI.Common.Controls;
using ConModeler.ConnectionPlugIn;
using Prism.Events;
using Redux;
using ConnectionCmdData = SyneLin.Connections.Data.ConnectionCmdData;
using IUnitsProvider = SyneLin.Common.IUnitsProvider;
using IUnitData = SyneLin.Common.IUnitData;
using ISteelStructureModel = SyneLin.Connections.Structure.ISteelStructureModel;
using IConnectedBeam = SyneLin.Connections.Model.IConnectedBeam;
using IMemberInSubstructureModel = SyneLin.Connections.Structure.IMemberInSubstructureModel;
using PrideZa.SMemberStore;
using PrideZa.SMemberStore.Actions.SMemberDesign;
using PrideZa.SMemberStore.States;
using MemberCutBeamData = SyneLin.Connections.Data.MemberCutBeamData;
using SyneLin.Common;
using SyneLin.Connections.Data;
using SyneLin.Controls.PropertyGrid;
using SyneLin.Common.Utils;
using PrideZa.Diagnostics;
using Attribute = ConModeler.ConnectionPlugIn.Attribute;

namespace PrideZa.SMember.ViewModels.Structure.MemberOperations
{
	internal class MemberCutBeamViewModel : MemberOperationViewModelBase
	{
		IIdeaLogger ideaLogger = PrideZa.Diagnostics.Logger.GetLogger(typeof(SMemberDiagramViewModel));

		/// <summary>
		/// Bit 30 of a connected beam id; GetSmCollection only offers beams that have this bit set.
		/// </summary>
		private const int MemberSegmentFlag = 0x40000000;

		#region Properties

		private readonly int designMemberId;		// Design id of SMemberDesign
		/// <summary>
		/// Shared model instance: OnChanged mutates it in place, then dispatches a copy of it.
		/// </summary>
		private readonly MemberCutBeamData mod;     // Model
		private IConnectedBeam addedBeam;
		private CutPart cutPartOnMem1;
		private string cuttingObjectPath;
		private CutMethod method;
		private string modifiedObjectPath;
		private double offset;
		private CutOrientation orientation;
		private PGItem smCombo;
		private WeldData weld;
		private WeldData flangesWeld;

		#endregion

		public IConnectedBeam AddedBeam
		{
			get => addedBeam;
			set
			{
				// The extra notification under "AddedBeam|<id>" follows SetProperty; it is skipped
				// for a null value.
				SetProperty(ref addedBeam, value, nameof(AddedBeam));

				if (value == null) return;
				var smPath = string.Format("AddedBeam|{0}", value.Id);
				RaisePropertyChanged(smPath);
			}
		}

		public CutPart CutPartOnMem1
		{
			get => cutPartOnMem1;
			set => SetProperty(ref cutPartOnMem1, value, OnChanged, nameof(CutPartOnMem1));
		}

		public string CuttingObjectPath
		{
			get => cuttingObjectPath;
			set => SetProperty(ref cuttingObjectPath, value, OnChanged, nameof(CuttingObjectPath));
		}

		public WeldData FlangesWeld
		{
			get => flangesWeld;
			set => SetProperty(ref flangesWeld, value, OnChanged, nameof(FlangesWeld));
		}

		public CutMethod Method
		{
			get => method;
			set => SetProperty(ref method, value, OnChanged, nameof(Method));
		}

		public string ModifiedObjectPath
		{
			get => modifiedObjectPath;
			set => SetProperty(ref modifiedObjectPath, value, OnChanged, nameof(ModifiedObjectPath));
		}

		public double Offset
		{
			get => offset;
			set => SetProperty(ref offset, value, OnChanged, nameof(Offset));
		}

		public CutOrientation Orientation
		{
			get => orientation;
			set => SetProperty(ref orientation, value, OnChanged, nameof(Orientation));
		}

		public WeldData Weld
		{
			get => weld;
			set => SetProperty(ref weld, value, OnChanged, nameof(Weld));
		}

		#region Lists

		/// <summary>
		/// Value/Text pairs that the combos bind through the "Value" and "Text" member names;
		/// CutMethod.None is shown with the Plate label.
		/// </summary>
		internal static readonly ListItemData[] CutMethodEnums =
		{
			new ListItemData(CutMethod.None, Strings.Plate),
			new ListItemData(CutMethod.Line, Strings.line)
		};
		internal static readonly ListItemData[] CutOrientationEnums =
		{
			new ListItemData(CutOrientation.Across, Strings.Across),
			new ListItemData(CutOrientation.Parallel, Strings.Parallel)
		};
		internal static readonly ListItemData[] CutPartEnums =
		{
			new ListItemData(CutPart.LeftSide, Strings.LeftSide),
			new ListItemData(CutPart.RightSide, Strings.RightSide)
		};
		internal static readonly ListItemData[] CuttingPlaneEnums =
		{
			new ListItemData(DistanceComparison.Less, Strings.Less),
			new ListItemData(DistanceComparison.Greater, Strings.Greater)
		};

		#endregion

		/// <summary>
		/// Loads the model with updateAll true, so AddedBeam is also resolved from
		/// modifiedObjectPath; nothing is dispatched during construction.
		/// </summary>
		public MemberCutBeamViewModel(IStore<SMemberState> store, IUnitsProvider units, MemberCutBeamData mod, int designMemberId, IEventAggregator ea)
			: base(store, units, ea)
		{
			this.mod = mod;
			this.designMemberId = designMemberId;
			UpdateViewModel(mod);
		}

		/// <summary>
		/// The orientation and beam-part rows appear only while Method is CutMethod.None.
		/// </summary>
		internal override void UpdateVisibility()
		{
			SetVisible(nameof(Orientation), Method == CutMethod.None);
			SetVisible(nameof(CutPartOnMem1), Method == CutMethod.None);
		}

		protected override void BuildProperties()
		{
			// Outside design mode no rows are added.
			if (!DesignMode) return;

			PGItem el;

			var cuttingReqs = new RequiredPartTypeDescritionArray();
			cuttingReqs.AddRange(new[]
			{
				new RequiredPartTypeDescrition(RequiredPartType.Beam, Strings.Beam),
				new RequiredPartTypeDescrition(RequiredPartType.DesignPlate, Strings.DesignPlate)
			});

			IUnitData midlen = Units.GetCurrentUnit(TypeUnit.Length);

			PGCategory general = AddCategory("General", Strings.General, null);

			// Items are fetched from GetSmCollection when the combo asks for them and are shown by
			// their Name.
			smCombo = AddCombo("General", nameof(AddedBeam), Strings.ModifiedMember, GetSmCollection, "Name", null, null, false, null);

			// The cutting object may be a beam or a design plate, and selection is scoped to this
			// design member and model.
			el = AddPathSelector("General", nameof(CuttingObjectPath), Strings.CuttingMember, cuttingReqs, designMemberId, mod,
				Strings.CuttingMember, null, false, null);

			PGCombo methodCombo = AddCombo("General", nameof(Method), Strings.CutMethod, Strings.CutMethodDescription, CutMethodEnums, null, "Value", "Text", false, null);

			PGCombo cutPartCombo = AddCombo("General", nameof(CutPartOnMem1), Strings.BeamPart, Strings.BeamPartDescription, CutPartEnums, null, "Value", "Text", false, null);

			PGCombo orientationCombo = AddCombo("General", nameof(Orientation), Strings.Orientation, Strings.OrientationDescription, CutOrientationEnums, null, "Value", "Text", false, null);

			// Offset is shown in the current length unit.
			AddDouble("General", nameof(Offset), Strings.Offset, Strings.OffsetDescription, midlen, null, false, null);

			PGCategory weldingCategory = AddCategory("Welding", Strings.Welding, null);

			el = AddWeld("Welding", nameof(FlangesWeld), Strings.FlangesWeld, Strings.FlangesWeldDescription, null, false, null);

			el = AddWeld("Welding", nameof(Weld), Strings.Weld, Strings.WeldDescription, null, false, null);
		}

		/// <summary>
		/// Refresh from external connection data; other data types are ignored, and AddedBeam keeps
		/// its current value because updateAll is false.
		/// </summary>
		protected override void UpdateViewModel(ConnectionCmdData data)
		{
			if (data is MemberCutBeamData b)
			{
				UpdateViewModel(b, false);
			}
		}

		private void UpdateViewModel(MemberCutBeamData mod, bool updateAll = true)
		{
			// Writes the backing fields directly, bypassing SetProperty, so no change
			// notifications fire and OnChanged does not send the model back to the store.
			modifiedObjectPath = mod.modifiedObjectPath;
			cuttingObjectPath = mod.cuttingObjectPath;
			cutPartOnMem1 = mod.cutPartOnModMem;
			method = mod.method;
			orientation = mod.orientation;
			offset = mod.offset;
			weld = mod.weld;
			flangesWeld = mod.flangesWeld;

			if (updateAll)
			{
				var addedObj = GetAddedBeamFromModel(mod.modifiedObjectPath);
				addedBeam = addedObj;
			}
		}

		/// <summary>
		/// Resolves the beam at the path's member position within the substructure member whose id
		/// equals designMemberId. It returns null when the state, structure or model is missing,
		/// the path is not a beam-member path, or no match is found.
		/// </summary>
		private IConnectedBeam GetAddedBeamFromModel(string modifiedObjectPath)
		{
			SMemberState smState = store.GetState();

			ISteelStructureModel structure = smState?.GetStructure() as ISteelStructureModel;
			if (structure?.GetModel() != null)
			{
				if (PathHelper.IsPathBeamMember(modifiedObjectPath))
				{
					foreach (IMemberInSubstructureModel substructureMember in structure.GetModel().GetSubstructureMembers())
					{
						if (substructureMember.GetId() == designMemberId)
						{
							var modelObj = PathHelper.GetMemberFromPath(substructureMember,
								PathHelper.GetMemberPosition(modifiedObjectPath));
							// A null result keeps the search going through later members.
							if (modelObj != null) return modelObj;
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Builds the AddedBeam choices from the connected beams of the substructure member
		/// matching designMemberId; the list is empty when no structure model is available.
		/// </summary>
		private IEnumerable<object> GetSmCollection()
		{
			SMemberState smState = store.GetState();
			List<IConnectedBeam> items = new List<IConnectedBeam>();
			ISteelStructureModel structure = smState?.GetStructure() as ISteelStructureModel;
			if (structure?.GetModel() != null)
			{
				foreach (IMemberInSubstructureModel substructureMember in structure.GetModel().GetSubstructureMembers())
				{
					if (substructureMember.GetId() == designMemberId)
					{
						foreach (IConnectedBeam m in PathHelper.GetConnectedBeamModelFromMember(substructureMember))
						{
							if ((m.Id & MemberSegmentFlag) > 0)
							{
								// Subtracting the flag after the check above clears the bit. For
								// example, id 0x40000003 with mod.Id 5 gives 3, which is below 5,
								// so it is added; 0x40000005 gives 5 and is left out.
								if (m.Id - MemberSegmentFlag < mod.Id)
								{
									items.Add(m);
								}
							}
						}
					}

				}
			}

			return items;
		}

		private void OnChanged()
		{
			// Without a model nothing is written or dispatched; only a warning is logged.
			if (mod != null)
			{
				mod.cutPartOnModMem = CutPartOnMem1;
				mod.modifiedObjectPath = ModifiedObjectPath;
				mod.cuttingObjectPath = CuttingObjectPath;
				mod.method = Method;
				mod.orientation = Orientation;
				mod.offset = Offset;
				mod.weld = Weld;
				mod.flangesWeld = FlangesWeld;

				// Weld
				if (Weld?.weldTypeFlangeApplied?.Contains("Default") == false)
				{
					SMemberState state = store.GetState();
					Weld.material = WeldHelper.GetMaterial(Weld.material, state);
				}
				
				// The same rule applies separately to the flange weld.
				if (FlangesWeld?.weldTypeFlangeApplied?.Contains("Default") == false)
				{
					SMemberState state = store.GetState();
					FlangesWeld.material = WeldHelper.GetMaterial(FlangesWeld.material, state);
				}
				

				// The copy, not mod itself, is recorded for undo and dispatched together with this
				// design member id.
				var copyOfModel = ModelItemHelper.CreateShallowCopy(mod);
				CreateUndoCommand(copyOfModel);

				IAction action = SMemberStoreFactory.SetConnectionDataAndRefreshIdea(designMemberId, copyOfModel);
				store.Dispatch(action);

				return;
			}
            ideaLogger.Warn("ModelPart." + nameof(AttributesModel.Material) + " reference is null.");
		}
	}
}
