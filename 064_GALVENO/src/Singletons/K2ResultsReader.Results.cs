using System.Collections.Generic;
using System.IO;
using System.Linq;
using AnalysisModel;
using CI.Geometry3D;
using GALVENO.Results;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;

namespace Singletons
{
    /// <summary>
    /// The reader's members of IGeneralResultsReader that its other pieces call or leave out. They read
    /// what the solver's files hold; where the model's results file is missing (the solver's stand-in
    /// writes none) they give what the reader gives for no results.
    /// </summary>
    internal partial class K2ResultsReader
    {
        private SolverK2Files solverFiles = new SolverK2Files();

        private SolverK2Files sessionFiles;

        public IResultsSettings ResultSettings { get; set; }

        public void OnClose()
        {
            solverFiles.OnClose();
        }

        public void Dispose()
        {
            solverFiles.Dispose();
            sessionFiles?.Dispose();
        }

        public bool AttachResults(IAnalysisModel analysisModelSource, IResultsLocation resultsLocationSource, IAnalysisModel analysisModelTarget, IResultsLocation resultsLocationTarget, IStructuralModel structuralModel, TypeResults typeResults)
        {
            return TryProcessResults(analysisModelSource, resultsLocationSource, analysisModelTarget, resultsLocationTarget, structuralModel, typeResults);
        }

        /// <summary>
        /// Opens the model's result files for reading; false, with nothing opened, when the model has no
        /// results file (the solver gave no results).
        /// </summary>
        private bool OpenResults(IStructuralModel structuralModel, IAnalysisModel analysisModel, IResultsLocation resultsLocation)
        {
            if (!File.Exists(Path.Combine(analysisModel.ResultsPath ?? string.Empty, NumberFactory.GetString(355))))
            {
                return false;
            }

            solverFiles.OnOpen(1001L, analysisModel.SolverAnalysisType, analysisModel.ResultsPath, ResultSettings, structuralModel, resultsLocation);
            return solverFiles.IsOpen;
        }

        /// <summary>
        /// Opens the model's result files, so that the reader's item readers take their values; with no
        /// results file the storage stays as it is.
        /// </summary>
        public void ReadResults(IResultsStorage resultsStorage, IStructuralModel structuralModel, IAnalysisModel analysisModel, IResultsLocation resultsLocation)
        {
            OpenResults(structuralModel, analysisModel, resultsLocation);
        }

        /// <summary>
        /// The load factors that the solver reached: the coefficients of the result's load cases; empty
        /// when the model has no results.
        /// </summary>
        public IList<double> GetLoadFactors(IAnalysisModel analysisModel)
        {
            var factors = new List<double>();
            if (OpenResults(null, analysisModel, null))
            {
                IList<LoadCaseCoeff> loadCases = solverFiles.GetLoadCaseListId();
                if (loadCases != null)
                {
                    factors.AddRange(loadCases.Select(loadCase => loadCase.Coefficient));
                }

                OnClose();
            }

            return factors;
        }

        /// <summary>
        /// The last load factor that the solver reached; 0 when the model has no results.
        /// </summary>
        public double GetLoadFactor(IAnalysisModel analysisModel)
        {
            IList<double> factors = GetLoadFactors(analysisModel);
            return factors.Count > 0 ? factors[factors.Count - 1] : 0.0;
        }

        /// <summary>
        /// The displacements of the nodes for the combination: each load case's deformations times its
        /// coefficient in the combination's rule; null when the model has no results file.
        /// </summary>
        public IDictionary<int, IPoint3D> NodesDxyz(IStructuralModel structuralModel, IAnalysisModel analysisModel, CombiDescription combiDescription, IResultsLocation resultsLocation)
        {
            if (!OpenResults(structuralModel, analysisModel, resultsLocation))
            {
                return null;
            }

            IList<LoadCaseCoefficient> coefficients = combiDescription.CombiRule
                .Select(rule => new LoadCaseCoefficient { IndexLoadCase = rule.Index, Coefficient = rule.LcCoeff })
                .ToList();
            IDictionary<int, IPoint3D> displacements = ToDisplacementPoints(ReadNodeDeformations(analysisModel, coefficients));
            OnClose();
            return displacements;
        }

        /// <summary>
        /// Each node's deformation summed over the load cases with their coefficients.
        /// </summary>
        private IDictionary<int, DeformationVector> ReadNodeDeformations(IAnalysisModel analysisModel, IList<LoadCaseCoefficient> coefficients)
        {
            var deformations = new Dictionary<int, DeformationVector>();
            foreach (IPoint3D node in analysisModel.Nodes)
            {
                deformations[node.Id] = solverFiles.ReadDeformationNodesLc(node.Id, coefficients);
            }

            return deformations;
        }

        private static IDictionary<int, IPoint3D> ToDisplacementPoints(IDictionary<int, DeformationVector> deformations)
        {
            return deformations.ToDictionary(pair => pair.Key, pair => (IPoint3D)new Point3D(pair.Value.Dx, pair.Value.Dy, pair.Value.Dz));
        }
    }
}
