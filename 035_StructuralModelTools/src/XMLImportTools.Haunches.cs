/*
 * Reads cross-section haunch definitions from an XML input and turns each one into a HaunchDataXml
 * appended to a list the caller supplies, and separately works out the highest cross-section id in
 * use. AddHaunches first stores the message texts and the nonconformity dictionary in class-level
 * fields, then resolves which tag names hold each haunch property, using the input and a matching
 * definition block in the settings file, and finally reads those tags from every haunch element.
 * Haunches with a too-small angle are recorded as nonconformities and left out of the list.
 */
namespace StructuralModelTools
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using GALVENO.StructModel;
    using GALVENO.StructModel.Conversion;
    using GALVENO.StructModel.Libraries.CrossSection;

    /// <summary>
    /// Facade to check and import the external data.
    /// </summary>
    public partial class XMLImportTools
    {
        /// <summary>
        /// Add haunches to member CSS
        /// </summary>
        /// <param name="defFile">setting file</param>
        /// <param name="ns">xmlns</param>
        /// <param name="root">root element of xml input</param>
        /// <param name="cssHaunch">haunch data of csss</param>
        /// <param name="missingParamMsgInp">missing params of messaging action</param>
        /// <param name="errorMsgInp">Error message action</param>
        /// <param name="containerMsgInp">Container message action</param>
        /// <param name="missingMsgInp">missing message action</param>
        /// <param name="missingParamHint">Missing param hint message</param>
        /// <param name="nonConf">set of ignored and converted objects</param>
        public static void AddHaunches(
            XElement defFile,
            XNamespace ns,
            XElement root,
            IList<HaunchDataXml> cssHaunch,
            string missingParamMsgInp,
            string errorMsgInp,
            string containerMsgInp,
            string missingMsgInp,
            string missingParamHint,
            IDictionary<string, IList<Guid>> nonConf = null)
        {
            // These static fields are overwritten on every call, so the values passed here replace
            // any left by an earlier import.
            missingParamMsg = missingParamMsgInp;
            errorMsg = errorMsgInp;
            containerMsg = containerMsgInp;
            missingMsg = missingMsgInp;
            nonConformity = nonConf;

            // When the input has no haunch container, the method returns without touching
            // cssHaunch.
            XElement cssHaunches = GetFirstElement(ns, root, Commons.StaticXMLTags.CSS_HAUNCHES);
            if (cssHaunches != null)
            {
                // The default haunch name comes from the HAUNCHES child of the container's CSS
                // element and selects which definition block of defFile supplies fallback
                // reference tags and values.
                string defHaunch = GetNullString(GetNullElement(GetSubElement(cssHaunches, ns.GetName(Commons.StaticXMLTags.CSS_TAG)), Commons.StaticXMLTags.HAUNCHES));
                XElement defHaunchRoot = GetFirstElement(ns, defFile, Commons.StaticXMLTags.CSS_HAUNCHES, defHaunch);

                // Each reference is the tag name that holds one property in a haunch element; an
                // empty string means the property is not read, so the field keeps its default.
                string angleHaunchReference = GetSubElementValueXml(ns, cssHaunches, Commons.StaticXMLTags.RELATIVE_VERTICAL_ANGLE_REFERENCE, defHaunchRoot, Commons.StaticXMLTags.RELATIVE_VERTICAL_ANGLE, Commons.StaticXMLTags.DEFINITION_VALUE, false, missingParamMsgInp, missingParamHint);
                string indexReference = GetSubElementValueXml(ns, cssHaunches, Commons.StaticXMLTags.INDEX_REFERENCE, defHaunchRoot, Commons.StaticXMLTags.INDEX, Commons.StaticXMLTags.DEFINITION_VALUE, true, missingParamMsgInp, missingParamHint);
                string hauchTM1Reference = GetSubElementValueXml(ns, cssHaunches, Commons.StaticXMLTags.HAUNCH_TM1_REFERENCE, defHaunchRoot, Commons.StaticXMLTags.HAUNCH_TMH1, Commons.StaticXMLTags.DEFINITION_VALUE, true, missingParamMsgInp, missingParamHint);
                string haunchTM2Reference = GetSubElementValueXml(ns, cssHaunches, Commons.StaticXMLTags.HAUNCH_TM2_REFERENCE, defHaunchRoot, Commons.StaticXMLTags.HAUNCH_TMH2, Commons.StaticXMLTags.DEFINITION_VALUE, true, missingParamMsgInp, missingParamHint);
                string rHunchReferenceRadious = GetSubElementValueXml(ns, cssHaunches, Commons.StaticXMLTags.RADIOUS_HAUNCH_REFERENCE, defHaunchRoot, Commons.StaticXMLTags.HAUNCH_RADIUS, Commons.StaticXMLTags.DEFINITION_VALUE, true, missingParamMsgInp, missingParamHint);
                string offsetHunch1Reference = GetSubElementValueXml(ns, cssHaunches, Commons.StaticXMLTags.OFFSET_HAUNCH1_REFERENCE, defHaunchRoot, Commons.StaticXMLTags.OFFSET_HAUNCH1, Commons.StaticXMLTags.DEFINITION_VALUE, false, missingParamMsgInp, missingParamHint);

                // Each CSS_HAUNCH child produces at most one HaunchDataXml.
                foreach (var haunches in cssHaunches.Elements(ns.GetName(Commons.StaticXMLTags.CSS_HAUNCH)))
                {
                    var haunch = new HaunchDataXml();
                    // The NAME attribute is read as an int and becomes the haunch's unique id.
                    haunch.uniqueID = GetElementAttribute<int>(haunches, Commons.StaticXMLTags.NAME);
                    HaunchDataXml hDataXml = haunch;

                    // The guid stays empty when there is no index reference, and it is the key
                    // used for any nonconformity recorded for this haunch.
                    string guid = string.Empty;

                    if (!string.Equals(indexReference, string.Empty))
                    {
                        guid = GetNullString(GetNullElement(GetSubElement(haunches, ns.GetName(indexReference)), Commons.StaticXMLTags.VALUE));
                    }

                    if (!string.Equals(angleHaunchReference, string.Empty))
                    {
                        XElement e1 = GetSubElement(haunches, ns.GetName(angleHaunchReference));
                        hDataXml.angle = ConvertElementValue(e1, defHaunchRoot, Commons.StaticXMLTags.RELATIVE_VERTICAL_ANGLE_VALUE, missingParamMsgInp);
                        // An angle below 1 drops the haunch: for example 0.5 is recorded as a
                        // nonconformity and the loop moves on without adding it, while exactly 1
                        // is kept.
                        if (hDataXml.angle < 1)
                        {
                            // Add to nonconformity dict
                            AddNonConformity(new Guid(Commons.StaticXMLTags.HAUNCH_NONCONFORMITY_ID), guid);
                            // Skipping here means the TM, radius and offset values of a rejected
                            // haunch are never read.
                            continue;
                        }
                    }
                    else
                    {
                        // Add to nonconformity dict
                        AddNonConformity(new Guid(Commons.StaticXMLTags.HAUNCH_NONCONFORMITY_ID), guid);
                    }

                    // Unlike a small angle, a missing angle reference records a nonconformity but
                    // the haunch is still read and added.
                    if (!string.Equals(hauchTM1Reference, string.Empty))
                    {
                        XElement e5 = GetSubElement(haunches, ns.GetName(hauchTM1Reference));
                        hDataXml.tm1Haunch = GetElementAttribute<int>(e5, Commons.StaticXMLTags.VALUE);
                    }

                    // HaunchType is checked only after tm1Haunch has been set; types 2, 3 and 5
                    // read their own TM1 settings, while every other type gets the fixed values in
                    // the else branch.
                    if (hDataXml.HaunchType == 2 || hDataXml.HaunchType == 3 || hDataXml.HaunchType == 5)
                    {
                        // These two references do not depend on the current haunch element but are
                        // resolved again on each pass of the loop.
                        string useTM1Reference = GetSubElementValueXml(ns, cssHaunches, Commons.StaticXMLTags.USE_TM1_REFERENCE, defHaunchRoot, Commons.StaticXMLTags.USE_TM1, Commons.StaticXMLTags.DEFINITION_VALUE, true, missingParamMsgInp, missingParamHint);
                        string tm1LengthReference = GetSubElementValueXml(ns, cssHaunches, Commons.StaticXMLTags.TM1_LENGTH_REFERENCE, defHaunchRoot, Commons.StaticXMLTags.TM1_LENGTH, Commons.StaticXMLTags.DEFINITION_VALUE, true, missingParamMsgInp, missingParamHint);

                        if (!string.Equals(useTM1Reference, string.Empty))
                        {
                            XElement e7 = GetSubElement(haunches, ns.GetName(useTM1Reference));
                            // Only a value of exactly 1 turns useTM1 on; 0, 2 or any other number
                            // leaves it false.
                            hDataXml.useTM1 = GetElementAttribute<int>(e7, Commons.StaticXMLTags.VALUE) == 1;
                        }

                        if (!string.Equals(tm1LengthReference, string.Empty))
                        {
                            XElement e8 = GetSubElement(haunches, ns.GetName(tm1LengthReference));
                            hDataXml.tm1Length = GetElementAttribute<double>(e8, Commons.StaticXMLTags.VALUE);
                        }
                    }
                    else
                    {
                        // Types without their own TM1 settings always use TM1 with a length of
                        // 0.5.
                        hDataXml.useTM1 = true;
                        hDataXml.tm1Length = 0.5;
                    }

                    if (!string.Equals(haunchTM2Reference, string.Empty))
                    {
                        XElement e6 = GetSubElement(haunches, ns.GetName(haunchTM2Reference));
                        // The TM2 value comes from its own height attribute rather than the VALUE
                        // attribute used for the other integer properties.
                        hDataXml.tm2Haunch = GetElementAttribute<int>(e6, Commons.StaticXMLTags.HAUNCH_TMH2_HEIGHT_VALUE);
                    }

                    if (!string.Equals(rHunchReferenceRadious, string.Empty))
                    {
                        XElement e2 = GetSubElement(haunches, ns.GetName(rHunchReferenceRadious));
                        // The radius is resolved against the definition block instead of being
                        // read straight from an attribute.
                        hDataXml.RadiusOfHunch = GetReferencedValue(e2, defHaunchRoot);
                    }

                    if (!string.Equals(offsetHunch1Reference, string.Empty))
                    {
                        XElement e3 = GetSubElement(haunches, ns.GetName(offsetHunch1Reference));
                        hDataXml.OffsetHunch1 = GetElementAttribute<int>(e3, Commons.StaticXMLTags.VALUE);
                    }

                    // The caller's list is appended to and never cleared, so repeated calls add to
                    // what is already there.
                    cssHaunch.Add(hDataXml);
                }
            }
        }

        /// <summary>
        /// Get last css in current ids
        /// </summary>
        /// <param name="tableCss">table of css</param>
        /// <param name="tableGeneratedCss">table of generated css</param>
        /// <param name="mapCrossSections">map of crosssection</param>
        /// <returns>last css id</returns>
        public static int GetLastCssId(ISimpleConversionTableID tableCss, ISimpleConversionTableID tableGeneratedCss, IDictionary<int, ICrossSection> mapCrossSections)
        {
            // LINQ Max throws InvalidOperationException when the sequence is empty, so the map
            // must contain at least one cross-section.
            int lastCssId = mapCrossSections.Keys.Max(c => c);
            int maxTableCssId = -1;

            if (tableCss != null)
            {
                // The tables contribute their entry counts, not their largest ids, so a table of 5
                // entries counts as id 5.
                maxTableCssId = tableCss.Count;
                // The generated table is consulted only when tableCss is present; with tableCss
                // null both tables are ignored.
                if (tableGeneratedCss != null)
                {
                    maxTableCssId = Math.Max(maxTableCssId, tableGeneratedCss.Count);
                }

                // Example: map keys {1, 4, 7}, tableCss.Count 5 and tableGeneratedCss.Count 9 give
                // Max(7, Max(5, 9)) = 9; with tableCss null the result is 7.
                lastCssId = Math.Max(lastCssId, maxTableCssId);
            }

            return lastCssId;
        }
    }
}
