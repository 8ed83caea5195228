/*
 * Extension methods that fill a CombiSettingsData from a structural model: psi2 rows for live load
 * cases, the phase, load-group and combination lists built through ResultClassProvider, and the
 * result-class selection together with the ids of the classes chosen for each check. Each Fill
 * method builds fresh collections locally and only then assigns them to the settings object.
 * FillResultClass must assign ResultClassSelection before it resolves the check classes, because
 * GetContainerItem searches that collection.
 */
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using SyneLin.OpenModel;

using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using CI.DataModel;
using GALVENO.UI.StructModel.Properties;
using SyneLin.WsBase;

namespace PlugIn.SteelService.Results.DataContract
{
	public static class CombiSettingsExtensions
	{
		public static void FillLcPsi(this CombiSettingsData src,
			IEnumerable<ILoadCase> lcList)
		{
			// The list is replaced before the null check, so a null lcList leaves an empty list
			// rather than the previous rows.
			src.LCPsi2 = new List<LoadCasePsiVM>();

			if (lcList == null) return;

			foreach (var lc in lcList)
			{
				// Only live and live-snow load cases get a row; for example, one permanent case
				// and two live cases yield two rows, each with its Psi2 taken from Psi.
				if (lc.LoadType == LoadCaseType.TYPE_LIVE ||
					lc.LoadType == LoadCaseType.TYPE_LIVE_SNOW)
				{
					src.LCPsi2.Add(new LoadCasePsiVM()
					{
						Id = lc.Id,
						Name = lc.Name,
						Psi2 = src.Psi(lc)
					});
				}
			}
		}

		/// <summary>
		/// Takes Psi2 from the load case's group when it is an ILoadGroupEC or an ILoadGroupSIA,
		/// tested in that order; a null case, a null group or any other group type returns 0.6.
		/// </summary>
		public static double Psi(this CombiSettingsData src, ILoadCase lc)
		{
			if (lc != null && lc.LoadGroup != null)
			{
				if (lc.LoadGroup is ILoadGroupEC) return (lc.LoadGroup as ILoadGroupEC).Psi2;
				if (lc.LoadGroup is ILoadGroupSIA) return (lc.LoadGroup as ILoadGroupSIA).Psi2;
			}

			return 0.6;
		}

		/// <summary>
		/// Maps the three frame combination types to their resource captions; any other value gives
		/// an empty string.
		/// </summary>
		private static string GetCombiTypeString(this CombiSettingsData src, TypeOfCombi_EC typeCombi)
		{
			if (typeCombi == TypeOfCombi_EC.FrameCharacteristics)
			{
				return Resources.Characteristic;
			}
			else if (typeCombi == TypeOfCombi_EC.FrameFrequent)
			{
				return Resources.Frequent;
			}
			else if (typeCombi == TypeOfCombi_EC.FrameQuasiPermanent)
			{
				return Resources.QuasiPermanent;
			}

			return string.Empty;
		}

		/// <summary>
		/// Returns 0 for characteristic, 1 for frequent and 2 for quasi-permanent frame
		/// combinations, and -1 for any other type, so callers must treat a negative result as no
		/// match.
		/// </summary>
		public static int GetCombiType(this CombiSettingsData src, TypeOfCombi_EC typeCombi)
		{
			if (typeCombi == TypeOfCombi_EC.FrameCharacteristics)
			{
				return 0;
			}
			else if (typeCombi == TypeOfCombi_EC.FrameFrequent)
			{
				return 1;
			}
			else if (typeCombi == TypeOfCombi_EC.FrameQuasiPermanent)
			{
				return 2;
			}

			return -1;
		}

		public static ContainerItemRC GetContainerItem(this CombiSettingsData src,
			int id)
		{
			// Scans the groups of ResultClassSelection in order and returns the first item whose
			// Id matches, so an id present in two groups resolves to the earlier group; null when
			// no group holds it.
			foreach (var type in src.ResultClassSelection)
			{
				var item = type
					.ItemsRC
					.Where(r => r.Id == id)
					.FirstOrDefault<ContainerItemRC>();
				if (item != null) return item;
			}

			return null;
		}

		public static void FillLoadGroup(this CombiSettingsData src, 
			IStructuralModel structModel, ResultClassProvider resultClassProvider, bool isBridgeLoadResistnace)
		{			
			var tmpLoadGroupList = new System.Collections.ObjectModel.ObservableCollection<ContainerItem>();
			var tmpStageList = new System.Collections.ObjectModel.ObservableCollection<ContainerPhase>();
			var tmpUserTypeofBridgeList = new System.Collections.ObjectModel.ObservableCollection<ContainerUserTypeOfBridge>();

			// The stage list is filled first and then passed into the load-group step, so that
			// step receives the populated phases.
			ResultClassProvider.GetPhaseDataControl(structModel, tmpStageList);
			ResultClassProvider.GetLoadGroupDataContract(structModel, tmpLoadGroupList, tmpStageList, tmpUserTypeofBridgeList, ResultClassProvider.GenerateFor.LoadGroup, isBridgeLoadResistnace);
			
			src.LoadGroupList = tmpLoadGroupList;
			src.StageList = tmpStageList;
			// All three lists are replaced together, so the settings never mix old and new load
			// groups, stages and bridge types.
			src.UserTypeofBridgeList = tmpUserTypeofBridgeList;
		}

