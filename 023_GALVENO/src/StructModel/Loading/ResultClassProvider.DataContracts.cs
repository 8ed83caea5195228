/*
 * Builds the grouped lists the UI uses to choose load cases, combinations, result classes and
 * construction phases from a structural model, and converts between the two combination-type enums
 * and the result-class type enum. GetResultClassDataContract creates new collections and fills
 * them in a fixed order: phases, then load groups, then one combination group per Eurocode
 * combination type, then one result-class group per type, and last a folder holding every load
 * case. The order matters because each later step is handed the collections filled by the earlier
 * ones. GetResultClassDataContract2 runs only the combination, result-class and folder steps on
 * collections the caller supplies. The switch-based converters map any value they do not list to a
 * fixed fallback.
 */
using SyneLin.StructModel.Libraries.LimitState;
using SyneLin.StructModel.LoadCases;
using SyneLin.StructuralModelTools.Libraries.LimitState;
using SyneLin.WsBase;

using System;
using System.Collections.Generic;
using CI.DataModel;
using System.Collections.ObjectModel;
using System.Linq;
using CI.BasicTypes.StandardWindows;
using SyneLin.StructModel.Libraries.ConstructionStage;
using GALVENO.UI.StructModel.Properties;

namespace GALVENO.StructModel.Loading
{
	public partial class ResultClassProvider : IResultClassProvider, IResultClassProviderCore
	{
		/// <summary>
		/// Appends to the caller's collections and never clears them. It reads allLcList and
		/// allPhaseList as passed, so the caller fills phases and load groups first. Calling it
		/// twice on the same lists adds a second set of groups, including a second all-load-cases
		/// folder.
		/// </summary>
		public static void GetResultClassDataContract2(IStructuralModel structModel,
			ObservableCollection<ContainerItemRC> allRCList,
			ObservableCollection<ContainerItem> allLcList,
			ObservableCollection<ContainerItem> allCombiList,
			ObservableCollection<ContainerPhase> allPhaseList)
		{
			// The three containers are fetched once and shared by every combination and
			// result-class call below.
			var containerCombi = structModel.ContainerStorage.GetContainer<ICombiInput>();
			var containerRc = structModel.ContainerStorage.GetContainer<IResultClass>();
			var stages = structModel.ContainerStorage.GetContainer<IConstructionStage>();

			// Get Combination of type ResultsClass
			ContainerItem containerItemCombi;

			// One list instance is reused, and it is cleared before each call, so each
			// GetCombiDataContract call sees exactly one combination type.
			IList<TypeOfCombi_EC> types = new List<TypeOfCombi_EC>();
			types.Add(TypeOfCombi_EC.Ec1ULSCharacteristicComb);

			// Every call here passes GenerateFor.ResultClass and false, so the groups differ only
			// by combination type.
			containerItemCombi = GetCombiDataContract(containerCombi, stages, types, allLcList, allPhaseList, GenerateFor.ResultClass, false);

			// A group with no combinations is dropped, so allCombiList holds only the types
			// present in the model. The calls run in the order ULS, seismic, accompanying,
			// fatigue, SLS characteristic, frequent, quasi-permanent, and that order is the order
			// of the groups in the list.
			if (containerItemCombi.ItemsLC.Count > 0)
				allCombiList.Add(containerItemCombi);

			types.Clear();
			types.Add(TypeOfCombi_EC.Ec1SeismicCombSLS);

			containerItemCombi = GetCombiDataContract(containerCombi, stages, types, allLcList, allPhaseList, GenerateFor.ResultClass, false);

			if (containerItemCombi.ItemsLC.Count > 0)
				allCombiList.Add(containerItemCombi);

			types.Clear();
			types.Add(TypeOfCombi_EC.Ec1ULSAccompanyingComb);

			containerItemCombi = GetCombiDataContract(containerCombi, stages, types, allLcList, allPhaseList, GenerateFor.ResultClass, false);

			if (containerItemCombi.ItemsLC.Count > 0)
				allCombiList.Add(containerItemCombi);

			types.Clear();
			types.Add(TypeOfCombi_EC.Ec1FatigueComb);

			containerItemCombi = GetCombiDataContract(containerCombi, stages, types, allLcList, allPhaseList, GenerateFor.ResultClass, false);
			
			if(containerItemCombi.ItemsLC.Count > 0)
				allCombiList.Add(containerItemCombi);

			types.Clear();
			types.Add(TypeOfCombi_EC.Ec1SLSCharacteristicComb);

			containerItemCombi = GetCombiDataContract(containerCombi, stages, types, allLcList, allPhaseList, GenerateFor.ResultClass, false);

			if (containerItemCombi.ItemsLC.Count > 0)
				allCombiList.Add(containerItemCombi);

			types.Clear();
			types.Add(TypeOfCombi_EC.Ec1BasicFrequentValueComb);
			
			containerItemCombi = GetCombiDataContract(containerCombi, stages, types, allLcList, allPhaseList, GenerateFor.ResultClass, false);
			
			if (containerItemCombi.ItemsLC.Count > 0)
				allCombiList.Add(containerItemCombi);

			types.Clear();
			types.Add(TypeOfCombi_EC.Ec1CombQPC);

			containerItemCombi = GetCombiDataContract(containerCombi, stages, types, allLcList, allPhaseList, GenerateFor.ResultClass, false);

			if (containerItemCombi.ItemsLC.Count > 0)
				allCombiList.Add(containerItemCombi);

			// Get RC	
			ContainerItemRC containerItemRC;

			// Result-class groups are built after all combination groups because allCombiList is
			// passed in. These calls take the UI enum rather than TypeOfCombi_EC, and a group is
			// kept only if ItemsRC is non-empty.
			containerItemRC = GetRCDataContract(structModel, containerRc, allLcList, allCombiList, allPhaseList, TypeOfCombi_EC_UI.Ec1ULSCharacteristicComb);
			if(containerItemRC.ItemsRC.Count > 0)
				allRCList.Add(containerItemRC);

			containerItemRC = GetRCDataContract(structModel, containerRc, allLcList, allCombiList, allPhaseList, TypeOfCombi_EC_UI.Ec1SeismicCombSLS);
			if (containerItemRC.ItemsRC.Count > 0)
				allRCList.Add(containerItemRC);

			containerItemRC = GetRCDataContract(structModel, containerRc, allLcList, allCombiList, allPhaseList, TypeOfCombi_EC_UI.Ec1ULSAccompanyingComb);
			if (containerItemRC.ItemsRC.Count > 0)
				allRCList.Add(containerItemRC);

			containerItemRC = GetRCDataContract(structModel, containerRc, allLcList, allCombiList, allPhaseList, TypeOfCombi_EC_UI.Ec1FatigueComb);
			if (containerItemRC.ItemsRC.Count > 0)
				allRCList.Add(containerItemRC);

			containerItemRC = GetRCDataContract(structModel, containerRc, allLcList, allCombiList, allPhaseList, TypeOfCombi_EC_UI.Ec1SLSCharacteristicComb);
			if (containerItemRC.ItemsRC.Count > 0)
				allRCList.Add(containerItemRC);

			containerItemRC = GetRCDataContract(structModel, containerRc, allLcList, allCombiList, allPhaseList, TypeOfCombi_EC_UI.Ec1BasicFrequentValueComb);
			if (containerItemRC.ItemsRC.Count > 0)
				allRCList.Add(containerItemRC);

			containerItemRC = GetRCDataContract(structModel, containerRc, allLcList, allCombiList, allPhaseList, TypeOfCombi_EC_UI.Ec1CombQPC);
			if (containerItemRC.ItemsRC.Count > 0)
				allRCList.Add(containerItemRC);

			// The folder uses id -1 and TypeContainerItem.All, which keeps it apart from the typed
			// groups. Its parent is set to itself, so code that climbs ParentContainerItem until
			// it reaches null would never stop here.
			ContainerItem AllLoadCasesGroup = new ContainerItem(Resources.AllLoadCasesInProject, -1, TypeContainerItem.All, Relation.Folder);
			AllLoadCasesGroup.ParentContainerItem = AllLoadCasesGroup;

			// Adds every entry of allLcList to the folder, so it lists the same load-case items
			// that the other steps were given.
			foreach(var lc in allLcList)
				AllLoadCasesGroup.ItemsLC.Add(lc);

			// Added last, so the folder always follows the typed combination groups in
			// allCombiList.
			allCombiList.Add(AllLoadCasesGroup);
		}

