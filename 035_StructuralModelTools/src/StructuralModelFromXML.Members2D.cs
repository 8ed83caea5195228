/*
 * Reads the Members2D part of an XML structural model and turns each Member2D entry into a 2D
 * element with a planar region, local axes, a material and an owning member. AddMembers2D first
 * takes the child element names (headers) from the document's own Header block. It then overrides
 * most of them from defFile and walks the entries. Entries whose SECTION number is 2 are only
 * collected and are reported as shell non-conformities after the loop. Built elements go into
 * mapElement2D, and AdaptLcsElement2D may flip their axes and record them in mapReveresed.
 * Materials are looked up in mapMaterials, so that map must be filled before this runs.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Models;
using GALVENO.StructModel.Models.Builders.Block.Parameters.Model;
using GALVENO.StructModel.Models.Knots;
using GALVENO.StructModel.Models.Loadings;
using GALVENO.StructModel.Structure;
using Newtonsoft.Json;
using StructuralModelTools.Blocks;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

#pragma warning disable IDE1006 // Naming Styles

namespace StructuralModelTools
{
    public partial class StructuralModelFromXML 
    {
        /// <summary>
        /// Does nothing when root has no Members2D element. Each entry's rewNr picks an existing 2D
        /// element and 2D member with that id from StructuralModelData; neither is created here.
        /// </summary>
        private void AddMembers2D(System.Xml.Linq.XNamespace ns, System.Xml.Linq.XElement root, IStructuralModel structuralModel)
        {
            XElement members2D = WorkWithXML.GetElement(this, ns, root, "Members2D");
            if (members2D != null)
            {
                // headerString is left empty in these calls, so GetHeaderString never runs
                // CheckHeaderString here, and a missing Header block just yields empty names.
                string textMember2DHeader = GetHeaderString(ns, members2D, "Member2D", ";", "", true);
                string textMemebrsHeader = GetHeaderString(ns, members2D, "Members", ";", "", true);
                string textVecY1Header = GetHeaderString(ns, members2D, "Vec y1", ";", "", true);
                string textVecY2Header = GetHeaderString(ns, members2D, "Vec y2", ";", "", true);
                string textVecY3Header = GetHeaderString(ns, members2D, "Vec y3", ";", "", true);
                // These two fallbacks differ only in case, and XML names are case-sensitive, so
                // they select different children unless defFile replaces them.
                string textSection2Header = "SECTION";
                string textSection3Header = "Section";
                string textAnalysisHeader = string.Empty;
                string textGroupHeader = string.Empty;
               
                // Only Member2D, Vec y1, Vec y3, SECTION, Section, Analysis and Group are looked
                // up again here; Members and Vec y2 keep the values read from the document.
                XElement xkeySectionsDef = WorkWithXML.FindPathToElement(ns, defFile, "Members2D", null);
                if (xkeySectionsDef != null)
                {
                    string textHeaderPrefix = WorkWithXML.CreateHeader_Text();
                    string textRewNumberHeader = WorkWithXML.CreateHeader_Re_w_Nr();
                    string textNrHeader = WorkWithXML.CreateHeader_Nr();
                    string textSectionsOffsetYollHeader = WorkWithXML.CreateHeader_SectionsOffsetYoll();
                    string textVecYHeader = WorkWithXML.CreateHeader_VecY();
                    string textNodeHeader = WorkWithXML.CreateHeader_Node();
                    string textMaterialHeader = WorkWithXML.CreateHeader_Material();

                    textMember2DHeader = WorkWithXML.FindHeaderString(textMember2DHeader, ns, xkeySectionsDef, "Member2D", textHeaderPrefix, textRewNumberHeader, textNrHeader, true);
                    textVecY1Header = WorkWithXML.FindHeaderString(textVecY1Header, ns, xkeySectionsDef, "Vec y1", textHeaderPrefix, textSectionsOffsetYollHeader, textNrHeader, true);
                    textVecY3Header = WorkWithXML.FindHeaderString(textVecY3Header, ns, xkeySectionsDef, "Vec y3", textHeaderPrefix, textVecYHeader, textNrHeader, true);
                    textSection2Header = WorkWithXML.FindHeaderString(textSection2Header, ns, xkeySectionsDef, "SECTION", textHeaderPrefix, textNodeHeader, textNrHeader, true);
                    textSection3Header = WorkWithXML.FindHeaderString(textSection3Header, ns, xkeySectionsDef, "Section", textHeaderPrefix, textMaterialHeader, textNrHeader, true);
                    textAnalysisHeader = WorkWithXML.FindHeaderString(textAnalysisHeader, ns, xkeySectionsDef, "Analysis", "", "", "", true);
                    textGroupHeader = WorkWithXML.FindHeaderString(textGroupHeader, ns, xkeySectionsDef, "Group", "", "", "", true);
                }

                // Holds the Section numbers of skipped entries so that each one can be reported
                // after the loop.
                IList<string> shellsNotSupported = new List<string>();
                foreach (XElement member2d in members2D.Elements(ns + "Member2D"))
                {
                    int rewNumber = WorkWithXML.AttributeIntValue(this, member2d, "rewNr");
                    // The Nr of the SECTION child decides the kind of entry: for example Nr 2
                    // sends the entry to shellsNotSupported, while 1 or any other value goes on to
                    // be built.
                    int mem2DNr = WorkWithXML.AttributeIntValue(this, member2d.Element(ns + textSection2Header), "Nr");
                    string mem2DSection = string.Empty;
                    if (member2d.Element(ns + textSection3Header) != null)
                    {
                        // Stays empty when the Section child is absent, so the tag and any
                        // non-conformity then carry an empty section.
                        mem2DSection = member2d.Element(ns + textSection3Header).Attribute("Nr").Value;
                    }
                    
                    if (mem2DNr == 2)
                    {
                        shellsNotSupported.Add(mem2DSection);
                    }
                    else
                    {
                        XElement members = member2d.Element(ns + textMember2DHeader);
                        if (members != null)
                        {
                            IList<XmlLine> listMembers = ExtendedLine(ns, members, textGroupHeader, textAnalysisHeader, structuralModel);
                            // An empty line list means there is no outline, so the entry is
                            // skipped without touching the element or member.
                            if (listMembers.Count >= 1)
                            {
                                IElement2D element2D = structuralModel.StructuralModelData.GetElement2DById(rewNumber);
                                IRegion3D region3D = structuralModel.GeomItemFactory3D.CreateRegion3D();
                                region3D.OuterPolygon = CreatePolygon3D(listMembers, structuralModel.GeomItemFactory3D, true);
                                element2D.AddPolygon(region3D);
                                element2D.Nr = rewNumber;
                                mapElement2D.Add(element2D.Id, element2D);
                                element2D.SetTag(string.Format("GeomInput _Re_w_Nr:{0} Member2D:{1}", rewNumber, mem2DSection));
                                // The local system is derived from the outline just assigned. Only
                                // origin, X and Z are copied onto the region's MatrixLocal; Y is
                                // not set here.
                                Matrix44 matrix = MathExtended.LocalCoordinateSystem(element2D.Geometry.OuterPolygon, 0.0);
                                Region3D regionLocal = element2D.Geometry as Region3D;
                                regionLocal.MatrixLocal.Origin = matrix.Origin;
                                regionLocal.MatrixLocal.XUnitVector = matrix.AxisX;
                                regionLocal.MatrixLocal.ZUnitVector = matrix.AxisZ;
                                
                                // Must run after MatrixLocal is written, because it reads the Z
                                // axis set just above to decide whether to flip.
                                AdaptLcsElement2D(element2D, structuralModel);
                                // MemberId and HostGuid take the Nr attribute of the Vec y1 and
                                // Vec y2 children through GetIntValue.
                                element2D.MemberId = GetIntValue(ns, member2d, textVecY1Header, "Nr");
                                element2D.HostGuid = GetIntValue(ns, member2d, textVecY2Header, "Nr");

                                // nastavit maseriál do 2D prvku
                                int matNr = WorkWithXML.AttributeIntValue(this, member2d.Element(ns + textVecY3Header), "Nr");
                                // Example: a Vec y3 child with Nr 5 that is not a key of
                                // mapMaterials gives the element the model's material at index 0
                                // instead.
                                if (mapMaterials.TryGetValue(matNr, out IMaterial material))
                                {
                                    element2D.Material = material;
                                }
                                else
                                {
                                    element2D.Material = structuralModel.Materials.GetMaterialByIndex(0);
                                }

                                // prirazeni 2D prvku tloustce elementu
                                IMember2D member = structuralModel.StructuralModelData.GetMember2DById(rewNumber);
                                // prirazeni 2D prvku k tloustce elementu
                                member.Elements.Add(element2D);
                                member.SetTag(string.Format(Properties.StructuralModelFromXML.TagMember, member.Id));
                                // ParseAnalysisData runs only when the Members header name is
                                // known and the entry has that child.
                                if (!textMemebrsHeader.Equals(string.Empty))
                                {
                                    XElement analysisDataXml = member2d.Element(ns + textMemebrsHeader);
                                    if (analysisDataXml != null)
                                    {
                                        ParseAnalysisData(ns, analysisDataXml, element2D);
                                    }
                                }
                            }
                        }
                    }
                }

                if (shellsNotSupported.Count > 0)
                {
                    foreach (string section in shellsNotSupported)
                    {
                        // One non-conformity is added per skipped entry, so two shells with the
                        // same section give two entries.
                        AddNonConformity(typeof(ShellsNotSupp).Name, section);
                    }
                }
            }
        }

        /// <summary>
        /// Acts only when the local Z axis is shorter than 1e-6; otherwise the element is left
        /// unchanged.
        /// </summary>
        private void AdaptLcsElement2D(IElement2D elem2D, IStructuralModel structuralModel)
        {
            Region3D region3D = elem2D.Geometry as Region3D;
            Vector3D normal = region3D.MatrixLocal.ZUnitVector;
            Vector3D xUnitVector = region3D.MatrixLocal.XUnitVector;
            if (normal.Length() < 1e-6)
            {
                // The outer polygon is replaced with a new Polygon3D built from it before the
                // segment loop runs. The loop walks the outline that was assigned before.
                var oldOuterPolygon = elem2D.Geometry.OuterPolygon;
                elem2D.Geometry.OuterPolygon = new Polygon3D(elem2D.Geometry.OuterPolygon);
                IGeomItemFactory3D factory = structuralModel.GeomItemFactory3D;
                // Only line and arc segments are passed to the factory's Delete; a segment of any
                // other type is left as it is.
                foreach (ISegment3D seg3D in oldOuterPolygon.Segments)
                {
                    if (seg3D is ILineSegment3D)
                    {
                        factory.Delete(seg3D as ILineSegment3D);
                    }

                    if (seg3D is IArcSegment3D)
                    {
                        factory.Delete(seg3D as IArcSegment3D);
                    }
                }
             
                // Both axes are negated together so X and Z keep their relation to each other, and
                // the flip is recorded in mapReveresed keyed by the geometry object.
                normal = normal * -1.0;
                xUnitVector = xUnitVector * -1.0;

                region3D.MatrixLocal.ZUnitVector = normal;
                region3D.MatrixLocal.XUnitVector = xUnitVector;
                mapReveresed.Add(elem2D.Geometry, true);
            }
        }

        /// <summary>
        /// Adds to the element's knot geometry the node named by the Nr of the Member2d child under
        /// each Inner_Points element. Nodes come from mapNodes, which must already hold them, and
        /// null nodes are skipped.
        /// </summary>
        private void AddInnerPoints(System.Xml.Linq.XNamespace ns, System.Xml.Linq.XElement root, IElement2D element2D)
        {
            foreach (XElement kNReference in root.Elements(ns + "Inner_Points"))
            {
                XElement knMember2d = kNReference.Element(ns + "Member2d");
                int kNNr = WorkWithXML.AttributeIntValue(this, knMember2d, "Nr");
                IPoint3D ipoint3D = mapNodes[kNNr];
                if (ipoint3D != null)
                {
                    element2D.KnotsGeometryFactory.Add(ipoint3D);
                }
            }
        }
        
        /// <summary>
        /// Only element children are read. The first child whose trimmed "text" attribute
        /// matches wins, and its value is trimmed with IC.INPUTCHAR replaced by inputChar. No match
        /// gives an empty string.
        /// </summary>
        private string GetHeaderString(XElement xheader, string textHeader, string inputChar)
        {
            foreach (XNode xnode in xheader.Elements())
            {
                XElement xelement = (XElement)xnode;
                // Only spaces are trimmed from the attribute, and Equals compares ordinally, so
                // case must match exactly.
                if (xelement.Attribute("text").Value.Trim(' ').Equals(textHeader))
                {
                    return xelement.Value.Trim().Replace(IC.INPUTCHAR, inputChar);
                }
            }

            return string.Empty;
        }

        private string GetHeaderString(XNamespace ns, XElement xnode, string textHeader, string inputChar, string headerString = "", bool check = true)
        {
            // The header-text lookup runs only when a Header child with an IC.INPUTCHAR element
            // exists under it.
            XElement xelement = xnode.Element(ns + "Header")?.Element(ns + IC.INPUTCHAR);
            if (xelement == null)
            {
                // With an empty headerString nothing is checked, which is how AddMembers2D calls
                // this. With a non-empty one and check true, a missing Header block is reported as
                // IC.NONEEXISTHEADER together with the node's XML.
                if (!headerString.Equals(string.Empty))
                {
                    if (check)
                    {
                        WorkWithXML.CheckHeaderString(this, string.Empty, IC.NONEEXISTHEADER, xnode.ToString());
                    }
                }

                return string.Empty;
            }
            else
            {
                string hstring = GetHeaderString(xelement, textHeader, inputChar);
                if (!headerString.Equals(string.Empty))
                {
                    if (check)
                    {
                        // Compares the found text against the expected headerString; an empty
                        // hstring from a failed match is passed on as well.
                        WorkWithXML.CheckHeaderString(this, hstring, textHeader, headerString);
                    }
                }

                return hstring;
            }
        }
               
    }
}
#pragma warning restore IDE1006 // Naming Styles