		public static void FillCombination(this CombiSettingsData src, IStructuralModel structModel, ResultClassProvider resultClassProvider, bool isBridgeLoadResistnace)
		{
			var tmpCombinationList = new System.Collections.ObjectModel.ObservableCollection<ContainerItem>();
			var tmpStageList = new System.Collections.ObjectModel.ObservableCollection<ContainerPhase>();
			var tmpLoadGroupList = new System.Collections.ObjectModel.ObservableCollection<ContainerItem>();
			var tmpUserTypeofBridgeList = new System.Collections.ObjectModel.ObservableCollection<ContainerUserTypeOfBridge>();

			// The combination input and the construction stages are read from the model's
			// container storage and handed to the combination step.
			var combiInp = structModel.ContainerStorage.GetContainer<ICombiInput>();
			var constStage = structModel.ContainerStorage.GetContainer<SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage>();

			ResultClassProvider.GetPhaseDataControl(structModel, tmpStageList);
			// Each step receives the lists filled by the steps before it: phases, then load groups
			// generated for combinations, then the combinations themselves.
			ResultClassProvider.GetLoadGroupDataContract(structModel, tmpLoadGroupList, tmpStageList, tmpUserTypeofBridgeList, ResultClassProvider.GenerateFor.Combination, isBridgeLoadResistnace);
			ResultClassProvider.GetCombinationDataContract(structModel, tmpCombinationList, tmpLoadGroupList, tmpStageList, combiInp, constStage, isBridgeLoadResistnace);

			// Only the stage and combination lists are stored on the settings; the load-group and
			// bridge-type lists serve only as inputs for building the combinations.
			src.StageList = tmpStageList;
			src.CombinationList = tmpCombinationList;
		}

		public static void FillResultClass(this CombiSettingsData src, IStructuralModel structModel, ResultClassProvider resultClassProvider)
		{
			ObservableCollection<ContainerItemRC> tmpResultClassSelection = new ObservableCollection<ContainerItemRC>();
			ObservableCollection<ContainerItem> tmpCombinationList = new ObservableCollection<ContainerItem>();
			ObservableCollection<ContainerItem> tmpLoadGroupList = new ObservableCollection<ContainerItem>();
			ObservableCollection<ContainerPhase> tmpStageList = new ObservableCollection<ContainerPhase>();

			// The out arguments replace the empty collections created above, so those initial
			// instances are discarded.
			ResultClassProvider.GetResultClassDataContract(structModel, out tmpResultClassSelection, out tmpLoadGroupList, out tmpCombinationList, out tmpStageList);
			src.ResultClassSelection = tmpResultClassSelection;
			src.CombinationList = tmpCombinationList;
			src.StageList = tmpStageList;

			// Each of the following blocks asks the provider for the class used by one check type
			// and stores its id only when that id exists in ResultClassSelection; otherwise the
			// matching ActualCheckClass property keeps its previous value.
			var rcWS = resultClassProvider.GetResultsClass(TypeResultsClass.ULS_DesignFormat);
			if (rcWS != null)
			{
				var item = GetContainerItem(src, rcWS.Id);
				if (item != null)
				{
					src.ActualCheckClassULS = item.Id;
				}
			}

			rcWS = resultClassProvider.GetResultsClass(TypeResultsClass.ULS_DesignFormatAccidental);
			if (rcWS != null)
			{
				var item = GetContainerItem(src, rcWS.Id);
				if (item != null)
				{
					src.ActualCheckClassULSAccidental = item.Id;
				}
			}

			rcWS = resultClassProvider.GetResultsClass(TypeResultsClass.ULS_DesignFormatFatigue);
			if (rcWS != null)
			{
				var item = GetContainerItem(src, rcWS.Id);
				if (item != null)
				{
					src.ActualCheckClassULSFatigue = item.Id;
				}
			}

			rcWS = resultClassProvider.GetResultsClass(TypeResultsClass.SLS_Characteristics);
			if (rcWS != null)
			{
				var item = GetContainerItem(src, rcWS.Id);
				if (item != null)
				{
					src.ActualCheckClassSLSCharacteristics = item.Id;
				}
			}

			rcWS = resultClassProvider.GetResultsClass(TypeResultsClass.SLS_Frequent);
			if (rcWS != null)
			{
				var item = GetContainerItem(src, rcWS.Id);
				if (item != null)
				{
					src.ActualCheckClassSLSFrequent = item.Id;
				}
			}

			rcWS = resultClassProvider.GetResultsClass(TypeResultsClass.SLS_QuasiPermanent);
			if (rcWS != null)
			{
				var item = GetContainerItem(src, rcWS.Id);
				if (item != null)
				{
					src.ActualCheckClassSLSQuasiPermanent = item.Id;
				}
			}

			rcWS = resultClassProvider.GetResultsClass(TypeResultsClass.DEFORMATION_Characteristics);
			if (rcWS != null)
			{
				var item = GetContainerItem(src, rcWS.Id);
				if (item != null)
				{
					src.ActualCheckClassDeflection = item.Id;
				}
			}

			// Fire resistance is the eighth and last check class resolved this way.
			rcWS = resultClassProvider.GetResultsClass(TypeResultsClass.ULS_DesignFormatFire);
			if (rcWS != null)
			{
				var item = GetContainerItem(src, rcWS.Id);
				if (item != null)
				{
					src.ActualCheckClassFireResistance = item.Id;
				}
			}
		}
	}	
}
