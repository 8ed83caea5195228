using System.Runtime.Serialization;

namespace CssModeler.Data
{
    /// <summary>
    /// Which chapters the cross-section report contains. A new setup reports everything; each
    /// flag turns one chapter off.
    /// </summary>
    [DataContract]
    public class ReportSetupData
    {
        public ReportSetupData()
        {
            ProjectData = true;
            CrossSections = true;
            CssComponents = true;
            CssPicture = true;
            CssStressPoints = true;
            CssCharacteristics = true;
            CssResultsInStressPoints = true;
            CssDesignData = true;
            Materials = true;
            DesignMatrixes = true;
            StressChecks = true;
            StressChecksDesignMatrix = true;
            StressChecksCrossSection = true;
            StressChecksCssPicture = true;
            StressChecksCssCharacteristics = true;
            StressChecksExtremes = true;
            StressChecksExtrTableMinMax = true;
            StressChecksExtrTableDelta = true;
            StressChecksExtrEnvelopePictures = true;
        }

        /// <summary>
        /// Report project data.
        /// </summary>
        [DataMember]
        public bool ProjectData { get; set; }

        /// <summary>
        /// Report CSS.
        /// </summary>
        [DataMember]
        public bool CrossSections { get; set; }

        /// <summary>
        /// Report components shape of CSS.
        /// </summary>
        [DataMember]
        public bool CssComponents { get; set; }

        /// <summary>
        /// Report picture of CSS.
        /// </summary>
        [DataMember]
        public bool CssPicture { get; set; }

        /// <summary>
        /// Report stress points of CSS.
        /// </summary>
        [DataMember]
        public bool CssStressPoints { get; set; }

        /// <summary>
        /// Report characteristics of CSS.
        /// </summary>
        [DataMember]
        public bool CssCharacteristics { get; set; }

        /// <summary>
        /// Report results in stress points of CSS.
        /// </summary>
        [DataMember]
        public bool CssResultsInStressPoints { get; set; }

        /// <summary>
        /// Report design data.
        /// </summary>
        [DataMember]
        public bool CssDesignData { get; set; }

        /// <summary>
        /// Report materials.
        /// </summary>
        [DataMember]
        public bool Materials { get; set; }

        /// <summary>
        /// Report design matrixes.
        /// </summary>
        [DataMember]
        public bool DesignMatrixes { get; set; }

        /// <summary>
        /// Report stress checks.
        /// </summary>
        [DataMember]
        public bool StressChecks { get; set; }

        /// <summary>
        /// Report stress checks for each design matrix.
        /// </summary>
        [DataMember]
        public bool StressChecksDesignMatrix { get; set; }

        /// <summary>
        /// Report stress checks for CSS.
        /// </summary>
        [DataMember]
        public bool StressChecksCrossSection { get; set; }

        /// <summary>
        /// Report shape of CSS in stress checks.
        /// </summary>
        [DataMember]
        public bool StressChecksCssPicture { get; set; }

        /// <summary>
        /// Report calculation characteristics.
        /// </summary>
        [DataMember]
        public bool StressChecksCssCharacteristics { get; set; }

        /// <summary>
        /// Report extremes.
        /// </summary>
        [DataMember]
        public bool StressChecksExtremes { get; set; }

        /// <summary>
        /// Report table MIN-MAX for extremes.
        /// </summary>
        [DataMember]
        public bool StressChecksExtrTableMinMax { get; set; }

        /// <summary>
        /// Report table differential for extremes.
        /// </summary>
        [DataMember]
        public bool StressChecksExtrTableDelta { get; set; }

        /// <summary>
        /// Report extreme envelope pictures.
        /// </summary>
        [DataMember]
        public bool StressChecksExtrEnvelopePictures { get; set; }

        /// <summary>
        /// Assigns flag by flag, so a new DataMember must also be added here.
        /// </summary>
        public static void Copy(ReportSetupData from, ReportSetupData to)
        {
            to.ProjectData = from.ProjectData;
            to.CrossSections = from.CrossSections;
            to.CssComponents = from.CssComponents;
            to.CssPicture = from.CssPicture;
            to.CssStressPoints = from.CssStressPoints;
            to.CssCharacteristics = from.CssCharacteristics;
            to.CssResultsInStressPoints = from.CssResultsInStressPoints;
            to.CssDesignData = from.CssDesignData;
            to.Materials = from.Materials;
            to.DesignMatrixes = from.DesignMatrixes;
            to.StressChecks = from.StressChecks;
            to.StressChecksDesignMatrix = from.StressChecksDesignMatrix;
            to.StressChecksCrossSection = from.StressChecksCrossSection;
            to.StressChecksCssPicture = from.StressChecksCssPicture;
            to.StressChecksCssCharacteristics = from.StressChecksCssCharacteristics;
            to.StressChecksExtremes = from.StressChecksExtremes;
            to.StressChecksExtrTableMinMax = from.StressChecksExtrTableMinMax;
            to.StressChecksExtrTableDelta = from.StressChecksExtrTableDelta;
            to.StressChecksExtrEnvelopePictures = from.StressChecksExtrEnvelopePictures;
        }
    }
}
