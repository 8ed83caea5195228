/*
 * Converts line-borne loads and 2D temperature curves read from an open model into their
 * structural-model counterparts, filling a structural object that the caller has already created.
 * Each converter checks both objects with an "as" cast, so a mismatched pair is skipped without
 * error and the method still returns true. For strain and force loads, GetLine resolves the
 * referenced line. When that line is a single segment, its relative start and end positions are
 * rescaled to the whole polyline in the creator's SegmentToNodeGraph that holds it. The
 * temperature load instead needs a bare segment and throws on a polyline, and the impulse,
 * direction and edge data are copied field by field after the line is resolved.
 */
namespace StructuralModelTools.Creator
{
    using CI.Geometry2D;
    using CI.Geometry3D;
    using GALVENO.StructModel;
    using GALVENO.StructModel.Loading;
    using SyneLin.OpenModel;
    using SyneLin.OpenModel.Geometry2D;
    using SyneLin.OpenModel.Loading;
    using SyneLin.OpenModel.Message;
    using PrideZa.Diagnostics;
    using System;
    using System.Linq;
    using System.Windows;

    public partial class ObjectsFactory
    {

        /// <summary>
        /// Strain load on line
        /// </summary>
        private bool ConvertStrainLoadOnLine(StructuralModelCreator creator, object openObj, object smObj,
            OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
        {
            // A null result here means the structural object is some other type; the method then
            // does nothing and still reports success with true.
            GALVENO.StructModel.Loading.StrainLoadOnLine smElem = smObj as GALVENO.StructModel.Loading.StrainLoadOnLine;

            if (smElem != null)
            {
                SyneLin.OpenModel.Loading.StrainLoadOnLine openElem = openObj as SyneLin.OpenModel.Loading.StrainLoadOnLine;

                if (openElem != null)
                {
                    smElem.Name = openElem.Label;

                    // GetLine returns either a single segment or a whole polyline, or null when
                    // the reference cannot be resolved; the branches below cover these three
                    // outcomes. The reference passed is LoadCaseIds, which the log message below
                    // also reports.
                    object line = GetLine(creator, openElem, ModelElementType.ME_line,
                        openElem.LoadCaseIds, openModel, refMap, messages);

                    if (line == null)
                    {
                        // Only the geometry is skipped when the line is missing; FirstPosition,
                        // LastPosition and Polyline keep their existing values, but the impulses
                        // below are still copied.
                        ideaLogger.Info($"Line {openElem.LoadCaseIds.TypeName} {openElem.LoadCaseIds.Id} was not found, no segment was connected");
                    }
                    else
                    {
                        // These defaults stay in place if the segment belongs to no polyline, so
                        // the element is then given positions 0 and 0 with a null Polyline.
                        double firstPosition = 0;
                        double lastPosition = 0;
                        IPolyLine3D pl = null;

                        if (line is ISegment3D)
                        {
#pragma warning disable IDE0039 // Use local function
                            // Because line is typed as object, s == line is a reference
                            // comparison, so only the identical segment instance matches, not an
                            // equal copy.
                            Func<IPolyLine3D, bool> u = (plAll) => plAll.Any(s => s == line);
#pragma warning restore IDE0039 // Use local function
                            // The first polyline in the graph that contains this exact segment
                            // becomes the load's host; a segment shared by several polylines is
                            // attached only to the first one found.
                            pl = creator.SegmentToNodeGraph.GetContainer<IPolyLine3D>().FirstOrDefault(u);

                            if (pl != null)
                            {
                                double length = 0;
                                double preLength = 0;
                                double segLength = 0;
                                bool segFound = false;

                                // One pass sums the lengths of all segments and the lengths of the
                                // segments before the match. segFound is set before the preLength
                                // check, so the matched segment itself is left out of preLength.
                                for (int i = 0; i < pl.Count; ++i)
                                {
                                    ISegment3D seg = pl[i];

                                    double len = seg.Length();

                                    if (seg == line)
                                    {
                                        segLength = len;

                                        segFound = true;
                                    }

                                    if (!segFound)
                                        preLength += len;

                                    length += len;        
                                }

                                firstPosition = openElem.FirstPosition;
                                // The open model's position is relative to the segment, and this
                                // formula maps it onto the whole polyline. Example: segments of
                                // length 2, 3 and 5, where the load is on the middle one, give
                                // preLength 2, segLength 3 and length 10; FirstPosition 0.5
                                // becomes (2 + 1.5) / 10 = 0.35.
                                firstPosition = (preLength + firstPosition * segLength) / length;

                                lastPosition = openElem.LastPosition;
                                // Same mapping as for the first position; with the example above,
                                // LastPosition 1.0 becomes (2 + 3) / 10 = 0.5, which is the end of
                                // the middle segment.
                                lastPosition = (preLength + lastPosition * segLength) / length;
                            }
                        }
                        else if (line is IPolyLine3D)
                        {
                            // use the first and last position from open model
                            pl = line as IPolyLine3D;

                            // A polyline reference is already the host, so the positions are taken
                            // over without rescaling.
                            firstPosition = openElem.FirstPosition;

                            lastPosition = openElem.LastPosition;
                        }

                        smElem.FirstPosition = firstPosition;
                        smElem.LastPosition = lastPosition;
                        smElem.Polyline = pl;
                    }

                    SyneLin.OpenModel.Loading.StrainImpulse impulse = openElem.Impulse;

                    // The constructor takes the components in the order PsiY, PsiZ, KappaY,
                    // KappaZ, KappaX, Epsilon0, with KappaX after KappaZ; keep this order when
                    // editing the call.
                    smElem.Impulse = new GALVENO.StructModel.Loading.StrainImpulse(impulse.PsiY, impulse.PsiZ, impulse.KappaY,
                        impulse.KappaZ, impulse.KappaX, impulse.Epsilon0);

                    // LimitedImpulse is converted the same way as Impulse, into a separate new
                    // StrainImpulse instance.
                    SyneLin.OpenModel.Loading.StrainImpulse minimalImpulse = openElem.LimitedImpulse;

                    smElem.LimitedImpulse = new GALVENO.StructModel.Loading.StrainImpulse(minimalImpulse.PsiY, minimalImpulse.PsiZ,
                        minimalImpulse.KappaY, minimalImpulse.KappaZ, minimalImpulse.KappaX, minimalImpulse.Epsilon0);
                }
            }

            return true;
        }

        /// <summary>
        /// Converts a force load on a line. The line lookup and position rescaling are the same as
        /// in ConvertStrainLoadOnLine, followed by the reference point, source, eccentricity, enum
        /// and impulse data.
        /// </summary>
        private bool ConvertLoadOnLine(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel,
            ReferenceElementMap refMap, OpenMessages messages)
        {
            GALVENO.StructModel.Loading.LoadOnLine smElem = smObj as GALVENO.StructModel.Loading.LoadOnLine;

            if (smElem != null)
            {
                SyneLin.OpenModel.Loading.LoadOnLine openElem = openObj as SyneLin.OpenModel.Loading.LoadOnLine;

                if (openElem != null)
                {
                    smElem.Name = openElem.Label;

                    object line = GetLine(creator, openElem, ModelElementType.ME_line, openElem.LoadCaseIds, openModel, refMap, messages);

                    if (line == null)
                    {
                        ideaLogger.Info($"Line {openElem.LoadCaseIds.TypeName} {openElem.LoadCaseIds.Id} was not found, no segment was connected");
                    }
                    else
                    {
                        double firstPosition = 0;
                        double lastPosition = 0;
                        IPolyLine3D pl = null;

                        if (line is ISegment3D)
                        {
#pragma warning disable IDE0039 // Use local function
                            Func<IPolyLine3D, bool> u = (plAll) => plAll.Any(s => s == line);
#pragma warning restore IDE0039 // Use local function
                            pl = creator.SegmentToNodeGraph.GetContainer<IPolyLine3D>().FirstOrDefault(u);

                            if (pl != null)
                            {
                                double length = 0;
                                double preLength = 0;
                                double segLength = 0;
                                bool segFound = false;

                                for (int i = 0; i < pl.Count; ++i)
                                {
                                    ISegment3D seg = pl[i];

                                    double len = seg.Length();

                                    if (seg == line)
                                    {
                                        segLength = len;

                                        segFound = true;
                                    }

                                    if (!segFound)
                                        preLength += len;

                                    length += len;
                                }

                                firstPosition = openElem.FirstPosition;
                                // Same segment-to-polyline mapping as in the strain load: the
                                // segment-relative value is scaled by the segment length, offset
                                // by the segments before it, and divided by the total polyline
                                // length.
                                firstPosition = (preLength + firstPosition * segLength) / length;

                                lastPosition = openElem.LastPosition;
                                lastPosition = (preLength + lastPosition * segLength) / length;
                            }
                        }
                        else if (line is IPolyLine3D)
                        {
                            // use the first and last position from open model
                            pl = line as IPolyLine3D;

                            firstPosition = openElem.FirstPosition;

                            lastPosition = openElem.LastPosition;
                        }

                        smElem.FirstPosition = firstPosition;
                        smElem.LastPosition = lastPosition;
                        smElem.Polyline = pl;
                    }

                    // These four values are assigned directly rather than converted, so both
                    // models share whatever objects they reference.
                    smElem.ReferencePoint = openElem.ReferencePoint;
                    smElem.ForceSource = openElem.ForceSource;
                    smElem.LoadedObjectDescriptions = openElem.LoadedObjectDescriptions;
                    smElem.Eccentricity = openElem.Eccentricity;
                    SyneLin.OpenModel.Loading.LoadType type = openElem.Type;

                    // Only Distributed and Projected are mapped; any other value leaves
                    // smElem.Type unchanged.
                    switch (type)
                    {
                        case SyneLin.OpenModel.Loading.LoadType.Distributed:
                            smElem.Type = GALVENO.StructModel.Loading.LoadType.Distributed;
                            break;
                        case SyneLin.OpenModel.Loading.LoadType.Projected:
                            smElem.Type = GALVENO.StructModel.Loading.LoadType.Projected;
                            break;
                    }

                    SyneLin.OpenModel.Loading.LoadDirection direction = openElem.Direction;

                    // A direction other than GlobalCoor or Local leaves smElem.Direction
                    // unchanged.
                    if (direction == SyneLin.OpenModel.Loading.LoadDirection.GlobalCoor)
                        smElem.Direction = GALVENO.StructModel.Loading.LoadDirection.GlobalCoor;
                    else if (direction == SyneLin.OpenModel.Loading.LoadDirection.Local)
                        smElem.Direction = GALVENO.StructModel.Loading.LoadDirection.Local;

                    // Any projection other than the two listed leaves smElem.Projection as it was.
                    switch (openElem.Projection)
                    {
                        case SyneLin.OpenModel.Loading.LoadProjection.ControlledByReferencePoint:
                            smElem.Projection = GALVENO.StructModel.Loading.LoadProjection.ControlledByReferencePoint;
                            break;
                        case SyneLin.OpenModel.Loading.LoadProjection.NotRelevantForLoadProjection:
                            smElem.Projection = GALVENO.StructModel.Loading.LoadProjection.NotRelevantForLoadProjection;
                            break;
                    }

                    SyneLin.OpenModel.Loading.LoadImpulse impulse = openElem.Impulse;

                    // The components are P, M and InverseClothoidRate, passed in that order.
                    smElem.Impulse = new GALVENO.StructModel.Loading.LoadImpulse(impulse.P, impulse.M, impulse.InverseClothoidRate);

                    SyneLin.OpenModel.Loading.LoadImpulse minimalImpulse = openElem.LimitedImpulse;

                    smElem.LimitedImpulse = new GALVENO.StructModel.Loading.LoadImpulse(minimalImpulse.P, minimalImpulse.M, minimalImpulse.InverseClothoidRate);
                }
            }

            return true;
        }

        /// <summary>
        /// Temperature load on line 
        /// </summary>
        private bool ConvertTemperatureLoadOnLine(StructuralModelCreator creator, object openObj, object smObj,
            OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
        {
            GALVENO.StructModel.Loading.TemperatureLoadOnLine smElem = smObj as GALVENO.StructModel.Loading.TemperatureLoadOnLine;

            if (smElem != null)
            {
                SyneLin.OpenModel.Loading.TemperatureLoadOnLine openElem = openObj as SyneLin.OpenModel.Loading.TemperatureLoadOnLine;
               
                if (openElem != null)
                {
                    smElem.Name = openElem.Label;

                    // Unlike the other load converters, this one resolves the line through
                    // ReferenceElementIds.
                    object line = GetLine(creator, openElem, ModelElementType.ME_line,
                        openElem.ReferenceElementIds, openModel, refMap, messages);

                    
                    if (line == null)
                    {
                        ideaLogger.Info($"Line {openElem.ReferenceElementIds.TypeName} {openElem.ReferenceElementIds.Id} was not found, no segment was connected");
                    }
                    else if (line is ISegment3D)
                    {
                        // The temperature load is attached to one segment directly, with no
                        // polyline or relative positions.
                        smElem.ConnectedSegment = line as ISegment3D;
                        smElem.SetTemperature(openElem.TemperatureVisibility);
                        // SetTemperature is called twice, once with the visibility data and once
                        // with the temperature points, so both inputs are applied to the element.
                        smElem.SetTemperature(openElem.TemperaturePoints);

                    }
                    else if (line is IPolyLine3D)
                    {
                        ideaLogger.Info("Line connected to the polyline");
                        // A polyline here aborts the whole conversion with an exception instead of
                        // being skipped, so callers see the bad data rather than a silently
                        // unattached load.
                        throw new System.Exception("Wrong model data - line is polyline");
                    }

                    SyneLin.OpenModel.Loading.TemperatureDirection direction = openElem.Direction;

                    // Only GlobalCoor and Local are mapped; any other value leaves
                    // smElem.Direction as it was.
                    switch (direction)
                    {
                        case SyneLin.OpenModel.Loading.TemperatureDirection.GlobalCoor:
                            smElem.Direction = GALVENO.StructModel.Loading.TemperatureDirection.GlobalCoor;
                            break;
                        case SyneLin.OpenModel.Loading.TemperatureDirection.Local:
                            smElem.Direction = GALVENO.StructModel.Loading.TemperatureDirection.Local;
                            break;
                    }

                    // The points are appended to the existing TemperatureLocalCrd collection, so
                    // running this again on the same element would add the boundary a second time.
                    foreach (SyneLin.OpenModel.Geometry2D.Point2D tempOpenPt in openElem.TemperatureLocalCrd.Boundary)
                    {
                        smElem.TemperatureLocalCrd.Add(new Point(tempOpenPt.X, tempOpenPt.Y));
                    }

                    foreach (SyneLin.OpenModel.Loading.CrossSectionComponentEdges sectionComponentOpen in openElem.CrossSectionComponentEdges)
                    {
                        // Only the component order index and label are carried over for each
                        // cross-section component.
                        GALVENO.StructModel.Loading.CrossSectionComponentEdges sectionComponent =
                             new GALVENO.StructModel.Loading.CrossSectionComponentEdges(sectionComponentOpen.ComponentOrderIndex,
                             sectionComponentOpen.ComponentLabel);

                        smElem.CrossSectionComponentEdges.Add(sectionComponent);
                    }

                    // The file and colour data are assigned as they are, not converted.
                    smElem.TemperatureFile=openElem.TemperatureFile;
                    smElem.TemperatureColors=openElem.TemperatureColors;
                }
            }

            return true;
        }

        /// <summary>
        /// Copies the name and the boundary points of a 2D temperature curve, turning each
        /// open-model point into a System.Windows.Point with the same X and Y.
        /// </summary>
        private bool ConvertTemperatureCurve2D(StructuralModelCreator creator, object openObj, object smObj,
            OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
        {
            CI.Geometry2D.TemperatureCurve2D smElem = smObj as CI.Geometry2D.TemperatureCurve2D;

            if (smElem != null)
            {
                SyneLin.OpenModel.Geometry2D.TemperatureCurve2D openElem = openObj as SyneLin.OpenModel.Geometry2D.TemperatureCurve2D;

                if (openElem != null)
                {
                    smElem.Name = openElem.Name;

                    foreach (SyneLin.OpenModel.Geometry2D.Point2D tempOpenPt in openElem.Boundary)
                    {
                        // Points are added in boundary order after any points the curve already
                        // holds, so the order of the input outline is kept.
                        smElem.Add(new Point(tempOpenPt.X, tempOpenPt.Y));
                    }
                }
            }

            // Like the other converters, this one returns true even when either cast failed and
            // nothing was copied.
            return true;
        }
    }
}
