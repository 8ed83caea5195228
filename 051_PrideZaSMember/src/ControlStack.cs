/*
 * Builds reaction view items for the support nodes of the selected substructure, for the load case
 * chosen in the settings. ExecuteTask looks up the substructure, picks an analysis model with
 * GetAcMethod, finds the load case, and uses GetSolver to map that load case id to a solver folder
 * string. Only when the model reports a solver status does it open the result files and read one
 * reaction array per support node whose point has a spring constraint. Each ReactionVM is attached
 * to the target and appended to the shared cache list, the same list the other tasks in this
 * document pass to RecreateSelectedModelItems and then clear.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.SMember
{
    internal class ControlStack : SyneLin.Presentation.Scene3D.ISceneBuilderTask<PrideZa.Structure.Presentation.IPresentationData, PrideZa.Structure.Presentation.SMemberSceneBuilderSetup>
    {
        public void ExecuteTask(PrideZa.Structure.Presentation.IPresentationData source, PrideZa.Structure.Presentation.SMemberSceneBuilderSetup setup, CI.DataModel.IDataModel target, System.Collections.Generic.List<CI.DataModel.IModelItem> cache)
        {
            // When the id is not in the container, TryGetValue leaves substructure null, and the
            // null-conditional check below then skips the whole task.
            source.GetAnalysisModel().GetContainer<GALVENO.StructModel.Structure.ISubStructure>().TryGetValue(source.SubStructureId, out GALVENO.StructModel.Structure.ISubStructure substructure);

            if (substructure?.Nodes != null)
            {
                var analysisModel = this.GetAcMethod(source);

                // FirstOrDefault yields null when no load case has the id from the settings, and
                // that null stops the task at the next check.
                var loadCase = (source.Connections.Structure as SyneLin.Connections.Structure.ISteelStructureModel)
                    .Loading.LoadCases.FirstOrDefault(x => x.Id == setup.Settings.LoadCaseId);

                if (analysisModel != null && loadCase != null)
                {
                    string acRtMethod = string.Empty;
                    // The returned dictionary is keyed by load case id; a load case with no entry
                    // produces no reaction items.
                    if (this.GetSolver(source).TryGetValue(loadCase.Id, out acRtMethod))
                    {
                        // The folder is assigned before the status check and the result-path
                        // setup, both of which receive this analysis model afterwards.
                        analysisModel.SolverFolder = acRtMethod;

                        // Result files are opened only when GetSolverStatus returns true; the
                        // solverStatus value itself is not used here.
                        if (analysisModel.GetSolverStatus(out var solverStatus))
                        {
                            var pluginData = new GALVENO.Results.SolverK2Files();
                            pluginData.SetResFileDirPath(analysisModel);

                            if (analysisModel.SpringSupports.Any())
                            {
                                // The spring supports are indexed by load case id, giving a map
                                // from a point's model item id to its constraint.
                                var symbolicSprings = analysisModel.SpringSupports[loadCase.Id];

                                foreach (var supportNode in substructure.Nodes.SupportNodes)
                                {
                                    // Support nodes whose point id has no constraint in that map
                                    // produce no reaction item.
                                    if (symbolicSprings.TryGetValue((supportNode.Point as CI.DataModel.IModelItem).Id, out var constraint))
                                    {
                                        float[] reactions;

                                        pluginData.GetReactionInConstraint(constraint, analysisModel, true, out reactions);

                                        SyneLin.ConnectionPresenter.Structure.ReactionVM r = new SyneLin.ConnectionPresenter.Structure.ReactionVM()
                                        {
                                            SupportNode = supportNode,
                                            Reactions = reactions
                                        };

                                        // Only the first six components are filtered, so the
                                        // reactions array is expected to hold at least six values.
                                        for (int i = 0; i < 6; i++)
                                        {
                                            // Any component with magnitude below 50 becomes zero:
                                            // -49.9 becomes 0, while 50 and -120 are kept
                                            // unchanged.
                                            r.Reactions[i] = Math.Abs(r.Reactions[i]) < 50.0f ? 0.0f : r.Reactions[i];
                                        }

                                        target.Attach(r);
                                        cache.Add(r);
                                    }
                                }
                            }

                            // Close runs after every support node has been processed, and only on
                            // the path where the solver status was available.
                            pluginData.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the solver dictionary from the setup's solver type, but the Linear view forces
        /// the linear set: setup Nonlinear with view Linear returns GetLinearSolvers, while setup
        /// Nonlinear with any other view returns GetNonlinearSolvers.
        /// </summary>
        private IDictionary<int, string> GetSolver(PrideZa.Structure.Presentation.IPresentationData rootCategory)
        {
            PrideZa.Structure.SetupAnalysisType setupAnalysisType = rootCategory.Setup.AnalysisType;
            AnalysisModel.SolverAnalysisType analysisType = setupAnalysisType.SolverType;
            if (rootCategory.SelectedView == PrideZa.SMemberStore.States.SelectedViewEnum.Linear)
            {
                analysisType = AnalysisModel.SolverAnalysisType.Linear;
            }

            switch (analysisType)
            {
                case AnalysisModel.SolverAnalysisType.Linear:
                    return rootCategory.GetProjectType().GetSolver().GetLinearSolvers();
                case AnalysisModel.SolverAnalysisType.Nonlinear:
                    return rootCategory.GetProjectType().GetSolver().GetNonlinearSolvers();
                case AnalysisModel.SolverAnalysisType.NonlinearWithImperfections:
                    return rootCategory.GetProjectType().GetSolver().GetImperfectionSolvers();
                // Any solver type not listed above falls back to the general solver dictionary.
                default:
                    return rootCategory.GetProjectType().GetSolver().GetSolvers();
            }
        }

        /// <summary>
        /// For the Member model type the linear model is kept, unless the view is not Linear and
        /// the type is Nonlinear or NonlinearWithImperfections, in which case both types use the
        /// nonlinear model. Every other model type gets GetModel regardless of view or type.
        /// </summary>
        private AnalysisModel.IAnalysisModel GetAcMethod(PrideZa.Structure.Presentation.IPresentationData rootCategory)
        {
            PrideZa.Structure.SetupAnalysisType setupAnalysisType = rootCategory.Setup.AnalysisType;
            AnalysisModel.SolverAnalysisType analysisType = setupAnalysisType.SolverType;

            if (rootCategory.ModelType == PrideZa.Structure.StructureModelType.Member)
            {
                AnalysisModel.IAnalysisModel analysisModel = rootCategory.GetProjectType().GetSolver().GetLinearModel();
                if (rootCategory.SelectedView != PrideZa.SMemberStore.States.SelectedViewEnum.Linear)
                {
                    if (analysisType == AnalysisModel.SolverAnalysisType.Nonlinear || analysisType == AnalysisModel.SolverAnalysisType.NonlinearWithImperfections)
                    {
                        analysisModel = rootCategory.GetProjectType().GetSolver().GetNonlinearModel();
                    }
                }

                return analysisModel;
            }

            return rootCategory.GetProjectType().GetSolver().GetModel();
        }
    }
}
