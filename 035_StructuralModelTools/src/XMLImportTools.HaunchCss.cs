/*
 * Builds intermediate cross-sections for beam haunches from imported XML data. CreateHauchCss
 * finds the haunch container under root and resolves element names through the member definitions
 * in defFile. It then takes the assign entry whose id equals the haunch's cross-section id and
 * merges its dimensions with the haunch parameters at relPos. Before creating anything it asks
 * CheckGeneratedCss for an earlier section with the same source id and matching parameters, and
 * returns that one if found. A new section is recorded in mapCrossSections, tableGeneratedCss,
 * mapCreatedCssIndex and generatedCssList, so callers must pass the same collections on every call
 * for reuse and name numbering to carry over.
 */
using CI.ServiceTypes.Reader;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace StructuralModelTools
{
    //Haunch of beam - time variant CSS
    public partial class XMLImportTools
    {
        /// <summary>
        /// creates new css for haunch using generated dimensions for begin and end_ if it is not already created in list generatedCssList
        /// </summary>
        /// <param name="defFile"></param>
        /// <param name="root"></param>
        /// <param name="tableCss"></param>
        /// <param name="tableGeneratedCss"></param>
        /// <param name="cssFactory"></param>
        /// <param name="mapCrossSections"></param>
        /// <param name="matFactory"></param>
        /// <param name="mapMaterials"></param>
        /// <param name="haunch"></param>
        /// <param name="relPos"></param>
        /// <param name="missingParamMsgInp"></param>
        /// <param name="errorMsgInp"></param>
        /// <param name="containerMsgInp"></param>
        /// <param name="missingMsgInp"></param>
        /// <param name="missingParamHint"></param>
        /// <param name="generatedCssList"></param>
        /// <param name="mapCreatedCssIndex"></param>
        /// <returns></returns>
        public static GALVENO.StructModel.Libraries.CrossSection.ICrossSection CreateHauchCss(XElement defFile, XElement root,
            GALVENO.StructModel.Conversion.ISimpleConversionTableID tableCss, GALVENO.StructModel.Conversion.ISimpleConversionTableID tableGeneratedCss,
            GALVENO.StructModel.Libraries.CrossSection.ICssFactory cssFactory, IDictionary<int, GALVENO.StructModel.Libraries.CrossSection.ICrossSection> mapCrossSections,
            GALVENO.StructModel.Libraries.Material.IMaterialFactory matFactory, IDictionary<int, GALVENO.StructModel.Libraries.Material.IMaterial> mapMaterials,
            HaunchDataXml haunch, double relPos,
            string missingParamMsgInp, string errorMsgInp, string containerMsgInp, string missingMsgInp, string missingParamHint,
            IList<GeneratedCss> generatedCssList, IDictionary<string, int> mapCreatedCssIndex, int cssIdOrig)
        {
            // The message texts are stored in class-level fields rather than passed along, so each
            // call overwrites them and later lookups in this call report with these texts.
            missingParamMsg = missingParamMsgInp;
            errorMsg = errorMsgInp;
            containerMsg = containerMsgInp;
            missingMsg = missingMsgInp;
            int origCssId = HaunchDataXml.GetCrossSection(haunch);
            int maxCssId = 1;
            foreach (var c in mapCrossSections)
            {
                if (maxCssId < c.Value.Id())
                    maxCssId = c.Value.Id();
            }
            // Every element lookup below is qualified with the root's namespace. If the haunch
            // container is absent, the method falls through to the final return null.
            XNamespace ns = XtoXml.GetNamespace(root);
            XElement project = XtoXml.GetElementCaseInsensitiveCheck(ns, root, XtoXml.HAUNCH_PARAM);
            //get container of data
            if (project != null)
            {
                // The container must have a settings child carrying a units type attribute,
                // because that value selects which member definition block of defFile supplies
                // nodesDef.
                string unitsType = project.Element(ns + XtoXml.settingsE).Attribute(XtoXml.unitsTypeE).Value;
                XElement nodesDef = XtoXml.GetMemberDefinitionNode(ns, defFile, XtoXml.HAUNCH_PARAM, unitsType);

                // These five calls resolve element names from the haunch container, checked
                // against nodesDef. The missing-parameter message and hint are passed so a missing
                // entry can be reported.
                string hLeftName = XtoXml.GetCheckingElementValue(ns, project, XtoXml.haunch_hLeft_G, nodesDef, XtoXml.hLeftE, XtoXml.nameA, true, missingParamMsg, missingParamHint);
                string hRightName = XtoXml.GetCheckingElementValue(ns, project, XtoXml.haunch_hRight_G, nodesDef, XtoXml.hRigthE, XtoXml.nameA, true, missingParamMsg, missingParamHint);
                string assignDefName = XtoXml.GetCheckingElementValue(ns, project, XtoXml.haunch_assignDefinition_G, nodesDef, XtoXml.assignDefinitionE, XtoXml.nameA, true, missingParamMsg, missingParamHint);
                string lHanchName = XtoXml.GetCheckingElementValue(ns, project, XtoXml.haunch_lHanch_G, nodesDef, XtoXml.lHanchE, XtoXml.nameA, true, missingParamMsg, missingParamHint);
                string lTransName = XtoXml.GetCheckingElementValue(ns, project, XtoXml.haunch_lTrans_G, nodesDef, XtoXml.lTransE, XtoXml.nameA, true, missingParamMsg, missingParamHint);

                // Only the first assign whose id attribute equals the haunch's cross-section id is
                // processed. Once it matches, the method returns either a section or null, so any
                // later assigns are never examined.
                using (IEnumerator<System.Xml.Linq.XElement> assignsE = project.Elements(ns + XtoXml.assignsE).GetEnumerator())
                {
                    //load assigns
                    while (assignsE.MoveNext())
                    {
                        XElement assign = assignsE.Current;
                        if (XtoXml.GetXmlIntAttributeValueCheck(assign, XtoXml.idA) == HaunchDataXml.GetCrossSection(haunch))
                        {
                            // An empty assign definition name is reported as invalid data, and the
                            // method then returns null at the end of this branch.
                            if (assignDefName.Equals(String.Empty) == true)
                            {
                                XtoXml.InvalidDataMessage(assignDefName, XtoXml.haunch_assignDefinition_G, assign.Name, missingParamMsg);
                            }
                            else
                            {
                                XElement assignDef = assign.Element(ns + assignDefName);
                                // The first id returned for the definition element becomes the
                                // material id. It stays 0 when the list is null or empty.
                                IDictionary<string, double> assignParam = XtoXml.GetSinglePropertyValueCheck(nodesDef, assignDef);
                                IList<int> ids = XtoXml.GetProperyIds(nodesDef, assignDef);
                                int idMat = 0;
                                if (ids != null && ids.Count > 0)
                                {
                                    idMat = ids[0];
                                }
                                // Without any assign parameters nothing is built and the method
                                // returns null.
                                if (assignParam.Count > 0)
                                {
                                    string id = string.Empty;
                                    string name = string.Empty;
                                    string cType = string.Empty;
                                    string cssName = string.Empty;
                                    // The out values give the section type and identity passed to
                                    // GetGeneratedCss, and cssName is the base for the numbered
                                    // section name.
                                    LoadHaunchElementAttributes(ns, project, assign, hLeftName, hRightName, lHanchName, lTransName, out id, out name, out cType, out cssName);

                                    IDictionary<string, double> totalParam = CreateHanchCSSParam(assignParam, haunch.param, relPos);

                                    // check whether generated CSS is already created in former time, if yes than use it
                                    var generatedCss = CheckGeneratedCss(HaunchDataXml.GetCrossSection(haunch), totalParam, generatedCssList);
                                    if (generatedCss != null)
                                        return generatedCss;

                                    // The new id is one past the value reported by
                                    // GetCrossSectionNextNewId over both tables and the current
                                    // map.
                                    int newCssId = CrossSectionDataXml.GetCrossSectionNextNewId(tableCss, tableGeneratedCss, mapCrossSections) + 1;
                                    // use original CSS ID for the hauch
                                    if (cssIdOrig > 0)
                                    {
                                        if (!mapCrossSections.Any(x => (x.Value.Id() == cssIdOrig)) && (tableCss != null))
                                        {
                                            object existingIndex = -1;
                                            if (tableGeneratedCss != null)
                                            {
                                                if (tableGeneratedCss.TryGetValue(cssIdOrig, out existingIndex))
                                                {
                                                    newCssId = cssIdOrig;
                                                }
                                            }
                                        }
                                    }
                                    GALVENO.StructModel.Libraries.CrossSection.ICrossSection crossingSectionTmp = GetGeneratedCss(cType, id, name, totalParam,
                                        newCssId, idMat, cssFactory, matFactory, mapMaterials);

                                    // If GetGeneratedCss yields null, nothing is registered and
                                    // the method returns null.
                                    if (crossingSectionTmp != null)
                                    {
                                        // mapCreatedCssIndex keeps one running counter per base
                                        // name. The entry is removed and then re-added because Add
                                        // rejects an existing key. The first section named A gets
                                        // counter 1 and the second gets 2, and each counter is
                                        // appended after the internal separator.
                                        int count = 1;
                                        if (mapCreatedCssIndex.TryGetValue(cssName, out count))
                                        {
                                            count++;
                                            bool tmpVar = mapCreatedCssIndex.Remove(cssName);
                                        }
                                        else
                                            count = 1;

                                        // The id is set before the Add so the map key equals the
                                        // section's Id. Add throws if a section with that key is
                                        // already in the map.
                                        crossingSectionTmp.SetId(newCssId);
                                        mapCrossSections.Add(crossingSectionTmp.Id(), crossingSectionTmp);
                                        object existingIndex2 = -1;
                                        if (tableGeneratedCss != null)
                                        {
                                            // The id is added to the generated table, mapped to
                                            // itself, only when it is not already present, which
                                            // happens when cssIdOrig was reused.
                                            if (!tableGeneratedCss.TryGetValue(newCssId, out existingIndex2))
                                            {
                                                object tmpVar2 = tableGeneratedCss.Add(newCssId, newCssId);
                                            }
                                        }
                                        mapCreatedCssIndex.Add(cssName, count);
                                        crossingSectionTmp.SetName(string.Concat(cssName, Constants.CONATINER_INTERNAL_SEPARATOR, count));
                                        // Recording the source id and parameters here is what lets
                                        // later calls return this same section through
                                        // CheckGeneratedCss.
                                        generatedCssList.Add(new GeneratedCss(HaunchDataXml.GetCrossSection(haunch), totalParam, crossingSectionTmp));

                                        return crossingSectionTmp;
                                    }
                                }
                            }
                            return null;
                        }
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// gets param_ for haunch cross section
        /// </summary>
        /// <param name="haunchParam"></param>
        /// <returns></returns>
        private static IDictionary<string, double> GetHanchCssParameters(XElement haunchParam, XElement nodesDef)
        {
            // The identifier and value element names default to the XtoXml constants and are
            // overridden from nodesDef when definition nodes are given.
            XNamespace ns = XtoXml.GetNamespace(haunchParam);
            IDictionary<string, double> param = new Dictionary<string, double>();
            string identifierE = XtoXml.identifierE;
            string valueE = XtoXml.valueE;
            if (nodesDef != null)
            {
                identifierE = XtoXml.GetElementValueOrDefault(identifierE, ns, nodesDef, XtoXml.identifierNameE, string.Empty, string.Empty, string.Empty, true);
                valueE = XtoXml.GetElementValueOrDefault(valueE, ns, nodesDef, XtoXml.valueNameE, string.Empty, string.Empty, string.Empty, true);
            }

            // Each values child counts only if it has both a value element and an identifier
            // element. The parameter name comes from the identifier's value attribute and the
            // number from the value element.
            using (IEnumerator<System.Xml.Linq.XElement> assignDefValues = haunchParam.Elements(ns + XtoXml.valuesE).GetEnumerator())
            {
                while (assignDefValues.MoveNext())
                {
                    XElement assignDefXElement = assignDefValues.Current;
                    XElement identifierEl = assignDefXElement.Element(ns + identifierE);
                    if (assignDefXElement.Element(ns + valueE) != null && identifierEl != null)
                    {
                        string paramName = identifierEl.Attribute(XtoXml.valueA).Value;
                        double paramValue = XtoXml.GetElementValueDouble(ns, assignDefXElement, valueE, XtoXml.valueA);

                        Libs.AddParam(param, paramName, paramValue);
                    }
                }
            }
            return param;
        }
        /// <summary>
        /// Creates new haunch param_ by step calculation based on ration base on position
        /// </summary>
        /// <param name="origParam">begin position parameters of css</param>
        /// <param name="newParam">parameters from imported haunch xml data</param>
        /// <param name="relPos">actual position</param>
        /// <returns></returns>
        private static IDictionary<string, double> CreateNewCssParam(IDictionary<string, double> origParam, IDictionary<string, double> newParam, double relPos)
        {
            // Interpolates linearly from the begin parameters towards the matching end parameters.
            // Only keys of origParam appear in the result, so keys found only in newParam are
            // dropped. For example, begin 300, end 500 and relPos 0.25 give 300 + 200 * 0.25 =
            // 350. relPos is not clamped, so 0 gives the begin value and 1 the end value.
            Dictionary<string, double> result = new Dictionary<string, double>();
            foreach (var cssParam in origParam)
            {
                string id = cssParam.Key;
                double val = cssParam.Value;
                // Since dictionary keys are unique, a count of one means the key is present in
                // newParam.
                if (newParam.Where(x => (x.Key.Equals(id))).Count() == 1)
                {
                    double endVal = newParam.Where(x => (x.Key.Equals(id))).FirstOrDefault().Value;
                    val = val + ((endVal - val) * relPos);
                }
                result.Add(id, val);
            }
            return result;
        }

        /// <summary>
        /// check whether css with given param_ is already generated
        /// </summary>
        /// <param name="originalCssId">id of original css</param>
        /// <param name="param">css parameters</param>
        /// <param name="generatedCssList">list of generated haunch csses</param>
        /// <returns></returns>
        private static GALVENO.StructModel.Libraries.CrossSection.ICrossSection CheckGeneratedCss(int originalCssId, IDictionary<string, double> param, IList<GeneratedCss> generatedCssList)
        {
            // A null list means there is nothing to reuse.
            if (generatedCssList == null)
                return null;
            // Only entries created from the same source cross-section are compared, and the first
            // match in list order is returned.
            foreach (GeneratedCss cGeneratedCss in generatedCssList.Where(x => (x.GetOrigCssID() == originalCssId)))
            {
                bool resultCompare = true;
                // The loop walks the stored entry's parameters. Each one must exist in param and
                // differ by less than 0.0001. Keys present only in param are not checked, and a
                // stored entry with no parameters counts as a match.
                foreach (KeyValuePair<string, double> cssParam in cGeneratedCss.param)
                {
                    double val = 0;
                    resultCompare &= param.TryGetValue(cssParam.Key, out val);
                    resultCompare &= (Math.Abs(cssParam.Value - val) < 0.0001);
                }
                if (resultCompare)
                {
                    return cGeneratedCss.generatedCss;
                }

            }
            return null;
        }
    }
}
