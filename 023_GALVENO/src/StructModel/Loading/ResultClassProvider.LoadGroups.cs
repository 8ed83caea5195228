/*
 * Writes load groups and load cases edited in a dialog back into the structural model and reports
 * the changes. SaveLoadGroupLoadCaseToSM first updates or creates the user bridge types, then
 * walks each load-group container in allLCList. The container with Relation -1 detaches its cases
 * from any group. Every other container is created or updated as a group, and its cases are
 * pointed at that group. Each case is also moved to the construction stage of its phase. Groups
 * not kept in currentLG are then deleted, the result class is refilled, check results are flagged,
 * and notifications and the callback follow.
 */
using SyneLin.WsBase;
using CI.BasicTypes.StandardWindows;
using GALVENO.User.Services.Services.Common.UI;
using System.Collections.Generic;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using GALVENO.User.Services.Services.Common;
using GALVENO.User.Services.Services.Common.LC;
using GALVENO.Services.Common;
using GALVENO.Services.Presentation;
using GALVENO.Graph2D;
using SyneLin.CadImport.Presentation;
using CI.DataModel;
using CI.ProjectData;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.Loading;
using GALVENO.StructModel.Libraries.Loading.LoadingCheckResult;
using GALVENO.StructModel.Libraries.ModalDialog;
using GALVENO.StructModel.Presentation;
using GALVENO.StructModel.Structure;
using GALVENO.Tools.SceneModelTools;
using GALVENO.UI.Controls;
using GALVENO.UI.StructModel.Libraries.Loading;
using GALVENO.UI.StructModel.Libraries.Loading.UserTypesOfBridge;
using GALVENO.UI.StructModel.Libraries.StructureModel;
using GALVENO.Users.Presentation;
using GALVENO.Users.StructModel.LoadResources.EN_1990_LoadCases;
using PrideZa.BasicTypes;
using Unity;
using static GALVENO.User.Services.Services.Common.LoadGroupCaseAndResultClassFilter;
using static GALVENO.User.Services.Services.Common.SCMB.SmUtilities;
using static GALVENO.StructModel.Loading.ResultClassProvider;
using SyneLin.WsBase.ResultsDb;
using CI.Common.Extensions.Unity;
using System.Linq;
using SyneLin.WsBase.Connection;
using SyneLin.WsBase.StructuralModel.Loads;
using SyneLin.StructModel.Libraries.ConstructionStage;
using GALVENO.Users.StructModel.LoadResources;
using Telerik.Windows.Controls;
using GALVENO.UI.StructModel.Libraries.Loading.BuildingPhase;
using static GALVENO.Services.ServicesDesign.Views.OneEc3Member.ViewMembersEc3;
using GALVENO.UI.Controls.Services.ServicesDesign.Views.OneEc3Member;
using GALVENO.ControlLibraryWpf.Wpf.Components;
using GALVENO.UI.Window.StructModel;
using SyneLin.WsCore.Loading;
using GALVENO.Login;
using GALVENO.Services.ServicesDesign.Core;
using GALVENO.OperatingSystem.OperationHandler;
using GALVENO.OperatingSystem.DBaseHandler;

namespace GALVENO.StructModel.Loading;

public partial class ResultClassProvider : IResultClassProvider, IResultClassProviderCore
{
	public delegate bool CanRedrawEventHandler(object sender, EventArgs e);

	public enum GenerateFor
	{
		ResultClass = 0,
		Combination = 1,
		SelectForResults = 2,
		LoadGroup = 3,
	}

