using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Common.CrossSectionData;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.MaterialModels;
using CI.MaterialModels.Concrete;
using GALVENO.Services.CsToXml.Objects;
using GALVENO.Services.NonConformity;
using CI.SoftwareConverter.IO;
using GALVENO.StructModel.Assessment.Connections;
using GALVENO.StructModel.Conversion;
using GALVENO.StructModel.Dummies.CrossSecData;
using GALVENO.StructModel.Importers.FormsObjectStiffConcrete;
using GALVENO.StructModel.Importers.Generic;
using GALVENO.StructModel.Importers.IfcObjects;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.CrossSectionRC;
using GALVENO.StructModel.Libraries.Materials;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.StructuralScheme;
using GALVENO.StructModel.StructuralScheme.Hints;
using GALVENO.StructModel.StructuralScheme.Connections;
using GALVENO.StructModel.Loads;
using GALVENO.StructModel;
using CI.SoftwareConverter.Creators;
using CI.CrossSection.Analytic;
using CI.MaterialModels.CrossSection.IntegrationService;
using System.Collections;
using GALVENO.StructModel.Importers.FormsObjectStiffConcrete.FileIo.Model;
using CI.SoftwareConverter.BarBuckling;

namespace StructuralModelTools
{
    /// <summary>
    /// Class describes the structural model in XML file including various configurations
    /// </summary>
    public partial class StructuralModelFromXML
    {
        /// <summary>
        /// Finds or builds the cross-section at relative position relPosition (0 to 1) along a
        /// tapered span, caches it, and gives it a unique name.
        /// </summary>
        private ICrossSection GetCssOnArbitraryBeamPos(IStructuralModel structuralModel, SpanBeamDataXml span, double relPosition)
        {
            var arbiBeam = span;

            ICssFactory cssFactory = structuralModel.CreateCssFactory();

            // With no transition segments the section is constant, so no interpolation is needed.
            if (arbiBeam.TransPhyCSSegs == 0)
            {
                // If the beam has the same sections along its length, return the 'StartPhysicalCS'.
                return arbiBeam.StartPhysicalCS;
            }
            // Positions within 0.001 of either end use that end's section rather than building a
            // near-duplicate.
            if (relPosition.IsEqual(0, 0.001))
            {
                // If the position is at the start (within a small epsilon) of the beam, return the 'StartPhysicalCS'.
                return arbiBeam.StartPhysicalCS;
            }
            if (relPosition.IsEqual(1, 0.001))
            {
                // If the position is at the end (within a small epsilon) of the beam, return the 'EndPhysicalCS.'
                return arbiBeam.EndPhysicalCS;
            }
            // A section already generated for this span at the same position is reused, so
            // repeated calls do not add new sections.
            var sectionOnArbiBeamToReturn = generatedCssOnArbitraryBeamList.Where(item => item.ArbitraryBeamPhysCS == span.ArbPhysCSID && item.IdeaCutCSID == span.StartPhysicalCS && item.Length.IsEqual(relPosition)).FirstOrDefault();
            if (sectionOnArbiBeamToReturn != null)
            {
                ICrossSection section = null;
                if (mapCrossSections.TryGetValue(sectionOnArbiBeamToReturn.GeneratedCssOnArbitraryBeamID, out section))
                {
                    if (section != null)
                    {
                        return section; // Return the existing cross-section if found.
                    }
                }
            }
            // This also matches a section generated from the end section, whose stored position
            // runs the other way. A stored position of 0.3 matches relPosition 0.7.
            sectionOnArbiBeamToReturn = generatedCssOnArbitraryBeamList.Where(item => item.ArbitraryBeamPhysCS == span.ArbPhysCSID && item.IdeaCutCSID == span.EndPhysicalCS && (1 - item.Length).IsEqual(relPosition)).FirstOrDefault();
            if (sectionOnArbiBeamToReturn != null)
            {
                ICrossSection section = null;
                if (mapCrossSections.TryGetValue(sectionOnArbiBeamToReturn.GeneratedCssOnArbitraryBeamID, out section))
                {
                    if (section != null)
                    {
                        return section; // Return the existing cross-section if found.
                    }
                }
            }
            // Without both end sections there is nothing to interpolate between.
            if (arbiBeam.StartPhysicalCS == null || arbiBeam.EndPhysicalCS == null)
            {
                return null;
            }
            var cssOnArbiPos = (CrossSectionsCalculator.BuildGenericCssOnArbitraryPosition(arbiBeam.StartPhysicalCS, arbiBeam.EndPhysicalCS, false, relPosition));
            CrossSectionPropertiesCalculator.CalculateStiffnessProperties(cssOnArbiPos);
            if (cssOnArbiPos != null)
            {
                // The new section's id is set one above the largest existing key so it cannot
                // overwrite an entry. The map must not be empty here.
                var mapMaxKey = mapCrossSections.Max(c => c.Key); // Find the maximum key in the mapCrossSections.
                var recalculateGeneralCrossSection = cssFactory.ResetAndRecalculate(cssOnArbiPos, mapMaxKey + 1);  // Recalculate the general cross-section.
                mapCrossSections[cssOnArbiPos.Id] = cssOnArbiPos;  // Update the mapCrossSections with the new cross-section.
                cssOnArbiPos.Name = ChangeCssName(arbiBeam.StartPhysicalCS.Name); // Give the new cross-section a unique name
                // Recording the generated section lets the lookups above find it on later calls.
                generatedCssOnArbitraryBeamList.Add(new GeneratedCssOnArbitraryBeam(span.ArbPhysCSID, span.IdeaCutCSID, relPosition, cssOnArbiPos.Id));
                return cssOnArbiPos;  // Return the new cross-section.
            }

            // Fallback when no interpolated section could be built.
            return arbiBeam.StartPhysicalCS; // Return the 'StartPhysicalCS' if the new cross-section couldn't be created.
        }

