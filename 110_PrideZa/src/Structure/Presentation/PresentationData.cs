/*
 * Holds the state a presentation layer shares through IPresentationData: the selected view,
 * project, settings, results, drawing setup, storage and member operations, each as a settable
 * property with no checks. Only ModelData is computed, and nothing here fills the other
 * properties.
 */
using PrideZa.SMemberStore.States;
using PrideZa.Structure.Results;
using System.Collections.Generic;
using GALVENO.Services.NonConformity;
using SyneLin.WsLibCssService;
using PrideZa.Structure.Services.CalculationSettings;

namespace PrideZa.Structure.Presentation
{
    using GALVENO.StructModel.Structure;

    public class PresentationData : IPresentationData
    {
        public PresentationData()
        {
        }

        public SelectedViewEnum SelectedView { get; set; }

        public MaterialType AppViewProfile { get; set; }

        public ICalculationSettings CalculationSettings { get; set; }

        public int CurrentSubStructureId { get; set; }

        public object GeneratedModel { get; set; }

        public StructureModelType ModelType { get; set; }

        public IReadOnlyList<INonConformityIssue> Nonconformities { get; set; }

        public SyneLin.IIdeaProject Project { get; set; }

        public IReportSettings ReportSetup { get; set; }

        public Results.Results Results { get; set; }

        public ResultsDrawingSetup ResultsDrawingSetup { get; set; }

        public object SelectedDesignItem { get; set; }

        public CI.DataModel.IContainerStorage Storage { get; set; }

        public IList<IDesignMemberOperations> Operations { get; set; }

        public ISubStructure SubStructure { get; set; }

        public CI.DataModel.IContainerStorage StructModel { get; set; }

        /// <summary>
        /// Reads through Project and its ServiceInputParam on every get, so it is null when either
        /// is null, and it follows any later change of Project.
        /// </summary>
        public GALVENO.StructModel.IStructuralModel ModelData => Project?.ServiceInputParam?.StructuralModel;
    }
}
