/*
 * Builds and runs the two result dialogs of the result class provider, and holds helpers that
 * compare load groups and discard check results. Selecting results gathers phases, load groups,
 * combination groups and result class groups from the structural model's containers into one tree.
 * It finds the entry that matches SelectedContainerItem so the dialog can preselect it, and wires
 * the dialog's events to FillStandAloneResultClass, which updates presentedResultClass and
 * SelectedContainerItem through ref parameters. Editing result classes shows the manager window
 * and, on OK, writes the edited data back, refreshes the presented class and raises a one-shot
 * callback. Accepted changes lead to ModifyCheckResult, which clears stored checks and invalidates
 * check results.
 */
namespace GALVENO.StructModel.Loading
{
	using CI.Common;
	using CI.DataModel;
	using CI.Geometry;
	using GALVENO.IO;
	using GALVENO.Results;
	using GALVENO.Services.Common;
	using GALVENO.StructModel;
	using GALVENO.Submodel;
	using GALVENO.Type;
	using SyneLin.Controls;
	using SyneLin.StructModel.Libraries.ConstructionStage;
	using SyneLin.StructModel.Libraries.Results;
	using SyneLin.WsBase;
	using Telerik.Windows.Controls;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;
	using System.Windows.Controls;
	using UI.StructModel.Properties;
	using CI.BasicTypes.StandardWindows;