        /// <summary>
        /// Keeps a counter per base name, so repeated calls with "A" give "A" + Bcsx + "1", then
        /// "A" + Bcsx + "2". Without the index map the name is returned unchanged and may repeat.
        /// </summary>
        private string ChangeCssName(string cssName)  // Change the name of the cross-section if it already exists
        {
            if (mapCreatedCssIndex != null)  // Check if index is not null
            {
                int index = 1;
                if (mapCreatedCssIndex.TryGetValue(cssName, out index))  // Check if the cross-section name exists in mapCreatedCssIndex
                {
                    index++; // Increment the index for the new name
                    bool removed = mapCreatedCssIndex.Remove(cssName); // Remove the cross-section name from the index if it exists
                }
                else // If the cross-section name doesn't exist, create a new entry with index 1
                {
                    index = 1;
                }
                mapCreatedCssIndex[cssName] = index; // Store the new index for the cross-section name

                return cssName + Bcsx + index;
            }
            else { return cssName; }
        }

        /// <summary>
        /// Interpolates the eccentricity linearly between the span's start and end offsets. Start
        /// (0, 10), end (20, 30) and relPosition 0.25 give (5, 15).
        /// </summary>
        private Point GetEccCssOnArbitraryBeamPos(SpanBeamDataXml span, double relPosition)
        {
            // Positions within 0.001 of an end return that end's stored offset exactly.
            if (relPosition.IsEqual(0, 0.001))
            {
                return span.EccPhysCSOffsetStart;  // Return the EccPhysCSOffsetStart if the relative position is 0
            }
            if (relPosition.IsEqual(1, 0.001))
            {
                return span.EccPhysCSOffsetEnd;  // Return the EccPhysCSOffsetEnd if the relative position is 1
            }

            var eccOffsetTemp = span.EccPhysCSOffsetStart;  // Initialize a variable eccOffsetTemp with span.EccPhysCSOffsetStart
            double eccOffsetStartX = eccOffsetTemp.X;  // Get the X coordinate from the EccPhysCSOffsetStart
            eccOffsetTemp = span.EccPhysCSOffsetEnd;  // Update eccOffsetTemp with span.EccPhysCSOffsetEnd
            double eccOffsetEndX = eccOffsetTemp.X;  // Get the X coordinate from the EccPhysCSOffsetEnd

            eccOffsetTemp = span.EccPhysCSOffsetStart;  // Update eccOffsetTemp with span.EccPhysCSOffsetStart
            double eccOffsetX = eccOffsetStartX + ((eccOffsetEndX - eccOffsetTemp.X) * relPosition);  // Calculate eccOffsetX using interpolated values
            eccOffsetTemp = span.EccPhysCSOffsetStart;  // Update eccOffsetTemp with span.EccPhysCSOffsetStart
            double eccOffsetStartY = eccOffsetTemp.Y;  // Get the Y coordinate from the EccPhysCSOffsetStart
            eccOffsetTemp = span.EccPhysCSOffsetEnd;  // Update eccOffsetTemp with span.EccPhysCSOffsetEnd
            double eccOffsetEndY = eccOffsetTemp.Y;  // Get the Y coordinate from the EccPhysCSOffsetEnd

            eccOffsetTemp = span.EccPhysCSOffsetStart;  // Update eccOffsetTemp with span.EccPhysCSOffsetStart
            return new Point(eccOffsetX, eccOffsetStartY + ((eccOffsetEndY - eccOffsetTemp.Y) * relPosition));  // Calculate eccOffsetY using interpolated values and return the calculated eccentricity as a Point object
        }

