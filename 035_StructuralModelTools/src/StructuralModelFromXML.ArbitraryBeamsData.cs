/*
 * Imports arbitrary-beam span geometry and gives each span its begin and end cross-sections,
 * reusing ids stored in a haunch conversion table when a span's haunch width and height match the
 * stored values. After its spans are processed, each beam's haunch table entry is rewritten with
 * the span cross-section ids it ended up with, and all conversion tables are cleared once every
 * beam is done. A separate pass walks a beam's spans in order and accumulates eccentricities by
 * aligning each cross-section's bounding box with the previous one, according to a fragment
 * orientation code. Beam openings are reported as non-conformities on the matching one-dimensional
 * members.
 */
using CI.DataModel;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel;
using GALVENO.StructModel.Conversion;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.Attributes;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

namespace StructuralModelTools
{
    public partial class StructuralModelFromXML
    {
        private static void CreateArbitraryBeamsData(XElement defFile, XNamespace ns, XElement root, IStructuralModel structuralModel, ICssFactory cssFactory, IMaterialFactory matFactory,
            IList<ArbitraryBeamDataXml> cssArbBeams, IDictionary<int, ICrossSection> mapCrossSections, IDictionary<int, IMaterial> mapMaterials, string missingParamMsgInp, string errorMsgInp, string containerMsgInp, string missingMsgInp, string missingParamHint,
            IList<GeneratedCss> generatedCssList, IDictionary<string, int> mapCreatedCssIndex, IDictionary<string, IList<Guid>> nonConf = null)
        {
            // START import SB Arbitrary geometry

            ReadArbitraryBeamsGeometry(defFile, ns, root, cssArbBeams, missingParamMsgInp, errorMsgInp, containerMsgInp, missingMsgInp, missingParamHint, nonConf);

            // With no arbitrary beams the method returns here, so the conversion tables are not
            // cleared.
            if (cssArbBeams.Count() < 1)
            {
                return;
            }
            IStructuralModelConversionTables structuralModelConversionTables = structuralModel.StructuralModelConversions().Tables();
            ISimpleConversionTableID mapSpanBeamAnalysisNodeToPosition = structuralModelConversionTables.GetConversionTable<ISimpleConversionTableID>(typeof(SimpleConversionTableID), ParameterIdFactory.ReadEncodedString(15227));
            ISimpleConversionTableID mapSpanBeamAnalysisNodeToPositionCrossSections = structuralModelConversionTables.GetConversionTable<ISimpleConversionTableID>(typeof(SimpleConversionTableID), ParameterIdFactory.ReadEncodedString(15252));
            ISENHaunchDataConversionTable mapSpanBeamHaunchData = structuralModelConversionTables.GetConversionTable<ISENHaunchDataConversionTable>(typeof(SENHaunchDataConversionTable), ParameterIdFactory.ReadEncodedString(18385));

            // there should be converter for every arbitrary beam, so get data from converted structure and match them somehow
            foreach (var arbitraryData in cssArbBeams)
            {
                // get the correct haunch convertor
                SENHaunchDataConversion dataHaunch = null;
                object dataHaunchObj = null;
                // TryGetData yields an object, so the cast below leaves dataHaunch null when the
                // stored entry has another type.
                if (mapSpanBeamHaunchData != null && mapSpanBeamHaunchData.TryGetData(arbitraryData.KeyPointID, out dataHaunchObj))
                {
                    dataHaunch = dataHaunchObj as SENHaunchDataConversion;
                }

                // beam doesn't have haunch -> dataHawnch == null
                // beam has haunch -> dataHaunch != null checked for null already
                // each beam may be composed of multiple spans

                int inxSpan = -1;
                // inxSpan restarts at -1 for each beam, so the pre-increment below passes 0 for
                // the first span, 1 for the second, and so on.
                foreach (var spanData in arbitraryData.Spans)
                {
                    int cssIdBeg = -1, cssIdEnd = -1;
                    // On a match cssIdBeg and cssIdEnd carry the stored ids; otherwise both stay
                    // -1 and are passed on as they are.
                    bool beamFromConversionTable = TryFindCssInConverterTable(spanData, dataHaunch, ++inxSpan, out cssIdBeg, out cssIdEnd);
                    

                    ICrossSection cssBeg = null, cssEnd = null;
                    // Spans are updated only when creation succeeds and both cross-sections are
                    // non-null; otherwise the span keeps whatever cross-sections it already had.
                    if (CreateArbitraryBeamData(defFile, root, mapSpanBeamAnalysisNodeToPosition, mapSpanBeamAnalysisNodeToPositionCrossSections, cssFactory, matFactory, mapCrossSections, mapMaterials,
                        spanData,  missingParamMsgInp,  errorMsgInp,  containerMsgInp,  missingMsgInp,  missingParamHint,  generatedCssList,  mapCreatedCssIndex,cssIdBeg,cssIdEnd, out cssBeg, out cssEnd) &&cssBeg != null)
                    {
                        if (cssEnd != null)
                        {
                            spanData.CrossSectionBegin = cssBeg;
                            spanData.CrossSectionEnd = cssEnd;
                        }
                    }
                }

                // creates also haunchData for SEN
                if (mapSpanBeamHaunchData != null)
                {
                    if (dataHaunch != null)
                    {
                        // The old entry for this key point is removed before the rebuilt one is
                        // stored under the same key below.
                        mapSpanBeamHaunchData.RemoveData(arbitraryData.KeyPointID);
                    }

                    List<SENHaunchSpanData> listOfHaunchSpans = new List<SENHaunchSpanData>();
                    foreach (var spanData in arbitraryData.Spans)
                    {
                        var haunchSpan = new SENHaunchSpanData();
                        haunchSpan.HaunchWidth = spanData.HaunchWidth;
                        haunchSpan.HaunchHeight = spanData.HaunchHeight;
                        // A missing cross-section is stored as -1, the same value
                        // TryFindCssInConverterTable returns when nothing matches.
                        haunchSpan.CrossSectionBegin = spanData.CrossSectionBegin != null ? spanData.CrossSectionBegin.Id : -1;
                        haunchSpan.CrossSectionEnd = spanData.CrossSectionEnd != null ? spanData.CrossSectionEnd.Id : -1;

                        listOfHaunchSpans.Add(haunchSpan);
                    }

                    var haunchData = new SENHaunchDataConversion();
                    haunchData.KeyPointID = arbitraryData.KeyPointID;
                    haunchData.DataSenHaunchSpan = listOfHaunchSpans;
                    mapSpanBeamHaunchData.SetData(arbitraryData.KeyPointID, haunchData);
                }
            }
            // Runs once, after every beam has written its haunch entry.
            structuralModelConversionTables.Clear();

            // END import beams

        }

