using CI.DataModel;

namespace GALVENO.UI.Presentation2D.CrossSection {
    /// <summary>
    /// Setup für Darstellungen von Querschnitten (Flächen-EF-Netzen)
    /// </summary>
    public class CrossSectionPresenterSetup : PersistentBase {
        /// <summary>
        /// Defaults here match the bool constructor, except that DimensionSetup always comes from
        /// user local settings. Change both together to keep them in step.
        /// </summary>
        public CrossSectionPresenterSetup() {
            DimensionSetup = new DimensionPresenterSetup();
            LcsRotation = 0;
            LabelCssAxis = true;
            MemberCss = false;
            TaperedCss = false;
            PresentComponentIndex = false;
            LabelJoints = false;
            // Negative text height, kept the same in both default constructors. The shown code
            // does not say how a negative value is read.
            ComponentIndexTextHeight = -0.005;
            FilterVertexesLabel = false;
        }
        /// <summary>
        /// Copies every property and builds a separate DimensionSetup, so later edits to the copy's
        /// dimension settings leave the source untouched. A null source or null
        /// source.DimensionSetup throws NullReferenceException.
        /// </summary>
        public CrossSectionPresenterSetup(CrossSectionPresenterSetup source) {
            DimensionSetup = new DimensionPresenterSetup(source.DimensionSetup);
            LcsRotation = source.LcsRotation;
            LabelCssAxis = source.LabelCssAxis;
            MemberCss = source.MemberCss;
            TaperedCss = source.TaperedCss;
            PresentComponentIndex = source.PresentComponentIndex;
            LabelJoints = source.LabelJoints;
            ComponentIndexTextHeight = source.ComponentIndexTextHeight;
            FilterVertexesLabel = source.FilterVertexesLabel;
        }
        /// <summary>
        /// With useUserSetting false, dimension values are the fixed defaults from
        /// DimensionPresenterSetup instead of the user settings. Every other property gets the same
        /// defaults as the parameterless constructor.
        /// </summary>
        public CrossSectionPresenterSetup(bool useUserSetting) {
            DimensionSetup = new DimensionPresenterSetup(useUserSetting);
            LcsRotation = 0;
            LabelCssAxis = true;
            MemberCss = false;
            TaperedCss = false;
            PresentComponentIndex = false;
            LabelJoints = false;
            ComponentIndexTextHeight = -0.005;
            FilterVertexesLabel = false;
        }
        /// <summary>
        /// Setup für Maßeinstellungen
        /// </summary>
        public DimensionPresenterSetup DimensionSetup {
            get; set;
        }
        /// <summary>
        /// Drehung des LCS gegen den UZS
        /// </summary>
        public double LcsRotation {
            get; set;
        }
        /// <summary>
        /// Schwerachse beschriften
        /// </summary>
        public bool LabelCssAxis {
            get; set;
        }
        /// <summary>
        /// Darstellung als EF-Netz (false) oder als Fasertabelle
        /// </summary>
        public bool MemberCss {
            get; set;
        }
        /// <summary>
        /// Darstellung als EF-Netz (false) oder als Flächengewichtetes Netz
        /// </summary>
        public bool TaperedCss {
            get; set;
        }
        /// <summary>
        /// Netzbezeichnungen anzeigen statt nur Linien (gilt nur für EF-Netz Anzeige)
        /// </summary>
        public bool PresentComponentIndex {
            get; set;
        }
        public bool LabelJoints {
            get; set;
        }
        public double ComponentIndexTextHeight {
            get; set;
        }
        public bool FilterVertexesLabel {
            get; set;
        }
    }
}
