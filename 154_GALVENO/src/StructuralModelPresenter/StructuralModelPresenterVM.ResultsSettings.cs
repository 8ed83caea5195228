/*
 * Exposes the results display settings (scene type, fatigue type, internal force and deformation
 * directions) as bindable properties that read and write the shared ResultsSettingsGlobal object,
 * and routes result commands to service providers. Each setter acts only on a real change: it
 * stores the value, usually reruns the last command through UpdateButtonState, then raises its
 * notification. GetServiceAccToName and GetServiceAccToName2 map a command to a results provider,
 * and PrepareServisDocManStartCheck drives that provider through PrepareData, RunStart,
 * TransferResults and ActivateRibbon in that order.
 */
using CI.BasicTypes;
using CI.Common;
using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;
using GALVENO.Graph2D;
using GALVENO.HandlerBase;
using CI.Presentation2D;
using GALVENO.Results;
using CI.ResultsServices;
using CI.SceneDrw2D;
using GALVENO.Services.Common;
using GALVENO.Services.Common.ServiceOne;
using GALVENO.Services.Common.ServiceOne.Controller;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using CI.StructuralElements;
using GALVENO.StructuralModelPresenterGUI.Commands;
using GALVENO.UI.Common.Commands;
using SyneLin.WsBase;
using SyneLin.WsCommon;
using SyneLin.WsResources;
using ServiceDocMan;
using StructuralModelTools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Unity;

namespace GALVENO.StructuralModelPresenter
{
	public partial class StructuralModelPresenterVM : NotifyPropertyChangedImpl, IHandlerController, IDisposable, I3DSceneCommandContext
	{
		/// <summary>
		/// Visible only when the 3D scene is active and ResultsExtreme is All; it reads the field
		/// resultsSettingsGlobal directly, so that object must already be set.
		/// </summary>
		public Visibility Type2DScene3DSceneAndSectinoExtreme
		{
			get
			{
				if (Type2DScene3DScene == Type2DScene3DScene.Scene3D && resultsSettingsGlobal.ResultsExtreme == ResultsExtreme.All)
				{
					return Visibility.Visible;
				}
				return Visibility.Collapsed;
			}
		}

