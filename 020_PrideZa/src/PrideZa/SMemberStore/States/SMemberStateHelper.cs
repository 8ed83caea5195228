/*
 * Builds the starting state and input model for the SMemberEditor module and provides extension
 * lookups over SMemberState. CreateInputModel reads a container storage inside a read transaction,
 * turns it into a structural model, and takes only the first substructure, switching to a concrete
 * model type when it finds a concrete member. The lookup methods all go through RdMemberInput's
 * container storage and filter by the current substructure. GetSelectedDesignItem resolves
 * AppState.SelectedItem into an object. GetSelectedItemType classifies an object back into a
 * SelectedItemType, though the two mappings do not match for every type.
 */
using GALVENO;
using CI.DataModel;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.UI;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using PrideZa.Diagnostics;
using PrideZa.MinimumReinforcementData;
using PrideZa.Store.Model;
using PrideZa.Structure;
using PrideZa.Structure.Presentation;
using PrideZa.Structure.Services.CalculationSettings;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.SMemberStore.States
{
	/// <summary>
	/// Helper class for creating initial state of the SMemberEditor module.
	/// </summary>
	public static class SMemberStateHelper
	{
		/// <summary>
		/// Shared by all calls; GetSelectedDesignItem uses it to write debug messages explaining
		/// why it returned null.
		/// </summary>
		private static readonly IIdeaLogger logger = LoggerFactory.CreateLogger(typeof(SMemberStateHelper));

		/// <summary>
		/// Initial state of most of the features of the SMemberEditor module.
		/// </summary>
		public static SMemberState CreateInitialState()
		{
			// Default display: LAStab solver on the real structure, second-order results with one
			// mode and one cut, a truss deformation scale of 5, and labels showing the min/max
			// design ratio. ObjectivesInfo starts as the empty immutable list.
			var result = new SMemberState()
			{
				AppState = new AppStateNotPersistent()
				{
					DrawingSetup = new DrawingSetup()
					{
						ShowIdealizedPoints = true,
						RenderingMode = RenderingMode.Color,
					},
					ResultsDrawingSetup = new Structure.Presentation.ResultsDrawingSetup()
					{
						SetupAnalysisType = new Structure.SetupAnalysisType
						{
							DesignSolverType = AnalysisModel.SolverAnalysisType.LAStab,
							ModelType = StructureModelType.RealStructure,
						},
						IsSecondOrder = true,
						NumberOfModes = 1,
						TrussDeformationScale = 5.0,
						ShowZeroValues = true,
						NumberOfCuts = 1,
						ResultType = ResultsType.InternalForces,
						InternalForces = GALVENO.Results.InternalForces1D.EquilibratedInternalForces_MyNeg,
						LabelType = GALVENO.Results.LabelType.MinMaxDesignRatioLabel
					},
				},
				ObjectivesInfo = System.Collections.Immutable.ImmutableList<GALVENO.Services.NonConformity.INonConformityIssue>.Empty,
				MinimumReinforcement = new MinimumReinforcementSetup(),
				SelectionState = new SelectionState(),
				RefreshState = new RefreshState()
			};

			return result;
		}

		/// <summary>
		/// Creates an instance of the model. If mandatory inputs are missing, a model with potential default values is returned.
		/// </summary>
		/// <param name="storage">Container storage</param>
		/// <param name="countryCode">Country code of the model</param>
		/// <param name="calculationSettings">Calculation settings of the model</param>
		/// <param name="reportSetup">Report settings of the model</param>
		/// <returns>InputModel</returns>
		public static InputModel CreateInputModel(IContainerStorage storage, CountryCode countryCode, CalculationSettings calculationSettings = null, ReportSettings reportSetup = null)
		{
			// Reading happens inside a read transaction, and the finally block disposes the
			// storage on every exit, including exceptions. The caller's storage cannot be used
			// after this call.
			storage.BeginTransaction(TransactionType.Read);
			try
			{
                // An immutable snapshot of the storage is taken first, and the structural model is
                // built from that snapshot.
                var containerStorage = ContainerStorageImmutable.Create(storage);
                
                var loMod = ContainerStorageImmutable.ToStructuralModel(containerStorage);

                // Only the first substructure is used. With none, CurrentSubStructureId falls back
                // to 1, the member loop is skipped and ModelType stays RealStructure.
                var subStructure = containerStorage.GetSubStructureContainer().Items.FirstOrDefault();

                // Defaults are created only for null arguments. A ReportSettings passed in is
                // stored as-is, so the concrete check below can change the caller's instance.
                var model = new InputModel()
				{
					StructModel = loMod,
					CalculationSettings = calculationSettings ?? new CalculationSettings()
					{
						ActiveCalc = LoadCaseCalculationInternal.GetDefaultAcitve(),
						CountryCode = countryCode
					},
					ReportSetup = reportSetup ?? new ReportSettings(),
					CurrentSubStructureId = subStructure?.Id ?? 1,
					ModelType = StructureModelType.RealStructure
				};

				foreach (var member in subStructure?.GetGeometry().Members ?? Enumerable.Empty<IDesignMemberInSubStructure>())
				{
					// A design member counts as concrete if any of its members, treated as 1D, has
					// any element whose first cross-section component is made of a concrete
					// material.
					if (member.DesignMember.Members.Any(item => (item as IMember1D).Elements.Any(element => element.CrossSection.Components[0].Material.Element is IMatConcrete)))
					{
						// At the first concrete member, each report option set to AllMembers is
						// widened to All. For example, Presentation=AllMembers, Sizes=None and
						// SketchViews=AllMembers become All, None and All.
						model.ModelType = StructureModelType.ConcreteStructure;
						if (model.ReportSetup.Presentation == ReportPresentation.AllMembers) { model.ReportSetup.Presentation = ReportPresentation.All; }
						if (model.ReportSetup.Sizes == ReportPresentation.AllMembers) { model.ReportSetup.Sizes = ReportPresentation.All; }
						// Both paths stop the loop, so only the first concrete member is handled.
						// This branch just skips widening SketchViews.
						if (model.ReportSetup.SketchViews != ReportPresentation.AllMembers) { break; }
						model.ReportSetup.SketchViews = ReportPresentation.All;
						break;
					}
				}

				return model;
			}
			finally
			{
				storage.Dispose();
			}
		}

			/// <summary>
			/// Get shallow copy of InputModel
			/// </summary>
			/// <param name="model">input model</param>
			/// <param name="calculationSettings">calculation setting</param>
			/// <param name="currentSubStructureId">current substructure id</param>
			/// <param name="modelType">model type</param>
			/// <param name="reportSetup">report setup</param>
			/// <param name="structModel">structural model</param>
			/// <param name="appSettings">app settings</param>
			/// <returns>shallow copy of Input model</returns>
			public static InputModel GetShallowCopy(this InputModel model, CalculationSettings calculationSettings = null, int? currentSubStructureId = null, StructureModelType? modelType = null, ReportSettings reportSetup = null, IStructuralModel structModel = null, CI.ProjectData.IAppSettings appSettings = null)
		{
			// Each non-null argument replaces the matching property; otherwise the reference from
			// model is reused, so nested objects are shared. Only these five properties are
			// carried over, and any other property keeps InputModel's defaults.
			var newModel = new InputModel();
			newModel.CalculationSettings = calculationSettings ?? model.CalculationSettings;
			newModel.CurrentSubStructureId = currentSubStructureId ?? model.CurrentSubStructureId;
			newModel.ModelType = modelType ?? model.ModelType;
			newModel.ReportSetup = reportSetup ?? model.ReportSetup;
			newModel.StructModel = structModel ?? model.StructModel;
			return newModel;
	    }

		/// <summary>
		/// Gets design member for the given id. If the design member is not found, it returns null.
		/// </summary>
		/// <returns>IDesignMemberOperations</returns>
		public static IDesignMemberOperations GetDesignMemberOperations(this SMemberState state, int id)
		{
			// Returns null when the storage has no such container or no item has the id. Unlike
			// the list variant, RdMemberInput is used without a null check.
			state.RdMemberInput.GetContainerStorage().TryGetContainer<IDesignMemberOperations>(out var container);
			if (container != null)
			{
				if (container.TryGetModelItemById(id, out IDesignMemberOperations item))
				{
					return item;
				}
			}

			return null;
		}

		/// <summary>
		/// Gets all design members of the given substructure in the specified state.  If the substructure is not specified, the current substructure is used. 
		/// </summary>
		public static IList<IDesignMemberOperations> GetDesignMembersOperations(this SMemberState state, ISubStructure substructure = null)
		{

			// A missing input or container yields a new empty list rather than null.
			if (state.RdMemberInput is null || !state.RdMemberInput.GetContainerStorage().TryGetContainer<IDesignMemberOperations>(out var container))
			{
				return new List<IDesignMemberOperations>();
			}

			// A null substructure argument falls back to the current substructure. If that is also
			// null, the result is an empty list.
			substructure ??= state.RdMemberInput.CurrentSubStructure;

			if (substructure is null)
			{
				return new List<IDesignMemberOperations>();
			}

			// Keeps the container items whose Id matches the id of a member in the substructure's
			// geometry.
			var substructureMembers = substructure.GetGeometry().Members.Select(m => m.Id).ToArray();
			return container.Where(db => substructureMembers.Contains(db.Id)).ToList();
		}

		/// <summary>
		/// Gets reinforced design members for the given id. If the reinforced design member is not found, it returns null.
		/// </summary>
		public static IReinforcedDesignMember GetReinforcedDesignMember(this SMemberState state, int id)
		{
			state.RdMemberInput.GetContainerStorage().TryGetContainer<IReinforcedDesignMember>(out var container);
			if (container != null)
			{
				if (container.TryGetModelItemById(id, out IReinforcedDesignMember item))
				{
					return item;
				}
			}

			return null;
		}

		/// <summary>
		/// Gets reinforced design members for the given substructure. If the substructure is not specified, the current substructure is used.
		/// </summary>
		public static IList<IReinforcedDesignMember> GetReinforcedDesignMembers(this SMemberState state, ISubStructure substructure = null)
		{
			if (state.RdMemberInput is null || !state.RdMemberInput.GetContainerStorage().TryGetContainer<IReinforcedDesignMember>(out var container))
			{
				return new List<IReinforcedDesignMember>();
			}

			substructure ??= state.RdMemberInput.CurrentSubStructure;

			if (substructure is null)
			{
				return new List<IReinforcedDesignMember>();
			}

			var substructureMembers = substructure.GetGeometry().Members.Select(m => m.Id).ToArray();
			// Unlike design member operations, reinforced members also match secondary members.
			// With members {1, 2} and secondary {5}, container items with ids 1, 2 and 5 are
			// returned.
			var secondaryMembers = substructure.GetGeometry().SecondaryMembers.Select(m => m.Id).ToArray();
			return container.Where(db => substructureMembers.Contains(db.Id) || secondaryMembers.Contains(db.Id)).ToList();
		}

		/// <summary>
		/// Collects the state pieces a presentation layer needs into one PresentationData. The
		/// container storage is fetched twice and assigned to both ContainerStorage and Storage.
		/// </summary>
		public static IPresentationData GetPresentationData(this SMemberState state)
		{
			var subStructure = state.RdMemberInput?.CurrentSubStructure;

            // Design members are limited to the current substructure. A null subStructure also
            // ends up as the current one inside GetDesignMembersOperations.
            IList<IDesignMemberOperations> members = state.GetDesignMembersOperations(substructure: subStructure);
			
			PresentationData result = new()
			{
				UiAppStateSettings = state.AppState.UiAppStateDictionary,
				CalculationSettings = state.RdMemberInput.CalculationSettings,
				CurrentSubStructureId = state.RdMemberInput.CurrentSubStructureId,
				Features = state.Features,
				ModelType = state.RdMemberInput.ModelType,
				CrossSectionColoringSetup = state.CrossSectionColoringSetup,
				MemberPlateColors = state.MemberPlateColors,
				ReportSettings = state.RdMemberInput.ReportSetup,
				CheckResults = state.CheckResults,
				ContainerStorage = state.RdMemberInput.GetContainerStorage(),
				CheckMembers = state.GetCheckMembers(),
				ResultsDrawingSetup = state.AppState.ModelResultsDrawingSetup,
                DesignMembers = members,
				SubStructure = subStructure,
				Storage = state.RdMemberInput.GetContainerStorage(),
				DrawingSetup = state.AppState.DrawingSetup,
			};

			return result;
		}

		/// <summary>
		/// Gets the selected item from the state as an object.
		/// </summary>
		/// <remarks>The selected item can be as <see cref="IConnectionPoint"/>, <see cref="ILoadCase"/> or member</remarks>
		/// <param name="state">State</param>
		/// <returns>Object of selected item</returns>
		public static object GetSelectedDesignItem(this SMemberState state)
		{
			// Returns null when there is no current substructure, no selection, or the selected Id
			// is negative.
			var subStructure = state.RdMemberInput?.CurrentSubStructure;

			if (subStructure == null)
			{
				logger.Debug("CurrentSubstructure is null. Returning null.");
				return null;
			}

			SelectedItem selectedItem = state.AppState?.SelectedItem;
			if (selectedItem == null || selectedItem.Id < 0)
			{
				logger.Debug($"SelectedItem: {selectedItem?.Id}. Returning null.");
				return null;
			}

			logger?.Debug($"Selection type: {selectedItem.SelectionType} - Id: {selectedItem.Id}");

			IDesignMemberInSubStructure result;

			// Id is the object's own id. For operations, stirrups and rebars, Index holds the id
			// of the owning design member. Types without a case, such as ResultSection, reach the
			// final return null.
			switch (selectedItem.SelectionType)
			{
				case SelectedItemType.RealMember:
					// Comparing with true makes a null geometry count as not found. RealMember is
					// looked up by member id, TheoreticalMember by element id, and both yield an
					// IDesignMemberInSubStructure.
					if (subStructure.GetGeometry()?.TryGetMemberById(selectedItem.Id, out result) == true)
					{
						return result;
					}
					break;
				case SelectedItemType.TheoreticalMember:
					if (subStructure.GetGeometry()?.TryGetElementById(selectedItem.Id, out result) == true)
					{
						return result;
					}
					break;
				case SelectedItemType.LoadCase:
					var subStructureLoading = subStructure.GetLoading();
					if (subStructureLoading == null)
					{
						return null;
					}

					var loadings = subStructureLoading.GetLoadCases();
					if (loadings == null)
					{
						return null;
					}

					// Returns the first load case of the substructure's loading whose Id matches,
					// or null when none does.
					return loadings.FirstOrDefault(v => v.Id == selectedItem.Id);
				case SelectedItemType.ConnectionPoint:
					IConnectionPoint connectionPoint = null;
					if (subStructure.GetGeometry()?.TryGetConnectionPointById(selectedItem.Id, out connectionPoint) == true)
					{
						return connectionPoint;
					}
					break;
				case SelectedItemType.MemberOperation:
					if (selectedItem.Index < 0)
						return null;

					// Index identifies the design member. Its connections are then filtered to
					// ConnectionCmdData and matched on OperationId, not on Id.
					var designOperations = state?.GetDesignMemberOperations(selectedItem.Index);
					if (designOperations == null)
						return null;

					var conn = designOperations.GetConnections();
					if (conn == null)
						return null;

					var operation = conn.OfType<ConnectionCmdData>();
					if (operation == null)
						return null;

					return operation.FirstOrDefault(item => item.OperationId == selectedItem.Id);
				case SelectedItemType.Stirrups:
					if (selectedItem.Index < 0)
						return null;

					// Index identifies the reinforced member. The stirrup group is matched by Id
					// among the values of its stirrup group dictionary.
					var member = state.GetReinforcedDesignMember(selectedItem.Index);
					if (member == null)
						return null;

					var stirrups = member.GetStirrupGroups();
					if (stirrups == null)
						return null;

					return stirrups.Values.FirstOrDefault(s => s.Id == selectedItem.Id);

				case SelectedItemType.Rebars:
					if (selectedItem.Index < 0)
						return null;

					// Same pattern as stirrups, but the search runs over the member's single rebar
					// groups.
					var reinforcedMember = state.GetReinforcedDesignMember(selectedItem.Index);
					if (reinforcedMember == null)
						return null;

					var rebars = reinforcedMember.GetRebarSingleGroups();
					if (rebars == null)
						return null;

					return rebars.Values.FirstOrDefault(s => s.Id == selectedItem.Id);
			}

			return null;
		}

		/// <summary>
		/// Gets the type of the selected item.
		/// </summary>
		/// <param name="item">Selected item</param>
		/// <param name="subStructure">Substructure</param>
		/// <returns>Type of the selected item <see cref="SelectedItemType"/></returns>
		public static SelectedItemType GetSelectedItemType(object item, ISubStructure subStructure)
		{
			// Checks run in order and the first match wins.
			if (item is IConnectionPoint)
			{
				return SelectedItemType.ConnectionPoint;
			}

			if (item is ILoadCase)
			{
				return SelectedItemType.LoadCase;
			}

			// A member contained in the substructure's Members is real. Any other member,
			// including every member when subStructure is null, is classified as theoretical.
			if (item is IDesignMemberInSubStructure element1d)
			{
				if (subStructure != null && subStructure.GetGeometry()?.Members.Contains(element1d) == true)
				{
					return SelectedItemType.RealMember;
				}

				return SelectedItemType.TheoreticalMember;
			}

			if (item is IConnectionCmdData)
			{
				return SelectedItemType.MemberOperation;
			}

			// Both the group interfaces and the single stirrup and rebar types map to the same
			// selection type.
			if (item is IRebarStirrupGroup || item is RebarStirrup)
			{
				return SelectedItemType.Stirrups;
			}

			if (item is IRebarSingleGroup || item is RebarGroup)
			{
				return SelectedItemType.Rebars;
			}

			// Plates are classified as member operations, the same as connection commands.
			if (item is IPlate)
			{
				return SelectedItemType.MemberOperation;
			}

			if (item is SyneLin.ConnectionPresenter.Structure.MemberSectionVM)
			{
				return SelectedItemType.ResultSection;
			}

			// Anything unrecognised, including null, maps to None.
			return SelectedItemType.None;
		}
	}
}