		/// <summary>
		/// Gets all data about all aviable load cases, combinations and result classes in structural model
		/// </summary>
		/// <param name="structModel"></param>
		/// <param name="allRCList"></param>
		/// <param name="allLcList"></param>
		/// <param name="allCombiList"></param>
		/// <param name="allPhaseList"></param>
		public static void GetResultClassDataContract(IStructuralModel structModel, out ObservableCollection<ContainerItemRC> allRCList, out ObservableCollection<ContainerItem> allLcList, out ObservableCollection<ContainerItem> allCombiList, out ObservableCollection<ContainerPhase> allPhaseList)
		{
			// The out parameters are new on every call, so unlike GetResultClassDataContract2 this
			// never appends to existing data.
			allRCList = new ObservableCollection<ContainerItemRC>();
			allLcList = new ObservableCollection<ContainerItem>();
			allCombiList = new ObservableCollection<ContainerItem>();
			allPhaseList = new ObservableCollection<ContainerPhase>();
			ObservableCollection<ContainerUserTypeOfBridge> useTypeList = new ObservableCollection<ContainerUserTypeOfBridge>();

			var containerCombi = structModel.ContainerStorage.GetContainer<ICombiInput>();
			var containerRc = structModel.ContainerStorage.GetContainer<IResultClass>();
			var stages = structModel.ContainerStorage.GetContainer<IConstructionStage>();

			// Phases are filled first because the load-group, combination and result-class steps
			// below all receive allPhaseList.
			GetPhaseDataControl(structModel, allPhaseList);

			// Fills allLcList before any combination is built, since each combination call is
			// given the load cases.
			GetLoadGroupDataContract(structModel, allLcList, allPhaseList, useTypeList, GenerateFor.ResultClass, false);

			// Get Combination of type ResultsClass
			ContainerItem containerItemCombi;

			// Same per-type sequence as in GetResultClassDataContract2: one type at a time, in the
			// same order, and empty groups are skipped.
			IList<TypeOfCombi_EC> types = new List<TypeOfCombi_EC>();
			types.Add(TypeOfCombi_EC.Ec1ULSCharacteristicComb);

			containerItemCombi = GetCombiDataContract(containerCombi, stages, types, allLcList, allPhaseList, GenerateFor.ResultClass, false);

			if (containerItemCombi.ItemsLC.Count > 0)
				allCombiList.Add(containerItemCombi);

			types.Clear();
			types.Add(TypeOfCombi_EC.Ec1SeismicCombSLS);

			containerItemCombi = GetCombiDataContract(containerCombi, stages, types, allLcList, allPhaseList, GenerateFor.ResultClass, false);

			if (containerItemCombi.ItemsLC.Count > 0)
				allCombiList.Add(containerItemCombi);

			types.Clear();
			types.Add(TypeOfCombi_EC.Ec1ULSAccompanyingComb);

			containerItemCombi = GetCombiDataContract(containerCombi, stages, types, allLcList, allPhaseList, GenerateFor.ResultClass, false);

			if (containerItemCombi.ItemsLC.Count > 0)
				allCombiList.Add(containerItemCombi);

			types.Clear();
			types.Add(TypeOfCombi_EC.Ec1FatigueComb);

			containerItemCombi = GetCombiDataContract(containerCombi, stages, types, allLcList, allPhaseList, GenerateFor.ResultClass, false);

			if(containerItemCombi.ItemsLC.Count > 0)
				allCombiList.Add(containerItemCombi);

			types.Clear();
			types.Add(TypeOfCombi_EC.Ec1SLSCharacteristicComb);

			containerItemCombi = GetCombiDataContract(containerCombi, stages, types, allLcList, allPhaseList, GenerateFor.ResultClass, false);

			if (containerItemCombi.ItemsLC.Count > 0)
				allCombiList.Add(containerItemCombi);

			types.Clear();
			types.Add(TypeOfCombi_EC.Ec1BasicFrequentValueComb);
			
			containerItemCombi = GetCombiDataContract(containerCombi, stages, types, allLcList, allPhaseList, GenerateFor.ResultClass, false);
			
			if (containerItemCombi.ItemsLC.Count > 0)
				allCombiList.Add(containerItemCombi);

			types.Clear();
			types.Add(TypeOfCombi_EC.Ec1CombQPC);

			containerItemCombi = GetCombiDataContract(containerCombi, stages, types, allLcList, allPhaseList, GenerateFor.ResultClass, false);

			if (containerItemCombi.ItemsLC.Count > 0)
				allCombiList.Add(containerItemCombi);

			// Get RC	
			ContainerItemRC containerItemRC;

			// Result-class groups follow the combination groups because allCombiList must already
			// hold them. A group is added only when it has at least one result class.
			containerItemRC = GetRCDataContract(structModel, containerRc, allLcList, allCombiList, allPhaseList, TypeOfCombi_EC_UI.Ec1ULSCharacteristicComb);
			if(containerItemRC.ItemsRC.Count > 0)
				allRCList.Add(containerItemRC);

			containerItemRC = GetRCDataContract(structModel, containerRc, allLcList, allCombiList, allPhaseList, TypeOfCombi_EC_UI.Ec1SeismicCombSLS);
			if (containerItemRC.ItemsRC.Count > 0)
				allRCList.Add(containerItemRC);

			containerItemRC = GetRCDataContract(structModel, containerRc, allLcList, allCombiList, allPhaseList, TypeOfCombi_EC_UI.Ec1ULSAccompanyingComb);
			if (containerItemRC.ItemsRC.Count > 0)
				allRCList.Add(containerItemRC);

			containerItemRC = GetRCDataContract(structModel, containerRc, allLcList, allCombiList, allPhaseList, TypeOfCombi_EC_UI.Ec1FatigueComb);
			if (containerItemRC.ItemsRC.Count > 0)
				allRCList.Add(containerItemRC);

			containerItemRC = GetRCDataContract(structModel, containerRc, allLcList, allCombiList, allPhaseList, TypeOfCombi_EC_UI.Ec1SLSCharacteristicComb);
			if (containerItemRC.ItemsRC.Count > 0)
				allRCList.Add(containerItemRC);

			containerItemRC = GetRCDataContract(structModel, containerRc, allLcList, allCombiList, allPhaseList, TypeOfCombi_EC_UI.Ec1BasicFrequentValueComb);
			if (containerItemRC.ItemsRC.Count > 0)
				allRCList.Add(containerItemRC);

			containerItemRC = GetRCDataContract(structModel, containerRc, allLcList, allCombiList, allPhaseList, TypeOfCombi_EC_UI.Ec1CombQPC);
			if (containerItemRC.ItemsRC.Count > 0)
				allRCList.Add(containerItemRC);

			// Self-parented folder with id -1 holding all load cases. It is added after all typed
			// groups.
			ContainerItem AllLoadCasesGroup = new ContainerItem(Resources.AllLoadCasesInProject, -1, TypeContainerItem.All, Relation.Folder);
			AllLoadCasesGroup.ParentContainerItem = AllLoadCasesGroup;

			foreach(var lc in allLcList)
				AllLoadCasesGroup.ItemsLC.Add(lc);

			allCombiList.Add(AllLoadCasesGroup);
		}

