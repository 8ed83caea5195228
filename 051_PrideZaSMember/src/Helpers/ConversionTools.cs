/*
 * Copies presentation and check settings from SMember's drawing and results setups onto the
 * connection modeler's setup objects. Most values are copied straight across, but a few are
 * derived or copied only under conditions. Any target field these methods skip keeps whatever it
 * already held.
 */
using GALVENO;
using ConModeler.ConnectionPlugIn;
using PrideZa.Structure;
using PrideZa.Structure.Presentation;

namespace PrideZa.SMember.Helpers
{
    /// <summary>
    /// Class provides support for importing old view and checks settings
    /// </summary>
    public static class ConversionTools
    {
        /// <summary>
        /// Copies drawing setup 
        /// </summary>
        /// <param name="drawingSetup">SMember drawing setup</param>
        /// <param name="resultsDrawingSetup"></param>
        /// <param name="target">InConModeler data</param>
        public static void SynchronizeDrawingSetup(PrideZa.SMemberStore.States.DrawingSetup drawingSetup, ResultsDrawingSetup resultsDrawingSetup, ConnectionDrawingSetup target)
        {
            target.DeformationScale = resultsDrawingSetup.DeformationScale;
            target.ForceScale = resultsDrawingSetup.ForceScale;
            target.ShowUls = drawingSetup.ShowUls;
            target.LabelsVisibility = drawingSetup.LabelsVisibility;
            target.ShowSls = drawingSetup.ShowSls;
            target.ShowAxes = resultsDrawingSetup.ShowAxes;
            target.ResultsType = resultsDrawingSetup.ResultsType;
            target.RenderingMode = drawingSetup.RenderingMode;
            target.SelectedLoadCaseId = resultsDrawingSetup.SelectedLoadCaseId;
            target.SetupAnalysisType = resultsDrawingSetup.SetupAnalysisType;

            // The node or element choice follows the target's own SelectedPresentation, so target
            // must already have it set. NodeResults gives Nodes, and any other presentation gives
            // Elements.
            if (target.SelectedPresentation == eSelectedPresentation.NodeResults)
            {
                target.ResultNodesElements = eResultNodesElements.Nodes;
            }
            else
            {
                target.ResultNodesElements = eResultNodesElements.Elements;
            }

            // When ShowForces is false, ForceSettings is not touched and the target keeps its
            // previous force settings.
            if (drawingSetup.ShowForces)
            {
                target.ForceSettings = drawingSetup.ForceSettings;
            }

            var analysisType = resultsDrawingSetup.SetupAnalysisType;
            // Transparency is set only for Nonlinear or NonlinearLongTerm analyses whose concrete
            // result level is Detailed. It becomes Transparent when a results type is shown and
            // Opaque for ResultsType.None. In every other case the target's transparency stays
            // unchanged.
            if (analysisType.SolverAnalysisType == AnalysisModel.SolverAnalysisType.Nonlinear || resultsDrawingSetup.SetupAnalysisType.SolverAnalysisType == AnalysisModel.SolverAnalysisType.NonlinearLongTerm)
            {
                if (resultsDrawingSetup.ConcreteDrawingSettings.ResultLevel == ResultsLevel.Detailed)
                {
                    if (resultsDrawingSetup.ResultsType != ResultsType.None)
                    {
                        target.Transparency = eConnectionTransparency.Transparent;
                    }
                    else
                    {
                        target.Transparency = eConnectionTransparency.Opaque;
                    }
                }
            }
        }

        /// <summary>
        /// Copies checks setup 
        /// </summary>
        /// <param name="resultsDrawingSetup"></param>
        /// <param name="target">InConModeler data</param>
        public static void SynchronizeCheckSetup(ResultsDrawingSetup resultsDrawingSetup, CheckSetupData target)
        {
            // Only the check type and the selected load case are carried over to the check setup.
            target.CheckType = resultsDrawingSetup.CheckType;
            target.SelectedLoadCaseId = resultsDrawingSetup.SelectedLoadCaseId;
        }
    }
}
