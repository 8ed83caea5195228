namespace PrideZa.SMember.ViewModels.Results.Concrete
{
	using Redux;
	using PrideZa.Structure.Presentation;
	using PrideZa.SMember.UI.WPFGLViewer;
	using PrideZa.Structure.Results;
	using PrideZa.SMemberStore.States;
	using PrideZa.SMemberStore.Actions;
	using EyeshotTools;
	using PrideZa.Structure.Materials;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Input;
	using GALVENO;
	using GALVENO.StructModel.Structure;
	using PrideZa.SMember.ViewModels.Results.Concrete;
	using ViewModels.Results.General;
	using GALVENO.UI.Common;
	using Mprl;

	/// <summary>
	/// Table with SummaryNLA results view model.
	/// </summary>
	/// <seealso cref="ResultItemsViewModel&lt;SummaryNLAResultTableData&gt;" />
	internal class SummaryNLAResultsViewModel : ResultItemsViewModel<SummaryNLAResultTableData>
	{
		readonly IStore<PrideZa.SMemberStore.States.SMemberState> store;

		/// <summary>
		/// Initializes a new instance of the <see cref="SummaryNLAResultsViewModel"/> class.
		/// </summary>
		/// <param name="store">The store.</param>
		/// <param name="concreteResults">The <see cref="ConcreteResults"/> results.</param>
		/// <param name="realMembers">The task result.</param>
		/// <param name="selectedSectionId">The selected section identifier.</param>
		/// <param name="selectedLoadCaseId">The selected load case identifier.</param>
		/// <param name="header">The header.</param>
		public SummaryNLAResultsViewModel(IStore<PrideZa.SMemberStore.States.SMemberState> store, Dictionary<int, ConcreteResults> concreteResults,
			IList<IDesignMemberInSubStructure> realMembers, int selectedSectionId, int selectedLoadCaseId, string header)
		{
			this.store = store;
			this.Header = header;
			var results = this.GetSummaryNLAResultsCollection(concreteResults, realMembers, selectedLoadCaseId);
			this.ResultItems = new ResultTableCollection<SummaryNLAResultTableData>(results);

			// Row ids are not positions in the table, so the index of the row whose id matches the
			// selected section is looked up before moving the current item to it.
			var indexOfAcutalIndex = ResultItems.SourceCollection.Cast<SummaryNLAResultTableData>().ToList().FirstIndexOf(i => i.Id == selectedSectionId);
			ResultItems.MoveCurrentToPosition(indexOfAcutalIndex);
		}

		/// <summary>
		/// Gets a value indicating whether this <see cref="SummaryNLAResultsViewModel" /> is expanded.
		/// </summary>
		/// <value>
		/// <c>true</c> if expanded; otherwise, <c>false</c>.
		/// </value>
		public bool ExpandTable { get; internal set; }

		/// <summary>
		/// Gets the header.
		/// </summary>
		/// <value>
		/// The header describing the <see cref="SummaryNLAResultsViewModel"/>.
		/// </value>
		public string Header { get; internal set; }

		#region Methods

		/// <summary>
		/// Gets the SummaryNLA collection.
		/// </summary>
		/// <param name="concreteResults">The <see cref="ConcreteResults"/> results.</param>
		/// <param name="realMembers">The task result.</param>
		/// <param name="selectedLoadCaseId">The selected load case identifier.</param>
		/// <returns></returns>
		private List<SummaryNLAResultTableData> GetSummaryNLAResultsCollection(Dictionary<int, ConcreteResults> concreteResults,
			IList<IDesignMemberInSubStructure> realMembers, int selectedLoadCaseId)
		{
			var data = new List<SummaryNLAResultTableData>();
			// FirstOrDefault on a dictionary yields a default pair when the load case id is
			// absent, so result is null in that case and the loop below dereferences it.
			var result = concreteResults.FirstOrDefault(item => item.Key == selectedLoadCaseId).Value;

			// Ids start at 1 and each element takes two consecutive ids (its first and last
			// cross-section), so the ids run 1,2 then 3,4 and so on across all members.
			int sectionIterator = 1;
			// Accumulated length of all elements already processed, so positions continue along
			// the whole chain rather than restarting per element or member.
			double sectionBegin = 0;

			foreach (var linesResults in result.ElementResults)
			{
				var line = linesResults.Key;
				var memberName = CommonMethods.GetMemberName(realMembers, line);

				for (int i = 0; i < linesResults.Value.Count; i++)
				{
					var elementResult = linesResults.Value.ElementAt(i);
					var outputData = GetElementSections(elementResult, sectionBegin, memberName, sectionIterator);
					if (outputData != null)
					{
						data.AddRange(outputData);
					}

					// update iterator values
					double memberLength = elementResult.MaxPosition - elementResult.MinPosition;
					sectionBegin += memberLength;
					sectionIterator += 2;
				}
			}

			return data;
		}

		/// <summary>
		/// Gets the element results.
		/// </summary>
		/// <param name="section">The section.</param>
		/// <param name="sectionBegin">The section begin.</param>
		/// <param name="memberName">Name of the member.</param>
		/// <param name="sectionIterator">The section iterator.</param>
		/// <returns></returns>
		private IList<SummaryNLAResultTableData> GetElementSections(Element1DResult section, double sectionBegin, string memberName, int sectionIterator)
		{
			// Cross-section positions are taken as fractions of the element length; for example,
			// an element from 2.0 to 5.0 with a section at 0.5 placed after 4.0 of earlier
			// elements gives 4.0 + 3.0 * 0.5 = 5.5.
			var memberLength = section.MaxPosition - section.MinPosition;
			var cssResultBegin = section.CssResults.FirstOrDefault();
			// An element without cross-section results adds no rows; the caller still advances
			// position and ids for it.
			if (cssResultBegin == null) return null;

			var sectionBeginPosition = sectionBegin + (cssResultBegin != null ? memberLength * cssResultBegin.Position : 0);
			var sectionNearRatio = cssResultBegin != null ? cssResultBegin.GetCheckValue(CheckValueType.B, true) : 0;
			var resultNearVM = cssResultBegin != null ? cssResultBegin.GetResultValue() : null;
			float sectionNearMNRatio = 0;
			resultNearVM?.GetMNCheckValue(CheckValueType.B, out sectionNearMNRatio);
			// The MN check value is used unless it matches the B check value within 0.0001, in
			// which case the B value is kept.
			double sectionNearRatioMax = CompareFuze.CheckIfEqual(sectionNearRatio, sectionNearMNRatio, 0.0001) ? sectionNearRatio : sectionNearMNRatio;

			SummaryNLAResultTableData element1 = new SummaryNLAResultTableData();
			element1.Label = cssResultBegin.Label;
			element1.Member = memberName;
			element1.Position = sectionBeginPosition;
			element1.UC = sectionNearRatioMax;
			element1.State = ResultHelpers.GetResultState(sectionNearRatioMax);
			element1.Id = sectionIterator;

			// With a single cross-section result the first and last are the same object, so two
			// rows with the same values but different ids are produced.
			var cssResultEnd = section.CssResults.LastOrDefault();
			var sectionEndPosition = sectionBegin + (cssResultEnd != null ? memberLength * cssResultEnd.Position : 0);
			var sectionFarRatio = cssResultEnd != null ? cssResultEnd.GetCheckValue(CheckValueType.B, true) : 0;
			var resultFarVM = cssResultEnd != null ? cssResultEnd.GetResultValue() : null;
			float sectionFarMNRatio = 0;
			resultFarVM?.GetMNCheckValue(CheckValueType.B, out sectionFarMNRatio);
			// Same choice as for the near end: the MN value wins unless both agree within 0.0001.
			double sectionFarRatioMax = CompareFuze.CheckIfEqual(sectionFarRatio, sectionFarMNRatio, 0.0001) ? sectionFarRatio : sectionFarMNRatio;

			SummaryNLAResultTableData element2 = new SummaryNLAResultTableData();
			element2.Label = cssResultEnd?.Label;
			element2.Member = memberName;
			element2.Position = sectionEndPosition;
			element2.UC = sectionFarRatioMax;
			element2.State = ResultHelpers.GetResultState(sectionFarRatioMax);
			element2.Id = sectionIterator + 1;

			List<SummaryNLAResultTableData> outputData = new List<SummaryNLAResultTableData>();
			outputData.Add(element1);
			outputData.Add(element2);

			return outputData;
		}
		#endregion

		/// <summary>
		/// Called when the selected item is changed.
		/// </summary>
		/// <param name="oldItem">The old item.</param>
		/// <param name="newItem">The new item.</param>
		protected override void OnSelectedItemChanged(SummaryNLAResultTableData oldItem, SummaryNLAResultTableData newItem)
		{
			// Get custom context from the store
			var justPersonalOptions = this.store.State.UIOptions.PersonalOptions.ConcreteDrawingSettings;

			// Only dispatch when the drawn section actually changes; DisplayMode holds the
			// selected row id, so reselecting the shown row sends no action.
			if (newItem != null && justPersonalOptions.DisplayMode != newItem.Id)
			{
				// Overwrite properties
				ConcreteDrawingSettings newResultsOptions = new ConcreteDrawingSettings();
				newResultsOptions.IsVisibleConcrete = justPersonalOptions.IsVisibleConcrete;
				newResultsOptions.DisplayMode = newItem.Id;
				// Longitudinal rebar is always switched on when a row is selected, regardless of
				// the previous setting.
				newResultsOptions.IsVisibleLongitudinalRebar = true;
				newResultsOptions.ConcreteTransparency = justPersonalOptions.ConcreteTransparency;
				newResultsOptions.DisplayPrefabs = justPersonalOptions.DisplayPrefabs;
				newResultsOptions.ColorSchema = justPersonalOptions.ColorSchema;

				store.PassAction(new SetConcreteDrawingSettingsAction(newResultsOptions));
			}
		}
	}
}