	public partial class ResultClassProvider: IResultClassProvider, IResultClassProviderCore
	{
		/// <summary>
		/// Collects the candidate lists, builds the tree shown by the selection dialog and, on OK,
		/// applies the chosen item only when it differs from the current selection. Redraw
		/// subscribers must be attached before each call, because the Closed handler sets Redraw to
		/// null however the dialog closes.
		/// </summary>
		public void SelectResultClassControl(IServiceInputParam serviceInputParam)
		{
			IStructuralModel structModel = serviceInputParam.StructuralModel;

			ObservableCollection<ContainerItem> RCList = new ObservableCollection<ContainerItem>();

			ObservableCollection<ContainerItem> allLCList = new ObservableCollection<ContainerItem>();

			ObservableCollection<ContainerItem> allCCList = new ObservableCollection<ContainerItem>();

			ObservableCollection<ContainerUserTypeOfBridge> userBridgeList = new ObservableCollection<ContainerUserTypeOfBridge>();

			IContainer<ILoadCase> lcCont = structModel.ContainerStorage.GetContainer<ILoadCase>();

			IContainer<ICombiInput> combiSel = structModel.ContainerStorage.GetContainer<ICombiInput>();

			IContainer<IResultClass> rcSel = structModel.ContainerStorage.GetContainer<IResultClass>();

			IContainer<IConstructionStage> csCont = structModel.ContainerStorage.GetContainer<IConstructionStage>();

			ObservableCollection<ContainerPhase> allPHList = new ObservableCollection<ContainerPhase>();

			// Item to preselect in the dialog. Each lookup below runs only while it is still null,
			// so the first match wins and later groups are not searched. It stays null when
			// nothing is selected or no IdLc matches.
			ContainerItem ci = null;

			// Phases are gathered first because the load group, combination and result class
			// builders below all receive allPHList.
			GetPhaseDataControl(structModel, allPHList);

			//Load group
			GetLoadGroupDataContract(structModel, allLCList, allPHList, userBridgeList, GenerateFor.SelectForResults);

			{
				//First combi type... 

				if (ci == null && SelectedContainerItem != null && SelectedContainerItem.TypeContainerItem == TypeContainerItem.LoadGroup)
				{
					// For a selected load group, the match is searched by IdLc among the items
					// nested in each load group, stopping at the first group that has it.
					foreach (ContainerItem itemLg in allLCList)
					{
						ci = itemLg.ItemsLC.Where(c => c.IdLc == SelectedContainerItem.IdLc).FirstOrDefault();
						if (ci != null)
							break;
					}
				}

				// One list is reused: it is cleared and refilled with a single combination type
				// before each GetCombiDataContract call, so each call yields the group for that
				// one type.
				IList<TypeOfCombi_EC> TypeOfCombiList = new List<TypeOfCombi_EC> { TypeOfCombi_EC.LinearCombination };

				var combiEnvelopeLinear = GetCombiDataContract(combiSel, csCont, TypeOfCombiList, allLCList, allPHList, GenerateFor.SelectForResults);

				// Empty groups are left out of allCCList. The same group objects are added to
				// RCList later, so both lists share these instances.
				if (combiEnvelopeLinear.ItemsLC.Count > 0)
					allCCList.Add(combiEnvelopeLinear);

				// A selected item of type LoadGroupGeneral is looked up in the combination groups
				// in the order they are built, starting with the linear one.
				if (ci == null && SelectedContainerItem != null && SelectedContainerItem.TypeContainerItem == TypeContainerItem.LoadGroupGeneral)
				{
					ci = combiEnvelopeLinear.ItemsLC.Where(c => c.IdLc == SelectedContainerItem.IdLc).FirstOrDefault();
				}

				TypeOfCombiList.Clear();

				TypeOfCombiList.Add(TypeOfCombi_EC.StrenghBasic);

				var combiStrenghBasic = GetCombiDataContract(combiSel, csCont, TypeOfCombiList, allLCList, allPHList, GenerateFor.SelectForResults);

				if (combiStrenghBasic.ItemsLC.Count > 0)
					allCCList.Add(combiStrenghBasic);

				if (ci == null && SelectedContainerItem != null && SelectedContainerItem.TypeContainerItem == TypeContainerItem.LoadGroupGeneral)
				{
					ci = combiStrenghBasic.ItemsLC.Where(c => c.IdLc == SelectedContainerItem.IdLc).FirstOrDefault();
				}

				TypeOfCombiList.Clear();

				TypeOfCombiList.Add(TypeOfCombi_EC.Earthquake);

				var combiEarthquake = GetCombiDataContract(combiSel, csCont, TypeOfCombiList, allLCList, allPHList, GenerateFor.SelectForResults);

				if (combiEarthquake.ItemsLC.Count > 0)
					allCCList.Add(combiEarthquake);

				if (ci == null && SelectedContainerItem != null && SelectedContainerItem.TypeContainerItem == TypeContainerItem.LoadGroupGeneral)
				{
					ci = combiEarthquake.ItemsLC.Where(c => c.IdLc == SelectedContainerItem.IdLc).FirstOrDefault();
				}

				TypeOfCombiList.Clear();

				TypeOfCombiList.Add(TypeOfCombi_EC.FireResist);

				var combiFireResist = GetCombiDataContract(combiSel, csCont, TypeOfCombiList, allLCList, allPHList, GenerateFor.SelectForResults);

				if (combiFireResist.ItemsLC.Count > 0)
					allCCList.Add(combiFireResist);
				if (ci == null && SelectedContainerItem != null && SelectedContainerItem.TypeContainerItem == TypeContainerItem.LoadGroupGeneral)
				{
					ci = combiFireResist.ItemsLC.Where(c => c.IdLc == SelectedContainerItem.IdLc).FirstOrDefault();
				}

				TypeOfCombiList.Clear();

				TypeOfCombiList.Add(TypeOfCombi_EC.SerCharactDefaultEnvelop);

				var combiSerCharEnvelop = GetCombiDataContract(combiSel, csCont, TypeOfCombiList, allLCList, allPHList, GenerateFor.SelectForResults);

				if (combiSerCharEnvelop.ItemsLC.Count > 0)
					allCCList.Add(combiSerCharEnvelop);

				if (ci == null && SelectedContainerItem != null && SelectedContainerItem.TypeContainerItem == TypeContainerItem.LoadGroupGeneral)
				{
					ci = combiSerCharEnvelop.ItemsLC.Where(c => c.IdLc == SelectedContainerItem.IdLc).FirstOrDefault();
				}


				TypeOfCombiList.Clear();

				TypeOfCombiList.Add(TypeOfCombi_EC.QuasyPermanentEnvelop);

				var combiQuasyPermanentEnvelop = GetCombiDataContract(combiSel, csCont, TypeOfCombiList, allLCList, allPHList, GenerateFor.SelectForResults);

				if (combiQuasyPermanentEnvelop.ItemsLC.Count > 0)
					allCCList.Add(combiQuasyPermanentEnvelop);

				if (ci == null && SelectedContainerItem != null && SelectedContainerItem.TypeContainerItem == TypeContainerItem.LoadGroupGeneral)
				{
					ci = combiQuasyPermanentEnvelop.ItemsLC.Where(c => c.IdLc == SelectedContainerItem.IdLc).FirstOrDefault();
				}

				TypeOfCombiList.Clear();

				TypeOfCombiList.Add(TypeOfCombi_EC.FrequentEnvelop);

				var combiFrequentEnvelop = GetCombiDataContract(combiSel, csCont, TypeOfCombiList, allLCList, allPHList, GenerateFor.SelectForResults);

				if (combiFrequentEnvelop.ItemsLC.Count > 0)
					allCCList.Add(combiFrequentEnvelop);

				if (ci == null && SelectedContainerItem != null && SelectedContainerItem.TypeContainerItem == TypeContainerItem.LoadGroupGeneral)
				{
					ci = combiFrequentEnvelop.ItemsLC.Where(c => c.IdLc == SelectedContainerItem.IdLc).FirstOrDefault();
				}

				// Result class groups are built only after every combination group exists, because
				// GetRCDataContractSelect receives the filled allCCList. There is one call per
				// TypeOfCombi_EC_UI value, and empty results are skipped.
				var rc = GetRCDataContractSelect(structModel, rcSel, allLCList, allCCList, allPHList, TypeOfCombi_EC_UI.INf);

				if (rc.ItemsLC.Count > 0)
					RCList.Add(rc);

				// A selected result class is matched by IdLc in each result class group in turn,
				// until one is found.
				if (ci == null && SelectedContainerItem != null && SelectedContainerItem.TypeContainerItem == TypeContainerItem.ResultClass)
				{
					ci = rc.ItemsLC.Where(c => c.IdLc == SelectedContainerItem.IdLc).FirstOrDefault();
				}

				rc = GetRCDataContractSelect(structModel, rcSel, allLCList, allCCList, allPHList, TypeOfCombi_EC_UI.Sup);

				if (rc.ItemsLC.Count > 0)
					RCList.Add(rc);

				if (ci == null && SelectedContainerItem != null && SelectedContainerItem.TypeContainerItem == TypeContainerItem.ResultClass)
				{
					ci = rc.ItemsLC.Where(c => c.IdLc == SelectedContainerItem.IdLc).FirstOrDefault();
				}

				rc = GetRCDataContractSelect(structModel, rcSel, allLCList, allCCList, allPHList, TypeOfCombi_EC_UI.SLS);

				if (rc.ItemsLC.Count > 0)
					RCList.Add(rc);

				if (ci == null && SelectedContainerItem != null && SelectedContainerItem.TypeContainerItem == TypeContainerItem.ResultClass)
				{
					ci = rc.ItemsLC.Where(c => c.IdLc == SelectedContainerItem.IdLc).FirstOrDefault();
				}

				rc = GetRCDataContractSelect(structModel, rcSel, allLCList, allCCList, allPHList, TypeOfCombi_EC_UI.Qp);

				if (rc.ItemsLC.Count > 0)
					RCList.Add(rc);

				if (ci == null && SelectedContainerItem != null && SelectedContainerItem.TypeContainerItem == TypeContainerItem.ResultClass)
				{
					ci = rc.ItemsLC.Where(c => c.IdLc == SelectedContainerItem.IdLc).FirstOrDefault();
				}

				rc = GetRCDataContractSelect(structModel, rcSel, allLCList, allCCList, allPHList, TypeOfCombi_EC_UI.FLS);

				if (rc.ItemsLC.Count > 0)
					RCList.Add(rc);

				if (ci == null && SelectedContainerItem != null && SelectedContainerItem.TypeContainerItem == TypeContainerItem.ResultClass)
				{
					ci = rc.ItemsLC.Where(c => c.IdLc == SelectedContainerItem.IdLc).FirstOrDefault();
				}

				rc = GetRCDataContractSelect(structModel, rcSel, allLCList, allCCList, allPHList, TypeOfCombi_EC_UI.RareCharacteristic);

				if (rc.ItemsLC.Count > 0)
					RCList.Add(rc);

				if (ci == null && SelectedContainerItem != null && SelectedContainerItem.TypeContainerItem == TypeContainerItem.ResultClass)
				{
					ci = rc.ItemsLC.Where(c => c.IdLc == SelectedContainerItem.IdLc).FirstOrDefault();
				}

				rc = GetRCDataContractSelect(structModel, rcSel, allLCList, allCCList, allPHList, TypeOfCombi_EC_UI.Frequent);

				if (rc.ItemsLC.Count > 0)
					RCList.Add(rc);

				if (ci == null && SelectedContainerItem != null && SelectedContainerItem.TypeContainerItem == TypeContainerItem.ResultClass)
				{
					ci = rc.ItemsLC.Where(c => c.IdLc == SelectedContainerItem.IdLc).FirstOrDefault();
				}

				// Combination groups follow the result class groups in RCList. Here
				// combiQuasyPermanentEnvelop precedes combiSerCharEnvelop, the reverse of their
				// order in allCCList.
				if (combiEnvelopeLinear.ItemsLC.Count > 0)
					RCList.Add(combiEnvelopeLinear);

				if (combiStrenghBasic.ItemsLC.Count > 0)
					RCList.Add(combiStrenghBasic);

				if (combiEarthquake.ItemsLC.Count > 0)
					RCList.Add(combiEarthquake);

				if (combiFireResist.ItemsLC.Count > 0)
					RCList.Add(combiFireResist);

				if (combiQuasyPermanentEnvelop.ItemsLC.Count > 0)
					RCList.Add(combiQuasyPermanentEnvelop);

				if (combiSerCharEnvelop.ItemsLC.Count > 0)
					RCList.Add(combiSerCharEnvelop);

				if (combiFrequentEnvelop.ItemsLC.Count > 0)
					RCList.Add(combiFrequentEnvelop);

				// Closing entry that holds every load group, with id -1 and relation NoneRelation.
				// It is added even when allLCList is empty.
				ContainerItem ciLC = new ContainerItem(Resources.AllLoadCasesInProject, -1, TypeContainerItem.LoadCase, Relation.NoneRelation);

				// The entry points to itself as its parent, since there is no other container
				// above it.
				ciLC.ParentContainerItem = ciLC;

				// The load group items are added as they are, so they appear both under this entry
				// and in allLCList.
				foreach (ContainerItem itemLg in allLCList)
				{
					ciLC.ItemsLC.Add(itemLg);
				}

				RCList.Add(ciLC);
			}

			// The dialog receives the tree, the phases and the preselected item, which may be
			// null.
			SelectResultClassControl dialog = new SelectResultClassControl(RCList, allPHList, ci);
			dialog.Title = Resources.SelectResults;

			ContainerItem zalSelectedContainerItem = SelectedContainerItem;

			// Returns the result of FillStandAloneResultClass for the item now chosen in the
			// dialog, called with its flag set to true. The ref arguments let that call change
			// presentedResultClass and SelectedContainerItem.
			dialog.CanRedraw += delegate (object s, EventArgs eargs)
			{
				return FillStandAloneResultClass(structModel, lcCont, combiSel, rcSel, dialog.ContainerItem, true, ref this.presentedResultClass, ref SelectedContainerItem);  // se zmenil uz vybrany  
			};

			// Applies the dialog's current item while the dialog stays open. It raises the
			// provider's Redraw event only when the presented class ends up with at least one
			// item.
			dialog.Redraw += delegate (object s, EventArgs eargs)
			{
				FillStandAloneResultClass(structModel, lcCont, combiSel, rcSel, dialog.ContainerItem, false, ref this.presentedResultClass, ref SelectedContainerItem);
				if (PresentedResultClass.Items.Count > 0)
				{
					zalSelectedContainerItem = SelectedContainerItem;
					if (Redraw != null)
						Redraw(null, null);

				}
			};

			dialog.Closed += delegate (object s, WindowClosedEventArgs eargs)
			{
				if (dialog.DialogResult == true)
				{
					bool ModifyCheck = true;
					
					// The choice is applied only when nothing was selected yet, or when the type
					// or IdLc differs. Accepting the same item again leaves results and checks
					// untouched.
					if (SelectedContainerItem == null	
						|| (SelectedContainerItem != null && ( SelectedContainerItem.TypeContainerItem != dialog.ContainerItem.TypeContainerItem ||
						SelectedContainerItem.IdLc != dialog.ContainerItem.IdLc)))
					{
						// Checks are invalidated only if the fill succeeded and a Redraw
						// subscriber exists. ModifyCheck is always true here.
						if (FillStandAloneResultClass(structModel, lcCont, combiSel, rcSel, dialog.ContainerItem, false, ref this.presentedResultClass, ref SelectedContainerItem))
						{
							if (Redraw != null)
							{
								Redraw(null, null);
								if (ModifyCheck)
									ModifyCheckResult(serviceInputParam);
							}
						}
					}
				}

				// Runs on every close, including cancel, so Redraw handlers last for one dialog
				// only.
				Redraw = null;
			};

			dialog.ShowDialog();

		}

