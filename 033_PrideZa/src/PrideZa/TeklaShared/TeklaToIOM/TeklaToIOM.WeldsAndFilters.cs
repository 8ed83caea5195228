/*
 * Turns the welds of a Tekla connection descriptor into OpenModel weld records and appends them to
 * the last connection in the open model. It also holds small predicate classes, each carrying one
 * public field that is compared against model items such as points, beams, beam data,
 * cross-sections, materials and members. That field must be set before the predicate method runs,
 * because each method dereferences it. Tekla coordinates and sizes are multiplied by 0.001 when
 * written or compared.
 */
using System;
using System.Collections.Generic;
using Holders;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel;
using PrideZa.TeklaShared.Descriptors;
using Tekla.Structures;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Model;
using PrideZa.BasicTypes.Helpers;
using Tekla.Structures.Geometry3d;
using Material = SyneLin.OpenModel.Material.Material;
using Point3D = SyneLin.OpenModel.Geometry3D.Point3D;
using Solid = Tekla.Structures.Model.Solid;
using PrideZa.BasicTypes;

namespace PrideZa.TeklaShared.TeklaToIOM
{
    public partial class TeklaToIOM
    {
        /// <summary>
        /// Needs at least one connection in openModel.Connections, since each weld is added to the
        /// one at index Count - 1.
        /// </summary>
        public void AddWelds(SyneLin.OpenModel.OpenModel openModel, PrideZa.TeklaShared.Descriptors.ConnectionDescriptor conDescriptor)
        {
            // Ids restart at 1 on every call and follow the order of Weldings.Values. A weld
            // skipped below has already used its id, so the ids can have gaps.
            int nWeldId = 1;
            foreach (Tekla.Structures.Model.BaseWeld weld in conDescriptor.Weldings.Values)
            {
                SyneLin.OpenModel.Connection.WeldData crossWeld = new SyneLin.OpenModel.Connection.WeldData();
                crossWeld.Id = nWeldId++;
                crossWeld.PartId = CreateWeldPartId();

                WeldData ideaWeld = crossWeld;
                bool bThroat = false;
                bool bLeg = false;
                // These flags later decide whether the weld size is divided by √2.
                bool hasThroat = TeklaStructuresSettings.GetAdvancedOption("MIN_THROUGH_THICK", ref bThroat);
                bool hasLeg = TeklaStructuresSettings.GetAdvancedOption("MIN_THROUGH_HEIGHT", ref bLeg);
                // Start and end are the minimum and maximum corners of the weld solid's bounding
                // box, not a weld axis. For example, a minimum X of 1500 becomes 1.5.
                Solid weldSolid = weld.GetSolid();
                ideaWeld.StartPoint = new SyneLin.OpenModel.Geometry3D.Point3D()
                {
                    X = weldSolid.MinimumPoint.X * 0.001,
                    Y = weldSolid.MinimumPoint.Y * 0.001,
                    Z = weldSolid.MinimumPoint.Z * 0.001
                };
                ideaWeld.EndPoint = new SyneLin.OpenModel.Geometry3D.Point3D()
                {
                    X = weldSolid.MaximumPoint.X * 0.001,
                    Y = weldSolid.MaximumPoint.Y * 0.001,
                    Z = weldSolid.MaximumPoint.Z * 0.001
                };
                // The main part is added first and the secondary part second, both as identifier
                // ID strings.
                int MainObject = int.Parse(weld.MainObject.Identifier.ID.ToString());
                int SecondaryObject = int.Parse(weld.SecondaryObject.Identifier.ID.ToString());
                ideaWeld.ConnectedPartIds.Add(MainObject.ToString());
                ideaWeld.ConnectedPartIds.Add(SecondaryObject.ToString());
                WeldType wtype = WeldType.Fillet;
                Double s;
                // When both sides have a type, the weld is a double fillet whatever the two kinds
                // are.
                if (weld.TypeAbove != BaseWeld.WeldTypeEnum.WELD_TYPE_NONE && weld.TypeBelow != BaseWeld.WeldTypeEnum.WELD_TYPE_NONE)
                {
                    wtype = WeldType.DoubleFillet;
                }
                else
                {
                    BaseWeld.WeldTypeEnum weldType;
                    if (weld.TypeAbove != BaseWeld.WeldTypeEnum.WELD_TYPE_NONE)
                    {
                        weldType = weld.TypeAbove;
                    }
                    else
                    {
                        weldType = weld.TypeBelow;
                    }
                    // Both sides being NONE means there is no weld to export, so the weld is
                    // skipped after its id was taken.
                    if (weldType == BaseWeld.WeldTypeEnum.WELD_TYPE_NONE)
                    {
                        continue;
                    }
                    switch (weldType)
                    {
                        // These five bevel and butt kinds map to Square. Any other single-sided
                        // kind becomes Fillet.
                        case BaseWeld.WeldTypeEnum.WELD_TYPE_BEVEL_GROOVE_SINGLE_V_BUTT:
                        case BaseWeld.WeldTypeEnum.WELD_TYPE_BEVEL_GROOVE_SINGLE_BEVEL_BUTT:
                        case BaseWeld.WeldTypeEnum.WELD_TYPE_BEVEL_BACKING:
                        case BaseWeld.WeldTypeEnum.WELD_TYPE_STEEP_FLANKED_BEVEL_GROOVE_SINGLE_V_BUTT:
                        case BaseWeld.WeldTypeEnum.WELD_TYPE_STEEP_FLANKED_BEVEL_GROOVE_SINGLE_BEVEL_BUTT:
                            wtype = WeldType.Square;
                            break;
                        default:
                            wtype = WeldType.Fillet;
                            break;
                    }
                }
                // The larger side size is used. For example, above 6 and below 4 gives 6.
                s = Math.Max(weld.SizeAbove, weld.SizeBelow);
                // This condition is true when either flag is set. Then 6 becomes about 4.243, and
                // after the 0.001 scaling, 0.004243 is stored in Length.
                if (bThroat || (!bThroat & bLeg))
                {
                    s /= Math.Sqrt(2d);
                }
                crossWeld.Length = s * 0.001;

                crossWeld.WeldType = wtype;
                List<WeldData> crossWelds;
                // The weld list of the last connection is created on first use, so later welds
                // append to the same list.
                if ((crossWelds = openModel.Connections[openModel.Connections.Count - 1].Welds) == null)
                {
                    List<WeldData> list;
                    openModel.Connections[openModel.Connections.Count - 1].Welds = (list = new List<WeldData>());
                    crossWelds = list;
                }
                crossWelds.Add(crossWeld);
            }
        }

