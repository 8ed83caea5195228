/*
 * Reruns the results command only when the inputs have changed since the last run. The fields
 * cache the presentation, node/element selection, load case, analysis type and limit-state result
 * type used last time. LoadResults compares these with the incoming setup; on any difference it
 * stores the new values, builds a ResultsCommandArg from the project model and the given setups,
 * and calls ResultsCommand.Execute. Clearing ResultLoaded forces the next call to reload.
 */
namespace PrideZa.SMember
{
    #region Using Directives

    using System;
    using GALVENO.Results;
    using ConModeler.ConnectionPlugIn;
    using ConModeler.ConnectionPlugIn.Service.Results;
    using PrideZa.Structure;
    using PrideZa.Structure.Presentation;

    #endregion

    /// <summary>
    /// Defines the <see cref="ActivityResolver" />
    /// </summary>
    internal class ActivityResolver
    {
        #region Fields

        /// <summary>
        /// Defines the selPresentation
        /// </summary>
        eSelectedPresentation selPresentation;

        /// <summary>
        /// Defines the resultLoaded
        /// </summary>
        bool resultLoaded = false;

        /// <summary>
        /// Defines the resultNodesElements
        /// </summary>
        eResultNodesElements resultNodesElements;

        /// <summary>
        /// Defines the analysisType
        /// </summary>
        AnalysisModel.SolverAnalysisType analysisType;

        /// <summary>
        /// Defines the loadCaseId
        /// </summary>
        private int loadCase = -1;

        /// <summary>
        /// Defines the typeResult
        /// </summary>
        private TypeResults typeResult = TypeResults.PrimaryMember;

        #endregion

        #region Properties

        /// <summary>
        ///  Gets or sets the value indicating whether ResultLoaded
        /// </summary>
        public bool ResultLoaded
        {
            // The property has a setter only; assigning false makes the next LoadResults call
            // rerun the command even if the setup is unchanged.
            set
            {
                this.resultLoaded = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The LoadResults
        /// </summary>
        /// <param name="source">The source<see cref="IPresentationData"/></param>
        /// <param name="drawSetup">The drawSetup<see cref="ConnectionDrawingSetup"/></param>
        /// <param name="checkSetup">The checkSetup<see cref="CheckSetupData"/></param>
        /// <param name="connectionAnalysisSetup">The connectionAnalysisSetup<see cref="IConnectionSetup"/></param>
        public void LoadResults(IPresentationData source, ConnectionDrawingSetup drawSetup, CheckSetupData checkSetup, IConnectionSetup connectionAnalysisSetup)
        {
            // Any single condition triggers a reload. An analysis type of Any, or an empty project
            // results list, forces a run on every call. For example, if only LoadCaseId moves from
            // 3 to 5, the command runs again; if every value matches the cache, ResultLoaded is
            // true and results exist, nothing happens.
            if (this.selPresentation != drawSetup.SelectedPresentation
                || this.resultNodesElements != drawSetup.ResultNodesElements
                || this.loadCase != drawSetup.LoadCaseId
                || this.typeResult != source.HostPresentationData.ProjectModel.Settings.LimitState.TypeResults
                || drawSetup.AnalysisSetup.Type == AnalysisModel.SolverAnalysisType.Any
                || !this.resultLoaded
                || this.analysisType != drawSetup.AnalysisSetup.Type
                || source.HostPresentationData.ProjectModel.Settings.Results.Count == 0)
            {
                // The cached values are written before the command runs, so the comparison at the
                // next call uses this call's setup.
                this.selPresentation = drawSetup.SelectedPresentation;
                this.resultLoaded = true;
                this.analysisType = drawSetup.AnalysisSetup.Type;
                this.resultNodesElements = drawSetup.ResultNodesElements;
                this.loadCase = drawSetup.LoadCaseId;
                ResultsCommandArg argument = new ResultsCommandArg();

                // GlobalData and OriginalGlobalData each come from their own factory call on the
                // same project model instead of sharing one reference.
                argument.GlobalData = GlobalDataFactory.Create(source.HostPresentationData.ProjectModel);
                argument.OriginalGlobalData = GlobalDataFactory.Create(source.HostPresentationData.ProjectModel);

                argument.ConnectionSetup = drawSetup;

                argument.CheckSetup = checkSetup;

                argument.ConnectionAnalysisSetup = connectionAnalysisSetup;

                argument.ProjectSettings = source.HostPresentationData.ProjectModel.Settings;
                argument.StructureModel = source.HostPresentationData.ProjectModel.StructuralModel;
                // This path passes no connection data.
                argument.ConnectionData = null;
                argument.ProjectData = source.HostPresentationData.ProjectModel.ProjectData;
                // No member cut instruction is passed either.
                argument.MemberOnCutInstruction = null;

                ResultsCommand.Execute(argument);
                // The result type is read from the settings only after Execute returns, so the
                // cache holds the value the command left in place.
                this.typeResult = source.HostPresentationData.ProjectModel.Settings.LimitState.TypeResults;
            }
        }
        #endregion
    }
}