		/// <summary>
		/// Appends to allPhaseList and does not clear it. The first entry is always the
		/// not-assigned phase with id -1, followed by one entry per construction stage.
		/// </summary>
		public static void GetPhaseDataControl(IStructuralModel structModel, ObservableCollection<ContainerPhase> allPhaseList)
		{
			IContainer<IConstructionStage> phaseContainer = null;
			ContainerPhase notAssigedPhase = new ContainerPhase(-1, Resources.NotAssignedLg);
			allPhaseList.Add(notAssigedPhase);
			// TryGetContainer lets a model without a construction-stage container still give a
			// list, holding only the not-assigned entry.
			if (structModel.ContainerStorage.TryGetContainer<IConstructionStage>(out phaseContainer))
			{
				if (phaseContainer.Any())
				{
					foreach (var keyValuePair in phaseContainer.GetElements())
					{
						// Each stage value is cast to IModelItem for its Id and Name. A stage that
						// does not implement it would throw InvalidCastException here.
						ContainerPhase loadGroupItem = new ContainerPhase(((IModelItem)keyValuePair.Value).Id, ((IModelItem)keyValuePair.Value).Name);
						allPhaseList.Add(loadGroupItem);
					}
				}
			}
		}
		
		#region GetEnum

		/// <summary>
		/// Converts Enum in Container defined in WsBase to Enum in Limit State library
		/// </summary>
		/// <param name="typeOfCombi_EC"></param>
		/// <returns></returns>
		public static TypeOfCombi_EC GetExternalType(TypeOfCombi_EC_UI typeOfCombi_EC)
		{
			// Any UI value not listed below falls back to Ec1ULSCharacteristicComb. For example,
			// TypeOfCombi_EC_UI.Ec1ULSCharacteristicComb3 has no case, so it returns
			// Ec1ULSCharacteristicComb.
			TypeOfCombi_EC type = TypeOfCombi_EC.Ec1ULSCharacteristicComb;

			switch (typeOfCombi_EC)
			{
				case TypeOfCombi_EC_UI.Ec1ULSCharacteristicComb:
					type = TypeOfCombi_EC.Ec1ULSCharacteristicComb;
					break;
				case TypeOfCombi_EC_UI.Ec1ULSAccompanyingComb:
					type = TypeOfCombi_EC.Ec1ULSAccompanyingComb;
					break;
				case TypeOfCombi_EC_UI.Ec1FatigueComb:
					type = TypeOfCombi_EC.Ec1FatigueComb;
					break;
				case TypeOfCombi_EC_UI.Ec1SLSCharacteristicComb:
					type = TypeOfCombi_EC.Ec1SLSCharacteristicComb;
					break;
				case TypeOfCombi_EC_UI.Ec1BasicFrequentValueComb:
					type = TypeOfCombi_EC.Ec1BasicFrequentValueComb;
					break;
				case TypeOfCombi_EC_UI.Ec1CombQPC:
					type = TypeOfCombi_EC.Ec1CombQPC;
					break;
				case TypeOfCombi_EC_UI.Ec1SeismicCombSLS:
					type = TypeOfCombi_EC.Ec1SeismicCombSLS;
					break;
			}
			return type;
		}