        /// <summary>
        /// Instance is a shared singleton. IsExpectedParameter accepts only a parameter named
        /// exactly "dy", with case-sensitive string equality.
        /// </summary>
        [Serializable]
        internal sealed class ParameterFilters
        {
            public static readonly TeklaToIOM.ParameterFilters Instance = new TeklaToIOM.ParameterFilters();

            public static Predicate<SyneLin.OpenModel.CrossSection.Parameter> ParameterPredicate;

            internal bool IsExpectedParameter(SyneLin.OpenModel.CrossSection.Parameter parameter)
            {
                return parameter.Name == "dy";
            }
        }

        /// <summary>
        /// MatchesPoint scales ReferencePoint by 0.001 on each axis and passes 0.001 as the
        /// tolerance. For example, a reference X of 2500 is compared with 2.5.
        /// </summary>
        private sealed class NodeSearchState
        {
            public Tekla.Structures.Geometry3d.Point ReferencePoint;

            internal bool MatchesPoint(Point3D point)
            {
                return Math_IOP.AreDoublesEqual(point.X, this.ReferencePoint.X * 0.001, 0.001) && Math_IOP.AreDoublesEqual(point.Y, this.ReferencePoint.Y * 0.001, 0.001) && Math_IOP.AreDoublesEqual(point.Z, this.ReferencePoint.Z * 0.001, 0.001);
            }
        }

        /// <summary>
        /// Performs the same per-axis comparison as NodeSearchState, but against the separately
        /// held AltReferencePoint.
        /// </summary>
        private sealed class PointMatcherAlt
        {
            public Tekla.Structures.Geometry3d.Point AltReferencePoint;

            internal bool MatchesAltPoint(Point3D point)
            {
                return Math_IOP.AreDoublesEqual(point.X, this.AltReferencePoint.X * 0.001, 0.001) && Math_IOP.AreDoublesEqual(point.Y, this.AltReferencePoint.Y * 0.001, 0.001) && Math_IOP.AreDoublesEqual(point.Z, this.AltReferencePoint.Z * 0.001, 0.001);
            }
        }

        private sealed class BeamMatcher
        {
            public Beam TargetBeam;

            /// <summary>
            /// Matches a handle whose Part identifier equals TargetBeam's identifier by the ==
            /// operator.
            /// </summary>
            internal bool IsSameBeam(BeamHandle handle)
            {
                return handle.Part.Identifier == TargetBeam.Identifier;
            }
        }

        private sealed class BeamDataFilter
        {
            public BeamHandle Member;

