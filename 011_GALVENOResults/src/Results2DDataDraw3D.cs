/*
 * Holds the 2D structural element, analysis model, results data and results settings passed to the
 * constructor, as settable properties. The class derives from ElementBase and is exposed through
 * IResults2DDataDraw3D, and the constructor stores the references without checks.
 */
using AnalysisModel;
using CI.DataModel;
using GALVENO.StructModel.Structure;

namespace GALVENO.Results {
	public class Results2DDataDraw3D: ElementBase, IResults2DDataDraw3D {
        public IAnalysisModel AnalysisModel { get; set; }
        public IElement2D StructElement2D { get; set; }
        public GALVENO.Results.Presenter.IResultsData Results { get; set; }
        public IResultsSettings ResultsSettings { get; set; }

        public Results2DDataDraw3D(GALVENO.StructModel.Structure.IElement2D structElement2D, IAnalysisModel analysisModel, Results.Presenter.IResultsData results, IResultsSettings resultsSettings) {
            this.StructElement2D = structElement2D;
            this.AnalysisModel = analysisModel;

            this.Results = results;
            this.ResultsSettings = resultsSettings;
        }
    }
}
