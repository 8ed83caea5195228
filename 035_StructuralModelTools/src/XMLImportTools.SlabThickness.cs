/*
 * Reads slab thickness values from XML structural data and builds derived cross sections for ribs
 * and rotated steel profiles. GetReferenceSlabThickness resolves the names of the slab and rib
 * reference parameters of a reference table, finds the first record that points at slab
 * properties, and passes its rib reference to GetSlabThickness. GetSlabThickness resolves the
 * thickness parameter name against a definition file and reads the value from the matching record.
 * Missing parameters are reported through WarningCollector and produce null. CreateRibCss checks
 * for a single rectangular component, delegates to GetRibCss and names new ribs with a counter per
 * original section.
 */
using CI.BasicTypes;
using CI.DataModel;
using CI.Geometry2D;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.FabSettings;
using SyneLin.WsLibCssService.Gcss;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Media;
using System.Xml.Linq;

namespace StructuralModelTools
{
    /// <summary>
    /// Provides methods for importing data from XML files into the StructModel.
    /// </summary>
    public partial class XMLImportTools
    {
        /// <summary>
        /// Builds a new general cross section from the first component of origCss rotated by alpha,
        /// and attaches a GcssComponentsAttribute describing that single rotated component; returns
        /// null when origCss has no components.
        /// </summary>
        private static ICrossSection GetRotatedSteelCrossSectionId(ICssFactory cssFactory, ICrossSection origCss, double alpha, int newCssId,
            Func<ICrossSection, IDictionary<int, IList<FibreSettings>>, bool> recalculateGeneralCrossSection)
        {
            ICssComponent c0 = origCss.CssComponents.FirstOrDefault();
            if (c0 == null)
                return null;

            // WPF Matrix.Rotate expects degrees while alpha is in radians, so alpha = π/2 becomes
            // a 90° rotation.
            Matrix m = new Matrix();
            m.Rotate(alpha / Math.PI * 180);
            var rotReg = c0.CreateRegion2D().CreateRotated(ref m);

            var regions = new List<IRegion2D>();
            regions.Add(rotReg);
            // Only the rotated region of the first component is carried over, with the original
            // material and newCssId as the id.
            var rcss = cssFactory.CreateGeneralCrossSection(c0.Material, regions, 0, 0, 0, newCssId);

            // The callback is optional and gets null fibre settings; when it is supplied, it runs
            // on the new section before its components are read back for thickness and mesh.
            recalculateGeneralCrossSection?.Invoke(rcss, null);

            var gcssComponentsAttribute = new GcssComponentsAttribute();
            var csf = new CssFactory(null, null);

            var rc0 = rcss.CssComponents.FirstOrDefault();
            CssComponentDataItem gcssItem = new CssComponentDataItem();
            gcssItem.AngleX = alpha;
            gcssItem.Thickness = rc0.GetPlateCssThickness();
            var gcssRegion2d = rc0.CreateRegion2D() as IRegion2D;
            // The mesh comes from the component of the rebuilt section, so it reflects the
            // rotation, shifted by the negated RegionXMin and RegionYMin of the data item.
            gcssItem.RegionMesh = csf.ConvertToMathNetVector(rc0.Material, gcssRegion2d, -gcssItem.RegionXMin, -gcssItem.RegionYMin, 0);

            int compIndex = 0;
            string newcompId = (compIndex + 1).ToString();
            gcssItem.Component.Name = newcompId;
            // CssId is set to the id of the original section, not to newCssId.
            gcssItem.CssId = origCss.Id;
            gcssItem.ComponentId = compIndex + 1;
            gcssItem.Component.FabricationType = origCss.FabricationType;
            // When the new section has exactly one component, 1 equals the count and the value is
            // 0; otherwise it is 2.
            gcssItem.isMainComponent = (compIndex + 1 == rcss.CssComponents.Count()) ? 0 : compIndex + 2;
            gcssItem.CssComponentIndex = compIndex;

            gcssComponentsAttribute.CssComponentDataItems.Add(compIndex + 1, gcssItem);

            // Any existing component attribute is removed first, so the section ends up holding
            // only the one built here.
            var oldAttribute = (rcss as ElementWithAttributes).GetAttribute<GcssComponentsAttribute>();
            if (oldAttribute != null)
                (rcss as ElementWithAttributes).RemoveAttribute(oldAttribute);

            (rcss as ElementWithAttributes).AddAttribute(gcssComponentsAttribute);

            return rcss;
        }

