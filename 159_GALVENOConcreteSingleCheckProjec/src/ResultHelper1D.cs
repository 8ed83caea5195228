using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using GALVENO.Results;
using GALVENO.Services.Common;
using GALVENO.StructModel.Loading;

namespace GALVENO.Concrete.SingleCheckProject.Builder
{
	/// <summary>
	/// Reads the internal forces of 1D members: the members chosen (the selection) for the result
	/// classes chosen, through the reader of the solver's results location, into a results storage.
	/// It also carries what a time-dependent analysis gave (<see cref="CssTdaResults"/>,
	/// <see cref="TendonForces"/>), which a calculation of that kind hands to it.
	/// </summary>
	public class ResultHelper1D : IDisposable
	{
		private readonly IServiceInputParam serviceInputParam;

		private readonly ResultsSettings resultsSettings;

		private CalculationType? calculationType;

		private IGeneralResultsReader openReader;

		public ResultHelper1D(IServiceInputParam serviceInputParam, InternalForceDirection direction)
			: this(serviceInputParam, direction, InternalForcesSolverDimensional.D1)
		{
		}

		public ResultHelper1D(IServiceInputParam serviceInputParam, InternalForceDirection direction, InternalForcesSolverDimensional dimensional)
		{
			this.serviceInputParam = serviceInputParam;
			this.resultsSettings = new ResultsSettings
			{
				TypeResults = TypeResults.Force,
				ResultsSettingsGlobal = new ResultsSettingsGlobal(),
			};
			this.resultsSettings.ResultsSettingsGlobal.InternalForcesSettings.InternalForceDirection = direction;
			this.resultsSettings.ResultsSettingsGlobal.InternalForcesSettings.InternalForcesSolverDimensional = dimensional;
			this.ResultStorage = new global::GALVENO.Results.ResultsStorage();
			this.DangerousCombiSetup = new DangerousCombiSetup();
		}

		/// <summary>The forces read for the selection, by member.</summary>
		public global::GALVENO.Results.ResultsStorage ResultStorage { get; }

		/// <summary>What is read: the forces, in the helper's axes, of the selection for the result classes chosen.</summary>
		public IResultsSettings ResultsSettings => this.resultsSettings;

		public IDangerousCombiSetup DangerousCombiSetup { get; }

		/// <summary>The members whose results are read.</summary>
		public IEnumerable<IModelItem> Selection => this.resultsSettings.SelectionItemList.List;

		/// <summary>The cross-section phase last read (0: the whole section).</summary>
		public int Phase { get; private set; }

		/// <summary>The results of the time-dependent analysis; null where none was run.</summary>
		public ICssTdaResults CssTdaResults { get; set; }

		/// <summary>The tendons' forces by stage; null where no analysis gave them.</summary>
		public ITendonForces TendonForces { get; set; }

		/// <summary>
		/// How the results were worked out: as set, else TDA where the time-dependent analysis'
		/// results are there, else Standard.
		/// </summary>
		public CalculationType CalculationType
		{
			get => this.calculationType ?? (this.CssTdaResults != null ? CalculationType.TDA : CalculationType.Standard);
			set => this.calculationType = value;
		}

		public void ClearAllFromSelection()
		{
			this.resultsSettings.SelectionItemList.ClearUI(true);
		}

		public void AddMemberIntoSeletion(IModelItem member)
		{
			this.resultsSettings.SelectionItemList.AddItemToSelectionUI(member);
		}

		public void AddItemsIntoSelection(IEnumerable<IModelItem> items)
		{
			foreach (var item in items)
			{
				this.resultsSettings.SelectionItemList.AddItemToSelectionUI(item);
			}
		}

		/// <summary>The selection becomes the entities given.</summary>
		public void SetSaPgEntities(IEnumerable<IModelItem> entities)
		{
			this.ClearAllFromSelection();
			this.AddItemsIntoSelection(entities);
		}

		/// <summary>
		/// The results are read for the load cases and combinations of these classes: one class
		/// as it is, several as one class holding all their items.
		/// </summary>
		public void SelectLCs(IEnumerable<IResultClass> resultClasses)
		{
			var classes = resultClasses.Where(rc => rc != null).ToList();
			IModelItem selected = null;
			if (classes.Count == 1)
			{
				selected = classes[0];
			}
			else if (classes.Count > 1)
			{
				var joined = new ResultClass { TypeResultClass = classes[0].TypeResultClass };
				foreach (var item in classes.SelectMany(rc => rc.Items).Distinct())
				{
					joined.Items.Add(item);
				}

				selected = joined;
			}

			this.resultsSettings.ResultsSettingsGlobal.TypeLoadEvaluation.SelectedCLCCForCalculation = selected;
		}

		/// <summary>
		/// Reads the selection's forces into the storage, afresh, from the reader of the solver's
		/// location of forces; nothing is read where the project has no such location.
		/// </summary>
		public void ReadResults(int phase)
		{
			this.Phase = phase;
			this.ResultStorage.Clear();
			if (!this.Selection.Any())
			{
				return;
			}

			var resultManager = this.serviceInputParam?.ProjectResultManager;
			var location = resultManager?.GetFirstSolverResultManager()?.GetResultsLocation(TypeResults.Force);
			if (location?.Reader == null)
			{
				return;
			}

			var analysisModel = this.serviceInputParam.AnalysisModel;
			if (analysisModel == null && location.AnalysisModelDescriptorData != null)
			{
				analysisModel = resultManager.GetAnalysisModel(location.AnalysisModelDescriptorData);
			}

			this.openReader = location.Reader;
			this.openReader.ResultSettings = this.resultsSettings;
			this.openReader.ReadResults(this.ResultStorage, this.serviceInputParam.StructuralModel, analysisModel, location);
		}

		public void ClearResult()
		{
			this.ResultStorage.Clear();
		}

		/// <summary>Lets the reader go and forgets the results and the selection.</summary>
		public void Close()
		{
			this.openReader?.OnClose();
			this.openReader = null;
			this.ClearResult();
			this.ClearAllFromSelection();
		}

		public void Dispose()
		{
			this.Close();
		}
	}
}