	/// <summary>
	/// allLCList is the edited state that the model is made to match. isBridgeLoadRating chooses
	/// whether a case's LoadGroupBridgeLoadRating or its LoadGroup reference is written, and which
	/// groups the clean-up pass may delete. selectedContainerItem is passed on by reference to
	/// FillStandAloneResultClass, so the caller's variable can be replaced there.
	/// </summary>
	public static void SaveLoadGroupLoadCaseToSM(
		IServiceInputParam serviceInputParam,
		IStructuralModel structModel, 
		ObservableCollection<ContainerItem> allLCList, 
		ObservableCollection<ContainerUserTypeOfBridge> myUserTypeofBridge,
		IProjectData projectDataTo,	
		ref ContainerItem selectedContainerItem, 
		IResultClass presentedResultClass,
		EventHandler onCloseOKEditLoadGroup,
		bool isBridgeLoadRating,
		bool callNotification)
	{
		// The three lists only feed the notifications at the end. forceRecalculate is raised by
		// changes that affect results and triggers ModifyCheckResult once.
		List<ILoadGroup> newLoadGroups = new List<ILoadGroup>();
		List<ILoadGroup> modifyLoadGroups = new List<ILoadGroup>();
		List<ILoadCase> modifyLoadCases = new List<ILoadCase>();
		bool forceRecalculate = false;
		var lgCont = structModel.ContainerStorage.GetContainer<ILoadGroup>();
		var lcCont = structModel.ContainerStorage.GetContainer<ILoadCase>();
		IReadOnlyDictionary<int, IConstructionStage> constructionStages;
		// Without a construction-stage container, or with an empty one, an empty dictionary is
		// used, so the stage steps below find no target and add nothing.
		if (structModel.ContainerStorage.IsContainer<IConstructionStage>()
			&& structModel.ContainerStorage.TryGetContainer<IConstructionStage>(out var csStorages)
			&& csStorages.Any())
		{
			constructionStages = csStorages.GetElements();
		}
		else
		{
			constructionStages = new Dictionary<int, IConstructionStage>();
		}

		 
		var usertTypeOfBridgeContainer = structModel.ContainerStorage.GetContainer<IUserTypeOfBridge>();
		// Ids of the groups that survive this save; any group missing from this list is a
		// candidate for deletion in the final pass, so every branch that keeps a group must add
		// its id here.
		IList<int> currentLG = new List<int>();
		DebugLC_LG(structModel);	
		//modification LUTB
		if (myUserTypeofBridge != null)
		{
			// A bridge type that already exists is updated in place and marked modified; an id not
			// yet in the container is created by the factory with that same id, so the dialog's
			// ids remain the keys.
			foreach (var ut in myUserTypeofBridge)
			{
				IUserTypeOfBridge userT = null;
				if (usertTypeOfBridgeContainer.GetElements().TryGetValue(ut.Id, out userT))
				{
					userT.IsTrafficLoad = ut.IsTraffic;

					userT.Name = ut.Name;
					userT.Modify();
				}
				else
				{
					userT = structModel.LoadingFactory.CreateUserTypeOfBridge(ut.Id);
					userT.IsTrafficLoad = ut.IsTraffic;
					userT.Name = ut.Name;
				}
			}
		}
		foreach (var container in allLCList)
		{
			if (container.TypeContainerItem == TypeContainerItem.LoadGroup)
			{
				// Relation -1 marks the container of load cases that belong to no group, so its
				// cases are detached rather than assigned.
				if ((int)container.Relation == -1)
				{
					foreach (var item in container.ItemsLC)
					{
						ILoadCase loadCase = null;
						if (lcCont.GetElements().TryGetValue(item.IdLc, out loadCase))
						{
							bool existsChange = false;
							if (loadCase.Name != item.Name)
							{
								loadCase.Name = item.Name;
								existsChange = true;
								forceRecalculate = true;
							}

							// Only the reference that matches the mode is cleared, on the case and
							// on its LoadCases, so in bridge-load-rating mode a case keeps its
							// ordinary group, and the other way round.
							if (isBridgeLoadRating)
							{
								if (loadCase.LoadGroupBridgeLoadRating != null)
								{
									loadCase.LoadGroupBridgeLoadRating = null;
									if (loadCase.LoadCases != null)
									{
										foreach (var lc in loadCase.LoadCases)
										{
											lc.LoadGroupBridgeLoadRating = null;
										}
									}
									existsChange = true;
									forceRecalculate = true;
								}
							}
							else
							{
								if (loadCase.LoadGroup != null)
								{
									loadCase.LoadGroup = null;
									if (loadCase.LoadCases != null)
									{
										foreach (var lc in loadCase.LoadCases)
										{
											lc.LoadGroup = null;
										}
									}
									existsChange = true;
									forceRecalculate = true;
								}
							}

							if (!GALVENO.Extension.IsEqual(loadCase.DynamicFactor_BLR, item.ContainerItemLoadCase.DynamicFactor))
							{
								loadCase.DynamicFactor_BLR = item.ContainerItemLoadCase.DynamicFactor;
								existsChange = true;
								forceRecalculate = true;
							}

							// The dialog value is scaled by 1000 before it is compared and stored;
							// for example, M1 = 2.5 is kept as 2500.
							if (!GALVENO.Extension.IsEqual(loadCase.M1_BLR, item.ContainerItemLoadCase.M1 * 1000))
							{
								loadCase.M1_BLR = item.ContainerItemLoadCase.M1 * 1000;
								existsChange = true;
								forceRecalculate = true;
							}

							// Modify runs here, before the stage step, so a case changed only by a
							// stage move is still listed for notification but is not marked
							// modified itself.
							if (existsChange)
							{
								loadCase.Modify();
							}

							// The target stage is looked up only for a phase id above 0.
							// Otherwise, or when the id is not found, consTage stays null, and the
							// loop below removes the case from every stage that holds it.
							IConstructionStage consTage = null;
							if (item.Phase != null && item.Phase.Id > 0 && constructionStages != null)
							{
								constructionStages.TryGetValue(item.Phase.Id, out consTage);
							}
							bool isSameConsTag = false;
							// Each stage holding the case, other than the target, loses it. A
							// removal alone lists the case for notification without raising
							// forceRecalculate, while adding it to a new stage raises both.
							foreach (var st in constructionStages?.Values.Where(cs => cs.LoadCases.Contains(loadCase)) ?? [])
							{
								if (consTage == st)
								{
									isSameConsTag = true;
								}
								else
								{
									st.LoadCases.Remove(loadCase);
									st.Modify();
									existsChange = true;
								}
							}
							if (!isSameConsTag && consTage != null)
							{
								consTage.LoadCases.Add(loadCase);
								consTage.Modify();
								existsChange = true;
								forceRecalculate = true;
							}


							if (existsChange)
							{
								modifyLoadCases.Add(loadCase);
							}
						}
					}
					// The -1 container's own group is only renamed, and only when CompareLG
					// reports a difference. Its id enters currentLG only when the group exists,
					// which protects it from the clean-up pass.
					ILoadGroup lg = null;
					if (lgCont.GetElements().TryGetValue(container.IdLc, out lg))
					{						
							bool isChanged = !CompareLG(container, lg, projectDataTo.Code);
							currentLG.Add(lg.Id);							
							if (isChanged)
							{
								lg.Name = container.Name;								
								lg.Modify();
							}
						
						
					}//end of LoadGroup setting
				}
				else
				{

					ILoadGroup localLg = null;
					bool existsChange = false;


					// A group id not in the container is created with the container's id and
					// counts as changed, so all of its properties below are written; an existing
					// group is rewritten only when CompareLG finds a difference.
					if (!lgCont.GetElements().TryGetValue(container.IdLc, out localLg))
					{
						// add to SM as a new LG
						localLg = structModel.LoadingFactory.CreateLoadGroup(container.IdLc);
						newLoadGroups.Add(localLg);
						existsChange = true;
						currentLG.Add(localLg.Id);
					}
					else
					{			
						currentLG.Add(localLg.Id);			
						bool isSame = CompareLG(container, localLg, projectDataTo.Code); 
						
						existsChange = !isSame;
						if (existsChange)
						{
							forceRecalculate = true;
							modifyLoadGroups.Add(localLg);
						}
					}

					if (existsChange)
					{
						localLg.Name = container.Name;
						// Each dialog relation maps to a group type and a combination relation;
						// for example, VAR_MAXIMUM_AS_ONE_LG gives Variable with MaxAsOne. A
						// relation not listed leaves both values as they were.
						switch (container.Relation) {
							case SyneLin.WsBase.Relation.PERM_LG:
								localLg.GroupType = LoadGroupType.Permanent;
								localLg.Relation = Relation.Max;
								break;
							case SyneLin.WsBase.Relation.VAR_MAXIMUM_LG:							
								localLg.GroupType = LoadGroupType.Variable;
								localLg.Relation = Relation.Max;
								break;
							case SyneLin.WsBase.Relation.VAR_MAXIMUM_AS_ONE_LG:
								localLg.GroupType = LoadGroupType.Variable;
								localLg.Relation = Relation.MaxAsOne;
								break;
							case SyneLin.WsBase.Relation.SEISMIC_LG:
								localLg.GroupType = LoadGroupType.Seismic;
								localLg.Relation = Relation.Max;
								break;
							case SyneLin.WsBase.Relation.ACCIDENTAL_LG:
								localLg.GroupType = LoadGroupType.Accidental;						
								localLg.Relation = Relation.Max;
								break;
							case SyneLin.WsBase.Relation.ACCIDENTAL_MAXIMUM_AS_ONE_LG:
								localLg.GroupType = LoadGroupType.Accidental;
								localLg.Relation = Relation.MaxAsOne;
								break;
						    case SyneLin.WsBase.Relation.SNOW_AS_ONE1:
								localLg.GroupType = LoadGroupType.SnowAsOne;
								localLg.Relation = Relation.MaxAsOne;
								break;
						}
						localLg.GammaQ = container.ContainerItemLoadGroup.GammaQ;
						// Psi factors are written only when the group implements the EC or SIA
						// interface.
						if (localLg is ILoadGroupEC)
						{
							(localLg as ILoadGroupEC).Psi0 = container.ContainerItemLoadGroup.Psi0;
							(localLg as ILoadGroupEC).Psi1 = container.ContainerItemLoadGroup.Psi1;
							(localLg as ILoadGroupEC).Psi2 = container.ContainerItemLoadGroup.Psi2;
						}
						if (localLg is ILoadGroupSIA)
						{
							(localLg as ILoadGroupSIA).Psi0 = container.ContainerItemLoadGroup.Psi0;
							(localLg as ILoadGroupSIA).Psi1 = container.ContainerItemLoadGroup.Psi1;
							(localLg as ILoadGroupSIA).Psi2 = container.ContainerItemLoadGroup.Psi2;
						}
						localLg.GammaGInf = container.ContainerItemLoadGroup.GammaGInf;
						localLg.GammaGSup = container.ContainerItemLoadGroup.GammaGSup;
						// Permanent groups always get Standard. Otherwise a TypeBridgeGroupType
						// above 50 is taken as the id of a user bridge type and looked up in the
						// container, giving null when it is absent. Smaller values are cast
						// straight to LoadGroupBridgeType, so 60 gives UserTypeOfBridge with type
						// id 60.
						if (localLg.GroupType == LoadGroupType.Permanent)
						{
							localLg.SpecialTypeForBridge = LoadGroupBridgeType.Standard;
						}
						else
						{
							// user type of bridge
							if (container.TypeBridgeGroupType > 50)
							{
								localLg.SpecialTypeForBridge = LoadGroupBridgeType.UserTypeOfBridge;
								IUserTypeOfBridge userType = null;
								usertTypeOfBridgeContainer.GetElements().TryGetValue(container.TypeBridgeGroupType, out userType);
								localLg.UserTypeOfBridge = userType;
							}
							else
							{
								localLg.SpecialTypeForBridge = (LoadGroupBridgeType)container.TypeBridgeGroupType;
							}

						}
						localLg.Dzeta = container.ContainerItemLoadGroup.Dzeta;
						localLg.ExBridgeLoadRatingType = container.ExBridgeLoadRatingType;						
						localLg.Modify();
					}
					foreach (var item in container.ItemsLC)
					{
						ILoadCase loadCase = null;
						if (lcCont.GetElements().TryGetValue(item.IdLc, out loadCase))
						{
							// existsChange is reset for each case; the group's own value was
							// already used above.
							existsChange = false;
							if (loadCase.Name != item.Name)
							{
								loadCase.Name = item.Name;
								existsChange = true;
								forceRecalculate = true;
							}

							if (isBridgeLoadRating)
							{
								if (loadCase.LoadGroupBridgeLoadRating != localLg)
								{
									loadCase.LoadGroupBridgeLoadRating = localLg;
									if (loadCase.LoadCases != null)
									{
										foreach (var lc in loadCase.LoadCases)
										{
											lc.LoadGroupBridgeLoadRating = localLg;
										}
									}
									existsChange = true;
									forceRecalculate = true;
								}
							}
							else
							{
								// In the ordinary mode every reassigned case also lists its group
								// as changed, so one group can appear in modifyLoadGroups several
								// times, or there and in newLoadGroups, and so receive several
								// notifications.
								if (loadCase.LoadGroup != localLg)
								{
									loadCase.LoadGroup = localLg;
									if (loadCase.LoadCases != null)
									{
										foreach (var lc in loadCase.LoadCases)
										{
											lc.LoadGroup = localLg;
										}
									}
									modifyLoadGroups.Add(localLg);
									existsChange = true;
									forceRecalculate = true;
								}
							}

							if (!GALVENO.Extension.IsEqual(loadCase.DynamicFactor_BLR, item.ContainerItemLoadCase.DynamicFactor))
							{
								loadCase.DynamicFactor_BLR = item.ContainerItemLoadCase.DynamicFactor;
								existsChange = true;
								forceRecalculate = true;
							}

							if (!GALVENO.Extension.IsEqual(loadCase.M1_BLR,  item.ContainerItemLoadCase.M1 * 1000))
							{
								loadCase.M1_BLR = item.ContainerItemLoadCase.M1 * 1000;
								existsChange = true;
								forceRecalculate = true;
							}

							// The case type follows the group relation. Permanent groups force
							// Permanent with selfWeight, and all the others force Variable with
							// qhty, but only when the type differs, so a case that is already
							// Variable keeps its subtype.
							switch (container.Relation)
							{
								case SyneLin.WsBase.Relation.PERM_LG:
									if (loadCase.LoadType != LoadCaseType.Permanent)
									{
										loadCase.LoadType = LoadCaseType.Permanent;
										loadCase.Type = LoadCaseSubType.selfWeight;
										existsChange = true;
										forceRecalculate = true;
									}									
									break;
								case SyneLin.WsBase.Relation.VAR_MAXIMUM_LG:
									if (loadCase.LoadType != LoadCaseType.Variable)
									{
										loadCase.LoadType = LoadCaseType.Variable;
										loadCase.Type = LoadCaseSubType.qhty;
										existsChange = true;
										forceRecalculate = true;
									}
									break;
								case SyneLin.WsBase.Relation.VAR_MAXIMUM_AS_ONE_LG:
									if (loadCase.LoadType != LoadCaseType.Variable)
									{
										loadCase.LoadType = LoadCaseType.Variable;
										loadCase.Type = LoadCaseSubType.qhty;
										existsChange = true;
										forceRecalculate = true;
									}
									break;
								case SyneLin.WsBase.Relation.SEISMIC_LG:
									if (loadCase.LoadType != LoadCaseType.Variable)
									{
										loadCase.LoadType = LoadCaseType.Variable;
										loadCase.Type = LoadCaseSubType.qhty;
										existsChange = true;
										forceRecalculate = true;
									}									
									break;
								case SyneLin.WsBase.Relation.ACCIDENTAL_LG:
									if (loadCase.LoadType != LoadCaseType.Variable)
									{
										loadCase.LoadType = LoadCaseType.Variable;
										loadCase.Type = LoadCaseSubType.qhty;
										existsChange = true;
										forceRecalculate = true;
									}
									break;
								case SyneLin.WsBase.Relation.ACCIDENTAL_MAXIMUM_AS_ONE_LG:
									if (loadCase.LoadType != LoadCaseType.Variable)
									{
										loadCase.LoadType = LoadCaseType.Variable;
										loadCase.Type = LoadCaseSubType.qhty;
										existsChange = true;
										forceRecalculate = true;
									}
									break;
								case SyneLin.WsBase.Relation.SNOW_AS_ONE1:
									if (loadCase.LoadType != LoadCaseType.Variable)
									{
										loadCase.LoadType = LoadCaseType.Variable;
										loadCase.Type = LoadCaseSubType.qhty;
										loadCase.Variable = VariableType.SnowAsOne;
										existsChange = true;
										forceRecalculate = true;
									}
									// Checked separately so that a case which was already Variable
									// is still switched to the SnowAsOne variable type.
									if (loadCase.Variable !=  VariableType.SnowAsOne)
									{										
										loadCase.Variable = VariableType.SnowAsOne;
										existsChange = true;
										forceRecalculate = true;
									}
									break;
							}

							if (existsChange)
							{
								loadCase.Modify();
							}

							IConstructionStage consTage = null;
							if (item.Phase != null && item.Phase.Id > 0 && constructionStages != null)
							{
								constructionStages.TryGetValue(item.Phase.Id, out consTage);
							}
							bool isSameConsTag = false;
							foreach (var st in constructionStages?.Values.Where(cs => cs.LoadCases.Contains(loadCase)) ?? [])
							{
								if (consTage == st)
								{
									isSameConsTag = true;
								}
								else
								{
									st.LoadCases.Remove(loadCase);
									st.Modify();
									existsChange = true;
								}
							}
							if (!isSameConsTag && consTage != null)
							{
								consTage.LoadCases.Add(loadCase);
								consTage.Modify();
								existsChange = true;
                                forceRecalculate = true;
                            }
							
							if (existsChange)
							{
								modifyLoadCases.Add(loadCase);
							}
						}
					}
				}
			}
		}

		{
            // The keys are copied with ToList because groups are removed during the loop. A group
            // is deleted only when no container kept its id, it is not a default group, and its
            // ExBridgeLoadRatingType equals the current mode, so groups of the other mode survive.
            foreach (var key in lgCont.GetElements().Keys.ToList())
            {
                if (!currentLG.Contains(key))
                    if (!lgCont.GetElements()[key].IsDefault && lgCont.GetElements()[key].ExBridgeLoadRatingType == isBridgeLoadRating)
                    {
                        // The delete notification is sent before Remove, while the group is still
                        // in the container.
                        if (callNotification)
                            structModel.ModelChanges.NotifyItemDelete(lgCont.GetElements()[key]);
                        lgCont.Remove(key);
                    }
            }
        }

        // The result class is refilled only when an item is selected, after groups were created
        // and deleted, so it sees the final set.
        if (selectedContainerItem != null)
        {
            var combiStorage = structModel.ContainerStorage.GetContainer<ICombiInput>();
            var resultClassContainer = structModel.ContainerStorage.GetContainer<IResultClass>();
            FillStandAloneResultClass(structModel, lcCont, combiStorage, resultClassContainer, selectedContainerItem, false, ref presentedResultClass, ref selectedContainerItem);
        }

        if (forceRecalculate)
        {
            ModifyCheckResult(serviceInputParam);
        }

        DebugLC_LG(structModel);
		// Add and change notifications come after all edits; delete notifications were already
		// sent in the clean-up pass.
		if (callNotification)
		{
            foreach(var item in newLoadGroups)
            {
                structModel.ModelChanges.NotifyItemAdd(item);
            }
            foreach (var item in modifyLoadGroups)
            {
                structModel.ModelChanges.NotifyItemChange(item);
            }
            foreach (var item in modifyLoadCases)
            {
                structModel.ModelChanges.NotifyItemChange(item);
            }
        }
		// The callback runs last, with a null sender and null arguments, once the model and the
		// notifications are complete.
		if (onCloseOKEditLoadGroup != null)
		{
			onCloseOKEditLoadGroup(null, null);
			onCloseOKEditLoadGroup = null;
		}
	}
}
