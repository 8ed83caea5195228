/*
 * Keeps the status bar's code, national annex and analysis type text in step with the Redux store.
 * The constructor subscribes to the store, and OnStateChanged copies values from each forwarded
 * state into the three properties. Each setter calls Notify with its property name so that
 * bindings refresh. GetNationalAnnex and GetAnalysisTypeInfoText turn project and setup data into
 * the text that is shown.
 */
using System;
using System.Reactive.Linq;
using PrideZa.Plugin;
using PrideZa.SMemberStore.States;
using PrideZa.Structure;
using Redux;

namespace PrideZa.SMember.ViewModels
{
	internal sealed class StatusBarViewModel : ReduxViewModelBase
	{
		private string code;

		private string nationalAnnex;

		private string analysisTypeInfoText;

		public string Code
		{
			get
			{
				return code;
			}
			set
			{
				code = value;
				Notify("Code");
			}
		}

		public string NationalAnnex
		{
			get
			{
				return nationalAnnex;
			}
			set
			{
				nationalAnnex = value;
				Notify("NationalAnnex");
			}
		}

		public string AnalysisTypeInfoText
		{
			get
			{
				return analysisTypeInfoText;
			}
			set
			{
				analysisTypeInfoText = value;
				Notify("AnalysisTypeInfoText");
			}
		}

		public StatusBarViewModel(IStore<SMemberState> store)
			: base(store, null)
		{
			// Anonymous types compare by member values, so a state is forwarded only when the
			// project or the setup project state differs from the last one seen.
			store.DistinctUntilChanged((SMemberState state) => new
			{
				state.Project,
				state.Setup.SetupProject.State
			}).Subscribe(OnStateChanged);
		}

		private void OnStateChanged(SMemberState state)
		{
			AppStateNotPersistent setup = state.Setup;
			// Outside the FileOpened exit state, the properties keep their previous values.
			if (setup != null && setup.ExitAddin == ExitAddinDialogState.FileOpened)
			{
				string nextCode = state.Project?.Setup?.Code.ToString();
				Code = nextCode;
				NationalAnnex = GetNationalAnnex(state.Project).ToString();
				AnalysisTypeInfoText = GetAnalysisTypeInfoText(state.Setup.SetupProject.State.AnalysisType);
			}
		}

		private GALVENO.Services.Setup.NationalAnnexCode GetNationalAnnex(SyneLin.IIdeaProject project)
		{
			if (project == null)
			{
				return GALVENO.Services.Setup.NationalAnnexCode.Standard;
			}
			// A Standard annex on the setup is replaced by the active code from the project data,
			// while a null project shows Standard.
			if (project.Setup.NationalAnnex == GALVENO.Services.Setup.NationalAnnexCode.Standard)
			{
				return (project.ProjectData.GettIProject().Data as CI.ProjectData.IProjectDataEc).ActiveEcCode;
			}
			return project.Setup.NationalAnnex;
		}

		private string GetAnalysisTypeInfoText(AnalysisModel.SolverAnalysisType type)
		{
			// Analysis types without a mapped text show an empty string.
			return type switch
			{
				AnalysisModel.SolverAnalysisType.Displacement => AnalysisTypeInfo.Displacement, 
				AnalysisModel.SolverAnalysisType.DisplacementGeometryNonLinear => AnalysisTypeInfo.DisplacementGeometryNonLinear, 
				AnalysisModel.SolverAnalysisType.DisplacementPlasticity => AnalysisTypeInfo.DisplacementPlasticity, 
				AnalysisModel.SolverAnalysisType.DisplacementGeometryNonLinearPlasticity => AnalysisTypeInfo.DisplacementGeometryNonLinearPlasticity, 
				_ => string.Empty, 
			};
		}
	}
}
