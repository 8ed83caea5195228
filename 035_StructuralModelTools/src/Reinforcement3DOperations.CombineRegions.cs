/*
 * Merges reinforcement regions along a member into consecutive position intervals.
 * CombineRebarRegions collects a start and an end position from every 1D element region, single
 * rebar region and stirrup region, and sorts them. It then walks neighbouring distinct positions
 * and builds one ReinforcedSectionRegionGroup per interval, filled with the regions that lie
 * within it. FindStirrupPattern picks the first stirrup pattern covering a position, converting
 * between relative and absolute units. InitMember1DType narrows member types, and LCSysAtPath
 * pairs a local coordinate matrix with an eccentricity vector to derive matrices and point
 * transforms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO;
using CI.Common;
using CI.Common.Geometry;
using CI.Common.StructModel;
using CI.Geometry;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Loading;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.CalculationModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using PrideZa.Diagnostics;
using Newtonsoft.Json;
using StructuralModelTools.Intersections;
using StructuralModelTools.StructuralModelTransform;

#pragma warning disable 618

namespace StructuralModelTools
{
    public static partial class Reinforcement3DOperations
    {
        /// <summary>
        /// Splits the member at every region boundary and returns the resulting intervals as
        /// groups. Each of the three inputs may be null and is then ignored. The single rebar input
        /// is nested three levels deep and the stirrup input two levels deep. Each level is
        /// flattened by plain index loops in both the collecting pass and the filling pass.
        /// </summary>
        public static void CombineRebarRegions(List<List<List<ReinforcedSectionRegionRebarSingle>>> rebarSingleRegions, List<List<ReinforcedSectionRegionRebarStirrups>> rebarStirrupsRegions, List<ReinforcedSectionRegion> element1DRegions, out List<ReinforcedSectionRegionGroup> regionsOut)
        {
            // The output list is always created, so with no inputs or no non-empty interval the
            // caller gets an empty list rather than null.
            regionsOut = new List<ReinforcedSectionRegionGroup>();

            // The flag is fixed to true, so any region whose HasRegion() returns false stops the
            // whole method with a bare Exception. The same flag is also passed into every group
            // built below.
            bool hasRegions = true;
            // poradi pozic je urceno pole
            List<ReinforcedSectionRegionPosition> regSecPositions = new List<ReinforcedSectionRegionPosition>(2048);
            // 1D regiony
            if (element1DRegions != null)
            {
                // Each region adds two entries, one from InitStartPosition and one from
                // InitEndPosition, so the list holds twice as many entries as there are regions.
                for (int i = 0; i < element1DRegions.Count; i++)
                {
                    ReinforcedSectionRegion region = element1DRegions[i];
                    if (hasRegions != region.HasRegion())
                    {
                        throw new Exception();
                    }

                    ReinforcedSectionRegionPosition startPosition = new ReinforcedSectionRegionPosition();
                    startPosition.InitStartPosition(region);
                    regSecPositions.Add(startPosition);

                    ReinforcedSectionRegionPosition endPosition = new ReinforcedSectionRegionPosition();
                    endPosition.InitEndPosition(region);
                    regSecPositions.Add(endPosition);
                }
            }

            // prutové výztuže
            if (rebarSingleRegions != null)
            {
                // The outer, middle and inner lists are visited in order, and every innermost
                // region adds its own start and end entry.
                for (int i = 0; i < rebarSingleRegions.Count; i++)
                {
                    List<List<ReinforcedSectionRegionRebarSingle>> listOfRebarSingleRegionsInPath = rebarSingleRegions[i];
                    for (int j = 0; j < listOfRebarSingleRegionsInPath.Count; j++)
                    {
                        List<ReinforcedSectionRegionRebarSingle> regionsInPath = listOfRebarSingleRegionsInPath[j];
                        for (int rr = 0; rr < regionsInPath.Count; rr++)
                        {
                            ReinforcedSectionRegionRebarSingle region = regionsInPath[rr];
                            if (hasRegions != region.HasRegion())
                            {
                                throw new Exception();
                            }

                            ReinforcedSectionRegionPosition startPosition = new ReinforcedSectionRegionPosition();
                            startPosition.InitStartPosition(region);
                            regSecPositions.Add(startPosition);

                            ReinforcedSectionRegionPosition endPosition = new ReinforcedSectionRegionPosition();
                            endPosition.InitEndPosition(region);
                            regSecPositions.Add(endPosition);
                        }
                    }
                }
            }

            // třmínky
            if (rebarStirrupsRegions != null)
            {
                // Stirrups are nested one level less than single rebars, but each region still
                // adds a start and an end entry.
                for (int i = 0; i < rebarStirrupsRegions.Count; i++)
                {
                    List<ReinforcedSectionRegionRebarStirrups> regionsInPath = rebarStirrupsRegions[i];
                    for (int j = 0; j < regionsInPath.Count; j++)
                    {
                        ReinforcedSectionRegionRebarStirrups region = regionsInPath[j];
                        if (hasRegions != region.HasRegion())
                        {
                            throw new Exception();
                        }

                        ReinforcedSectionRegionPosition startPosition = new ReinforcedSectionRegionPosition();
                        startPosition.InitStartPosition(region);
                        regSecPositions.Add(startPosition);

                        ReinforcedSectionRegionPosition endPosition = new ReinforcedSectionRegionPosition();
                        endPosition.InitEndPosition(region);
                        regSecPositions.Add(endPosition);
                    }
                }
            }

            // Sorts ascending by position only, so entries at equal positions compare as equal and
            // their relative order is not fixed. Such ties produce zero-length intervals, which
            // the walk below skips, so the interval bounds do not depend on that order.
            regSecPositions.Sort((x, y) =>
            {
                double position = x.GetPosition();
                return position.CompareTo(y.GetPosition());
            });

            // Walk state. localEnd is the last accepted boundary, and it becomes localStart at the
            // top of each iteration.
            bool foundLocalStart = false;
            double localStart = 0.0;
            double localEnd = 0.0;

            // Trace for region A 0..2 and region B 1..3: sorted entries 0, 1, 2, 3. Entry 0 only
            // sets localEnd to 0, then the walk yields [0,1], [1,2] and [2,3]. A group is made for
            // every gap between consecutive distinct positions, including gaps that no region
            // spans.
            for (int i = 0; i < regSecPositions.Count; i++)
            {
                var pos = regSecPositions[i];
                // Nova pozice se posune
                localStart = localEnd;
                // Entries before the first start entry are dropped. The first start only fixes the
                // left edge of the first interval and does not produce a group by itself.
                if (!foundLocalStart)
                {
                    if (pos.IsStart())
                    {
                        localEnd = pos.GetPosition();
                        foundLocalStart = true;
                    }
                    continue;
                }

                // Positions closer than the 1e-9 tolerance form no interval. localEnd is left
                // unchanged, so the next entry measures from the same left edge.
                if (Math.Abs(pos.GetPosition() - localStart).IsZero(1e-9))
                {
                    // Pozice je stejná => oblast je prázdná.
                    continue;
                }
                else
                {
                    localEnd = pos.GetPosition();

                    // Each group gets the interval [localStart, localEnd] and is then filled from
                    // all three inputs using IsWithinLimits.
                    var region = new ReinforcedSectionRegionGroup(hasRegions, localStart, localEnd);

                    #region 1D všechny elementy které jsou v regionu, tak jej přidají

                    if (element1DRegions != null)
                    {
                        // Only the first 1D element region within the interval is used; the break
                        // stops after it. Its reinforcement parameters and anchoring containers
                        // are turned into a new ReinfSection for the group.
                        for (int j = 0; j < element1DRegions.Count; j++)
                        {
                            ReinforcedSectionRegion region1d = element1DRegions[j];
                            if (region1d.IsWithinLimits(localStart, localEnd))
                            {
                                var reinfSection = new ReinfSection(region1d.GetReinforcement().getV3Parameters());
                                reinfSection.setGeometry(region1d.GetReinforcement().AnchoringReinforcementContainers);
                                region.Add1DElementRegion(reinfSection);
                                break;
                            }
                        }
                    }
                    #endregion

                    #region Rebar Single
                    // Unlike the 1D elements, every single rebar region within the interval is
                    // added, so one group can hold several.
                    if (rebarSingleRegions != null)
                    {
                        for (int k = 0; k < rebarSingleRegions.Count; k++)
                        {
                            List<List<ReinforcedSectionRegionRebarSingle>> listOfRebarSingleRegionsInPath = rebarSingleRegions[k];
                            for (int j = 0; j < listOfRebarSingleRegionsInPath.Count; j++)
                            {
                                List<ReinforcedSectionRegionRebarSingle> regionsInPath = listOfRebarSingleRegionsInPath[j];
                                for (int rr = 0; rr < regionsInPath.Count; rr++)
                                {
                                    ReinforcedSectionRegionRebarSingle region1d = regionsInPath[rr];
                                    if (region1d.IsWithinLimits(localStart, localEnd))
                                    {
                                        region.AddReinforcementRegion(region1d);
                                    }
                                }
                            }

                        }
                    }
                    #endregion

                    #region Třmínky
                    // Every stirrup region within the interval is added through the same
                    // AddReinforcementRegion call used for single rebars.
                    if (rebarStirrupsRegions != null)
                    {
                        for (int k = 0; k < rebarStirrupsRegions.Count; k++)
                        {
                            List<ReinforcedSectionRegionRebarStirrups> listOfRebarSingleRegionsInPath = rebarStirrupsRegions[k];
                            for (int j = 0; j < listOfRebarSingleRegionsInPath.Count; j++)
                            {
                                ReinforcedSectionRegionRebarStirrups region1d = listOfRebarSingleRegionsInPath[j];
                                if (region1d.IsWithinLimits(localStart, localEnd))
                                {
                                    region.AddReinforcementRegion(region1d);
                                }
                            }
                        }
                    }
                    #endregion

                    // Groups are appended in walk order, so the output is ordered by position
                    // along the member.
                    regionsOut.Add(region);
                }
            }
        }

        /// <summary>
        /// Search for the stirrup pattern.
        /// </summary>
        /// <param name="rebarStirrupPatternCollection">stirrup pattern collection</param>
        /// <param name="position">position</param>
        /// <param name="relative">true if position is in range &lt;0, 1&gt;</param>
        /// <param name="length">length</param>
        /// <returns>The stirrup pattern.</returns>
        private static IRebarStirrupPattern FindStirrupPattern(IRebarStirrupPatternCollection rebarStirrupPatternCollection, double position, bool relative, double length)
        {
            // A null or empty collection gives null without entering the loop.
            if (rebarStirrupPatternCollection == null || rebarStirrupPatternCollection.Count == 0)
                return null;

            // The tolerance follows the unit of the query: 1e-5 for absolute positions and 1e-8
            // for relative positions in the range 0 to 1.
            double allowedDiff = 1e-5;
            if (relative)
            {
                allowedDiff = 1e-8;
            }

            foreach (IRebarStirrupPattern rebarStirrupPattern in rebarStirrupPatternCollection.Cast<IRebarStirrupPattern>())
            {
                double startPos = rebarStirrupPattern.StartPosition;
                double endPos = rebarStirrupPattern.EndPosition;
                // Each pattern's bounds are converted into the query's unit: absolute bounds are
                // divided by length, relative bounds are multiplied by it. For example, with
                // length 4, an absolute pattern 1..2 and a relative query 0.3, the bounds become
                // 0.25..0.5 and the pattern matches.
                if (relative)
                {
                    if (!rebarStirrupPattern.Relative)
                    {
                        startPos = startPos / length;
                        endPos = endPos / length;
                    }
                }
                else
                {
                    if (rebarStirrupPattern.Relative)
                    {
                        startPos = startPos * length;
                        endPos = endPos * length;
                    }
                }

                // A pattern matches when position lies between its start and its end within the
                // tolerance. The first such pattern in collection order is returned.
                if (position >= startPos - allowedDiff)
                {
                    if (position <= endPos + allowedDiff)
                    {
                        return rebarStirrupPattern;
                    }
                }
            }

            return null;
        }

        /// <summary>
		/// Initializes member type.
		/// </summary>
		/// <returns>The member type.</returns>
		internal static MemberType InitMember1DType(SyneLin.OpenModel.Model.Member1DType memberType)
        {
            // Beam and both cantilever variants all map to MemberType.Beam. Column and Brace keep
            // their own types.
            switch (memberType)
            {
                case Member1DType.Beam:
                case Member1DType.CantileverLeft:
                case Member1DType.CantileverRight:
                    return MemberType.Beam;
                case Member1DType.Column:
                    return MemberType.Column;
                case Member1DType.Brace:
                    return MemberType.Brace;
                // Any other value is logged through ideaLogger and still returns Beam, so the
                // caller gets a usable type instead of an exception.
                default:
                    ideaLogger.LogError(string.Format("MemberType not recognized {0}", memberType), null);
                    return MemberType.Beam;
            }
        }

        /// <summary>
        /// Stores a local coordinate system matrix together with an eccentricity vector. The matrix
        /// is the base for every getter and transform, and the vector offsets the origin in the
        /// eccentric variants.
        /// </summary>
        public class LCSysAtPath
        {
            private IMatrix44 lcsys;
            private Vector3D ecc;

            /// <summary>
            /// Starts from a unit matrix and zero eccentricity.
            /// </summary>
            public LCSysAtPath()
            {
                lcsys = new Matrix44();
                lcsys.Unit();
                ecc.X = 0.0;
                ecc.Y = 0.0;
                ecc.Z = 0.0;
            }

            /// <summary>
            /// Stores the given matrix reference as is, whereas Set builds a new Matrix44 from its
            /// argument.
            /// </summary>
            public LCSysAtPath(IMatrix44 _lcsys)
            {
                lcsys = _lcsys;
                ecc.X = 0.0;
                ecc.Y = 0.0;
                ecc.Z = 0.0;
            }

            /// <summary>
            /// Leaves the matrix null. SetOrigin then returns without change, but the getters and
            /// transforms use the matrix directly, so a matrix must be assigned before they are
            /// called.
            /// </summary>
            public LCSysAtPath(Vector3D _ecc)
            {
                lcsys = null;
                ecc = _ecc;

            }

            public LCSysAtPath(IMatrix44 _lcsys, Vector3D _ecc)
            {
                this.Set(_lcsys, _ecc);
            }

            public IMatrix44 LCSys
            {
                get
                {
                    return lcsys;
                }
                set
                {
                    lcsys = value;
                }
            }

            public Vector3D Ecc
            {
                get
                {
                    return ecc;
                }
                set
                {
                    ecc = value;
                }
            }

            /// <summary>
            /// Both values are rebuilt through the Matrix44 and Vector3D constructors rather than
            /// keeping the passed references.
            /// </summary>
            public void Set(IMatrix44 _lcsys, Vector3D _ecc)
            {
                lcsys = new Matrix44(_lcsys);
                ecc = new Vector3D(_ecc);
            }

            public void Set(IMatrix44 _lcsys)
            {
                lcsys = new Matrix44(_lcsys);
            }

            /// <summary>
            /// Gets the origin.
            /// </summary>
            /// <returns>The origin.</returns>
            public IPoint3D GetOrigin()
            {
                return lcsys.GetOrigin();
            }

            /// <summary>
            /// Sets the origin.
            /// </summary>
            /// <param name="value">Value.</param>
            public void SetOrigin(IPoint3D value)
            {
                // With no matrix held, the new origin is ignored.
                if (lcsys == null)
                    return;

                lcsys.SetOrigin(new Point3D(value));
            }

            /// <summary>
            /// Gets the origin with eccentricity.
            /// </summary>
            /// <returns>The origin with eccentricity.</returns>
            public IPoint3D GetOriginWithEcc()
            {
                // Adds the eccentricity to the origin component by component, without turning it
                // by the axes. GetLCSysWithOriginEcc instead transforms it through TransformToUCS
                // first.
                IPoint3D origin = this.GetOrigin();
                return new Point3D(origin.X + ecc.X, origin.Y + ecc.Y, origin.Z + ecc.Z);
            }

            /// <summary>
            /// Gets the x axis.
            /// </summary>
            /// <returns>The x axis.</returns>
            public Vector3D GetAxisX()
            {
                return lcsys.GetAxisX();
            }

            /// <summary>
            /// Gets the y axis.
            /// </summary>
            /// <returns>The y axis.</returns>
            public Vector3D GetAxisY()
            {
                return lcsys.GetAxisY();
            }

            /// <summary>
            /// Gets the z axis.
            /// </summary>
            /// <returns>The z axis.</returns>
            public Vector3D GetAxisZ()
            {
                return lcsys.GetAxisZ();
            }

            /// <summary>
            /// Gets the LC sys.
            /// </summary>
            /// <returns>The LC sys.</returns>
            public IMatrix44 GetLCSys()
            {
                // Builds a new Matrix44 from the stored one. GetLCSysWithOrigin does the same, so
                // both return matrices with the stored origin.
                return new Matrix44(lcsys);
            }

            /// <summary>
            /// Gets the LC sys with origin.
            /// </summary>
            /// <returns>The LC sys with origin.</returns>
            public IMatrix44 GetLCSysWithOrigin()
            {
                return new Matrix44(lcsys);
            }

            /// <summary>
            /// Gets the LC sys no origin.
            /// </summary>
            /// <returns>The LC sys no origin.</returns>
            public IMatrix44 GetLCSysNoOrigin()
            {
                // Zeroing the origin leaves only the axes. TransformToLCSNoOrigin therefore
                // applies the rotation alone, without the shift.
                Matrix44 lcsysNew = new Matrix44(lcsys);
                lcsysNew.SetOrigin(new Point3D(0.0, 0.0, 0.0));
                return lcsysNew;
            }

            /// <summary>
            /// Gets the LC sys with origin ecc.
            /// </summary>
            /// <returns>The LC sys with origin ecc.</returns>
            public IMatrix44 GetLCSysWithOriginEcc()
            {
                // The eccentricity is treated as local: TransformToUCS turns it into global
                // components before it is added to the origin. For example, with the local X axis
                // along global Y, an eccentricity of (1,0,0) shifts the origin by (0,1,0).
                Matrix44 lcsysNew = new Matrix44(lcsys);
                Vector3D eccUCS = lcsys.TransformToUCS(ecc);
                lcsysNew.SetOrigin(lcsys.GetOrigin() + eccUCS);
                return lcsysNew;
            }

            /// <summary>
            /// Transforms to LCS with origin.
            /// </summary>
            /// <returns>The to LCS with origin.</returns>
            /// <param name="point">Point.</param>
            public IPoint3D TransformToLCSWithOrigin(IPoint3D point)
            {
                // Uses a new matrix that keeps the stored origin, so points are both shifted and
                // rotated into the local system.
                return (this.GetLCSysWithOrigin().TransformToLCS(point));
            }

            /// <summary>
            /// Transforms to LCS no origin.
            /// </summary>
            /// <returns>The to LCS no origin.</returns>
            /// <param name="point">Point.</param>
            public IPoint3D TransformToLCSNoOrigin(IPoint3D point)
            {
                return (this.GetLCSysNoOrigin().TransformToLCS(point));
            }

            /// <summary>
            /// Transforms to LCS with origin ecc.
            /// </summary>
            /// <returns>The to LCS with origin ecc.</returns>
            /// <param name="point">Point.</param>
            public IPoint3D TransformToLCSWithOriginEcc(IPoint3D point)
            {
                // Shifts by the origin plus the transformed eccentricity before rotating, so the
                // result is measured from the eccentric origin.
                return (this.GetLCSysWithOriginEcc().TransformToLCS(point));
            }
        }


        public partial class ReinforcedSectionRegionPosition
        {
            /// <summary>
            /// Holds the boundary value, a type byte and the region the entry belongs to.
            /// CombineRebarRegions sorts these entries with GetPosition and uses IsStart to find
            /// the first start.
            /// </summary>
            private byte positionType;
            private double position;
            private ReinforcedSectionRegionBase parent;

            public ReinforcedSectionRegionPosition()
            {

            }

            /// <summary>
            /// Copy CTOR.
            /// </summary>
            /// <param name="source">Source.</param>
            public ReinforcedSectionRegionPosition(ReinforcedSectionRegionPosition source)
            {
                // The copy constructor takes every parameter from source through CopyParamFrom.
                this.CopyParamFrom(source);
            }
        }
    }
}
