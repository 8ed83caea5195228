/*
 * Exposes GeometrySetupData as typed properties for drawing switches and for the actual item's id,
 * command id and drawing type. Each is read and written by string key through the UrClientComplex
 * base, created in Simple mode. Each key string equals its property name; a property renamed
 * without its key still reads and writes under the old key.
 */
namespace DRDModeler.DRDPlugIn {
    using System;

    using SyneLin.Common;
    using SyneLin.DRDesign;
    using SyneLin.IdeaProject;
    using SyneLin.Toolbox;
    using SyneLin.WsBasicTypes;
    using SyneLin.WsCommon;

    public class GeometrySetupDataWr : UrClientComplex<GeometrySetupData> {
        public GeometrySetupDataWr()
            : base(UrClientType.Simple) {
        }

        public bool DrawGrid {
            get { return base.GetProperty<bool>("DrawGrid"); }
            set { base.SetProperty<bool>("DrawGrid", value); }
        }

        public bool DrawSolverData {
            get { return base.GetProperty<bool>("DrawSolverData"); }
            set { base.SetProperty<bool>("DrawSolverData", value); }
        }

        public bool DrawReinforcement {
            get { return base.GetProperty<bool>("DrawReinforcement"); }
            set { base.SetProperty<bool>("DrawReinforcement", value); }
        }

        public bool DrawCutLine {
            get { return base.GetProperty<bool>("DrawCutLine"); }
            set { base.SetProperty<bool>("DrawCutLine", value); }
        }

        /// <summary>
        /// ActualItemId, ActualItemCommandId and ActualItemDrawingType are each written under their
        /// own key.
        /// </summary>
        public int ActualItemId {
            get { return base.GetProperty<int>("ActualItemId"); }
            set { base.SetProperty<int>("ActualItemId", value); }
        }

        public Guid ActualItemCommandId {
            get { return base.GetProperty<Guid>("ActualItemCommandId"); }
            set { base.SetProperty<Guid>("ActualItemCommandId", value); }
        }

        public ActualItemDrawingType ActualItemDrawingType {
            get { return base.GetProperty<ActualItemDrawingType>("ActualItemDrawingType"); }
            set { base.SetProperty<ActualItemDrawingType>("ActualItemDrawingType", value); }
        }
    }
}
