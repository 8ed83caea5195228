/*
 * Turns a reinforced section's bar groups into the wrapped text lines of a section report. Two
 * entry points, differing only in their header title, check that the section model has a surface
 * with a reinforcement section and summarise the bar groups whose Count is above zero through
 * BuildBarSummaries. They then write one header line and hand the summaries to AppendRowLines,
 * which orders them and appends one line per usable bar position. All lines go into the same list
 * through AddWrappedLine. Whether a prestress material is found for the header decides whether
 * each row repeats its own rebar name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using App.Metadata;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    #region using directives

    using GALVENO.Services.Concrete.ReinforcedSection;
    using GALVENO.Services.Concrete.SectionModel;
    using GALVENO.Services.Concrete.SectionResultSet;
    using GALVENO.Services.ConcreteStrMaterials;
    using GALVENO.StructModel.Libraries.Material;
    using CI.Common.UnitConverters;
    using GALVENO.Services.Concrete.ReinforcedSection.StrainStrCriteria;
    using GALVENO.Services.Concrete.ReinforcedSection.ReinforcedSectionCalc.SectionDeformation;
    using GALVENO.Services.Concrete.ReinforcedSection.ReinforcedSectionCalc;
    using CI.Math;
    using GALVENO.Services.Concrete.MaterialConc;
    using GALVENO.Services.ConcreteStrMaterials.StrMaterial;
    using GALVENO.UI.Services.Concrete.ReinforcedSection;
    using GALVENO.StructModel.Libraries.Material.MatSupport;
    using GALVENO.Services.Concrete.SectionModel.Surface;

    #endregion using directives
    public static partial class ReinfSectionModelPresenter
    {
        /// <summary>
        /// Appends one report line per bar position with a positive count and a non-zero AreaComp
        /// to reinfSectResult, in the order chosen below. Each line starts as a count and area
        /// line, or a strand line for BarDetail, and then gets optional name, critical-value and
        /// deformation suffixes.
        /// </summary>
        private static void AppendRowLines(IList<BarLayoutBase> elementPositions, IReinforcedSection rcMember, bool onlyActCriticalValues, double rcMemberSurfaceVol, bool isMatPLRediaced, ref IList<string> reinfSectResult)
        {
            // These converters turn values into display strings. Called with 1.0 and resource 69
            // as the parameter, they give the unit label that follows each value.
            var rebarCountUnitConverter = new PLConverter();
            var rebarDiameterUnitConverter = new TendonDiameterConverter();
            var strainUnitConverter = new AngleConverter();
            var strainPermillUnitConverter = new PLLConverter();

            // In critical-only mode, rows sort by ActiveStrainLValueComp, then
            // ActiveStresscValueComp, then RebarName. The strain order is ascending only when
            // rcMemberSurfaceVol is within 0.0001 of π, and descending otherwise. Outside that
            // mode, rows sort by PosNo descending, then name.
            var query = onlyActCriticalValues ?
                (rcMemberSurfaceVol.IsAlmostEqualTo(System.Math.Abs(System.Math.PI), 0.0001) ?
                    elementPositions.OrderBy(e => e.ActiveStrainLValueComp).ThenBy(e => e.ActiveStresscValueComp).ThenBy(e => e.RebarName):
                    elementPositions.OrderByDescending(e => e.ActiveStrainLValueComp).ThenBy(e => e.ActiveStresscValueComp).ThenBy(e => e.RebarName)) :
                    elementPositions.OrderByDescending(e => e.PosNo).ThenBy(e => e.RebarName);

            foreach (var position in query)
            {
                // Positions with a zero or negative count, or an AreaComp within 1e-9 of zero,
                // produce no line at all.
                if (position.CountComp > 0)
                {
                    if (!position.AreaComp.IsAlmostEqualTo(0.0, 0.000000001))
                    {
                        // Total cross-section of CountComp circles of diameter AreaComp. For
                        // example, AreaComp 20 and CountComp 3 give π·400/4·3 ≈ 942.48 before unit
                        // conversion.
                        double rebarSurface = System.Math.PI * System.Math.Pow(position.AreaComp, 2.0) / 4.0 * position.CountComp;
                        // Fills resource format 1312 with the count, a fixed character, the
                        // converted AreaComp, the converted total area, its unit label and a
                        // second fixed character.
                        string localReinfSectResult = string.Format(StringResolver.ReadString(1312),
                            position.CountComp,
                            Convert.ToChar(248),
                            (string)rebarCountUnitConverter.Convert(position.AreaComp, typeof(double), null, null),
                            (string)strainPermillUnitConverter.Convert(rebarSurface, typeof(double), null, null),
                            (string)rebarCountUnitConverter.Convert(1.0, typeof(double), StringResolver.ReadString(69), null),
                            Convert.ToChar(178));

                        // For BarDetail the line built above is thrown away and rebuilt from
                        // strand data. Here the total area is StrandArea × StrandCount, not the
                        // circle formula.
                        if (position is BarDetail)
                        {
                            string rosetteString;

                            // A single bar gets no count prefix. For counts above one, the prefix
                            // is the count text followed by resource 1355.
                            if (position.CountComp <= 1)
                                rosetteString = string.Empty;
                            else
                            {
                                // The count is copied to a local because IntTostring takes it by
                                // ref and must not touch CountComp.
                                int tempElementCount = position.CountComp;
                                rosetteString = CalcHelpers.IntTostring(ref tempElementCount) + StringResolver.ReadString(1355);
                            }

                            // The prefix becomes the first argument of format 1358, so the rebuilt
                            // line starts with it.
                            localReinfSectResult = rosetteString;
                            localReinfSectResult = string.Format(StringResolver.ReadString(1358),
                                                        localReinfSectResult,
                                                        ((BarDetail)position).StrandCount,
                                                        Convert.ToChar(248),
                                                        (string)rebarDiameterUnitConverter.Convert(((BarDetail)position).Diameter, typeof(double), null, null),
                                                        (string)strainPermillUnitConverter.Convert(((BarDetail)position).StrandArea * ((BarDetail)position).StrandCount, typeof(double), null, null),
                                                        (string)rebarDiameterUnitConverter.Convert(1.0, typeof(double), StringResolver.ReadString(69), null),
                                                        Convert.ToChar(178));

                        }

                        // isMatPLRediaced is true when the header already names a prestress
                        // material. Only when it is false does each row carry its own RebarName
                        // between resources 1215 and 1220.
                        if (!isMatPLRediaced)
                        {
                            localReinfSectResult = String.Concat(localReinfSectResult,
                                                                    StringResolver.ReadString(1215),
                                                                    position.RebarName,
                                                                    StringResolver.ReadString(1220));
                            
                        }

                        if (onlyActCriticalValues)
                        {
                            // Rows with several bars report only the active strain value. A single
                            // bar also gets the activation-type text and the active stress value
                            // ahead of the strain.
                            if (position.CountComp > 1)
                            {
                                localReinfSectResult = String.Concat(localReinfSectResult, StringResolver.ReadString(633),
                                                                 (string)rebarCountUnitConverter.Convert(position.ActiveStrainLValueComp, typeof(double), null, null),
                                                                 StringResolver.ReadString(609),
                                                                 (string)rebarCountUnitConverter.Convert(1.0, typeof(double), StringResolver.ReadString(69), null));
                            }
                            else
                            {
                                localReinfSectResult = String.Concat(localReinfSectResult, StringResolver.ReadString(1264),
                                                           Properties.Resources.ActiveCriticalActivationType, StringResolver.ReadString(609),
                                                           (string)rebarCountUnitConverter.Convert(position.ActiveStresscValueComp, typeof(double), null, null), StringResolver.ReadString(1264),
                                                           (string)rebarCountUnitConverter.Convert(position.ActiveStrainLValueComp, typeof(double), null, null), StringResolver.ReadString(609),
                                                           (string)rebarCountUnitConverter.Convert(1.0, typeof(double), StringResolver.ReadString(69), null));
                            }

                        }

                        // ExtendedBarRow rows also report the ultimate deformation, converted with
                        // the angle converter.
                        if (position is ExtendedBarRow)
                        {
                            var extendedPosition = position as ExtendedBarRow;
                            localReinfSectResult = String.Concat(localReinfSectResult,
                                                                    StringResolver.ReadString(1407),
                                                                    (string)strainUnitConverter.Convert(extendedPosition.ElDeformationUlt, typeof(double), null, null),
                                                                    StringResolver.ReadString(609),
                                                                    (string)strainUnitConverter.Convert(1.0, typeof(double), StringResolver.ReadString(69), null));

                            // PLRel is appended only when it differs from zero by more than 1e-6,
                            // so a zero value leaves no empty field.
                            if (!extendedPosition.PLRel.IsAlmostEqualTo(0.0, 0.000001))
                            {
                                localReinfSectResult = String.Concat(localReinfSectResult,
                                                                        StringResolver.ReadString(1209),
                                                                        (string)strainUnitConverter.Convert(extendedPosition.PLRel, typeof(double), null, null),
                                                                        StringResolver.ReadString(609),
                                                                        (string)strainUnitConverter.Convert(1.0, typeof(double), StringResolver.ReadString(69), null)
                                                                        );

                            }

                        }
                        // AddWrappedLine may split the finished text, so one position can occupy
                        // several list entries.
                        AddWrappedLine(localReinfSectResult, ref reinfSectResult);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the report lines for the section, or null when the model is null, no surface has
        /// a SurfJntReinfSection, or no bar summary results. A null result means there is no
        /// section, not an empty report.
        /// </summary>
        private static IList<string> CreateSectionReportLines(IReinforcedSectModel rcSectionModel, IReinforcedSection rcMember, SetupPresenter setup, double rcMemberSurfaceVol)
        {
            // Count(...) < 1 is the same test as the !Any(...) used in
            // CreateSectionReportLinesFromAny.
            if (rcSectionModel == null || rcSectionModel.PolyCurvesSurface.Count(e => e.SurfJntReinfSection != null) < 1)
                return null;

            string result = string.Empty;

            // This variant keeps only groups whose Count is above 0, as
            // CreateSectionReportLinesFromAny does.
            var rebarGroups = rcMember.ReinfBarGroups.Where(bg => bg.Count > 0).ToList();
            if (rebarGroups != null)
            {
                // BuildBarSummaries gets the model, the member, the filtered groups and the setup,
                // and yields the positions listed in the report.
                var elementPositions = BuildBarSummaries(rcSectionModel, rcMember, rebarGroups, setup);
                if (elementPositions != null)
                {
                    // An empty summary list returns null rather than a header with no rows.
                    if (elementPositions.Count > 0)
                    {
                        result = String.Concat(Properties.Resources.ReinfementSectionResult, StringResolver.ReadString(1212));

                        // The material lookup gets the member's unfiltered ReinfBarGroups,
                        // including groups with a zero Count. Its result affects both the header
                        // and, through the last argument below, every row.
                        IMatPrestressSteel rcMemberSurfaceMaterial = FindPrestressMaterial(rcSectionModel, rcMember.ReinfBarGroups);
                        if (rcMemberSurfaceMaterial != null)
                            result = String.Concat(result, StringResolver.ReadString(1215), CalcHelpers.CastToString(rcMemberSurfaceMaterial), StringResolver.ReadString(1220));

                        IList<string> reinfSectResult = new List<string>();
                        AddWrappedLine(result, ref reinfSectResult);
                        // The header must be added before AppendRowLines, so the rows follow it in
                        // the list. setup.OnlyCriticalReinfDesign switches the row ordering and
                        // the critical-value suffixes.
                        AppendRowLines(elementPositions, rcMember, setup.OnlyCriticalReinfDesign, rcMemberSurfaceVol, rcMemberSurfaceMaterial != null, ref reinfSectResult);

                        return reinfSectResult;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Same checks, filtering and row output as CreateSectionReportLines. Only the header title
        /// resource differs.
        /// </summary>
        private static IList<string> CreateSectionReportLinesFromAny(IReinforcedSectModel rcSectionModel, IReinforcedSection rcMember, SetupPresenter setup, double rcMemberSurfaceVol)
        {
            if (rcSectionModel == null || !rcSectionModel.PolyCurvesSurface.Any(e => e.SurfJntReinfSection != null))
                return null;

            string result = string.Empty;

            var rebarGroups = rcMember.ReinfBarGroups.Where(bg => bg.Count > 0).ToList();
            if (rebarGroups != null)
            {
                var elementPositions = BuildBarSummaries(rcSectionModel, rcMember, rebarGroups, setup);
                if (elementPositions != null)
                {
                    if (elementPositions.Count > 0)
                    {
                        // CompositeReinfementSectionResult replaces ReinfementSectionResult as the
                        // title. The material suffix and row lines are built the same way.
                        result = String.Concat(Properties.Resources.CompositeReinfementSectionResult, StringResolver.ReadString(1212));

                        IMatPrestressSteel rcMemberSurfaceMaterial = FindPrestressMaterial(rcSectionModel, rcMember.ReinfBarGroups);
                        if (rcMemberSurfaceMaterial != null)
                            result = String.Concat(result, StringResolver.ReadString(1215), CalcHelpers.CastToString(rcMemberSurfaceMaterial), StringResolver.ReadString(1220));

                        IList<string> reinfSectResult = new List<string>();
                        AddWrappedLine(result, ref reinfSectResult);
                        // Passing rcMemberSurfaceMaterial != null lets rows skip their individual
                        // rebar names once the header shows the material.
                        AppendRowLines(elementPositions, rcMember, setup.OnlyCriticalReinfDesign, rcMemberSurfaceVol, rcMemberSurfaceMaterial != null, ref reinfSectResult);

                        return reinfSectResult;
                    }
                }
            }

            return null;
        }
    }
}