		public Visibility SectionExtreme2D3D
		{
			get
			{
				if (Type2DScene3DScene == Type2DScene3DScene.Scene3D)
				{
					return Visibility.Visible;
				}
				return Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Mirror of SectionExtreme2D3D: visible for any scene type other than Scene3D.
		/// </summary>
		public Visibility SectionExtreme2D3DInv
		{
			get
			{
				if (Type2DScene3DScene == Type2DScene3DScene.Scene3D)
				{
					return Visibility.Collapsed;
				}
				return Visibility.Visible;
			}
		}

		public TypeCalcFatigue TypeCalcFatigue
		{
			get
			{
				return ResultsSettingsGlobal.TypeCalcFatigue;
			}
			set
			{
				if (value != ResultsSettingsGlobal.TypeCalcFatigue)
				{
					ResultsSettingsGlobal.TypeCalcFatigue = value;
					// Reruns the last command so the shown results use the new fatigue type.
					UpdateButtonState(lastCommand, true);
					OnPropertyChanged(Messages.VMpropertyTypeCalcFatigue);
				}
			}
		}

		public Type2DScene3DScene Type2DScene3DScene
		{
			get
			{
				return ResultsSettingsGlobal.Type2DScene3DScene;
			}
			set
			{
				if (value != ResultsSettingsGlobal.Type2DScene3DScene)
				{
					ResultsSettingsGlobal.Type2DScene3DScene = value;
					// The backing field is assigned rather than the property, so the change is
					// announced only by the VMpropertyCheckResultsSettings notification at the end
					// of this setter.
					if (CheckResultsSettings == CheckResultsSettings.UltimateLimitState || CheckResultsSettings == CheckResultsSettings.Both)
					{
						checkResultsSettings = CheckResultsSettings.RibbonDefault;
					}
					string text = lastResultsCommand;
					FindResource(text);
					// Setting None and then restoring the saved state gives the ribbon two
					// changes, so anything that reacts to a state change runs for the new scene
					// type while the ribbon ends in its previous state.
					RibbonState ribbonState = Ribbon.RibbonState;
					Ribbon.RibbonState = RibbonState.None;
					Ribbon.RibbonState = ribbonState;
					// All is offered only in 3D, so switching to 2D with All and Neg moves
					// ResultsExtreme to Section with Neg kept; in every other case the last
					// command is rerun directly.
					if (ResultsSettingsGlobal.Type2DScene3DScene == Type2DScene3DScene.Scene2D && ResultsExtreme == ResultsExtreme.All && SectionExtreme == SectionExtreme.Neg)
					{
						SectionExtreme = SectionExtreme.Neg;
						ResultsExtreme = ResultsExtreme.Section;
					}
					else
					{
						UpdateButtonState(lastCommand, true);
					}
					OnPropertyChanged(Messages.VMpropertyType2DScene3DScene);
					// Dependent visibility and settings properties are notified because they read
					// the scene type.
					OnPropertyChanged(Messages.VMpropertyType2DScene3DSceneAndSectinoExtreme);
					OnPropertyChanged(Messages.VMpropertyCheckResultsSettings);
					OnPropertyChanged(Messages.VMpropertyResultTransparency);
				}
			}
		}

		public InternalForcesSolverDimensional InternalForcesSolverDimensional
		{
			get
			{
				return ResultsSettingsGlobal.Member1DInternalForces.InternalForcesSolverDimensional;
			}
			set
			{
				if (value != ResultsSettingsGlobal.Member1DInternalForces.InternalForcesSolverDimensional)
				{
					ResultsSettingsGlobal.Member1DInternalForces.InternalForcesSolverDimensional = value;
					// The button is refreshed only while internal forces are the active command;
					// otherwise the new direction just takes effect the next time that command
					// runs.
					if (lastCommand == NavigatorCommands.Member1DInternalForces)
					{
						UpdateButtonState(NavigatorCommands.Member1DInternalForces, true);
					}
					OnPropertyChanged(Messages.VMpropertyInternalForcesSolverDimensional);
				}
			}
		}

		public InternalForceDirection InternalForceDirection
		{
			get
			{
				return ResultsSettingsGlobal.Member1DInternalForces.InternalForceDirection;
			}
			set
			{
				if (value != ResultsSettingsGlobal.Member1DInternalForces.InternalForceDirection)
				{
					ResultsSettingsGlobal.Member1DInternalForces.InternalForceDirection = value;
					if (lastCommand == NavigatorCommands.Member1DInternalForces)
					{
						UpdateButtonState(lastCommand, true);
					}
					OnPropertyChanged(Messages.VMpropertyInternalForceDirection);
				}
			}
		}

		public DeformationDirection DeformationDirection
		{
			get
			{
				return ResultsSettingsGlobal.DeformationDirection;
			}
			set
			{
				if (value != ResultsSettingsGlobal.DeformationDirection)
				{
					ResultsSettingsGlobal.DeformationDirection = value;
					// As with internal forces, only an active deformation command is rerun.
					if (lastCommand == NavigatorCommands.Member1DDeformationAction)
					{
						UpdateButtonState(NavigatorCommands.Member1DDeformationAction, true);
					}
					OnPropertyChanged(Messages.VMpropertyDeformationDirection);
				}
			}
		}

		public ResultsSettingsGlobal ResultsSettingsGlobal
		{
			get
			{
				return resultsSettingsGlobal;
			}
			set
			{
				if (resultsSettingsGlobal != value)
				{
					// Only VMpropertyResultSettings is raised; the wrapper properties above read
					// through the new object but are not notified here.
					resultsSettingsGlobal = value;
					OnPropertyChanged(Messages.VMpropertyResultSettings);
				}
			}
		}

		private void UpdateResultsSettings(object obj)
		{
			// Convert.ToString turns null into an empty string, which has no dot-separated parts,
			// so nothing is stored.
			string text = Convert.ToString(obj);
			// The text is remembered as lastResultsCommand only if it is non-empty between dots
			// and FindResource finds a resource for it.
			if (text.Split(new char[1] { '.' }, StringSplitOptions.RemoveEmptyEntries).Any() && FindResource(text) != null)
			{
				lastResultsCommand = text;
			}
		}

		private ServiceProviderBase GetServiceAccToName(NavigatorCommands? command)
		{
			// A null command and any command not listed below both give null.
			if (!command.HasValue)
			{
				return null;
			}
			switch (command.Value)
			{
			case NavigatorCommands.Member1DDeformationAction:
			case NavigatorCommands.Member1DInternalForces:
			case NavigatorCommands.CheckConcreteMember:
				return serviceProviderResults;
			case NavigatorCommands.Member2DInternalForces:
			case NavigatorCommands.Member2DDeformation:
			case NavigatorCommands.CheckConcretePlate:
				return serviceProviderResults2D;
			default:
				return null;
			}
		}

		public ServiceProviderBase GetServiceAccToName2(string command)
		{
			if (command == null)
			{
				return null;
			}
			// Only the text before the first dot is matched, or before the second dot for
			// Design, CSNonLinear and Check commands.
			string[] parts = command.Split(new char[1] { '.' }, StringSplitOptions.RemoveEmptyEntries);
			string text = parts.Length > 1 && (parts[0] == "Design" || parts[0] == "CSNonLinear" || parts[0] == "Check") ? parts[0] + "." + parts[1] : parts[0];
			// Example: "Check.ConcreteMember.Uy" becomes "Check.ConcreteMember" and maps to
			// serviceProviderResults, "Plate_2-InternalForces.Mx" becomes "Plate_2-InternalForces"
			// and maps to serviceProviderResults2D, and a lone "Design" stays "Design" and gives
			// null.
			switch (text)
			{
			case "Design.Plate_1-Stresses":
			case "CSNonLinear.ConcreteMemb":
			case "Check.ConcreteMember":
			case "Member_1-InternalForces":
				return serviceProviderResults;
			case "Plate_2-InternalForces":
			case "CSNonLinear.Member_1":
				return serviceProviderResults2D;
			case "Check.ConcretePlateStress":
				return serviceProviderCheck;
			default:
				return null;
			}
		}

		/// <summary>
		/// A null parameter returns without running anything; serviceProvider is dereferenced
		/// without a check, so it must not be null.
		/// </summary>
		public void PrepareServisDocManStartCheck(string parameter, ServiceProviderBase serviceProvider)
		{
			if (parameter == null)
			{
				return;
			}
			IList<IModelItem> memberItems = GetMemberItems(parameter);
			// The system length provider is resolved from the Unity container on every call and
			// passed to the provider inside the settings.
			ISystemLengthProvider service = container.Resolve<ISystemLengthProvider>();
			ResultsServiceSettings resultsServiceSettings = new ResultsServiceSettings();
			resultsServiceSettings.StructModel = StructModel;
			resultsServiceSettings.ProjectData = serviceInputParam.ProjectData;
			resultsServiceSettings.ServiceInputParam = serviceInputParam;
			resultsServiceSettings.SystemLengthProvider = service;
			resultsServiceSettings.CheckResultsSettings = CheckResultsSettings;
			IResultsServiceSettings serviceSettings = resultsServiceSettings;
			serviceProvider.PrepareData(ResultsSettingsGlobal, parameter, serviceSettings);
			ICheckMember checkMember = CheckMember;
			// For the ultimate limit state check alone the run gets no check member; both other
			// settings pass CheckMember.
			if (CheckResultsSettings == CheckResultsSettings.UltimateLimitState)
			{
				checkMember = null;
			}
			// Results are run and then transferred into StructModel for the same parameter, and
			// only after that is the provider's ribbon activated.
			serviceProvider.RunStart(resultClassProvider, memberItems, checkMember);
			serviceProvider.TransferResults(StructModel, parameter);
			serviceProvider.ActivateRibbon();
		}
	}
}
