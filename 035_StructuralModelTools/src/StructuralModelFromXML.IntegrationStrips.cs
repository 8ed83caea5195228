/*
 * Imports integration-strip and haunch beam data from an XML source into the structural model.
 * AddIntegrationStrip reads the single integration-strip element and works out a design name,
 * renaming it for merged models when the definition file has matching data. It then reports every
 * strip child as a not-supported nonconformity instead of importing it. GetArbitraryDataForBeam
 * returns existing arbitrary data for a member, or builds it from haunch data. To do so it maps
 * cross-section ids through the model's conversion tables, generates the haunch shape section,
 * records that mapping in the haunch table and lays out spans with CreateSpanData.
 */
using GALVENO.StructModel;
using GALVENO.StructModel.Conversion;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using Newtonsoft.Json;
using StructuralModelTools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace StructuralModelTools
{
    public partial class StructuralModelFromXML
    {
        private void AddIntegrationStrip(XNamespace ns, XElement root, IStructuralModel structuralModel)
        {
            XElement integrationStrip = GetUniqueElement(ns, root, strNetIntegrationStrip);

            // Without an integration-strip element under the root, nothing is reported and the
            // model is left unchanged.
            if (integrationStrip == null)
                return;

            // The matching element from the definition file is read alongside the strip's own
            // name, and its presence alone decides whether the merged-model renaming below runs.
            XElement sourceModelData = CommonXml.GetUniqueElement(ns, defFile, strNetIntegrationStrip, null);

            string DesignName = CommonXml.GetStringValueFromUniqueElement(ns, integrationStrip, strNetName, sourceModelData, strName, "", true, NonConformities, Logger);

            if (sourceModelData != null)
            {
                string DesignNo = strDesignNo;
                string FirmFile = strFirmFile;
                string ProcessName = strProcessName;
                DesignName = GetModifiedNameForMergedModel(DesignName, ns, sourceModelData, strName, DesignNo, FirmFile, ProcessName, true);
            }

            foreach (XElement ip in integrationStrip.Elements(ns + strInt))
            {
                int memberId = GetIntValueMandatory(ip, strTypeElementAtt);
                // A strip child with no name element or no label attribute is reported under the
                // design name.
                string beamName = ip.Element(ns + strNetName)?.Attribute(strNetLabel)?.Value ?? DesignName;

                // The nonconformity is keyed by the type name of the not-supported class, so each
                // child produces its own entry.
                ImportNotSupported(typeof(GALVENO.Services.NonConformity.IntegrationStripImportNotSupported).Name, beamName);
            }
        }
        /// <summary>
        /// Returns null when the member is in neither list, the beam length is not positive, the
        /// base section cannot be resolved, shape generation fails or the haunch position is
        /// outside 0 to 5.
        /// </summary>
        private ArbitraryBeamDataXml GetArbitraryDataForBeam(XElement root, IStructuralModel structuralModel, int ideMember, double beamLength)
        {
            if (arbitraryBeamDatabList != null)
            {
                // The first arbitrary entry for the member is returned unchanged, so haunch data
                // for the same member is never looked at.
                var foundData = arbitraryBeamDatabList.Where(a => a.idMember == ideMember).FirstOrDefault();
                if (foundData!=null)
                {
                    return foundData;
                }
            }
            if (haunchBeamDataList != null) 
            {
                var foundData = haunchBeamDataList.Where(a => a.idMember == ideMember).FirstOrDefault();
                if (foundData != null)
                {
                    // The length check comes first because beamLength divides the haunch length
                    // below; a zero or negative length falls through to null.
                    if (MyMath.IsGreater(beamLength, 0.0, 1e-05))
                    {
                        IStructuralModelConversionTables conversionTables = structuralModel.GetModelMetaData().GetModelConversionTables();
                        ISimpleConversionTableID tabConvCss = conversionTables.GetConversionTable<ISimpleConversionTableID>(typeof(SimpleConversionTableID), Xml.Xml.strTabConversionCss);
                        ISimpleConversionTableID tabConvMat = conversionTables.GetConversionTable<ISimpleConversionTableID>(typeof(SimpleConversionTableID), Xml.Xml.strTabConversionMaterial);
                        ISENHaunchDataConversionTable tabConvHaunch = conversionTables.GetConversionTable<ISENHaunchDataConversionTable>(typeof(SENHaunchDataConversionTable), Xml.Xml.strTabConversionHaunch);
                        SENHaunchDataConversion haunchConversion = null;

                        if (tabConvHaunch != null)
                        {
                            object convObj = null;
                            // A conversion stored for this haunch id is picked up so the section
                            // created for it can be reused.
                            if (tabConvHaunch.GetConverted(foundData.id, out convObj))
                            {
                                haunchConversion = convObj as SENHaunchDataConversion;
                            }
                        }

                        // create span data
                        ArbitraryBeamDataXml arbitrary = new ArbitraryBeamDataXml();
                        arbitrary.idMember = foundData.idMember;
                        arbitrary.standard =  true;
                        arbitrary.shapeId = foundData.shapeId;
                        arbitrary.spans = new List<SpanBeamDataXml>();

                        // An absolute offset is used as given; otherwise it becomes relative. For
                        // example, a haunch length of 1.5 on a 6.0 beam gives 0.25.
                        double shapeBegin = foundData.shapeOffset ? foundData.length : foundData.length / beamLength;
                        int idCss = foundData.shapeId;
                        if (tabConvCss != null)
                        {
                            object idConvObjA = idCss;
                            // When there is no conversion entry, idCss keeps the shape id from the
                            // XML.
                            if (tabConvCss.GetConverted(idCss, out idConvObjA))
                            {
                                idCss = (int)idConvObjA;
                            }
                        }

                        ICrossSection cssBegin = null;

                        // The base section must already be in mapCrossSections; a missing or null
                        // entry stops the build with null.
                        if (!this.mapCrossSections.TryGetValue(idCss, out cssBegin) || cssBegin == null)
                            return null;

                        // Stays -1 unless the stored conversion has exactly one span whose source
                        // id matches this shape id. Only then is the earlier created id passed on
                        // to GenerateStandardCSS.
                        int cssCount = -1;

                        if (haunchConversion != null)
                        {
                            if (haunchConversion.Spans.Count == 1)
                            {
                                if (haunchConversion.Spans.ElementAt(0).SourceCssId == foundData.shapeId)
                                {
                                    cssCount = haunchConversion.Spans.ElementAt(0).CreatedCssId;
                                }
                            }
                        }

                        string cssNamePartBase = Labels.CreatedCSSBeamUserName;
                        string netcssNamePartBase = CreateLabel();
                        string cssLabel = CreateLabel();
                        string firm = strProcessName;
                        // create shape
                        ICrossSection cssShape = CommonXml.GenerateStandardCSS(defFile, root, tabConvCss, tabConvMat, structuralModel.CrossSectionLibrary, mapCrossSections, structuralModel.MaterialLibrary, mapMaterials, foundData, 1.0, cssNamePartBase, firm, cssLabel, firm, Logger, generatedCssList, mapCreatedCssIndex, cssCount);
                        if (cssShape == null)
                        {
                            return null;
                        }

                        // Any old entry is removed before the add, so the haunch id maps to one
                        // span pairing the source shape with the section just generated. Save then
                        // persists the tables.
                        if (tabConvHaunch != null)
                        {
                            if (haunchConversion != null)
                            {
                                tabConvHaunch.Remove(foundData.id);
                            }
                            tabConvHaunch.Add(foundData.id, new SENHaunchDataConversion()
                            {
                                Id = foundData.id,
                                Spans = new List<SENHaunchSpanData>()
                                {
                                    new SENHaunchSpanData()
                                    {
                                        SourceCssId = foundData.shapeId,
                                        CreatedCssId = cssShape.Id
                                    }
                                }
                            });
                            conversionTables.Save();
                        }

                        // Positions 0 and 1 taper over the whole beam in opposite directions.
                        // Position 2 runs uniform and then tapers to the shape at the end, and
                        // position 3 is its mirror. Position 4 tapers from the shape to the base
                        // and back in two halves.
                        switch(foundData.position)
                        {
                            case 0:
                                arbitrary.spans.Add(CreateSpanData(cssBegin, cssShape, 1, foundData.alignment));
                                break;
                            case 1:
                                arbitrary.spans.Add(CreateSpanData(cssShape, cssBegin, 1, foundData.alignment));
                                break;
                            case 2:
                                arbitrary.spans.Add(CreateSpanData(cssBegin, null, 1 - shapeBegin, foundData.alignment));
                                arbitrary.spans.Add(CreateSpanData(cssBegin, cssShape, shapeBegin, foundData.alignment));
                                break;
                            case 3:
                                arbitrary.spans.Add(CreateSpanData(cssShape, cssBegin, shapeBegin, foundData.alignment));
                                arbitrary.spans.Add(CreateSpanData(cssBegin, null, 1 - shapeBegin, foundData.alignment));
                                break;
                            case 4:
                                arbitrary.spans.Add(CreateSpanData(cssShape, cssBegin, 0.5, foundData.alignment));
                                arbitrary.spans.Add(CreateSpanData(cssBegin, cssShape, 0.5, foundData.alignment));
                                break;
                            case 5:
                                // The haunch length is capped at half the beam so the two end
                                // tapers cannot overlap. For example, 0.3 gives spans of 0.3, 0.4
                                // and 0.3, while 0.7 is clamped to 0.5 and gives two 0.5 spans.
                                shapeBegin = MyMath.Min(shapeBegin, 0.5);
                                arbitrary.spans.Add(CreateSpanData(cssShape, cssBegin, shapeBegin, foundData.alignment));
                                // The tolerance leaves out the middle span when the clamped length
                                // is 0.5, which would otherwise add a zero-length span.
                                if (MyMath.IsLess(shapeBegin, 0.5, 1e-10))
                                {
                                    arbitrary.spans.Add(CreateSpanData(cssBegin, null, 1 - 2 * shapeBegin, foundData.alignment));
                                }
                                arbitrary.spans.Add(CreateSpanData(cssBegin, cssShape, shapeBegin, foundData.alignment));

                                break;
                            default:
                                // Any other position value gives no data at all, not a partial
                                // span list.
                                return null;
                        }

                        ImportChecking(arbitrary);
                        
                        return arbitrary;

                    }
                }
            }
            return null;


        }
        /// <summary>
        /// A null end section gives a uniform span with the start section at both ends and
        /// sectionType 0. A given end section gives sectionType 2. Both sections must be non-null
        /// when used, because their Ids are read.
        /// </summary>
        SpanBeamDataXml CreateSpanData(ICrossSection cssBegin, ICrossSection cssEnd, double relLength, int alignment)
        {
            SpanBeamDataXml spanData = new SpanBeamDataXml();
            spanData.shapeId = cssBegin.Id;
            spanData.SectionBeginId = cssBegin;
            spanData.shapeEndId = (cssEnd == null) ? cssBegin.Id : cssEnd.Id;
            spanData.SectionEndId = (cssEnd != null) ? cssEnd : cssBegin;
            spanData.alignment = alignment;
            // relLength is stored as a fraction of the beam, so the spans of one beam sum to 1.
            spanData.useLengthRel = relLength;
            spanData.sectionType = (cssEnd == null) ? 0 : 2;
            return spanData;
        }
    }

}
