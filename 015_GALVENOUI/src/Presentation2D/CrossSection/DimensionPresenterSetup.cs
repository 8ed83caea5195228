/*
 * Holds the dimension-line display settings for cross-section views as a PersistentBase object.
 * The parameterless constructor loads four values from the user's local application settings, the
 * bool constructor loads them or uses fixed defaults, and the copy constructor duplicates another
 * instance. Every constructor then sets the remaining flags to false and the line type to
 * Standard. SetSizeAboutOutputDevice later replaces all values with fixed ones, whatever the
 * instance was built from.
 */
using System.Linq;
using CI.DataModel;

namespace GALVENO.UI.Presentation2D.CrossSection {
    public class DimensionPresenterSetup : PersistentBase {
        /// <summary>
        /// Text height, line distance, the automatic-distance flag and the fixed-height flag come
        /// from the stored settings; the other five properties get fixed defaults.
        /// </summary>
        public DimensionPresenterSetup() {
            InitFromUserLocalSettings();
            ShowDimensionLineUnitSymbol = false;
            StructLengthUnit = false;
            DimLinesInSeparatedScenes = false;
            DimLineType = CssDimLineType.Standard;
            LabelSpecialPoints = false;
        }
        /// <summary>
        /// With useUserSetting false, the result ignores the stored settings: text height 0.005,
        /// line distance 0.05, and automatic distance and fixed text height both on.
        /// </summary>
        public DimensionPresenterSetup(bool useUserSetting) {
            if( useUserSetting )
                InitFromUserLocalSettings();
            else {
                DimensionTextHeight = 0.005;
                DistDimLines = 0.05;
                DistDimLinesAuto = true;
                FixedTextHeightForDimension = true;
                LcsRotation = 0;
            }
                
            // These defaults apply on both branches, so only the first four values differ between
            // true and false.
            ShowDimensionLineUnitSymbol = false;
            StructLengthUnit = false;
            DimLinesInSeparatedScenes = false;
            DimLineType = CssDimLineType.Standard;
            LabelSpecialPoints = false;
        }
        /// <summary>
        /// Copies each of the ten properties one by one; a null source throws a
        /// NullReferenceException on the first access.
        /// </summary>
        public DimensionPresenterSetup(DimensionPresenterSetup source) {
            DimensionTextHeight = source.DimensionTextHeight;
            DistDimLines = source.DistDimLines;
            DistDimLinesAuto = source.DistDimLinesAuto;
            FixedTextHeightForDimension = source.FixedTextHeightForDimension;
            ShowDimensionLineUnitSymbol = source.ShowDimensionLineUnitSymbol;
            LcsRotation = source.LcsRotation;
            StructLengthUnit = source.StructLengthUnit;
            DimLinesInSeparatedScenes = source.DimLinesInSeparatedScenes;
            DimLineType = source.DimLineType;
            LabelSpecialPoints = source.LabelSpecialPoints;
        }

        /// <summary>
        /// Overwrites every property regardless of user settings, matching the useUserSetting false
        /// defaults except for a text height of 0.004 instead of 0.005.
        /// </summary>
        public void SetSizeAboutOutputDevice() {
            DimensionTextHeight = 0.004;
            DistDimLines = 0.05;
            DistDimLinesAuto = true;
            FixedTextHeightForDimension = true;
            ShowDimensionLineUnitSymbol = false;
            LcsRotation = 0;
            StructLengthUnit = false;
            DimLinesInSeparatedScenes = false;
            DimLineType = CssDimLineType.Standard;
            LabelSpecialPoints = false;
        }
        public double DimensionTextHeight {
            get; set;
        }
        public double DistDimLines {
            get; set;
        }
        public bool DistDimLinesAuto {
            get; set;
        }
        public bool FixedTextHeightForDimension {
            get; set;
        }
        public bool ShowDimensionLineUnitSymbol {
            get; set;
        }
        public double LcsRotation {
            get; set;
        }
        public bool StructLengthUnit {
            get; set;
        }
        public bool DimLinesInSeparatedScenes {
            get; set;
        }
        public CssDimLineType DimLineType {
            get; set;
        }
        public bool LabelSpecialPoints {
            get; set;
        }
        // reads initial values from User local settings
        private void InitFromUserLocalSettings() {
            // Reads Settings.Default on each call, so later changes to the stored settings only
            // reach instances built afterwards; LcsRotation is not stored there and is reset to 0.
            DimensionTextHeight = GALVENO.UI.Properties.Settings.Default.HeightTextDimension;
            DistDimLines = GALVENO.UI.Properties.Settings.Default.DistDimLines;
            DistDimLinesAuto = GALVENO.UI.Properties.Settings.Default.DistDimLinesAuto;
            FixedTextHeightForDimension = GALVENO.UI.Properties.Settings.Default.FixedTextHeightForDimension;
            LcsRotation = 0;
        }
    }
}