        /// <summary>
        /// All three coordinates must be present. Otherwise a NoCoordPoint non-conformity is
        /// recorded against the member and false is returned.
        /// </summary>
        private bool CheckRotPoint(string coordX, string coordY, string coordZ, string memberName)
        {
            if (String.IsNullOrEmpty(coordX) || String.IsNullOrEmpty(coordY) || String.IsNullOrEmpty(coordZ)) // Check if any coordinate is null or empty
            {
                AddNonConformity(typeof(NoCoordPoint).Name, memberName); // Report a 'NoCoordPoint' non-conformity
                return false;
            }
            return true;
        }

        /// <summary>
        /// Maps the numeric member type from the file: 2 to 4 are columns, 10 and 11 beams, 12
        /// facade, 13 floor. Any other value gives Undefined.
        /// </summary>
        private void SetMemberType(IMember1D mem1D, int memberType)
        {
            switch (memberType)
            {
                case 2:
                case 3:
                case 4:
                    mem1D.Type = Member1DType.Column;
                    break;
                case 10:
                case 11:
                    mem1D.Type = Member1DType.Beam;
                    break;
                case 12:
                    mem1D.Type = Member1DType.Facade;
                    break;
                case 13:
                    mem1D.Type = Member1DType.Floor;
                    break;
                default:
                    mem1D.Type = Member1DType.Undefined;
                    break;
            }
        }

        /// <summary>
        /// Sets the element's rotation and local axis plane from a rotation point. Types 1 and 3
        /// use the XZ plane, 2 and 4 the YZ plane. Types 1 and 2 first pass the point through the
        /// segment start's MoveTo, while 3 and 4 use it as given. Other types leave RotatePlane
        /// unchanged. The segment must be a Segment3D.
        /// </summary>
        private void SetMemberLcs(IElement1D elem1D, int rotType, double rot, double coordX, double coordY, double coordZ)
        {
            elem1D.Rotation = rot; // Set the rotation for the 1D element
            Point3D rotPoint = new Point3D(coordX, coordY, coordZ); // Create a 3D point for the rotation
            switch (rotType)
            {
                case 1:
                    IPoint3D rp1 = elem1D.Segment.Start.MoveTo(rotPoint);
                    ((Segment3D)elem1D.Segment).RotatePlane = ((Point3D)rp1).RotateTo(Plane.XZPlane);
                    break;
                case 2:
                    IPoint3D rp2 = elem1D.Segment.Start.MoveTo(rotPoint);
                    ((Segment3D)elem1D.Segment).RotatePlane = ((Point3D)rp2).RotateTo(Plane.YZPlane);
                    break;
                case 3:
                    ((Segment3D)elem1D.Segment).RotatePlane = rotPoint.RotateTo(Plane.XZPlane);
                    break;
                case 4:
                    ((Segment3D)elem1D.Segment).RotatePlane = rotPoint.RotateTo(Plane.YZPlane);
                    break;
            }
            Point3D mp = (elem1D.Segment as Segment3D).MidPoint(0.5);
            if (mp == null)
            {
                (elem1D.Segment as Segment3D).RotatePlane = SegmentShape.GeometryCreator();
            }
        }