        private static bool TryFindCssInConverterTable(SpanBeamDataXml spanData,  SENHaunchDataConversion dataHaunch, int inxSpan, out int cssIdBeg, out int cssIdEnd)
        {
            cssIdBeg = -1;
            cssIdEnd = -1;
            // Fails when there is no haunch data or the span index is past the stored list, e.g.
            // three stored spans and inxSpan 3.
            if (dataHaunch == null  || dataHaunch.DataSenHaunchSpan == null || inxSpan >= dataHaunch.DataSenHaunchSpan.Count())
            {
                return false;
            }
            var haunchSpan = dataHaunch.DataSenHaunchSpan.ElementAt(inxSpan);
            // Width and height are compared with exact equality, so both must match precisely for
            // the stored ids to be reused.
            if (haunchSpan != null && spanData.HaunchWidth == haunchSpan.HaunchWidth )
            {
                if (spanData.HaunchHeight == haunchSpan.HaunchHeight)
                {
                    cssIdBeg = haunchSpan.CrossSectionBegin;
                    cssIdEnd = haunchSpan.CrossSectionEnd;
                    return true;
                }
                
            }
            return false;
        }

        

        private void RecalcArbitraryBeamEcc(ArbitraryBeamDataXml arbitraryData)
        {
            // Nothing is changed for a null beam or a beam without spans.
            if (arbitraryData == null || arbitraryData.Spans.Count() < 1)
            {
                return;
            }
            var firstSpanData = arbitraryData.Spans.ElementAt( 0);
            if (firstSpanData == null || firstSpanData.CrossSectionBegin == null)
            {
                return;
            }
            
            // The reference bounds start from the first span's begin cross-section; without it the
            // method leaves all eccentricities unchanged.
            Rect origBound = GetCssBounds(firstSpanData.CrossSectionBegin);
            
            Point prevEnd = new Point();
            foreach (var spanData in arbitraryData.Spans)
            {
                // Orientation 0 restarts accumulation, so that span's offsets are measured from
                // the origin and not from the previous span's end.
                if (spanData.FragmentOrientationId == 0) { prevEnd = new Point(); }

                // A missing cross-section gives a zero local offset, so the begin eccentricity
                // then equals the previous span's end.
                Point leftEcc = spanData.CrossSectionBegin == null ?  new Point() : RecalcSpanEccentricity(spanData, origBound, GetCssBounds(spanData.CrossSectionBegin));
                spanData.EccentricityBegin = new Point(prevEnd.X + leftEcc.X, prevEnd.Y + leftEcc.Y);

                Point rightEcc = spanData.CrossSectionEnd == null ?  new Point() : RecalcSpanEccentricity(spanData, origBound, GetCssBounds(spanData.CrossSectionEnd));
                spanData.EccentricityEnd = new Point(prevEnd.X + rightEcc.X, prevEnd.Y + rightEcc.Y);

                // The next span is aligned against this span's end bounds, or keeps the current
                // bounds when the end cross-section is missing.
                origBound = spanData.CrossSectionEnd != null ? GetCssBounds(spanData.CrossSectionEnd) : origBound;
                prevEnd = spanData.EccentricityEnd;
            }
        }

