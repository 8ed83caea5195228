using GALVENO.Services.Concrete.SectionModel;

namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    /// <summary>
    /// Settings for drawing a reinforced section
    /// </summary>
    public class ReinfSectDrawingSetup
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        public ReinfSectDrawingSetup()
        {
            // Default drawing draws concrete, reinforcement and strands together; DrawComponents
            // is a flag set, so clearing one bit hides only that component.
            DrawComponents = CssCompModelAttribute.Concrete | CssCompModelAttribute.Reinforcement | CssCompModelAttribute.ReinforcementStrands;
            DimLines = true;
            Cut = true;
            Cover = true;
            CoverLine = true;
            // Member data is off by default, so only the section itself is drawn unless a caller
            // enables it.
            Member = false;
            // No object starts selected; consumers of SelObject have to handle null.
            SelObject = null;
            // Zero means the section is drawn without rotation in its local coordinate system.
            LcsRotation = 0;
            BarsAsGroup = false;
            SelectionBarType = SelectionBarType.All;
        }

        /// <summary>
        /// Class constructor 
        /// </summary>
        public ReinfSectDrawingSetup(bool dimLines, object selObject)
        {
            // Same defaults as the parameterless constructor apart from DimLines and SelObject;
            // any change to the defaults has to be made in both constructors.
            DrawComponents = CssCompModelAttribute.Concrete | CssCompModelAttribute.Reinforcement | CssCompModelAttribute.ReinforcementStrands;
            DimLines = dimLines;
            Cut = true;
            Cover = true;
            CoverLine = true;
            Member = false;
            // Stored as given, so a null argument leaves nothing selected.
            SelObject = selObject;
            LcsRotation = 0;
            BarsAsGroup = false;
            SelectionBarType = SelectionBarType.All;
        }

        /// <summary>
        /// Components that are drawn
        /// </summary>
        public CssCompModelAttribute DrawComponents { get; set; }

        /// <summary>
        /// Shows all reinforcing bars with the same size as a group.
        /// </summary>
        public bool BarsAsGroup { get; set; }

        /// <summary>
        /// The cover height is drawn
        /// </summary>
        public bool Cover { get; set; }

        /// <summary>
        /// The line of cover is drawn
        /// </summary>
        public bool CoverLine { get; set; }

        /// <summary>
        /// Drawing a cut or not
        /// </summary>
        public bool Cut { get; set; }

        /// <summary>
        /// Is dimension lines in the drawing or not
        /// </summary>
        public bool DimLines { get; set; }

        /// <summary>
        /// The Member data is drawn
        /// </summary>
        public bool Member { get; set; }

        /// <summary>
        /// Selected objects
        /// </summary>
        public object SelObject { get; set; }

        /// <summary>
        /// Rotation angle of the reinforced section
        /// </summary>
        public double LcsRotation { get; set; }

        /// <summary>
        /// Selection bar type
        /// </summary>
        public SelectionBarType SelectionBarType { get; set; }

        /// <summary>
        /// Sets the drawing as the stand-alone section check shows its section: turned by the
        /// section's rotation in its local coordinate system.
        /// </summary>
        public void SetStandAloneRcsPerspectiveSettings(double lcsRotation)
        {
            LcsRotation = lcsRotation;
        }
    }
}
