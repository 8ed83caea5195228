/*
 * Builds placeholder cross sections from an imported XML definition and reads per-span beam
 * settings. CreateNumericalCrossSections first stores the message ids and the nonconformity target
 * in shared static fields. It then checks the definition octet id and resolves the element names
 * for the section key and the material through that octet. Each "Xd" element that has a material
 * becomes a fixed-size steel or concrete section in mapCrossSections. GetArbBeamSpansData starts
 * from default element names, lets nodesDef override them, reads each span into a SpanBeamDataXml,
 * and reports through cssByParams whether parameter-driven values appeared.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;

using IMatSteel = GALVENO.StructModel.Libraries.Material.IMatSteel;

namespace StructuralModelTools
{
    public partial class XMLImportTools
    {
        /// <summary>
        /// For every cross section element with a material one placeholder cross section is created.
        /// If this method fails, false is returned and no cross section is created.
        /// </summary>
        private static bool CreateNumericalCrossSections(XElement defFile, XNamespace ns, XElement cssElements,
            ICssFactory cssFactory, IDictionary<int, ICrossSection> mapCrossSections,
            IMaterialFactory matFactory, IDictionary<int, IMaterial> mapMaterials,
            string missingParamMsgInp, string errorMsgInp,
            string containerMsgInp, string missingMsgInp,
            IDictionary<string, IList<Guid>> nonConf = null, bool addSteelCss = true, String missingParamHint = "")
        {
            // These static fields are shared state: the AddNonConformity calls below read
            // missingMsg and errorMsg from them. They stay set after return, so the next call
            // overwrites them.
            nonConformity = nonConf;
            missingParamMsg = missingParamMsgInp;
            errorMsg = errorMsgInp;
            containerMsg = containerMsgInp;
            missingMsg = missingMsgInp;

            String definOctetId = cssElements.Element(ns + "definitionOctetId").Element("String").Value;
            // A definition octet id other than ConstDemoOctetId returns false before any section
            // is added to the map.
            if (!definOctetId.Equals(ConstDemoOctetId)) return false;

            XElement demFileOctet = XMLHelper.GetOctet(ns, defFile, "Octet", definOctetId);

            // The element names for the section key and the material reference come from the octet
            // rather than constants. Each Xd element is then searched under ns with these names.
            string idSign = XMLHelper.GetSignFromOctet(ns, cssElements, ConstCssIdSignName, demFileOctet, ConstCssIdOctId, "String", true, missingParamMsg, missingParamHint);
            string matSign = XMLHelper.GetSignFromOctet(ns, cssElements, "Xd_MaterialSignOctetId", demFileOctet, ConstCssMatOctId, "String", true, missingParamMsg, missingParamHint);

            // iterate thru material cross sections
            var css = cssElements.Elements(ns + "Xd");
            foreach (XElement cs in css)
            {
                // psCssId becomes the map key. psCssKey is only used to tag nonconformities, and
                // its element must exist or the Value access fails.
                int psCssId = XMLHelper.GetIntValue(cs, "XdId");
                string psCssKey = cs.Element(ns + idSign).Element("Int").Value;
                XElement matElement = cs.Element(ns + matSign);
                // Xd elements without a material element are skipped entirely: no section and no
                // nonconformity.
                if (matElement != null)
                {
                    int matId = XMLHelper.GetIntValue(matElement, "String");
                    IMaterial mat = null;
                    // An unknown material id records the missing-material nonconformity and falls
                    // back to a material created with id 0. That material's type then decides
                    // whether a section is built.
                    if (!mapMaterials.TryGetValue(matId, out mat))
                    {
                        AddNonConformity(new Guid(missingMsg), psCssKey);
                        mat = matFactory.Create(0); // first create mat with ID = 0
                    }

                    // The error nonconformity is recorded for every section that has a material
                    // element, whether the material was found or not.
                    AddNonConformity(new Guid(errorMsg), psCssKey);

                    ICrossSection newCs = null;

                    // Steel gets 0.1 by 0.1 and concrete 0.2 by 0.2. Any other material type
                    // leaves newCs null, so nothing is added for that element.
                    if (mat is IMatSteel)
                    {
                        newCs = cssFactory.Create(0.1, 0.1, mat, psCssId);
                    }
                    else if (mat is IMatConcrete)
                    {
                        newCs = cssFactory.Create(0.2, 0.2, mat, psCssId);
                    }

                    if (newCs != null)
                    {
                        newCs.AddNonConformity(psCssKey);
                        // IDictionary.Add throws when psCssId is already a key, for example when
                        // two Xd elements share the same XdId.
                        mapCrossSections.Add(psCssId, newCs);
                    }
                }
            }
            // Returns true even when no element produced a section.
            return true;
        }

        /// <summary>
        /// Reads the beam span settings.
        /// </summary>
        /// <returns>List of span properties.</returns>
        private static IList<SpanBeamDataXml> GetArbBeamSpansData(XElement spansParam, XElement nodesDef, out bool cssByParams)
        {
            // cssByParams becomes true only when some span carries the equivalent form factor or
            // the LTB input length element.
            cssByParams = false;
            XNamespace ns = spansParam.GetDefaultNamespace();
            IList<SpanBeamDataXml> modelData = new List<SpanBeamDataXml>();

            #region member default settings

            // usual constructuion operations
            String webSign = Id_CrossSection;
            // All three section names default to Id_CrossSection. Without nodesDef, web, top
            // flange and bottom flange are therefore read from the same element.
            String tflangeSign = Id_CrossSection;
            String bflangeSign = Id_CrossSection;

            // start #226
            // fix defaults settings

            String epsJSign = Id_EpsJ;
            String betaSign = Id_Beta;

            String elemIndSign = Id_AnalyseAsBuckling;
            String effLenSign = Id_EffLen;
            String eFormFacSign = Id_EquivFormFactor;

            String ltbInpLenInpSign = Id_ltbInpLength;

            String eyMinSign = Id_EccZMinComp;
            String eyMaxSign = Id_EccZMaxComp;

            // With a definition present, each default name is passed to GetIIdsignFromDef together
            // with its octet id and may be replaced by the name the definition gives.
            if (nodesDef != null)
            {
                webSign = GetIIdsignFromDef(webSign, ns, nodesDef, ConstCssWebOctId, "", "", "", true);
                tflangeSign = GetIIdsignFromDef(tflangeSign, ns, nodesDef, ConstCssTfOctId, "", "", "", true);
                bflangeSign = GetIIdsignFromDef(bflangeSign, ns, nodesDef, ConstCssBfOctId, "", "", "", true);

                epsJSign = GetIIdsignFromDef(epsJSign, ns, nodesDef, defOcId_EpsJ, "", "", "", true);
                betaSign = GetIIdsignFromDef(betaSign, ns, nodesDef, defOcId_Beta, "", "", "", true);

                effLenSign = GetIIdsignFromDef(effLenSign, ns, nodesDef, defOcId_EffLen, "", "", "", true);
                elemIndSign = GetIIdsignFromDef(elemIndSign, ns, nodesDef, defOcId_ElemInd, "", "", "", true);
                eFormFacSign = GetIIdsignFromDef(eFormFacSign, ns, nodesDef, defOcId_EFormFac, "", "", "", true);

                eyMinSign = GetIIdsignFromDef(eyMinSign, ns, nodesDef, defOcId_EyMin, "", "", "", true);
                ltbInpLenInpSign = GetIIdsignFromDef(ltbInpLenInpSign, ns, nodesDef, defOcId_LtbInp, "", "", "", true);
                eyMaxSign = GetIIdsignFromDef(eyMaxSign, ns, nodesDef, defOcId_EyMax, "", "", "", true);
            }
            // end #226
            #endregion

            // start #227
            var spans = spansParam.Elements(ns + structureFolderName);
            foreach (XElement span in spans)
            {
                SpanBeamDataXml oneSpan = new SpanBeamDataXml();
                XElement y;
                y = span.Element(ns + webSign);
                if (y != null)
                    oneSpan.Css_Y = XMLHelper.GetIntValue(ns, span, webSign, "Int");
                y = span.Element(ns + tflangeSign);
                if (y != null)
                    oneSpan.Css_Zmax = XMLHelper.GetIntValue(y, "Int");
                y = span.Element(ns + bflangeSign);
                if (y != null)
                    oneSpan.Css_Zmin = XMLHelper.GetIntValue(y, "Int");

                y = span.Element(ns + epsJSign);
                // EpsJ is read as an integer from a "String" child, unlike the other fields, which
                // use "Int".
                if (y != null)
                    oneSpan.EpsJ = XMLHelper.GetIntValue(y, "String");
                y = span.Element(ns + betaSign);
                if (y != null)
                    oneSpan.Beta = XMLHelper.GetIntValue(y, "Int");

                y = span.Element(ns + effLenSign);
                if (y != null)
                    oneSpan.EffLen = XMLHelper.GetIntValue(y, "Int");
                y = span.Element(ns + elemIndSign);
                if (y != null)
                    oneSpan.AnalyseAsBuckling = XMLHelper.GetIntValue(y, "Int") == 1;
                y = span.Element(ns + eFormFacSign);
                if (y != null)
                {
                    // The equivalent form factor is read as a double from an "Int" child.
                    oneSpan.EquivFormFactor = XMLHelper.GetDoubleValue(y, "Int");
                    cssByParams = true;
                }

                y = span.Element(ns + eyMinSign);
                if (y != null)
                    oneSpan.EyMin = XMLHelper.GetIntValue(y, "Int") == 1;

                y = span.Element(ns + ltbInpLenInpSign);
                if (y != null)
                {
                    oneSpan.LtbInpLenInp = XMLHelper.GetDoubleValue(y, "Int");
                    cssByParams = true;
                }

                // A span is kept only when Length exceeds 0 by more than 1e-10. With a Length of 0
                // or 1e-11, the span is dropped.
                if (MathHelper.IsGreater(oneSpan.Length, 0.0, 1e-10))
                    modelData.Add(oneSpan);

                // EyMax keeps the raw integer, while EyMin above is reduced to a bool.
                y = span.Element(ns + eyMaxSign);
                if (y != null)
                    oneSpan.EyMax = XMLHelper.GetIntValue(y, "Int");
            } // end #227
            // The list is empty when no span element passes the length check.
            return modelData;
        }

    }

}