		/// <summary>
		/// Opens the result class manager for the given class type. On OK, the edited tree is
		/// written back to the model, the presented class is rebuilt if something is selected,
		/// checks are invalidated and OnCloseOKEditResultsClass is raised once.
		/// </summary>
		public void EditResultsClass(TypeResultsClass typeClass, IServiceInputParam serviceInputParam)
		{

			IStructuralModel structModel = serviceInputParam.StructuralModel;

			IContainer<ICombiInput> combiSel = structModel.ContainerStorage.GetContainer<ICombiInput>();

			IContainer<IResultClass> rcSel = structModel.ContainerStorage.GetContainer<IResultClass>();

			ObservableCollection<ContainerItemRC> allRCList;

			ObservableCollection<ContainerItem> allLCList;

			ObservableCollection<ContainerItem> allCCList;

			ObservableCollection<ContainerPhase> allPHList;

			List<int> PassiveRCs = new List<int>();

			// Fills the four lists through out parameters. allRCList is the tree the window edits
			// and the one written back on OK.
			GetResultClassDataContract(structModel, out allRCList, out allLCList, out allCCList, out allPHList);

			// The current class of this type, if any, supplies the id the window selects. Without
			// one, idSelRes stays 0.
			IResultClass resCls = GetResultsClass(typeClass, false);

			// Ends as the highest id among the nested result classes and the passive ones from the
			// dictionary, or 0 when there are none. Example: nested ids 1, 2 and 4 with a passive
			// id 7 give 7.
			int maxNumResCls = 0;

			foreach (ContainerItemRC itemRc in allRCList)
			{
				foreach (ContainerItemRC itemInfRc in itemRc.ItemsRC)
				{
					maxNumResCls = Math.Max(maxNumResCls, itemInfRc.Id);
				}
			}

			IContainer<IResultClassProviderDictionary> cont = structModel.ContainerStorage.GetContainer<IResultClassProviderDictionary>();

			IResultClassProviderDictionary dict = null;

			// Only the first dictionary in the container is read. With an empty container,
			// PassiveRCs stays empty.
			if (cont.Count > 0)
			{
				dict = cont.First();
			}

			if (dict != null)
			{
				// Every dictionary entry adds its value's Id, duplicates included. The same list
				// goes to the window as PassiveRCs.
				foreach (var item in dict.DictResultClass)
				{
					PassiveRCs.Add(item.Value.Id);
				}
			}

			foreach (int id in PassiveRCs)
			{
				maxNumResCls = Math.Max(maxNumResCls, id);
			}


			int idSelRes = 0;
			if (resCls != null)
				idSelRes = resCls.Id;

			ResultClassWindow dialog = new ResultClassWindow(allRCList, maxNumResCls, allCCList, idSelRes, TypeOfCombi_EC_UI.INf, PassiveRCs, expandCheckBoxRC);

			dialog.Title = Resources.ResultClassManager;

			// Nothing is written back when the window is cancelled.
			dialog.Closed += delegate (object s, WindowClosedEventArgs eargs)
			{
				if (dialog.DialogResult == true)
				{
					bool ModifyCheck = true;

					IContainer<ILoadCase> lcCont = structModel.ContainerStorage.GetContainer<ILoadCase>();

					//update dat
					WriteResultClassdataContract(structModel, allRCList, combiSel, rcSel, resultClassProviderData, true);

					// The presented class is refilled from the edited data only if an item was
					// selected before. SelectedContainerItem is passed both as the item and by
					// ref.
					if (SelectedContainerItem != null)
						FillStandAloneResultClass(structModel, lcCont, combiSel, rcSel, SelectedContainerItem, false, ref this.presentedResultClass, ref SelectedContainerItem);

					if (ModifyCheck)
						ModifyCheckResult(serviceInputParam);

					// The callback fires once and is then cleared, so a caller must subscribe
					// again before the next edit. Unlike Redraw, it keeps its subscribers when the
					// window is cancelled.
					if (OnCloseOKEditResultsClass != null)
					{
						OnCloseOKEditResultsClass(null, null);
						OnCloseOKEditResultsClass = null;
					}
				}
			};

			dialog.ShowDialog();
		}

