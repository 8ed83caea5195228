/*
 * Reads free surface loads and free line loads from an XML structural description and adds them to
 * the model's load cases. Each loader first reads, from its container element, the names of the
 * child elements that hold each field. It then walks every load element and reads that load's
 * values through those names. Outlines come from CreatePolyLine, which joins the listed points
 * into consecutive segments. Each load is attached through mapLoadCase by its load case number, so
 * that map has to be filled before these methods run.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using CI.Geometry3D;

namespace StructuralModelTools
{
    public partial class StructuralModelFromXML
    {
        #region  - Load - 

        /// <summary>
        /// Creates one surface load for each FreePatchLoad descendant of the FreePatchLoads
        /// container.
        /// </summary>
        private void AddFreePatchLoads(XNamespace ns, XElement root, IStructuralModel structuralModel)
        {
            XElement freepatchloads = AddChild(ns, root, "FreePatchLoads");
            if (freepatchloads != null)
            {
                // These values are not load data. They are the names of the child elements that
                // each FreePatchLoad uses for that field, and they are shared by every load in the
                // loop.
                string sLoadCase = ReadString(ns, freepatchloads, "LoadCase", "Null", "", true);
                string sLoadOrientation = ReadString(ns, freepatchloads, "LoadOrientation", "Null", "", true);
                string sDescription = ReadString(ns, freepatchloads, "Description", "Null", "", true);
                string sLoadDirection = ReadString(ns, freepatchloads, "LoadDirection", "Null", "", true);
                string sValue = ReadString(ns, freepatchloads, "Value", "Null", "", true);
                string sShowDirection = ReadString(ns, freepatchloads, "ShowDirection", "Null", "", true);
                string sPoint = ReadString(ns, freepatchloads, "Point", "Null", "", true);

                var freepatchloadsArray = freepatchloads.Descendants(ns + "FreePatchLoad");
                foreach (XElement freepatchload in freepatchloadsArray)
                {
                    ILoadOnSurface loadElement = structuralModel.CreateLoadOnSurface();
                    // Takes the model's first coordinate system, or the default value when the
                    // model has none.
                    loadElement.Cosystem = structuralModel.CoordinateSystems.FirstOrDefault();

                    double value = ReadDouble(ns, freepatchload, sValue, "Undefined");
                    int loadOrientation = ReadInt(ns, freepatchload, sLoadOrientation, "Undefined");

                    // The orientation code decides how the value is applied: 0 sets the force
                    // magnitude, 1 sets it along local Z, and 2 sets it along global Z. Any other
                    // code, including an unreadable one, leaves the magnitude unset.
                    switch (loadOrientation)
                    {
                        case 0:
                            loadElement.SetForceMagnitude(value);
                            break;
                        case 1:
                            loadElement.SetToLocalZMagnitude(value);
                            break;
                        case 2:
                            loadElement.SetToGlobalZMagnitude(value);
                            break;
                    }
                    
                    // Only a value of exactly 1 gives the positive direction. Any other result,
                    // such as 0 or a missing entry, gives the negative direction.
                    if(ReadInt(ns, freepatchload, sShowDirection, "Undefined") == 1)
                    {
                        loadElement.ShowDirection = LoadDirection.LoadDirection_Positive;
                    }
                    else
                    {
                        loadElement.ShowDirection = LoadDirection.LoadDirection_Negative;
                    }

                    XElement xpoints = freepatchload.Element(ns + sPoint);
                    var points = CreatePolyLine(ns, xpoints, structuralModel);

                    // The outline goes through MakeClock before it is assigned as the load's
                    // geometry.
                    MakeClock(points);

                    loadElement.GeometricData = points;

                    // A load whose case number is not a key in mapLoadCase is still created, but
                    // it is not added to any case's Loads.
                    int lc = ReadInt(ns, freepatchload, sLoadCase, "Undefined");
                    if (mapLoadCase.ContainsKey(lc))
                    {
                        mapLoadCase[lc].Loads.Add(loadElement);
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as the patch loads, but for FreeLineLoad elements, and it reads
        /// the field names Value1 and Line instead of Value and Point.
        /// </summary>
        private void AddFreeLineLoads(XNamespace ns, XElement root, IStructuralModel structuralModel)
        {
            XElement freepatchloads = AddChild(ns, root, "FreeLineLoads");
            if (freepatchloads != null)
            {
                string sLoadCase = ReadString(ns, freepatchloads, "LoadCase", "Null", "", true);
                string sLoadOrientation = ReadString(ns, freepatchloads, "LoadOrientation", "Null", "", true);
                string sDescription = ReadString(ns, freepatchloads, "Description", "Null", "", true);
                string sLoadDirection = ReadString(ns, freepatchloads, "LoadDirection", "Null", "", true);
                string sValue1 = ReadString(ns, freepatchloads, "Value1", "Null", "", true);
                string sShowDirection = ReadString(ns, freepatchloads, "ShowDirection", "Null", "", true);
                string sLine = ReadString(ns, freepatchloads, "Line", "Null", "", true);

                var freepatchloadsArray = freepatchloads.Descendants(ns + "FreeLineLoad");
                foreach (XElement freepatchload in freepatchloadsArray)
                {
                    // The load is created at the point that ReadPoint takes from this element's
                    // "Start" entry.
                    ILoadOnLine loadElement = structuralModel.CreateLoadOnLine(this.ReadPoint(freepatchload, "Start"));
                    loadElement.StartDistance = 0.0;
                    loadElement.EndDistance = 1.0;

                    int loadDirection = ReadInt(ns, freepatchload, sLoadDirection, "Undefined");
                    double value1 = ReadDouble(ns, freepatchload, sValue1, "Undefined");
                    int loadOrientation = ReadInt(ns, freepatchload, sLoadOrientation, "Undefined");
                    // The magnitude is ScaleLoad applied to the orientation and Value1. StartForce
                    // receives the same scaled value only when the direction code is 0. Otherwise
                    // StartForce keeps whatever value the created load already had.
                    loadElement.SetForceMagnitude(this.ScaleLoad(loadOrientation, value1));
                    if (loadDirection == 0)
                        loadElement.StartForce = this.ScaleLoad(loadOrientation, value1);

                    if (ReadInt(ns, freepatchload, sShowDirection, "Undefined") == 1)
                    {
                        loadElement.ShowDirection = LoadDirection.LoadDirection_Positive;
                    }
                    else
                    {
                        loadElement.ShowDirection = LoadDirection.LoadDirection_Negative;
                    }

                    XElement xpoints = freepatchload.Element(ns + sLine);
                    // The path built from the Line element is assigned to Clocked. Unlike the
                    // patch outline, it does not pass through MakeClock first.
                    loadElement.Clocked = this.CreatePolyLine(ns, xpoints, structuralModel);

                    int lc = ReadInt(ns, freepatchload, sLoadCase, "Undefined");
                    if (mapLoadCase.ContainsKey(lc))
                    {
                        mapLoadCase[lc].Loads.Add(loadElement);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Builds an open polyline from every Point descendant of xgeom, in document order. The
        /// Length, CoordinateType and Axis entries of the Units child are used as the names of each
        /// point's X, Y and Z child elements.
        /// </summary>
        private IPolyLine3D CreatePolyLine(XNamespace ns, XElement xgeom, IStructuralModel structuralModel)
        {
            IPolyLine3D polyline = structuralModel.CreatePolyLine();

            string unit = ReadString(xgeom.Element(ns + "Units"), "Length", "Null");
            string coordType = ReadString(xgeom.Element(ns + "Units"), "CoordinateType", "Null");
            string axis = ReadString(xgeom.Element(ns + "Units"), "Axis", "Null");

            IList<IPoint3D> listPoints = new List<IPoint3D>();
            foreach (var xpoint in xgeom.Descendants(ns + "Point"))
            {
                var point = structuralModel.CreatePoint();
                point.X = ReadDouble(ns, xpoint, unit, "Undefined");
                point.Y = ReadDouble(ns, xpoint, coordType, "Undefined");
                point.Z = ReadDouble(ns, xpoint, axis, "Undefined");
                listPoints.Add(point);
            }
            // Each segment joins a point to the next one, so 4 points give 3 segments. With fewer
            // than 2 points the polyline has no segments. The last point is not joined back to the
            // first.
            for (int i = 0; i < listPoints.Count - 1; i++)
            {
                ISegment3D segment = structuralModel.CreateSegment3D();
                segment.StartPoint = listPoints[i];
                segment.EndPoint = listPoints[i + 1];
                polyline.AddSegment(segment);
            }

            return polyline;
        }

    }
}
