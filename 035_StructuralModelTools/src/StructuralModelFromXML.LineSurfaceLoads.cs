/*
 * Reads line loads and surface loads from an XML document and adds them to a structural model. A
 * header element holds the names of the child elements and attributes to read. Each LoadOnElement
 * entry is then read with those names, turned into a load through the model's LoadingManager,
 * given its values and direction, tied to geometry looked up in mapElement2D, mapPolyLine or
 * mapMember1D, and added to a load case from mapLoadCase. Those maps are filled elsewhere in this
 * partial class, so they must be set up before either Add method runs.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using CI.Geometry3D;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using Singletons;

namespace StructuralModelTools
{
    /// <summary>
    /// This class can be used to create an XML file
    /// from a Core structural model, and
    /// to create a structural model from such a file.
    /// </summary>
    public partial class StructuralModelFromXML
    {

        /// <summary>
        /// Add line loads to structural model.
        /// Requires maps for elements 2D, polylines, members 1D and load cases to be setup.
        /// </summary>
        /// <param name="ns">namespace for loading xml</param>
        /// <param name="root">root XML element</param>
        /// <param name="structuralModel">structural model</param>
        private void AddLineLoads(XNamespace ns, XElement root,
    IStructuralModel structuralModel)
        {
            // The line-load reader accepts a "Loads" element and, if that is absent, an "MpLoads"
            // element; with neither present, no line loads are added.
            XElement loadsElement = GetElement(ns, root, "Loads");
            if (loadsElement == null)
            {
                loadsElement = GetElement(ns, root, "MpLoads");
            }

            if (loadsElement != null)
            {
                // Each key is read once from the loads element and then used as a child or
                // attribute name inside every LoadOnElement, so one header controls how all
                // entries are parsed.
                string keyLoadOfWhichElement = GetValue(ns, loadsElement, "LoadOfWhichElement");
                string keyLoadCase = GetValue(ns, loadsElement, "loadCase");
                GetValue(ns, loadsElement, "id");
                string keyMagnitude = GetValue(ns, loadsElement, "magnitude");
                string keyLoadTypeAttribute = GetValue(ns, loadsElement, "loadType");
                string keySystem = GetValue(ns, loadsElement, "system");
                string keyLineFormAttribute = GetValue(ns, loadsElement, "lineForm");
                string keyLocalAxes = GetValue(ns, loadsElement, "localAxes");
                string keyLineOffset = GetValue(ns, loadsElement, "lineOffset");
                // Descendants finds LoadOnElement entries at any depth under the loads element,
                // not just direct children.
                var loadOnElements = loadsElement.Descendants(ns + "LoadOnElement");

                foreach (XElement loadElement in loadOnElements)
                {
                    // The load is created in the LoadingManager under the entry's id before any of
                    // its data is read, so every LoadOnElement produces a registered line load.
                    ILoadOnLine line
                = structuralModel.LoadingManager.AddLoadOnLine(
                GetElementValue(loadElement, "id"));

                    // lineForm decides whether the load is uniform: only the value 0 copies the
                    // start value to the end value.
                    int loadLine = GetIntValue(ns, loadElement, keyLineFormAttribute);
                    double magnitude = GetDoubleValue(ns, loadElement, keyMagnitude);
                    int loadTypeNumber = GetIntValue(ns, loadElement, keyLoadTypeAttribute);

                    // The start value is always set from the load type and magnitude; for a
                    // lineForm other than 0 the end value is left unset.
                    line.SetStartValue(CreateLoadValue(loadTypeNumber, magnitude));
                    if (loadLine == 0)
                    {
                        line.SetEndValue(CreateLoadValue(loadTypeNumber, magnitude));
                    }

                    // Only a system value of exactly 1 gives LD_X; 0, 2 or any other number gives
                    // LD_Y.
                    if (GetIntValue(ns, loadElement, keySystem) == 1)
                    {
                        line.SetLoadDirection(LoadDirection.LD_X);
                    }
                    else
                    {
                        line.SetLoadDirection(LoadDirection.LD_Y);
                    }

                    line.SetLocalAxes(GetDoubleValue(ns, loadElement, keyLocalAxes));

                    line.SetLineOffset(GetDoubleValue(ns, loadElement, keyLineOffset));

                    // Each LoadOnElement must contain the element named by the LoadOfWhichElement
                    // key, with header and referenced-element children. Otherwise the chained
                    // Element calls below fail on null.
                    XElement loadofWhichElement = loadElement.Element(ns + keyLoadOfWhichElement);

                    // The header child supplies two names: the child that holds the referenced
                    // element's number, and the child whose attribute gives its type.
                    string keyElementId = GetHeaderValue(loadofWhichElement.Element(ns + ParameterIdFactory.ReadEncodedString(994)),
                        ParameterIdFactory.ReadEncodedString(13712));
                    string keyType = GetHeaderValue(loadofWhichElement.Element(ns + ParameterIdFactory.ReadEncodedString(994)), "type");
                    XElement referencedElement = loadofWhichElement.Element(ns + ParameterIdFactory.ReadEncodedString(12570));
                    // elementType picks which of the three branches below attaches geometry. A
                    // type that matches none of them leaves the load with no function shape.
                    string elementType = referencedElement.Element(ns + keyType)
                        .Attribute(ParameterIdFactory.ReadEncodedString(1011)).Value;

                    int loadingElementNumber = 0;
                    int loadingSequence;

                    // For a 2D element, the load follows one curve of the element's region
                    // outline.
                    if (elementType == ParameterIdFactory.ReadEncodedString(13764))
                    {
                        loadingElementNumber = GetIntValue(ns, referencedElement, keyElementId);

                        if (mapElement2D.ContainsKey(loadingElementNumber))
                        {
                            IElement2D element2D = mapElement2D[loadingElementNumber];
                            // The description key is read from the loads header. When it is empty,
                            // the load gets no alignment shape even though the element was found.
                            string descriptionValue = GetValue(ns, loadsElement, "description");

                            if (descriptionValue != string.Empty)
                            {
                                int alignmentCurveNumber = GetIntValue(ns, loadElement, descriptionValue);
                                // The curve number stored in the file is converted by
                                // GetCurveNumber against the element's region before indexing the
                                // outline segments. The polyline branch below skips this and uses
                                // the number directly.
                                alignmentCurveNumber = GetCurveNumber(element2D.Region, alignmentCurveNumber);

                                line.SetLoadFunctionShape(structuralModel.Factory.CreateAlignmentReference());
                                ISegment3D segment3D = element2D.Region.Outline.GetSegment(alignmentCurveNumber);
                                line.LoadFunctionShape.SetAlignmentCurve(segment3D);
                            }
                        }
                    }

                    // For a polyline, the stored curve number indexes the polyline's segments as
                    // it is.
                    if (elementType == ParameterIdFactory.ReadEncodedString(13826))
                    {
                        int polyLineNumber = GetIntValue(ns, referencedElement, keyElementId);

                        if (mapPolyLine.ContainsKey(polyLineNumber))
                        {
                            IPolyLine3D polyLine = mapPolyLine[polyLineNumber];
                            string descriptionValue = GetValue(ns, loadsElement, "description");

                            if (descriptionValue != string.Empty)
                            {
                                // An alignment reference is created first, and its curve is then
                                // set on the load's new LoadFunctionShape. The reference must
                                // exist before SetAlignmentCurve is called on it.
                                int alignmentCurveNumber = GetIntValue(ns, loadElement, descriptionValue);
                                line.SetLoadFunctionShape(structuralModel.Factory.CreateAlignmentReference());
                                ISegment3D segment3D = polyLine.GetSegment(alignmentCurveNumber);
                                line.LoadFunctionShape.SetAlignmentCurve(segment3D);
                            }
                        }
                    }

                    // For a 1D member, the member's own alignment becomes the load's shape, so no
                    // curve number is read.
                    if (elementType == ParameterIdFactory.ReadEncodedString(16065))
                    {
                        int memberNumber = GetIntValue(ns, referencedElement, keyElementId);

                        if (mapMember1D.ContainsKey(memberNumber))
                        {
                            IMember1D member1D = mapMember1D[memberNumber];
                            line.SetLoadFunctionShape(member1D.Alignment);
                        }
                    }

                    // When the header has no loadCase key, every line load goes into load case 2.
                    // Otherwise the case number is read from each entry.
                    loadingSequence = 0;
                    if (keyLoadCase == string.Empty)
                    {
                        loadingSequence = 2;
                    }
                    else
                    {
                        loadingSequence = GetIntValue(ns, loadElement, keyLoadCase, ParameterIdFactory.ReadEncodedString(975));
                    }

                    // mapLoadCase must already hold the chosen case number. The load is added
                    // after all of its geometry has been resolved.
                    mapLoadCase[loadingSequence].LoadsOnLine.Add(line);
                }
            }
        }

        /// <summary>
        /// Add surface loads to the strctural model.
        /// Requires maps for elements 2D and load cases to be setup.
        /// </summary>
        /// <param name="ns">namespace for loading xml</param>
        /// <param name="root">the xml root element</param>
        /// <param name="structuralModel">the structural model</param>
        private void AddSurfaceLoads(XNamespace ns, XElement root,
    IStructuralModel structuralModel)
        {
            // Unlike line loads, surface loads are read only from a "Loads" element. An "MpLoads"
            // element is not used here.
            XElement loadsElement = GetElement(ns, root, "Loads");
            if (loadsElement != null)
            {
                // The header is read again here, but without lineForm, localAxes or lineOffset,
                // because surface loads use only magnitude, type, system and load case.
                string keyLoadOfWhichElement = GetValue(ns, loadsElement, "LoadOfWhichElement");
                string keyLoadCase = GetValue(ns, loadsElement, "loadCase");
                GetValue(ns, loadsElement, "id");
                string keyMagnitude = GetValue(ns, loadsElement, "magnitude");
                string keyLoadTypeAttribute = GetValue(ns, loadsElement, "loadType");
                string keySystem = GetValue(ns, loadsElement, "system");

                var loadOnElements = loadsElement.Descendants(ns + "LoadOnElement");

                foreach (XElement loadElement in loadOnElements)
                {
                    ILoadOnSurface loadSurface
                = structuralModel.LoadingManager.
                AddLoadOnSurface(GetElementValue(loadElement, "id"));

                    double magnitude = GetDoubleValue(ns, loadElement, keyMagnitude);
                    int loadTypeNumber = GetIntValue(ns, loadElement, keyLoadTypeAttribute);

                    // Setting the surface value is delegated to SetSurfaceLoadValue, using the
                    // same type number and magnitude fields as the line loads.
                    SetSurfaceLoadValue(loadSurface, loadTypeNumber, magnitude);

                    // The system value is passed on unchanged. SetSystemSurfaceLoad maps it to an
                    // axis in the same way as the line-load code.
                    int loadOrientation = GetIntValue(ns, loadElement, keySystem);

                    SetSystemSurfaceLoad(loadSurface, loadOrientation);

                    // The surface load is added to its load case before its region is resolved. If
                    // the element is not found below, the load stays registered without a region.
                    int loadCaseNumber = GetIntValue(ns, loadElement, keyLoadCase, ParameterIdFactory.ReadEncodedString(975));
                    mapLoadCase[loadCaseNumber].LoadsOnSurface.Add(loadSurface);

                    // The same LoadOfWhichElement and header structure as for line loads must be
                    // present, but the type child is not checked. The number is always looked up
                    // among 2D elements.
                    XElement loadofWhichElement = loadElement.Element(ns + keyLoadOfWhichElement);
                    XElement referencedElement = loadofWhichElement.Element(ns + ParameterIdFactory.ReadEncodedString(12570));
                    string keyElementId = GetHeaderValue(loadofWhichElement.Element(ns + ParameterIdFactory.ReadEncodedString(994)),
                        ParameterIdFactory.ReadEncodedString(13712));
                    // The element number is read with the key taken from the header, so a
                    // different header layout changes which child supplies it.
                    int loadingElementNumber = GetIntValue(ns, referencedElement, keyElementId);

                    // As in the line-load branches, an element number missing from mapElement2D
                    // leaves the load without a region.
                    IElement2D element2D;
                    if (mapElement2D.TryGetValue(loadingElementNumber, out element2D))
                    {
                        loadSurface.SetRegion(element2D.Region);
                    }
                }
            }
        }

        /// <summary>
        /// Set the axis around which the surface load applies. 
        /// </summary>
        /// <param name="loadOnSurface">the surface load</param>
        /// <param name="system">1 around local x, 0 around local y</param>
        private void SetSystemSurfaceLoad(ILoadOnSurface loadOnSurface, int system)
        {
            // Only 1 selects LD_X. Every other value, including ones outside 0 and 1, falls
            // through to LD_Y.
            if (system == 1)
            {
                loadOnSurface.SetLoadDirection(LoadDirection.LD_X);
            }
            else
            {
                loadOnSurface.SetLoadDirection(LoadDirection.LD_Y);
            }
        }
    }
}