		/// <summary>
		/// Returns true only if the dialog's load group item and the model's load group agree on
		/// name, bridge type, load rating type, relation with group type, and all factors checked
		/// below. The first difference returns false.
		/// </summary>
		public static bool CompareLG(ContainerItem lg, ILoadGroup loadGroup, CountryCode code)
		{
			if (loadGroup.Name != lg.Name)
				return false;

			// Values above 50 are matched against the id of the user bridge type, which must
			// exist. Values up to 50 are compared with SpecialTypeForBridge cast to int. Example:
			// 51 needs UserTypeOfBridge.Id equal to 51.
			if (lg.TypeBridgeGroupType > 50)
			{
				if (loadGroup.UserTypeOfBridge == null)
					return false;
				if (loadGroup.UserTypeOfBridge.Id != lg.TypeBridgeGroupType)
					return false;
			}
			else
			{
				if ((int)loadGroup.SpecialTypeForBridge != lg.TypeBridgeGroupType)
					return false;
			}

			if (lg.ExBridgeLoadRatingType != loadGroup.ExBridgeLoadRatingType)
				return false;

			// Each relation handled here requires one group type and one model relation; for
			// example, Predecessor needs Type1 with PREDECESSOR. Relations without a case skip
			// this check.
			switch (lg.Relation)
			{
				case Relation.NoneRelation:
					if (loadGroup.GroupType != LoadGroupType.Permanent || loadGroup.Relation != GALVENO.StructModel.Relation.NONE)
						return false;
					break;
				case Relation.Exclusive:
					if (loadGroup.GroupType != LoadGroupType.Type1 || loadGroup.Relation != GALVENO.StructModel.Relation.NONE)
						return false;
					break;
				case Relation.Predecessor:
					if (loadGroup.GroupType != LoadGroupType.Type1 || loadGroup.Relation != GALVENO.StructModel.Relation.PREDECESSOR)
						return false;
					break;
				case Relation.Environmental:
					if (loadGroup.GroupType != LoadGroupType.Environmental || loadGroup.Relation != GALVENO.StructModel.Relation.NONE)
						return false;
					break;
				case Relation.StrenghBasic:
					if (loadGroup.GroupType != LoadGroupType.Strength || loadGroup.Relation != GALVENO.StructModel.Relation.NONE)
						return false;
					break;
				// FatigueBasic maps to a Fatigue group with no relation.
				case Relation.FatigueBasic:
					if (loadGroup.GroupType != LoadGroupType.Fatigue || loadGroup.Relation != GALVENO.StructModel.Relation.NONE)
						return false;
					break;
				case Relation.FatiguePredecessor:
					if (loadGroup.GroupType != LoadGroupType.Fatigue || loadGroup.Relation != GALVENO.StructModel.Relation.PREDECESSOR)
						return false;
					break;
			}

			if (!lg.ContainerItemLoadGroup.GammaQ.IsEqual(loadGroup.GammaQ))
				return false;

			// Psi factors are checked only for groups of the EC or SIA kinds. A group of neither
			// kind passes on them, and one of both kinds is compared twice against the same item
			// values.
			if (loadGroup is ILoadGroupEC)
			{
				if (!(loadGroup as ILoadGroupEC).Psi0.IsEqual(lg.ContainerItemLoadGroup.Psi0) ||
					!(loadGroup as ILoadGroupEC).Psi1.IsEqual(lg.ContainerItemLoadGroup.Psi1) ||
					!(loadGroup as ILoadGroupEC).Psi2.IsEqual(lg.ContainerItemLoadGroup.Psi2))
					return false;
			}

			if (loadGroup is ILoadGroupSIA)
			{
				if (!(loadGroup as ILoadGroupSIA).Psi0.IsEqual(lg.ContainerItemLoadGroup.Psi0) ||
					!(loadGroup as ILoadGroupSIA).Psi1.IsEqual(lg.ContainerItemLoadGroup.Psi1) ||
					!(loadGroup as ILoadGroupSIA).Psi2.IsEqual(lg.ContainerItemLoadGroup.Psi2))
					return false;
			}


			// GammaGInf, GammaGSup and Dzeta are checked for every group, whatever its kind.
			if (!loadGroup.GammaGInf.IsEqual(lg.ContainerItemLoadGroup.GammaGInf) ||
				!loadGroup.GammaGSup.IsEqual(lg.ContainerItemLoadGroup.GammaGSup) ||
				!loadGroup.Dzeta.IsEqual(lg.ContainerItemLoadGroup.Dzeta))
				return false;

			return true;
		}

		/// <summary>
		/// Drops all stored check results and marks check results invalid over the whole structure.
		/// Each step is skipped when its service is null.
		/// </summary>
		public static void ModifyCheckResult(IServiceInputParam serviceInputParam)
		{
			if (serviceInputParam.CheckResultStorage != null)
			{
				serviceInputParam.CheckResultStorage.Clear();
			}

			if (serviceInputParam.ResultValidationService != null)
				serviceInputParam.ResultValidationService.InvalidateResOnWholeStructure(ResultType.Check);
		}



		public static void DebugLC_LG(GALVENO.StructModel.IStructuralModel structModel)
		{
		}

	}


	


}
