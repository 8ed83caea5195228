/*
 * Builds the lookup tables and empty containers used when collecting beam results, and finds where
 * a distance along a named member falls. Load case names, the element-to-member map and the
 * per-element result dictionaries are all read from the structural model's containers. The member
 * and its elements come from the name lookup in mapMember1DName. The distance is turned into a
 * relative position along the member, and the segment index picked for that position selects the
 * element. The nested sealed classes each hold the values that their Matches methods compare
 * against, so those fields must be set before a method is used as a predicate.
 */
using GALVENO.Results;
using GALVENO.StructModel;
using GALVENO.StructModel.Conversion;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using SyneLin.Analysis.XML;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Geometry3D.Annotation;
using SyneLin.OpenModel.Library;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Result;
using SyneLin.OpenModel.Structure;
using PrideZa.Plugin.Utilities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace StructuralModelTools
{
    public partial class StructuralModelFromXML
    {
        private void AdaptLocalToPrinciple(ResultVectorBeam internalForceVectorBeam, IElement1D elem1D)
        {
            // Both ends go through the same conversion, which writes its two outputs back over the
            // Y and Z force components as floats.
            double beta;
            double alpha;
            MathOperations.GetBallCoordinates(internalForceVectorBeam.FYI, internalForceVectorBeam.FZI, out beta, out alpha, elem1D);
            internalForceVectorBeam.FYI = (float)beta;
            internalForceVectorBeam.FZI = (float)alpha;

            MathOperations.GetBallCoordinates(internalForceVectorBeam.FYJ, internalForceVectorBeam.FZJ, out beta, out alpha, elem1D);
            internalForceVectorBeam.FYJ = (float)beta;
            internalForceVectorBeam.FZJ = (float)alpha;
        }

        /// <summary>
        /// Every load case name maps to false. Dictionary.Add throws if two load cases share a
        /// name.
        /// </summary>
        private IDictionary<string, bool> GetResultsLoadCases(GALVENO.StructModel.IStructuralModel structuralModel)
        {
            IDictionary<string,bool> plateResCasesNames = new Dictionary<string, bool>();
            foreach (var lc in structuralModel.GetContainer<ILoadCase>())
            {
                plateResCasesNames.Add(lc.Name, false);
            }
            return plateResCasesNames;
        }

        /// <summary>
        /// Each element maps to the member that lists it. An element listed by two members makes
        /// Add throw.
        /// </summary>
        private IDictionary<IElement1D, IMember1D> GetMappedMembers(IStructuralModel structuralModel)
        {
            var mem1Ds = structuralModel.GetContainer<IMember1D>();
            IDictionary<IElement1D, IMember1D> mapElemMember = new Dictionary<IElement1D, IMember1D>();
            foreach (var mem in mem1Ds)
            {
                foreach (var elem in mem.GetElement1Ds())
                {
                    mapElemMember.Add(elem, mem);
                }
            }
            return mapElemMember;
        }

        /// <summary>
        /// Adds one empty position-keyed dictionary per element id of every member. An id already
        /// in resImpulses, from an earlier call or a repeated element, makes Add throw.
        /// </summary>
        private void InitializeArrays(IDictionary<int, IDictionary<float, IList<ResultVectorBeam>>> resImpulses, IStructuralModel structuralModel)
        {
            foreach (var mem1D in structuralModel.GetContainer<IMember1D>())
            {
                foreach (var elem in mem1D.GetElement1Ds())
                {
                    var idElem = elem.GetId();
                    IDictionary<float, IList<ResultVectorBeam>> resDisPositions = new Dictionary<float, IList<ResultVectorBeam>>();
                    resImpulses.Add(idElem, resDisPositions);
                }
            }
        }

        /// <summary>
        /// Returns the Id of the first analysis element mapped to the structural id. If the id has
        /// no mapping or an empty list, it returns -1.
        /// </summary>
        protected int GetFemElement1D(int elemSmId, AnalysisModel.IAnalysisModel analysisModel)
        {
            if (analysisModel.GetStructuralElementMapping().ContainsKey(elemSmId))
            {
                var analysisElements = analysisModel.GetStructuralElementMapping()[elemSmId];
                if (analysisElements.Count>0)
                {
                    return analysisElements[0].Id;
                }
            }
            return -1;
        
        }

        /// <summary>
        /// Returns the element holding the absolute distance absDx on the named member, with
        /// elemDdx set to the relative position on that segment. If the name is unknown, it returns
        /// null with elemDdx 0.
        /// </summary>
        private IElement1D GetElementPoisitions(string memberName, double absDx, out float elemDdx)
        {
            elemDdx = 0.0f;
            if (mapMember1DName.ContainsKey(memberName))
            {
                var member1D = (IMember1D)mapMember1DName[memberName];

                //find position on one element

                double len = member1D.GetGlobalDimensionMember().GetLength();
                int idSegment = 0;

                //find position from left on complete beam

                double relPosOnMemberFromLeft = 0;
                // A member of near-zero length keeps the relative position at 0, which avoids
                // dividing by zero.
                if (len > 1e-6)
                {
                    relPosOnMemberFromLeft = absDx / len;
                }

                double relPosOnSegment=0;
                // The position is clamped to 0..1. For example, with a length of 10, absDx 2.5
                // gives 0.25, absDx -3 gives 0 and absDx 14 gives 1.
                if (relPosOnMemberFromLeft < 0)
                {
                    relPosOnMemberFromLeft = 0.0;
                }
                if (relPosOnMemberFromLeft > 1.0)
                {
                    relPosOnMemberFromLeft = 1.0;
                }

                // The call fills relPosOnSegment and idSegment through the ref arguments; the
                // returned segment object is not used afterwards.
                var seg = member1D.GetGlobalDimensionMember().GetSegmentFromRelpos(relPosOnMemberFromLeft, ref relPosOnSegment, ref idSegment);
                elemDdx = (float)relPosOnSegment;

                // The segment index is used as an index into the element list. An index outside it
                // gives null, but elemDdx has already been set.
                if (0 <= idSegment && idSegment < member1D.GetElement1Ds().Count())
                {
                    return member1D.GetElement1Ds()[idSegment];
                }
            }
          return null;
        }

        /// <summary>
        /// Builds one default ResultVectorBeam per load case, in the same count as
        /// GetResultsLoadCases returns.
        /// </summary>
        private IList<ResultVectorBeam> InitSection(IStructuralModel structuralModel)
        {
            IList<ResultVectorBeam> res = new List<ResultVectorBeam>();
            for (int i = 0; i < GetResultsLoadCases(structuralModel).Count; i++)
            {
                ResultVectorBeam resDisElement = new ResultVectorBeam();
                res.Add(resDisElement);
            }

            return res;
        }

        #region Nested Types

        /// <summary>
        /// Carries a load case id and name, so one method can match dictionary entries by key and
        /// the other can match load cases by name.
        /// </summary>
        internal sealed class LoadCaseFilter
        {
            public int LoadCaseId;

            public string lcName;

            public LoadCaseFilter()
            {
            }

            internal bool MatchesLoadCaseId(KeyValuePair<int, ILoadCase> c)
            {
                return c.Key == LoadCaseId;
            }

            internal bool MatchesLoadCaseName(GALVENO.StructModel.Loading.ILoadCase c)
            {
                return c.Name == lcName;
            }
        }

        /// <summary>
        /// Holds a load case name, which is matched against plain strings or against load case
        /// names.
        /// </summary>
        internal sealed class MemberLoadCaseInfo
        {
            public string lccase;

            public MemberLoadCaseInfo()
            {
            }

            internal bool MatchesName(string c)
            {
                return c == lccase;
            }

            internal bool MatchesLoadCase(ILoadCase lc)
            {
                return lc.Name == lccase;
            }
        }

        /// <summary>
        /// Matches a string against the name of LoadCase2. LoadCase2 must be set first.
        /// </summary>
        internal sealed class LoadCaseSelection
        {
            public ILoadCase LoadCase2;

            public LoadCaseSelection()
            {
            }

            internal bool MatchesLoadCaseName(string fc)
            {
                return fc == LoadCase2.Name;
            }
        }

        /// <summary>
        /// Matches non-conformity issues whose GetId equals nonconfGuid.
        /// </summary>
        internal sealed class NonConformityFilter
        {

            public Guid nonconfGuid;

            public NonConformityFilter()
            {
            }

            internal bool MatchesNonConformity(GALVENO.Services.NonConformity.INonConformityIssue nc)
            {
                Guid nonConformityID = nc.GetId();
                return nonConformityID == nonconfGuid;
            }
        }

        /// <summary>
        /// Selects the arbitrary-beam data and haunch data that belong to the member id ideMember.
        /// </summary>
        internal sealed class BeamMemberKey
        {
            public int ideMember;

            public BeamMemberKey()
            {
            }

            internal bool MatchesArbitraryBeam(ArbitraryBeamDataXml d)
            {
                return d.IdeMember == ideMember;
            }

            internal bool MatchesHaunch(HaunchDataXml d)
            {
                return d.IdeMember == ideMember;
            }
        }

        /// <summary>
        /// Selects the arbitrary-beam segment geometry whose InxSegment equals inxSegment.
        /// </summary>
        internal sealed class SegmentIndexFilter
        {
            public int inxSegment;

            public SegmentIndexFilter()
            {
            }

            internal bool MatchesSegment(SegmentGeometryForArbitraryBeam s)
            {
                return s.InxSegment == inxSegment;
            }
        }

        /// <summary>
        /// Matches generated cross-sections by span index and web level, then by relative distance
        /// within 1e-3. The start check uses relPosition; the end check uses its mirror, 1 -
        /// relPosition.
        /// </summary>
        internal sealed class CssBeamPositionContext
        {
            public SpanBeamDataXml span;

            public double relPosition;

            public CssBeamPositionContext()
            {
            }

            internal bool MatchesPositionAtStart(GeneratedCssOnArbitraryBeam g)
            {

                if (g.InxSpan == span.InxSpan)
                {
                    if (g.Location == span.WebLevel)
                    {
                        return MathOperations.AreEqual(g.RelDist, relPosition, 1e-3);
                    }
                }
                return false;
            }

            internal bool MatchesPositionAtEnd(GeneratedCssOnArbitraryBeam g)
            {

                if (g.InxSpan == span.InxSpan)
                {
                    if (g.Location == span.WebLevel)
                    {
                        // For example, relPosition 0.2 matches a RelDist between 0.799 and 0.801.
                        return MathOperations.AreEqual(g.RelDist, 1 - relPosition, 1e-3);
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// All three methods run the same check: the rotation angle equals alpha within 1e-6.
        /// </summary>
        internal sealed class RotatedCssContext
        {
            public double alpha;

            public RotatedCssContext()
            {
            }

            internal bool MatchesRotation(CrossSectionRotated l)
            {
                return MathOperations.AreEqual(l.RotationAngle, alpha, 1e-6);
            }

            internal bool MatchesRotationCopy(CrossSectionRotated c)
            {
                return MathOperations.AreEqual(c.RotationAngle, alpha, 1e-6);
            }

            internal bool MatchesRotationCheck(CrossSectionRotated c)
            {
                return MathOperations.AreEqual(c.RotationAngle, alpha, 1e-6);
            }
        }

        /// <summary>
        /// Holds target dimensions, member flange data and two cross-sections. The dimensions and
        /// member data feed the shape comparisons, origCss supplies the material to match and
        /// newCss supplies the id to look up.
        /// </summary>
        internal sealed class CrossSectionFilter
        {
            public double SectionWidth;
            public double SectionHeight;
            public MemberDataXml memberData;
            public double topFlangeWidth;
            public double topFlangeWidthRight;

            public GALVENO.StructModel.Libraries.CrossSection.ICrossSection origCss;

            public GALVENO.StructModel.Libraries.CrossSection.ICrossSection newCss;

            public CrossSectionFilter()
            {
            }

            internal bool MatchesOriginalSection(GALVENO.StructModel.Libraries.CrossSection.ICrossSection c)
            {

                // The shape comparison passes member thicknesses and the asymmetry flag taken from
                // memberData, so memberData must not be null.
                if (MathOperations.AreEqual(c, SectionWidth, SectionHeight, memberData.TopFlangeThickness,
                    memberData.BottomFlangeThickness,
                    topFlangeWidth,
                    topFlangeWidthRight,
                    memberData.IsDoubleAsym))
                {
                    int? cssIdNew = origCss.GetIdMaterial(0).GetId();
                    int? cssIdOrig = c.GetIdMaterial(0).GetId();
                    // Compares the first material ids as nullable values: both null matches, 5 and
                    // 5 match, and 5 against null fails because the nullness differs even though
                    // null defaults to 0.
                    return cssIdNew.GetValueOrDefault() == cssIdOrig.GetValueOrDefault() && cssIdNew != null == (cssIdOrig != null);
                }
                return false;
            }

            internal bool MatchesRibData(RibCrossSectionData c)
            {
                return MathOperations.AreEqual(c, SectionWidth, SectionHeight, memberData.TopFlangeThickness,
                    memberData.BottomFlangeThickness,
                    topFlangeWidth,
                    topFlangeWidthRight,
                    memberData.IsDoubleAsym);

            }

            /// <summary>
            /// Selects the dictionary entry whose key equals the id of newCss.
            /// </summary>
            internal bool MatchesNewCrossSectionId(KeyValuePair<int, GALVENO.StructModel.Libraries.CrossSection.ICrossSection> m)
            {
                return m.Key == newCss.GetId();

            }

            /// <summary>
            /// Runs the same rib-data comparison as MatchesRibData.
            /// </summary>
            internal bool MatchesRibDataAlt(RibCrossSectionData c)
            {
                return MathOperations.AreEqual(c, SectionWidth, SectionHeight, memberData.TopFlangeThickness,
                    memberData.BottomFlangeThickness,
                    topFlangeWidth,
                    topFlangeWidthRight,
                    memberData.IsDoubleAsym);

            }
        }

        #endregion Nested Types
    }
}
