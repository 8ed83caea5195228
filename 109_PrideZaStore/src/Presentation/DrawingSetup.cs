/*
 * A settable bag of options for drawing the model: which labels to show, the rendering mode, which
 * entities to draw, the active load case and operation IDs, and the last scene action with the
 * item it changed. The constructor turns on member labels, supports and internal hinges, turns off
 * the node, connection and beam LCS labels, and picks surface rendering. GetShallowCopy lets a
 * caller change a copy without touching the original's plain values.
 */
using GALVENO.UI;
using GALVENO.UI.Results;
using GALVENO.UI.Services.Concrete.Results;
using CI.DataModel;

namespace PrideZa.Store.Presentation
{
    public class DrawingSetup
    {
        /// <summary>
        /// DisplayPlateLabel, DrawLoading, DrawReinforcement, DrawDimensions, DrawOperationEntities
        /// and both IDs are not set here, so they start at false or zero.
        /// </summary>
        public DrawingSetup()
        {
            
            DisplayNodeLabel = false;
            DisplayMemberLabel = true;
            DisplayConnectionLabel = false;
            DisplayBeamLcsLabel = false;
            RenderingMode = RenderingMode.Surface;
            DrawStructureSupports = true;
            DrawInternalHinges = true;
        }
        public int ActualLCId { get; set; }
        
        public bool DisplayNodeLabel { get; set; }
        public bool DisplayMemberLabel { get; set; }
        public bool DisplayConnectionLabel { get; set; }
        public bool DisplayPlateLabel { get; set; }
        public bool DisplayBeamLcsLabel { get; set; }
        public RenderingMode RenderingMode { get; set; }
        public bool DrawLoading { get; set; }
        public bool DrawReinforcement { get; set; }
        public bool DrawDimensions { get; set; }
        public bool DrawOperationEntities { get; set; }
        public int ActualOperationID { get; set; }
        public SceneAction SceneAction { get; set; }
        public IModelItem SceneAction_ChangedObject { get; set; }
        public bool DrawStructureSupports { get; set; }
        public bool DrawInternalHinges { get; set; }

        /// <summary>
        /// MemberwiseClone copies each field as is: bools and IDs on the copy change on their own,
        /// but reference-typed values such as SceneAction_ChangedObject point at the same object in
        /// both.
        /// </summary>
        public DrawingSetup GetShallowCopy()
        {
            return this.MemberwiseClone() as DrawingSetup;
        }


    }
}