        /// <summary>
        /// Get slab thickness from xml.
        /// </summary>
        /// <param name="ns"></param>
        /// <param name="root"></param>
        /// <param name="refTableParam"></param>
        /// <param name="nodesDef"></param>
        /// <param name="defFile"></param>
        /// <param name="missingRibParam"></param>
        /// <param name="missingSlabParam"></param>
        /// <param name="missingParamHint"></param>
        /// <returns></returns>
        public static double? GetReferenceSlabThickness(XNamespace ns, XElement root, XElement refTableParam, XElement nodesDef, XElement defFile, string missingRibParam,
            string missingSlabParam, string missingParamHint)
        {
            // Both lookups read the NAME of a parameter from the PARAMETERS child; the returned
            // strings are later used as child element names inside each record.
            string paramSlabRef = GetParameterValue(refTableParam.Element(ns + "PARAMETERS"), "FATHCKSL", "NAME");
            string paramRibRef = GetParameterValue(refTableParam.Element(ns + "PARAMETERS"), "FATHCKRI", "NAME");

            if (nodesDef != null)
            {
                // With a nodes definition, the names are replaced by their resolved values, which
                // may also come back empty.
                paramSlabRef = GetActualParamValue(paramSlabRef, ns, nodesDef, "FATHCKSL", "", "", "", true);
                paramRibRef = GetActualParamValue(paramRibRef, ns, nodesDef, "FATHCKRI", "", "", "", true);
            }

            // An empty name means the parameter was not found. A warning is added and the result
            // is null.
            if (paramSlabRef == string.Empty)
            {
                WarningCollector.AddMessage("FATHCKSL", "FATHCKSL", refTableParam.GetId(), missingRibParam);
            }

            if (paramRibRef == string.Empty)
            {
                WarningCollector.AddMessage("FATHCKSL", "FATHCKRI", refTableParam.GetId(), missingRibParam);
            }

            // Both warnings are added before returning, so a table missing both parameters reports
            // both.
            if (paramSlabRef == string.Empty || paramRibRef == string.Empty)
                return null;

            // Records are scanned in document order and the first one that qualifies decides the
            // result; later records are ignored.
            foreach (XElement el in refTableParam.Elements(ns + "PARENIRECORDS"))
            {
                string slabRef = GetAttributeValue(el.Element(ns + paramSlabRef), "value");
                int ribRef = GetIntAttributeValue(el.Element(ns + paramRibRef), "value");
                // A record qualifies only if its slab reference mentions SLABPROPERTIES and its
                // rib reference is positive; that rib reference is then passed as the slab id.
                if (slabRef.Contains("SLABPROPERTIES") && ribRef > 0)
                {
                    return GetSlabThickness(ns, root, defFile, ribRef, missingSlabParam, missingParamHint);
                }
            }
            return null;
        }

        /// <summary>
        /// Get slab thickness from xml.
        /// </summary>
        /// <param name="ns"></param>
        /// <param name="root"></param>
        /// <param name="defFile"></param>
        /// <param name="slabId"></param>
        /// <param name="missingSlabParam"></param>
        /// <param name="missingParamHint"></param>
        /// <returns></returns>
        public static double? GetSlabThickness(XNamespace ns, XElement root, XElement defFile, int slabId,
            string missingSlabParam, string missingParamHint)
        {
            var deconstProp = GetXElement(ns, root, "SLABPROPERTIES");

            if (deconstProp == null)
                return null;

            // The DEFLAB value names the entry in the definition file that holds the slab
            // definition records used to resolve the thickness parameter.
            var paramNameElement = deconstProp.Element(ns + "DEFLAB").Attribute("VALUE").Value;

            XElement slabDefRecords = GetXElement(ns, defFile, "SLABPROPERTIES", paramNameElement);

            foreach (XElement record in deconstProp.Elements(ns + "PARENIRECORDS"))
            {
                // A negative slabId matches every record, so the first record with a resolvable
                // thickness parameter wins. Convert.ToInt32 throws a FormatException when an ID is
                // not numeric.
                if (Convert.ToInt32(record.Attribute("ID").Value, CultureInfo.InvariantCulture) == slabId || slabId < 0)
                {
                    string param = GetActualParamValue(
                            ns,
                            deconstProp,
                            "DEFSLABTHICK",
                            slabDefRecords,
                            "Thickness",
                            "NAME",
                            true,
                            missingSlabParam,
                            missingParamHint);

                    // An unresolved name adds a warning and the loop goes on to the next matching
                    // record instead of returning.
                    if (param == string.Empty)
                    {
                        WarningCollector.AddMessage("32768", "DEFSLABTHICK", param.GetId(), missingSlabParam);
                    }
                    else
                    {
                        // The resolved name selects the child element of the record whose value
                        // attribute holds the thickness.
                        return GetDoubleAttributeValue(record.Element(ns + param), "value");
                    }
                }
            }

            // Reached when no record matches slabId or no matching record has a resolvable
            // thickness parameter.
            return null;
        }

