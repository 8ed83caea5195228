using CssModeler.Data;
using SyneLin.Common;
using Unity;

namespace CssModeler.PlugIn
{
    /// <summary>
    /// Wrapper for <see cref="ReportSetupData"/>
    /// </summary>
    public class ReportSetupWr : DiWrapper<ReportSetupData>
    {
        #region Construction
        /// <summary>
        /// The attribute tells Unity to use this constructor, so the container passes itself in.
        /// </summary>
        [InjectionConstructor()]
        /// <summary>
        /// Constructs wrapper.
        /// </summary>
        /// <param name="unity">IoC container.</param>
        public ReportSetupWr(IUnityContainer unity) : base(unity)
        { }
        #endregion

        #region Properties
        /// <summary>
        /// Report project data.
        /// </summary>
        public bool ProjectData
        {
            get => myValue.ProjectData;
            set
            {
                // Unlike ProjectDataWr, the setters here do not compare first, so a notification
                // is raised even when the value does not change.
                myValue.ProjectData = value;
                ChangedOn(nameof(ProjectData));
            }
        }
        /// <summary>
        /// Report CSS
        /// </summary>
        public bool CrossSections
        {
            get => myValue.CrossSections;
            set
            {
                myValue.CrossSections = value;
                ChangedOn(nameof(CrossSections));
            }
        }
        /// <summary>
        /// Report components shape of CSS
        /// </summary>
        public bool CssComponents
        {
            get => myValue.CssComponents;
            set
            {
                myValue.CssComponents = value;
                ChangedOn(nameof(CssComponents));
            }
        }
        /// <summary>
        /// Report picture of CSS
        /// </summary>
        public bool CssPicture
        {
            get => myValue.CssPicture;
            set
            {
                myValue.CssPicture = value;
                ChangedOn(nameof(CssPicture));
            }
        }
        /// <summary>
        /// Report stress points of CSS
        /// </summary>
        public bool CssStressPoints
        {
            get => myValue.CssStressPoints;
            set
            {
                myValue.CssStressPoints = value;
                ChangedOn(nameof(CssStressPoints));
            }
        }
        /// <summary>
        /// Report characteristics of CSS
        /// </summary>
        public bool CssCharacteristics
        {
            get => myValue.CssCharacteristics;
            set
            {
                myValue.CssCharacteristics = value;
                ChangedOn(nameof(CssCharacteristics));
            }
        }
        /// <summary>
        /// Report results in stress points of CSS
        /// </summary>
        public bool CssResultsInStressPoints
        {
            get => myValue.CssResultsInStressPoints;
            set
            {
                myValue.CssResultsInStressPoints = value;
                ChangedOn(nameof(CssResultsInStressPoints));
            }
        }
        /// <summary>
        /// Report design data
        /// </summary>
        public bool CssDesignData
        {
            get => myValue.CssDesignData;
            set
            {
                myValue.CssDesignData = value;
                ChangedOn(nameof(CssDesignData));
            }
        }
        /// <summary>
        /// Report materials
        /// </summary>
        public bool Materials
        {
            get => myValue.Materials;
            set
            {
                myValue.Materials = value;
                ChangedOn(nameof(Materials));
            }
        }
        /// <summary>
        /// Report design matrixes
        /// </summary>
        public bool DesignMatrixes
        {
            get => myValue.DesignMatrixes;
            set
            {
                myValue.DesignMatrixes = value;
                ChangedOn(nameof(DesignMatrixes));
            }
        }
        /// <summary>
        /// Report stress checks.
        /// </summary>
        public bool StressChecks
        {
            get => myValue.StressChecks;
            set
            {
                myValue.StressChecks = value;
                ChangedOn(nameof(StressChecks));
            }
        }
        /// <summary>
        /// Report stress checks for each design matrix
        /// </summary>
        public bool StressChecksDesignMatrix
        {
            get => myValue.StressChecksDesignMatrix;
            set
            {
                myValue.StressChecksDesignMatrix = value;
                ChangedOn(nameof(StressChecksDesignMatrix));
            }
        }
        /// <summary>
        /// Report stress checks for CSS
        /// </summary>
        public bool StressChecksCrossSection
        {
            get => myValue.StressChecksCrossSection;
            set
            {
                myValue.StressChecksCrossSection = value;
                ChangedOn(nameof(StressChecksCrossSection));
            }
        }
        /// <summary>
        /// Report shape of CSS in stress checks
        /// </summary>
        public bool StressChecksCssPicture
        {
            get => myValue.StressChecksCssPicture;
            set
            {
                myValue.StressChecksCssPicture = value;
                ChangedOn(nameof(StressChecksCssPicture));
            }
        }
        /// <summary>
        /// Report calculation characteristics
        /// </summary>
        public bool StressChecksCssCharacteristics
        {
            get => myValue.StressChecksCssCharacteristics;
            set
            {
                myValue.StressChecksCssCharacteristics = value;
                ChangedOn(nameof(StressChecksCssCharacteristics));
            }
        }
        /// <summary>
        /// Report extremes
        /// </summary>
        public bool StressChecksExtremes
        {
            get => myValue.StressChecksExtremes;
            set
            {
                myValue.StressChecksExtremes = value;
                ChangedOn(nameof(StressChecksExtremes));
            }
        }
        /// <summary>
        /// Report table MIN-MAX for extremes
        /// </summary>
        public bool StressChecksExtrTableMinMax
        {
            get => myValue.StressChecksExtrTableMinMax;
            set
            {
                myValue.StressChecksExtrTableMinMax = value;
                ChangedOn(nameof(StressChecksExtrTableMinMax));
            }
        }
        /// <summary>
        /// Report table differential for extremes
        /// </summary>
        public bool StressChecksExtrTableDelta
        {
            get => myValue.StressChecksExtrTableDelta;
            set
            {
                myValue.StressChecksExtrTableDelta = value;
                ChangedOn(nameof(StressChecksExtrTableDelta));
            }
        }
        /// <summary>
        /// Report extreme envelop pictures
        /// 
        /// StressChecksExtrEnvelopePictures
        /// </summary>
        public bool StressChecksExtrEnvelopePictures
        {
            get => myValue.StressChecksExtrEnvelopePictures;
            set
            {
                myValue.StressChecksExtrEnvelopePictures = value;
                ChangedOn(nameof(StressChecksExtrEnvelopePictures));
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets the ID of the `from`
        /// </summary>
        /// <param name="from"></param>
        /// <returns></returns>
        public override int GetID(ReportSetupData from)
        {
            // There is only one report setup, so its identity is always 1.
            return 1;
        }
        /// <summary>
        /// Set the `id` to the `to`
        /// </summary>
        /// <param name="to"></param>
        /// <param name="id"></param>
        public override void SetID(ReportSetupData to, int id)
        {
            /// Nothing
        }
        /// <summary>
        /// Copy.
        /// </summary>
        /// <param name="from">Source.</param>
        /// <param name="to">Destination.</param>
        public override void Copy(ReportSetupData from, ReportSetupData to)
        {
            // Copying is left to ReportSetupData.Copy. IsDetailed is not part of the stored data,
            // so it is not copied.
            ReportSetupData.Copy(from, to);
        }
        #endregion
        #region UI
        /// <summary>
        /// Gets and sets whether Detailed option is checked.
        /// </summary>
        public bool IsDetailed
        {
            // This is state for the view only. It is not stored in the wrapped ReportSetupData and
            // raises no notification.
            get; set;
        }
        /// <summary>
        /// Gets whether Extremes Report is available.
        /// </summary>
        public bool IsEnableExtremes => StressChecksExtremes && StressChecks;
        /// <summary>
        /// Gets whether it is possible to get a stress checks in each litera.
        /// </summary>
        public bool IsEnabledStressChecksCss => StressChecksCrossSection && StressChecks;
        #endregion
    }
}