            /// <summary>
            /// Beam data is matched by comparing its Name with the string form of the member's
            /// MainPart identifier.
            /// </summary>
            internal bool IsMatchingBeamData(BeamData beamData)
            {
                return beamData.Name == this.Member.MainPart.Identifier.ToString();
            }
        }

        private sealed class PolyBeamContext
        {
            public PolyBeam TargetPolyBeam;

            /// <summary>
            /// Matches a handle whose Part identifier equals TargetPolyBeam's identifier.
            /// </summary>
            internal bool IsSamePolyBeam(BeamHandle handle)
            {
                return handle.Part.Identifier == this.TargetPolyBeam.Identifier;
            }
        }

        private sealed class BeamCutContext
        {
            public BeamHandle MatchedMember;

            /// <summary>
            /// Uses the same name test as BeamDataFilter, against MatchedMember's MainPart
            /// identifier.
            /// </summary>
            internal bool IsBeamDataMatch(BeamData beamData)
            {
                return beamData.Name == this.MatchedMember.MainPart.Identifier.ToString();
            }
        }

        private sealed class ReinforcementMaterialMatcher
        {
            public MaterialItem CatalogItem;

            /// <summary>
            /// Reinforcement materials match by exact name against the catalog item's MaterialName.
            /// </summary>
            internal bool IsSameMaterial(MatReinforcement material)
            {
                return material.Name == this.CatalogItem.MaterialName;
            }
        }

        private sealed class ReinforcementGradeMatcher
        {
            public string GradeName;

            /// <summary>
            /// Matches reinforcement whose name equals GradeName exactly.
            /// </summary>
            internal bool MatchesGrade(MatReinforcement material)
            {
                return material.Name == this.GradeName;
            }
        }

        private sealed class MemberIdMatcher
        {
            public int MemberId;

            /// <summary>
            /// Member1D items match only on the integer Id.
            /// </summary>
            internal bool IsMemberWithId(Member1D member)
            {
                return member.Id == this.MemberId;
            }
        }

        private sealed class BeamNameFilter
        {
            public BeamHandle Reference;

            /// <summary>
            /// The first key is the MainPart identifier's ID, and the second key is the handle's
            /// own Part ID. Both are compared as decimal strings with the beam data Name.
            /// </summary>
            internal bool MatchesFirstKey(BeamData beamData)
            {
                string name = beamData.Name;
                int id = this.Reference.MainPart.Identifier.ID;
                return name == id.ToString();
            }

            internal bool MatchesSecondKey(BeamData beamData)
            {
                string name = beamData.Name;
                int id = this.Reference.Part.Identifier.ID;
                return name == id.ToString();
            }
        }

        private sealed class CrossSectionFilter
        {
            public string ProfileName;

            public SyneLin.OpenModel.OpenModel OpenModel;

            public string Grade;

            /// <summary>
            /// Requires both the profile name and the grade that GetCrossSectionGrade reads from
            /// OpenModel to match. MatchesProfileNameOnly checks the name alone.
            /// </summary>
            internal bool MatchesProfile(SyneLin.OpenModel.CrossSection.CrossSection crossSection)
            {
                return crossSection.Name == this.ProfileName && GetCrossSectionGrade(this.OpenModel, crossSection) == this.Grade;
            }

            internal bool MatchesProfileNameOnly(SyneLin.OpenModel.CrossSection.CrossSection crossSection)
            {
                return crossSection.Name == this.ProfileName;
            }
        }

        private sealed partial class MaterialFilter
        {
            public Tekla.Structures.Model.Material TeklaMaterial;

            /// <summary>
            /// A steel material matches when its name equals MaterialString, or MaterialString
            /// wrapped in MaterialNamePrefix and MaterialNameSuffix. For example, "S355" matches
            /// "S355" or prefix + "S355" + suffix.
            /// </summary>
            internal bool IsSteelMaterialMatch(MatSteel material)
            {
                if (material.Name != this.TeklaMaterial.MaterialString)
                {
                    return material.Name == MaterialNamePrefix + this.TeklaMaterial.MaterialString + MaterialNameSuffix;
                }
                return true;
            }

            /// <summary>
            /// Concrete uses the same two accepted name forms as steel.
            /// </summary>
            internal bool IsConcreteMaterialMatch(MatConcrete material)
            {
                if (material.Name != this.TeklaMaterial.MaterialString)
                {
                    return material.Name == MaterialNamePrefix + this.TeklaMaterial.MaterialString + MaterialNameSuffix;
                }
                return true;
            }
        }
    }
}
