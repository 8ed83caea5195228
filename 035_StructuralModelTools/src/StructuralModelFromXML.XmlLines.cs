/*
 * Reads the edge elements of an XML geometry into line records and turns such records into one 3D
 * polyline. GetXmlLines walks every CEdge descendant and keeps its ID, start node and type. An
 * edge whose node ID is negative carries its own point: that point is created in the geometry
 * model and stored in the shared mapNodes dictionary, and the edge itself becomes no record.
 * AddRegionPlines looks up each record's start node in mapNodes and joins consecutive records into
 * straight segments, arcs or full circles, so mapNodes must hold the nodes before it runs.
 * GetContainer and GetContainers find Object elements by the text of their ID child.
 */
using CI.Common;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace StructuralModelTools
{
    public partial class StructuralModelFromXML
    {
        /// <summary>
        /// The edgenode and sedge arguments name the child elements that hold the start node and
        /// the type data. Records come back in document order, which AddRegionPlines relies on to
        /// join each record to the next.
        /// </summary>
        private IList<XmlLine> GetXmlLines(XNamespace ns, XElement xgeom, string edgenode, string sedge, IStructuralModel structuralModel)
        {
            IList<XmlLine> retVal = new List<XmlLine>();
            foreach (XElement cedgeXml in xgeom.Descendants(ns + "CEdge"))
            {
                XmlLine line = new XmlLine();

                line.IdeLine = GetValue<int>(cedgeXml, "ID");
                XElement cedgenodeXml = cedgeXml.Element(ns + edgenode);
                line.IdeStartNode = GetValue<int>(cedgenodeXml, "ID");
                // A negative node ID means the coordinates are given inline as text such as
                // "[1.5;2;0]". Brackets become spaces and the text is split on ';' into " 1.5",
                // "2" and "0 ". double.Parse with the invariant culture accepts the surrounding
                // spaces, giving 1.5, 2 and 0.
                if (line.IdeStartNode < 0)
                {
                    //IDA and custom node
                    var s = cedgenodeXml.Element("Point3D").Value;
                    var sArr = s.Replace('[', ' ').Replace(']', ' ').Split(new char[] { ';' }); 
                    // A point is created only when there are exactly three parts; any other text
                    // adds nothing.
                    if (sArr.Count() == 3) {
                        var x = double.Parse(sArr[0], CultureInfo.InvariantCulture);
                        var y = double.Parse(sArr[1], CultureInfo.InvariantCulture);
                        var z = double.Parse(sArr[2], CultureInfo.InvariantCulture);
                        IPoint3D point;
                        point = Point3D.Create(structuralModel.GeometryModel3D, x, y, z);
                        // The point is keyed by its own model item ID, not by the negative node
                        // ID, and an entry already under that key is kept. No record is added for
                        // this edge.
                        if(!mapNodes.ContainsKey((point as IModelItem).ID))
                        {
                            mapNodes[(point as IModelItem).ID] = point;
                        }
                    }
                }
                else
                {
                    XElement cedgeVolXml = cedgeXml.Element(ns + sedge);
                    if (cedgeVolXml != null)
                    {
                        line.LineType = GetValue<int>(cedgeVolXml, "Type");
                    }
                    else
                    {
                        // When the type element is missing the edge counts as type 0, a straight
                        // segment.
                        line.LineType = 0;
                    }

                    retVal.Add(line);
                }
            }

            return retVal;
        }

        /// <summary>
        /// The loop stops one short of the end so that record i can always reach record i + 1.
        /// Types 0, 3, 6 and 7 make straight segments. Types 1 and 5 make three-point arcs, type 2
        /// a circle around the next node and type 4 a circle through three nodes. Any curved type
        /// clears closeRegion, so only purely straight outlines get the closing segment from the
        /// last record back to the first.
        /// </summary>
        IPolyLine3D AddRegionPlines(IList<XmlLine> xmlLines, IGeomItemFactory3D geomItemFactory3D, bool closeRegion)
        {
            Vector3D zVector = new Vector3D();
            IPolyLine3D retVal = geomItemFactory3D.PolyLine3D();
            for (int i = 0; i < xmlLines.Count() - 1; i++)
            {
                // A node missing from mapNodes is reported once as a non-conformity with its ID,
                // and the segment is skipped. Segments of length 1e-6 or less are dropped, so
                // repeated nodes leave no zero-length pieces.
                if (xmlLines[i].LineType == 0 ||
                    xmlLines[i].LineType == 3 ||
                    xmlLines[i].LineType == 6 ||
                    xmlLines[i].LineType == 7)
                {
                    ISegment3D segm = geomItemFactory3D.Segment3D();
                    IPoint3D p1 = null;
                    IPoint3D p2 = null;
                    if (!mapNodes.TryGetValue(xmlLines[i].IdeStartNode, out p1))
                    {
                        AddNonConformity(this, typeof(GALVENO.Services.NonConformity.NodeNotFound).GUID, xmlLines[i].IdeStartNode.ToString());
                    }
                    else if (!mapNodes.TryGetValue(xmlLines[i + 1].IdeStartNode, out p2))
                    {
                        AddNonConformity(this, typeof(GALVENO.Services.NonConformity.NodeNotFound).GUID, xmlLines[i + 1].IdeStartNode.ToString());
                    }
                    else
                    {
                        segm.SetStartPoint(mapNodes[xmlLines[i].IdeStartNode]);
                        segm.SetEndPoint(mapNodes[xmlLines[i + 1].IdeStartNode]);

                        if (segm.Length() > 1e-6)
                        {
                            retVal.AddSegment(segm);
                        }
                    }
                }

                // The arc starts at record i, passes through record i + 1 as its control point and
                // ends at record i + 2. It wraps to record 0 past the end: with 4 records and i =
                // 2, nextStart is 4 and becomes 0. The i++ here skips the control record, and the
                // loop's own increment then lands on the end record. The type checks that follow
                // in this same pass read the advanced record.
                if (xmlLines[i].LineType == 1)
                {
                    closeRegion = false;
                    if (i + 1 < xmlLines.Count())
                    {
                        IPoint3D p1 = null, p2 = null, p3 = null;
                        if (mapNodes.TryGetValue(xmlLines[i].IdeStartNode, out p1) &&
                            mapNodes.TryGetValue(xmlLines[i + 1].IdeStartNode, out p2))
                        {
                            int nextStart = i + 2;
                            if (nextStart >= xmlLines.Count())
                            {
                                nextStart = 0;
                            }

                            if (mapNodes.TryGetValue(xmlLines[nextStart].IdeStartNode, out p3))
                            {
                                IArcSegment3D arc = geomItemFactory3D.ArcSegment3D();
                                arc.SetStartPoint(p1);
                                arc.SetControlPoint(p2);
                                arc.SetEndPoint(p3);
                                retVal.AddSegment(arc);
                            }
                        }
                    }

                    i++;
                }

                // Adds a full 2π circle that starts at record i's point and turns about the global
                // Z axis around record i + 1's point as its centre. Unlike types 1, 4 and 5, the
                // index is not advanced here, so the next pass begins at the centre record.
                if (xmlLines[i].LineType == 2)
                {
                    closeRegion = false;
                    if (i + 1 < xmlLines.Count())
                    {
                        IPoint3D p1 = null, p2 = null;
                        if (mapNodes.TryGetValue(xmlLines[i].IdeStartNode, out p2) &&
                            mapNodes.TryGetValue(xmlLines[i + 1].IdeStartNode, out p1))
                        {
                            zVector = new Vector3D(0, 0, 1);
                            var arc = GeometryAlgorithms.ArcSegmentCReator.FromStartPointRotationCenterAngle(p2, p1, p2, 2 * Math.PI, zVector);
                            foreach (var seg in arc)
                            {
                                retVal.AddSegment(seg);
                            }
                        }
                    }
                }

                // The temporary arc, running from record i + 1 through record i to the third
                // record, serves only to find the centre, with a tolerance of 1e-14. The circle
                // that is added starts at record i's point and turns about the Z axis of a
                // coordinate system built from the three points. When no centre is found, nothing
                // is added.
                if (xmlLines[i].LineType == 4)
                {
                    closeRegion = false;
                    IPoint3D p1 = null; IPoint3D p2 = null; IPoint3D p3 = null;
                    int thirdNode = i + 2;
                    if (thirdNode >= xmlLines.Count())
                    {
                        thirdNode = 0;
                    }

                    if (i + 1 < xmlLines.Count() &&
                        mapNodes.TryGetValue(xmlLines[i].IdeStartNode, out p1) &&
                        mapNodes.TryGetValue(xmlLines[i + 1].IdeStartNode, out p2) &&
                        mapNodes.TryGetValue(xmlLines[thirdNode].IdeStartNode, out p3))
                    {
                        IArcSegment3D arc = geomItemFactory3D.ArcSegment3D();
                        arc.SetStartPoint(p2);
                        arc.SetControlPoint(p1);
                        arc.SetEndPoint(p3);

                        IPoint3D center = null;
                        if (arc.TryGetCentre(out center, 1e-14))
                        {
                            IMatrix44 mat = GeometryAlgorithms.MatrixCReator.GetCoordinateSystem_3P_MR(p1, p2, p3);
                            var arcSegments = GeometryAlgorithms.ArcSegmentCReator.FromStartPointRotationCenterAngle(p1, center, p1, 2 * Math.PI, mat.AxisZ);
                            foreach (var seg in arcSegments)
                            {
                                retVal.AddSegment(seg);
                            }
                        }
                    }
                    i++;
                }

                // Built the same way as type 1, including the wrap of the end record to record 0
                // and the skip of the control record.
                if (xmlLines[i].LineType == 5)
                {
                    closeRegion = false;

                    if (i + 1 < xmlLines.Count())
                    {
                        IPoint3D p1 = null, p2 = null, p3 = null;
                        if (mapNodes.TryGetValue(xmlLines[i].IdeStartNode, out p1) &&
                            mapNodes.TryGetValue(xmlLines[i + 1].IdeStartNode, out p2))
                        {
                            int nextStart = i + 2;
                            if (nextStart >= xmlLines.Count())
                            {
                                nextStart = 0;
                            }

                            if (mapNodes.TryGetValue(xmlLines[nextStart].IdeStartNode, out p3))
                            {
                                IArcSegment3D arc = geomItemFactory3D.ArcSegment3D();
                                arc.SetStartPoint(p1);
                                arc.SetControlPoint(p2);
                                arc.SetEndPoint(p3);
                                retVal.AddSegment(arc);
                            }
                        }
                    }

                    i++;
                }
            }

            // No closing segment is added when the first and last records share a node. None is
            // added either when one of their nodes is missing, and unlike above, that is not
            // reported.
            if (closeRegion)
            {
                var last = xmlLines[xmlLines.Count() - 1];
                var first = xmlLines[0];

                IPoint3D lastPoint = null, firstPoint = null;
                if (last.IdeStartNode != first.IdeStartNode &&
                    mapNodes.TryGetValue(last.IdeStartNode, out lastPoint) &&
                    mapNodes.TryGetValue(first.IdeStartNode, out firstPoint))
                {
                    var segm = geomItemFactory3D.Segment3D();
                    segm.SetStartPoint(lastPoint);
                    segm.SetEndPoint(firstPoint);
                    retVal.AddSegment(segm);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Returns the first Object descendant whose unqualified ID child has exactly ideString as
        /// its text, using an ordinal comparison. Returns null when none matches.
        /// </summary>
        private XElement GetContainer(XNamespace ns, XElement root, string ideString)
        {
            foreach (XElement xaction in root.Descendants(ns + "Object"))
            {
                if (xaction.Element("ID").Value.Equals(ideString))
                {
                    return xaction;
                }
            }

            return null;
        }

        /// <summary>
        /// Same match as GetContainer but collects every hit in document order, and gives an empty
        /// list when there are none.
        /// </summary>
        private IList<XElement> GetContainers(XNamespace ns, XElement root, string ideString)
        {
            IList<XElement> retVal = new List<XElement>();
            foreach (XElement xaction in root.Descendants(ns + "Object"))
            {
                if (xaction.Element("ID").Value.Equals(ideString))
                {
                    retVal.Add(xaction);
                }
            }

            return retVal;
        }
    }
    
}
