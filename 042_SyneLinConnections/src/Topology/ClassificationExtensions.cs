/*
 * Classifies cross-sections into FormCode categories and snaps near-zero components of 3D vectors
 * to exactly zero. Both RoundVector overloads unpack their vector into a plain tuple and pass it
 * to one shared helper, so the WPF Media3D vector and the CI.Geometry3D vector are handled by the
 * same comparison. GetFormCode tests the section's Type against a fixed sequence of groups and
 * returns the category of the first group that matches. The one exception is
 * CompoundGeneralSection, which is classified by the shapes of its component contours rather than
 * by its type.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;
using PrideZa.ConDesignProposer.Common;
using System;
using System.Linq;
using System.Windows.Media.Media3D;

namespace SyneLin.Connections.Topology
{
    /// <summary>
    /// Holds stateless extension methods only, so they can be called from any thread without shared
    /// data.
    /// </summary>
    public static class ClassificationExtensions
    {
        /// <summary>
        /// With the default tolerance, a vector such as (1e-13, 0.5, -2e-13) comes back as (0, 0.5,
        /// 0). Values well above the tolerance are returned unchanged rather than rounded to fewer
        /// digits.
        /// </summary>
        public static System.Windows.Media.Media3D.Vector3D RoundVector(this System.Windows.Media.Media3D.Vector3D vector, double tolerance = 1e-12)
        {

            // The vector is deconstructed into a value tuple so the tuple-based helper can be
            // reused, and a new vector is built from the result.
            var (x, y, z) = (vector.X, vector.Y, vector.Z);
            (x, y, z) = (x, y, z).RoundComponentValues(tolerance);

            return new System.Windows.Media.Media3D.Vector3D(x, y, z);
        }

        /// <summary>
        /// Same rule as the WPF overload, reading the lowercase x, y, z members of the
        /// CI.Geometry3D type.
        /// </summary>
        public static CI.Geometry3D.Vector3D RoundVector(this CI.Geometry3D.Vector3D vector, double tolerance = 1e-12)
        {
            var (x, y, z) = (vector.x, vector.y, vector.z);
            (x, y, z) = (x, y, z).RoundComponentValues(tolerance);

            return new CI.Geometry3D.Vector3D(x, y, z);
        }

        /// <summary>
        /// Shared by both RoundVector overloads so the WPF and CI.Geometry3D vectors are snapped by
        /// the same rule. Each component is tested against the tolerance argument.
        /// </summary>
        private static (double x, double y, double z) RoundComponentValues(this (double x, double y, double z) vector, double tolerance = 1e-12)
        {
            var (x, y, z) = vector;

            // The comparison is strict, so a component exactly equal to the tolerance is kept. A
            // zero or negative tolerance snaps nothing, because an absolute value is never below
            // it. A NaN component also survives, since any comparison with NaN is false.
            if (Math.Abs(x) < tolerance)
            {
                x = 0;
            }

            if (Math.Abs(y) < tolerance)
            {
                y = 0;
            }

            if (Math.Abs(z) < tolerance)
            {
                z = 0;
            }

            return (x, y, z);
        }

        /// <summary>
        /// The groups are checked top to bottom, a new array is built for each check on every call,
        /// and the first group containing css.Type decides the result. A type found in no group
        /// falls through to Unknown. A null css fails on the first read of css.Type.
        /// </summary>
        public static FormCode GetFormCode(this ICrossSection css)
        {
            if (new CrossSectionType[]
                {
                    CrossSectionType.I,
                    CrossSectionType.U,
                    CrossSectionType.L,
                    CrossSectionType.T,
                    CrossSectionType.UCold,
                    CrossSectionType.LCold,
                    CrossSectionType.ISmallTopFlange,
                    CrossSectionType.ISmallBottomFlange,
                    CrossSectionType.ITaperedTopFlange,
                    CrossSectionType.ITaperedBottomFlange
                }.Contains(css.Type))
                return FormCode.ISection;

            if (new CrossSectionType[]
                {
                    CrossSectionType.Cs,
                    CrossSectionType.TNonFillet,
                    CrossSectionType.TParametric,
                    CrossSectionType.IColdTapered,
                    CrossSectionType.TechnosoftI,
                    CrossSectionType.TechnosoftL,
                    CrossSectionType.TechnosoftU
                }.Contains(css.Type))
                return FormCode.ISectionDoubleSymmetric;

            // Every listed rectangular type maps to RectVoute, including the plain and light kinds
            // that carry no Voute in their names.
            if (new CrossSectionType[]
                {
                    CrossSectionType.RectangularCold,
                    CrossSectionType.RectangularHot,
                    CrossSectionType.RectangularLightHot,
                    CrossSectionType.RectangularBoltedVoute,
                    CrossSectionType.RectangularWeldedVoute,
                    CrossSectionType.RectangularVoute,
                    CrossSectionType.Rectangular,
                    CrossSectionType.RectangularLight
                }.Contains(css.Type))
                return FormCode.RectVoute;

            // The listed box and U types with Voute or PartDoubled in their names go to UVoute,
            // separate from the box group below.
            if (new CrossSectionType[]
                {
                    CrossSectionType.BoxWeldedLGridStiffenVoute,
                    CrossSectionType.BoxWeldedLongStiffenVoute,
                    CrossSectionType.BoxWeldedTransvStiffenVoute,
                    CrossSectionType.U1WeldedAngledVoute,
                    CrossSectionType.U1WeldedPartDoubled,
                    CrossSectionType.U1WeldedVoute,
                    CrossSectionType.UBoltedVoute,
                    CrossSectionType.UWeldedVoute,
                    CrossSectionType.UWeldedAngledVoute
                }.Contains(css.Type))
                return FormCode.UVoute;

            // Hot, welded, stiffened, lattice-grid, geometric and Technosoft box variants all
            // collapse to BoxSection.
            if (new CrossSectionType[]
                {
                    CrossSectionType.Box,
                    CrossSectionType.BoxHot,
                    CrossSectionType.BoxWelded,
                    CrossSectionType.BoxWeldedDoubleLGrid,
                    CrossSectionType.BoxWeldedLGridStiffened,
                    CrossSectionType.BoxWeldedLongStiffened,
                    CrossSectionType.BoxWeldedSingleLGrid,
                    CrossSectionType.BoxWeldedTransvStiffened,
                    CrossSectionType.BoxWeldedTripleLGrid,
                    CrossSectionType.BoxGeomLight,
                    CrossSectionType.BoxGeomWelded,
                    CrossSectionType.BoxGeomHot,
                    CrossSectionType.BoxGeomBolted,
                    CrossSectionType.BoxTechnosoftLightGeom,
                    CrossSectionType.BoxTechnosoft
                }.Contains(css.Type))
                return FormCode.BoxSection;

            if (new CrossSectionType[]
                {
                    CrossSectionType.Angle,
                    CrossSectionType.AngleUnequal,
                    CrossSectionType.AngleHot,
                    CrossSectionType.AngleHotUnequal,
                    CrossSectionType.LTechnosoft,
                    CrossSectionType.LGeom
                }.Contains(css.Type))
                return FormCode.Angle;

            if (new CrossSectionType[]
                {
                    CrossSectionType.Pipe,
                    CrossSectionType.PipeCold,
                    CrossSectionType.PipeHot,
                    CrossSectionType.PipeLight
                }.Contains(css.Type))
                return FormCode.Pipe;

            if (new CrossSectionType[]
                {
                    CrossSectionType.CHsCold,
                    CrossSectionType.CHsHot,
                    CrossSectionType.CLightHs,
                    CrossSectionType.OHsCold,
                    CrossSectionType.OHsHot,
                    CrossSectionType.OLightHs,
                    CrossSectionType.HsCold,
                    CrossSectionType.HsHot,
                    CrossSectionType.LightHs
                }.Contains(css.Type))
                return FormCode.HollowSection;

            // A compound general section has no fixed shape, so its category is inferred from the
            // ProfileFiller of each component that has a contour.
            if (css.Type == CrossSectionType.CompoundGeneralSection)
            {
                var components = css.GetComponents().GetComponentsWithContours().Select(c => c.ProfileFiller).ToList();
                var isBoxSection = components.All(c => c is Rectangle2D);
                var isTrapezoidalSection = components.All(c => c is ShapeO);

                // Box is tested before trapezoid. This matters when no component has a contour:
                // All returns true for an empty list, so both flags are true and the result is
                // ConnectionBox.
                if (isBoxSection)
                    return FormCode.ConnectionBox;

                if (isTrapezoidalSection)
                    return FormCode.ConnectionTrapetzoid;

                // A mix of filler shapes, or any other shape, gives Unknown here, and the later
                // groups are never consulted for this type.
                return FormCode.Unknown;
            }

            // The remaining compound types map to MoreUnderSquare without inspecting their
            // components.
            if (new CrossSectionType[]
                {
                    CrossSectionType.CompoundWeldedSection,
                    CrossSectionType.CompoundCold,
                    CrossSectionType.CompoundColdLight,
                    CrossSectionType.CompoundHot
                }.Contains(css.Type))
                return FormCode.MoreUnderSquare;


            // General, parametric and plate-like types, and a few specific I, U, T and box
            // variants, are all treated as Plate.
            if (new CrossSectionType[]
                {
                    CrossSectionType.GeneralColdLight,
                    CrossSectionType.General1,
                    CrossSectionType.GeneralBoltedDoubleLajnovecOnTS,
                    CrossSectionType.GeneralPlate,
                    CrossSectionType.GeneralPlateLight,
                    CrossSectionType.GeneralWeldedAngularLajnovecOnTS,
                    CrossSectionType.GeneralWeldedLajnovecOnTS,
                    CrossSectionType.Parametric,
                    CrossSectionType.ParametricLight,
                    CrossSectionType.ParametricPlate,
                    CrossSectionType.ParametricPlateLight,
                    CrossSectionType.ParametricWeldedDoubleWChanelsWG1,
                    CrossSectionType.ParametricWeldedRailsWG1,
                    CrossSectionType.General2,
                    CrossSectionType.GeneralForced,
                    CrossSectionType.GeneralColdLightForced,
                    CrossSectionType.TechnosoftGeneral,
                    CrossSectionType.TechnosoftMBoxI,
                    CrossSectionType.TechnosoftMLU,
                    CrossSectionType.GeneralPlateParam,
                    CrossSectionType.GeneralPlateLightParam,
                    CrossSectionType.BoxGeomParam,
                    CrossSectionType.UColdParametric,
                    CrossSectionType.ICold,
                    CrossSectionType.ParametricTransformed,
                    CrossSectionType.TDeltaBolted,
                    CrossSectionType.ParametricColdBox,
                    CrossSectionType.TDeltaParametricHot
                }.Contains(css.Type))
                return FormCode.Plate;


            // Reached only when css.Type is in none of the groups above and is not
            // CompoundGeneralSection.
            return FormCode.Unknown;
        }
    }
}