		/// <summary>
		/// Converts external Enum in Limit State library to Enum in Container defined in WsBase
		/// </summary>
		/// <param name="typeOfCombi_EC"></param>
		/// <returns></returns>
		public static TypeOfCombi_EC_UI GetInternalType(TypeOfCombi_EC typeOfCombi_EC)
		{
			// Unlisted values fall back to the UI ULS characteristic type.
			// TypeOfCombi_EC.Ec1ULSCharacteristicComb3 has no case here, so it also maps to
			// Ec1ULSCharacteristicComb.
			TypeOfCombi_EC_UI type = TypeOfCombi_EC_UI.Ec1ULSCharacteristicComb;
			switch (typeOfCombi_EC)
			{
				case TypeOfCombi_EC.Ec1ULSAccompanyingComb:
					type = TypeOfCombi_EC_UI.Ec1ULSAccompanyingComb;
					break;
				case TypeOfCombi_EC.Ec1FatigueComb:
					type = TypeOfCombi_EC_UI.Ec1FatigueComb;
					break;
				case TypeOfCombi_EC.Ec1ULSCharacteristicComb:
					type = TypeOfCombi_EC_UI.Ec1ULSCharacteristicComb;
					break;
				case TypeOfCombi_EC.Ec1SeismicCombSLS:
					type = TypeOfCombi_EC_UI.Ec1SeismicCombSLS;
					break;
				case TypeOfCombi_EC.Ec1SLSCharacteristicComb:
					type = TypeOfCombi_EC_UI.Ec1SLSCharacteristicComb;
					break;
				case TypeOfCombi_EC.Ec1BasicFrequentValueComb:
					type = TypeOfCombi_EC_UI.Ec1BasicFrequentValueComb;
					break;
				case TypeOfCombi_EC.Ec1CombQPC:
					type = TypeOfCombi_EC_UI.Ec1CombQPC;
					break;
			}
			return type;
		}

