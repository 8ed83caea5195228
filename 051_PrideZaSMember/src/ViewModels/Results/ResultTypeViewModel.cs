/*
 * Holds the view models for the results panel. ResultTypeViewModel pairs a header and a data view
 * model with an optional analysis type, and a shared NotCalculated instance stands for results
 * that are missing. StabilityViewModel lists eigen values together with the imperfection value of
 * each shape. It keeps its selection in line with the current load case and section from the
 * drawing options on Refresh. When the user picks a row, it dispatches the drawing-settings change
 * and the eigen-shape selection as a single batch.
 */
using Prism.Services.Dialogs;
using System.Diagnostics;
using GALVENO;
using GALVENO.UI.Common.Mvvm;
using AnalysisModel;
using PrideZa.SMemberStore.States;
using Redux;
using System.Collections.Generic;
using System.Linq;
using GALVENO.UI.Services.Concrete.Results;
using PrideZa.Structure.Results;
using PrideZa.Structure.Presentation;
using PrideZa.Structure.Presentation.ResultsData;
using GALVENO.StructModel.Loading;
using PrideZa.Structure;
using CI.StructuralElements;

namespace PrideZa.SMember.ViewModels.Results
{    
    [DebuggerDisplay("{AnalysisType}")]
    public class ResultTypeViewModel : ViewModelBase
    {
        /// <summary>
        /// Used only by NotCalculated, so that instance has a null AnalysisType.
        /// </summary>
        private ResultTypeViewModel() : base(null) { }

        public ResultTypeViewModel(SolverAnalysisType analysisType) : base(null)
        {
            AnalysisType = analysisType;
        }

        public string Header { get => header; set { SetProperty(ref header, value); } }
        public ResultItemsViewModel Data { get => data; set => SetProperty(ref data, value); }
        public object Results { get; set; }
        private string header;
        private ResultItemsViewModel data;
        public SolverAnalysisType? AnalysisType { get; }

        /// <summary>
        /// A single static instance is shared by every caller.
        /// </summary>
        public static ResultTypeViewModel NotCalculated { get; } = new ResultTypeViewModel()
        {
            Header = SMemberLanguageStrings.SMemberAnalysisTypeViewModel_ResultsNotCalculatedHeader,
            Data = new NotCalculatedViewModel()
        };
    }

    class NotCalculatedViewModel : ResultItemsViewModel
    {
        public NotCalculatedViewModel()
            : base()
        { }
    }

    /// <summary>
    /// Rows come from the stability results, and each imperfection value is taken from the
    /// project's desired load cases.
    /// </summary>
    class StabilityViewModel : ResultItemsViewModel<EigenImperfectionViewModel>
    {
        private readonly IStore<SMemberState> store;

        public StabilityViewModel(IStore<SMemberState> store, StabilityAnalysisResults results)
        {
            this.store = store;
            var loadCases = store.GetState().GetProject().DesiredLoadCases;
            var coll = CreateEigenImperfectionCollection(results, loadCases).ToList();
            DataCollection = GetDataCollection(coll);
            // The first row is set through the field, not through a property.
            selectedItem = coll.FirstOrDefault();
        }

        internal override void Refresh(object parameter)
        {
            var loadCaseId = 0;
            var shapeId = 0;
            // The base refresh runs first, and then the selection is checked against the load case
            // and section now held in the drawing options.
            base.Refresh(parameter);
            var state = store.GetState();
            loadCaseId = state.Config.GetDrawingOptions().CurrentLoadCase;
            shapeId = state.Config.GetDrawingOptions().CurrentSection;

            if (selectedItem != null)
            {
                // The current position moves only when the selected row differs from the
                // configured pair; the new index is that of the first row matching both the load
                // case id and the shape id.
                if (selectedItem.EigenValue.LoadCaseId != loadCaseId || selectedItem.EigenValue.ShapeId != shapeId)
                {
                    var oldLcIndex = DataCollection.SourceCollection.Cast<EigenImperfectionViewModel>().ToList().FirstIndexOf(val => val.EigenValue.LoadCaseId == loadCaseId && val.EigenValue.ShapeId == shapeId);
                    DataCollection.MoveCurrentToPosition(oldLcIndex);
                }
            }
        }

        protected override void OnSelectedItemChanged(EigenImperfectionViewModel oldItem, EigenImperfectionViewModel newItem)
        {
            // A null new item, as when the selection is cleared, dispatches nothing.
            if (newItem == null)
            {
                return;
            }

            var state = store.GetState();
            var drawingSettings = state.Config.GetDrawingOptions().ConcreteDrawingSettings;
            // Copies the current drawing flags and forces ShowResults on.
            var editorConfig = new ConcreteDrawingSettings
            {
                ShowCrackWidths = drawingSettings.ShowCrackWidths,
                DisplacementsPanelSectionId = drawingSettings.DisplacementsPanelSectionId,
                ShowResults = true,
                ShowStrains = drawingSettings.ShowStrains,
                ShowStrainNumbers = drawingSettings.ShowStrainNumbers,
                ShowStressLabels = drawingSettings.ShowStressLabels
            };
            // The settings change and the eigen-shape selection are dispatched together as one
            // batch.
            store.Dispatch(new ConfigChangedAction(editorConfig).ToBatch().With(new SelectEigenShapeAction(newItem.EigenValue.LoadCaseId, newItem.EigenValue.ShapeId)));
        }

        /// <summary>
        /// Returns a deferred sequence, which the constructor turns into a list once, so the
        /// lookups run a single time.
        /// </summary>
        private IEnumerable<EigenImperfectionViewModel> CreateEigenImperfectionCollection(StabilityAnalysisResults results, IList<IStructureLoadCase> loadCases)
        {
            // Load-case ids are mapped to names so the eigen-value data can label each case.
            var loadCaseNames = loadCases.ToDictionary(lc => lc.Id, lc => lc.Name);
            var eigenValueData = results.GetEigenValueData(loadCaseNames).Select(eigenValue =>
            {
                // The value comes from the first imperfection of the eigen value's load case.
                // ShapeId counts from one, so shape 3 reads the third value, at index 2.
                var imperfectionValue = loadCases
                                            .FirstOrDefault(lc => lc.Id == eigenValue.LoadCaseId)
                                            .Imperfections
                                            .FirstOrDefault()
                                            .Values
                                            .ElementAt(eigenValue.ShapeId - 1)
                                            .Value;
                return new EigenImperfectionViewModel(store, eigenValue, imperfectionValue);
            });
            return eigenValueData;
        }
    }
}