        /// <summary>
        /// Returns the id of cssId rotated by alpha, reusing an earlier rotation when one exists
        /// and recording any new one in rotatedCss and the conversion tables.
        /// </summary>
        private int GetRotatedCrossSectionId(IStructuralModel structuralModel, IDictionary<int, IList<CrossSectionRotated>> rotatedCss, int cssId, double alpha, Func<ICrossSection, IDictionary<int, IList<FibreSettings>>, bool> recalculateGeneralCrossSection)
        {
            // Brings the angle into 0 to 2π so equal rotations compare equal. For example, -π/2
            // becomes 3π/2 and 5π becomes π.
            while (alpha.IsLesser(0d, 1e-06) || alpha.IsGreater(2 * Math.PI, 1e-06))  // Keep adding or subtracting 2pi from the angle until it falls within the range <0, 2pi>
            {
                alpha = alpha.IsLesser(0d, 1e-06) ? alpha + (2 * Math.PI) : alpha - (2 * Math.PI);
            }

            var conn = structuralModel.ProjectData.GetStructuralModelConversionTables();
            ISimpleConversionTableID cssCreatedSection = conn.GetConversionTable<ISimpleConversionTableID>(typeof(SimpleConversionTableID), @"CssCreatedSection");
            ISimpleConversionTableID bPrimarySecondaryCsCss = conn.GetConversionTable<ISimpleConversionTableID>(typeof(SimpleConversionTableID), @"BPrimarySecondaryCsCss");
            ISENRotatedCrossSectionTable senTable = conn.GetConversionTable<ISENRotatedCrossSectionTable>(typeof(SENRotatedCrossSectionTable), @"SenRotatedCrossSection");

            IList<CrossSectionRotated> list;  // Declare a variable list of type IList<CrossSectionRotated>

            // The in-memory cache is checked first. A match at the same angle needs no new
            // section.
            if (rotatedCss.TryGetValue(cssId, out list) && list != null)  // Check if rotatedCss contains the cssId and retrieve the list of CrossSectionRotated objects
            {
                var notCopyOrRecalculated = list.Where(r => r.Angle.IsEqual(alpha)).FirstOrDefault();
                if (notCopyOrRecalculated != null)
                {
                    return notCopyOrRecalculated.Id; // If a cross-sectional section with the specified angle exists, return its ID
                }
            }

            // Default id for a new rotated section, derived from the conversion tables and the
            // existing sections.
            int potentialNewCssIndex = cssCreatedSection.FindParIndexForChiIndex(bPrimarySecondaryCsCss, mapCrossSections) + 1; // Calculate the potential new index for the cross-sectional section in the structural model

            SENRotatedCrossSectionData senRotatedCrossSectionData = null;
            // If the stored rotation table already assigned an id to this angle and that id is
            // still free, it is used again, so the rotated section keeps the id it was given
            // before.
            if (senTable != null)
            {
                object pot = null;
                if (senTable.TryGetValue(cssId, out pot))
                {
                    senRotatedCrossSectionData = pot as SENRotatedCrossSectionData;
                    if (senRotatedCrossSectionData != null)
                    {
                        var notCopyOrRecalculated = senRotatedCrossSectionData.Data.FirstOrDefault(r => r.Angle.IsEqual(alpha));
                        if (notCopyOrRecalculated != null)
                        {
                            ICrossSection test = null;
                            if (!mapCrossSections.TryGetValue(notCopyOrRecalculated.Id, out test) || test == null)
                            {
                                potentialNewCssIndex = notCopyOrRecalculated.Id;
                            }
                        }
                    }
                }
            }

            // The rotation is built from the section that cssId was created from, when
            // CssCreatedSection records one. Otherwise cssId itself is used.
            int oldCssId = cssId;
            if (cssCreatedSection != null)
            {
                object pot = oldCssId;
                if (cssCreatedSection.TryGetValue(oldCssId, out pot))
                {
                    oldCssId = (int)pot;
                }
            }

            potentialNewCssIndex = GeneralCrossSection.CreateFromRotatedCssNew(mapCrossSections, mapCreatedCssIndex, structuralModel.CreateCssFactory(), oldCssId, alpha, potentialNewCssIndex, recalculateGeneralCrossSection);

            // If the returned id equals cssId, no rotated copy was made, so nothing is recorded.
            if (potentialNewCssIndex != cssId)
            {
                CrossSectionRotated rotatedCrossSections = new CrossSectionRotated(potentialNewCssIndex, alpha);
                if (list != null)
                {
                    list.Add(rotatedCrossSections);  // Add the new CrossSectionRotated object to the existing list
                }
                else
                {
                    List<CrossSectionRotated> properList = new List<CrossSectionRotated>();
                    properList.Add(rotatedCrossSections);  // Add the new CrossSectionRotated object to the new list
                    rotatedCss.Add(cssId, properList); // Add a new entry to rotatedCss with the cssId and a new list containing the new CrossSectionRotated object
                }

                // A new id absent from BPrimarySecondaryCsCss is entered as its own primary.
                if (bPrimarySecondaryCsCss != null)
                {
                    object otherCssId = -1;
                    if (!bPrimarySecondaryCsCss.TryGetValue(potentialNewCssIndex, out otherCssId))
                    {
                        var ls = bPrimarySecondaryCsCss[potentialNewCssIndex] = potentialNewCssIndex;
                    }
                }

                // The stored entry is replaced by a copy of its list with this angle added. The
                // tables are saved only when the angle was not already listed.
                if (senTable != null)
                {
                    var pars = senRotatedCrossSectionData != null ? new List<CrossSectionRotated>(senRotatedCrossSectionData.Data) : new List<CrossSectionRotated>();
                    if (pars.Count == 0 || !pars.Any(d => d.Angle.IsEqual(alpha)))
                    {
                        pars.Add(new CrossSectionRotated(potentialNewCssIndex, alpha));  // Add a new CrossSectionRotated object if it doesn't already exist for the specified angle
                        if (senRotatedCrossSectionData != null)
                        {
                            senTable.Remove(cssId);
                        }

                        senTable[cssId] = new SENRotatedCrossSectionData { Id = cssId, Data = pars };
                        conn.Save();
                    }
                }
            }

            return potentialNewCssIndex;  // Return the potential new index of the cross-sectional section
        }
    }
}