		/// <summary>
		/// Get name for Group
		/// </summary>
		/// <param name="typeOfCombi_EC"></param>
		/// <returns></returns>
		public static string GetNameForType(TypeOfCombi_EC typeOfCombi_EC)
		{
			// Returns an empty string for any type without a case. Ec1ULSCharacteristicComb and
			// Ec1ULSCharacteristicComb3 share the same ULS group name.
			string type = string.Empty;
			switch (typeOfCombi_EC)
			{
				case TypeOfCombi_EC.Ec1ULSAccompanyingComb:
					type = Resources.GroupOfULSAccCombinations;
					break;
				case TypeOfCombi_EC.Ec1FatigueComb:
					type = Resources.GroupOfFatigueCombinations;
					break;
				case TypeOfCombi_EC.Ec1ULSCharacteristicComb:
					type = Resources.GroupOfULSCombinations;
					break;
				case TypeOfCombi_EC.Ec1ULSCharacteristicComb3:
					type = Resources.GroupOfULSCombinations;
					break;
				case TypeOfCombi_EC.Ec1SeismicCombSLS:
					type = Resources.GroupOfSeismicCombinations;
					break;
				case TypeOfCombi_EC.Ec1SLSCharacteristicComb:
					type = Resources.GroupOfSLSCharCombinations;
					break;
				case TypeOfCombi_EC.Ec1BasicFrequentValueComb:
					type = Resources.GroupOfSLSFreqCombinations;
					break;
				case TypeOfCombi_EC.Ec1CombQPC:
					type = Resources.GroupOfSLSQuasiCombinations;
					break;
			}
			return type;
		}

