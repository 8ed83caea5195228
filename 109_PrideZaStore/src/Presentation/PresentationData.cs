/*
 * Groups what the presentation code reads: the project, both drawing setups, the structural model
 * and the current selection. ResultsDrawingSetup holds the defaults for drawing results. These are
 * bending moment M in the Z+ direction with all labels, extremes only, scale 1 and no offset, and
 * concrete checks drawn as Asx on section 1.
 */
using CI.DataModel;
using GALVENO.StructModel;
using GALVENO.Results;
using SyneLin;
using System.Collections.Generic;
using GALVENO.UI.Results;
using GALVENO.UI.Services.Concrete.Results;

namespace PrideZa.Store.Presentation
{
    public class PresentationData : IPresentationData
    {
        public IIdeaProject Project { get; set; }
        public DrawingSetup DrawingSetup { get; set; }

        public ResultsDrawingSetup ResultsDrawingSetup { get; set; } 

        /// <summary>
        /// Storage has no field of its own and is read through StructuralModel on each access, so
        /// it throws a NullReferenceException while StructuralModel is null.
        /// </summary>
        public IContainerStorage Storage => StructuralModel.ContainerStorage;
        public IStructuralModel StructuralModel { get; set; }
        public List<States.SelectedItem> SelectedItems { get; set; }
    }

    public class ResultsDrawingSetup
    {
        /// <summary>
        /// SelectedSceneType and EditResultTable are left at their defaults, so a new setup starts
        /// with EditResultTable false.
        /// </summary>
        public ResultsDrawingSetup()
        {
            InternalForcesSettings = new InternalForcesSettings
            {
                Component = InternalForces1D.M,
                Direction = InternalForceDirection.ZPlus,
                DrawnLabel = LabelType.All,
                Range = CheckResultsSettings.Extremes,
                Scale = 1.0d,
                Offset = 0.0
            };

            ConcreteDrawingSettings = new ConcreteDrawingSettings()
            {
                CalculationType = CheckResultInx.Asx,
                SectionId = 1
            };
        }
        public InternalForcesSettings InternalForcesSettings { get; set; }
        public ConcreteDrawingSettings ConcreteDrawingSettings { get; set; }

        /// <summary>
        /// ConcreteDrawingSettings is a struct, so the copy gets its own values for it, and a
        /// change on one setup does not show on the other.
        /// </summary>
        public ResultsDrawingSetup GetShallowCopy()
        {
            return this.MemberwiseClone() as ResultsDrawingSetup;
        }
    }

    /// <summary>
    /// As a value type, reading ConcreteDrawingSettings from a property gives a copy, so one field
    /// is changed by assigning the whole struct back.
    /// </summary>
    public struct ConcreteDrawingSettings
    {
        public CheckResultInx CalculationType { get; set; }
        public CheckResultInx SelectedSceneType { get; set; }
        public int SectionId { get; set; }
        public bool EditResultTable { get; set; }
    }
}