        /// <summary>
        /// Creates the rib cross section for a cross section made of a single rectangular component.
        /// </summary>
        /// <param name="cssOrig"></param>
        /// <param name="cssFactory"></param>
        /// <param name="ribCssList"></param>
        /// <param name="mapCrossSections"></param>
        /// <param name="newCssId"></param>
        /// <param name="mapCreatedCssIndex">Number of rib cross sections created from each original cross section, by its string id.</param>
        /// <param name="memberData"></param>
        /// <param name="memberName"></param>
        /// <returns></returns>
        public static ICrossSection CreateRibCss(ICrossSection cssOrig, ICssFactory cssFactory, IList<ICrossSection> ribCssList,
             IDictionary<int, ICrossSection> mapCrossSections, int newCssId, IDictionary<string, int> mapCreatedCssIndex,
             MemberDataXml memberData, string memberName, IDictionary<string, IList<System.Guid>> nonConf = null)
        {
            // The shared static field is overwritten on every call, so omitting nonConf clears
            // what an earlier call stored.
            nonConformity = nonConf;
            // Only a section with exactly one component whose region is a Rectangle2D can be
            // turned into a rib; any other input is returned unchanged after a warning.
            if (cssOrig.CssComponents == null || (((cssOrig.CssComponents.Count() != 1)
                || cssOrig.CssComponents.FirstOrDefault().CreateRegion2D() as Rectangle2D == null)))
            {
                WarningCollector.AddMessage(new Guid("700E69D6-3CD5-455C-9135-04B7D9A56B06"), actualCssName);
                return cssOrig;
            }

            bool foundResult = false;
            // GetRibCss takes the slab and rib references and the four spacing values of the
            // member, and reports through foundResult whether a result was found.
            ICrossSection rib = GetRibCss(cssOrig, cssFactory, ribCssList, mapCrossSections, newCssId,
                 memberData.SlabRef, memberData.RibRef,
                 memberData.SpaceX, memberData.SpaceY, memberData.SpaceX2, memberData.SpaceY2, out foundResult);

            if (rib == null)
            {
                WarningCollector.AddMessage(new Guid("700E69D6-3CD5-455C-9135-04B7D9A56B06"), actualCssName);
                return cssOrig;
            }

            // When the rib matches the original, the original is returned without naming it or
            // touching the counter.
            if (rib.IsEqual(cssOrig))
            {
                return cssOrig;
            }

            // Counting and renaming happen only when a counter map is given and a result was
            // found; otherwise the rib keeps its name.
            if (mapCreatedCssIndex != null && foundResult)
            {
                int cssCnt = 1;
                // A failed TryGetValue leaves cssCnt at 0, so the else branch resets it to 1 for
                // the first rib.
                if (mapCreatedCssIndex.TryGetValue(cssOrig.GetStringId(), out cssCnt))
                {
                    cssCnt = cssCnt + 1;
                    mapCreatedCssIndex.Remove(cssOrig.GetStringId());
                }
                else
                {
                    cssCnt = 1;
                }
                mapCreatedCssIndex[cssOrig.GetStringId()] = cssCnt;
                // For a section with string id 5, the first rib is named 5-1 and the next one 5-2.
                rib.Name = cssOrig.GetStringId() + "-" + cssCnt.ToString();
            }

            return rib;
        }
    }
}