		/// <summary>
		/// Result-class counterpart of GetNameForType, with the same cases mapped to result-class
		/// group captions. It returns an empty string for unlisted types.
		/// </summary>
		private static string GetNameForTypeRC(TypeOfCombi_EC typeOfCombi_EC)
		{
			string type = string.Empty;
			switch (typeOfCombi_EC)
			{
				case TypeOfCombi_EC.Ec1ULSAccompanyingComb:
					type = Resources.GroupOfULSAccResultsClass;
					break;
				case TypeOfCombi_EC.Ec1FatigueComb:
					type = Resources.GroupOfFatigueResultsClass;
					break;
				case TypeOfCombi_EC.Ec1ULSCharacteristicComb:
					type = Resources.GroupOfULSResultsClass;
					break;
				case TypeOfCombi_EC.Ec1ULSCharacteristicComb3:
					type = Resources.GroupOfULSResultsClass;
					break;
				case TypeOfCombi_EC.Ec1SeismicCombSLS:
					type = Resources.GroupOfSeismicResultsClass;
					break;
				case TypeOfCombi_EC.Ec1SLSCharacteristicComb:
					type = Resources.GroupOfSLSCharResultsClass;
					break;
				case TypeOfCombi_EC.Ec1BasicFrequentValueComb:
					type = Resources.GroupOfSLSFreqResultsClass;
					break;
				case TypeOfCombi_EC.Ec1CombQPC:
					type = Resources.GroupOfSLSQuasiResultsClass;
					break;
			}
			return type;

		}

		/// <summary>
		/// Many-to-one mapping: Serviceability, EnvelopeServiceability and Rare all become SLS
		/// characteristic, and Min and Max both become ULS characteristic. Unlisted values fall
		/// back to ULS characteristic. It is not the inverse of GetExternalTypeRC:
		/// Ec1SeismicCombSLS goes to Min there, and Min comes back here as
		/// Ec1ULSCharacteristicComb.
		/// </summary>
		private static TypeOfCombi_EC_UI GetInternalTypeRC(TypeResultsClass typeResultsClass)
		{
			TypeOfCombi_EC_UI type = TypeOfCombi_EC_UI.Ec1ULSCharacteristicComb;
			switch (typeResultsClass)
			{
				case TypeResultsClass.Serviceability:
					type = TypeOfCombi_EC_UI.Ec1SLSCharacteristicComb;
					break;
				case TypeResultsClass.EnvelopeServiceability:
					type = TypeOfCombi_EC_UI.Ec1SLSCharacteristicComb;
					break;
				case TypeResultsClass.Frequently:
					type = TypeOfCombi_EC_UI.Ec1BasicFrequentValueComb;
					break;
				case TypeResultsClass.QuasiPermanent:
					type = TypeOfCombi_EC_UI.Ec1CombQPC;
					break;
				case TypeResultsClass.Rare:
					type = TypeOfCombi_EC_UI.Ec1SLSCharacteristicComb;
					break;
				case TypeResultsClass.Min:
					type = TypeOfCombi_EC_UI.Ec1ULSCharacteristicComb;
					break;
				case TypeResultsClass.Max:
					type = TypeOfCombi_EC_UI.Ec1ULSCharacteristicComb;
					break;
				case TypeResultsClass.AccompanyingEffects:
					type = TypeOfCombi_EC_UI.Ec1ULSAccompanyingComb;
					break;
				case TypeResultsClass.Fatigue:
					type = TypeOfCombi_EC_UI.Ec1FatigueComb;
					break;
			}
			return type;
		}