        private Point RecalcSpanEccentricity(SpanBeamDataXml span, Rect boundOrig, Rect boundSpan)
        {

            double moveX = 0.0;
            double moveY = 0.0;

            // Orientations 0 and 1 and any code outside 2 to 9 give a zero offset.
            if (span.FragmentOrientationId == 1 || span.FragmentOrientationId == 0)
                return new Point(0.0, 0.0);
           
         
            // Codes 2, 6 and 7 align bottoms: with a reference bottom of 0.3 and a span bottom of
            // 0.5, moveY is -0.2.
            if (span.FragmentOrientationId == 2 || span.FragmentOrientationId == 6 || span.FragmentOrientationId == 7)
            {
                moveY = -(boundSpan.Bottom - boundOrig.Bottom);
            }
            // Codes 3, 8 and 9 align tops the same way, with the sign flipped so growth in Top
            // moves the section the other way.
            if (span.FragmentOrientationId == 3 || span.FragmentOrientationId == 8 || span.FragmentOrientationId == 9)
            {
                moveY = -(boundSpan.Top - boundOrig.Top);
            }
          
            // Codes 4, 6 and 8 align left edges; codes 6 to 9 therefore set both X and Y, e.g.
            // code 6 aligns the bottom and the left edge.
            if (span.FragmentOrientationId == 4 || span.FragmentOrientationId == 6 || span.FragmentOrientationId == 8)
            {
                moveX = boundSpan.Left - boundOrig.Left;
            }
            // Codes 5, 7 and 9 align right edges: a reference right of 0.2 and a span right of
            // 0.35 give moveX 0.15.
            if (span.FragmentOrientationId == 5 || span.FragmentOrientationId == 7 || span.FragmentOrientationId == 9)
            {
                moveX = boundSpan.Right - boundOrig.Right;
            }
          

            return new Point(moveX, moveY);
        }

        private void AddBeamOpenings(XNamespace ns, XElement root, IStructuralModel structuralModel)
        {
            XElement linesBeams = GetFirstChildBySpecification(ns, root, ParameterIdFactory.ReadEncodedString(18420));
            if (linesBeams != null)
            {
                // The attribute read here is the path used to locate the members element in the
                // definition file.
                string xPathMembers = (string)linesBeams.Element(ns + ParameterIdFactory.ReadEncodedString(983)).Attribute(ParameterIdFactory.ReadEncodedString(1014));

                XElement members = FindElementById(ns, defFile, ParameterIdFactory.ReadEncodedString(18420), xPathMembers);
                string noncoveredId = FindNodeIdBySpecification(ns, linesBeams, ParameterIdFactory.ReadEncodedString(13681), members, ParameterIdFactory.ReadEncodedString(14457), ParameterIdFactory.ReadEncodedString(1008));

                // Without a resolved node id there is nothing to match the entries against, so no
                // messages are produced.
                if (noncoveredId != string.Empty)
                {
                    foreach (var noncovered in linesBeams.Descendants(ns + ParameterIdFactory.ReadEncodedString(1862)))
                    {
                        // Only positive ids are treated as found beams.
                        int beamId = FindIdByPredicate(noncovered.Element(ns + noncoveredId), members, ParameterIdFactory.ReadEncodedString(16116), string.Empty);
                        if (beamId > 0)
                        {
                            IMember1D member = null;
                            // Ids with no entry in mapMember1D are skipped silently.
                            mapMember1D.TryGetValue(beamId, out member);
                            if (member != null)
                            {
                                // One message is raised per matching entry, so a beam listed
                                // several times is reported several times.
                                ConformityMaessages(typeof(OpeningOnBeamNotncluded).Name, member.Id);
                            }
                        }
                    }
                }
            }
        }

    }
}