		#endregion

		/// <summary>
		/// Compare External types in Container and TypeOfResultClass
		/// </summary>
		/// <param name="typeSM"></param>
		/// <param name="type"></param>
		/// <returns></returns>
		public static bool CompareExternalTypeRC(TypeResultsClass typeSM, TypeOfCombi_EC_UI type)
		{
			// A result-class type can match several UI types. Min or Max returns true for ULS
			// characteristic, ULS characteristic 3 and seismic. Any UI type without a case returns
			// false.
			switch (type)
			{
				case TypeOfCombi_EC_UI.Ec1ULSCharacteristicComb:
					if (typeSM == TypeResultsClass.Min || typeSM == TypeResultsClass.Max)
						return true;
					return false;

				case TypeOfCombi_EC_UI.Ec1ULSCharacteristicComb3:
					if (typeSM == TypeResultsClass.Min || typeSM == TypeResultsClass.Max)
						return true;
					return false;

				case TypeOfCombi_EC_UI.Ec1ULSAccompanyingComb:
					if (typeSM == TypeResultsClass.AccompanyingEffects)
						return true;
					return false;

				case TypeOfCombi_EC_UI.Ec1FatigueComb:
					if (typeSM == TypeResultsClass.Fatigue)
						return true;
					return false;

				case TypeOfCombi_EC_UI.Ec1SeismicCombSLS:
					if (typeSM == TypeResultsClass.Min || typeSM == TypeResultsClass.Max)
						return true;
					return false;

				case TypeOfCombi_EC_UI.Ec1SLSCharacteristicComb:
					// Both the plain and the envelope serviceability result classes count as SLS
					// characteristic.
					if (typeSM == TypeResultsClass.Serviceability || typeSM == TypeResultsClass.EnvelopeServiceability)
						return true;
					return false;

				case TypeOfCombi_EC_UI.Ec1BasicFrequentValueComb:
					if (typeSM == TypeResultsClass.Frequently)
						return true;
					return false;

				case TypeOfCombi_EC_UI.Ec1CombQPC:
					if (typeSM == TypeResultsClass.QuasiPermanent)
						return true;
					return false;

				default:
					return false;

			}
		}

		/// <summary>
		/// Converts external Enum in Container defined in WsBase to Enum in Limit State library
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public static TypeResultsClass GetExternalTypeRC(TypeOfCombi_EC_UI type)
		{
			// Unlisted UI types fall back to Max, while every listed ULS or seismic type gives
			// Min. SLS characteristic gives Serviceability, never EnvelopeServiceability, though
			// CompareExternalTypeRC accepts both.
			TypeResultsClass external = TypeResultsClass.Max;
			switch (type)
			{
				case TypeOfCombi_EC_UI.Ec1ULSCharacteristicComb:
					external = TypeResultsClass.Min;
					break;
				case TypeOfCombi_EC_UI.Ec1ULSCharacteristicComb3:
					external = TypeResultsClass.Min;
					break;
				case TypeOfCombi_EC_UI.Ec1ULSAccompanyingComb:
					external = TypeResultsClass.AccompanyingEffects;
					break;
				case TypeOfCombi_EC_UI.Ec1FatigueComb:
					external = TypeResultsClass.Fatigue;
					break;
				case TypeOfCombi_EC_UI.Ec1SeismicCombSLS:
					external = TypeResultsClass.Min;
					break;
				case TypeOfCombi_EC_UI.Ec1SLSCharacteristicComb:
					external = TypeResultsClass.Serviceability;
					break;
				case TypeOfCombi_EC_UI.Ec1BasicFrequentValueComb:
					external = TypeResultsClass.Frequently;
					break;
				case TypeOfCombi_EC_UI.Ec1CombQPC:
					external = TypeResultsClass.QuasiPermanent;
					break;
			}
			return external;
		}
	}
}
