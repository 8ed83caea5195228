/*
 * Turns an imported cross-section description (a type name, a catalog item name and a dictionary
 * of named dimensions) into an ICrossSection built by the supplied ICssFactory. Both methods
 * follow the same path. They resolve the material by id from mapMaterials, or log a message tagged
 * with the class member actualCssName and substitute a default material. They then trim the two
 * names and test them against keys read through ParameterIdFactory.ReadEncodedString in a fixed
 * order, where the first match wins. The matching branch reads its dimensions from paramCss by key
 * and passes ideCss through to the factory. Null comes back when no branch applies.
 */
using System;
using System.Collections.Generic;

using CI.CrossSection;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.ProjectData;
using CI.StructuralElements;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Nodal;
using GALVENO.StructModel.Nodal.Element.Beam;

using Singletons;


namespace StructuralModelTools
{
    public partial class XMLImportTools
    {

        /// <summary>
        /// The material lookup must run before any branch, because every factory call takes the
        /// resolved material.
        /// </summary>
        private static ICrossSection CreateIdeaCssGeom(string cssType, string cssCatalogItem, IDictionary<string, double> paramCss, int ideCss, int ideMaterial, ICssFactory cssFactory, IMaterialFactory matFactory, IDictionary<int, IMaterial> mapMaterials)
        {
            IMaterial material = null;
            if(!mapMaterials.TryGetValue(ideMaterial, out material))
            {
                // A missing material id is not fatal: the message is logged and an aluminium
                // material from the catalog is used instead.
                debug.ConsoleControl.AddMessage(new Guid(ParameterIdFactory.ReadEncodedString(26516)), 
                actualCssName);
                material = matFactory.CreateAluminium(MaterialCatalog.AluminiumEn1999_AW_6061_T6);
            }
            // Trim(' ') strips only space characters, so names padded with tabs or other
            // whitespace will not match any branch.
            cssType = cssType.Trim(' ');
            cssCatalogItem = cssCatalogItem.Trim(' ');
            // Each test accepts a match on either the type name or the catalog item name. Every
            // paramCss lookup below uses the indexer, so a matching branch whose key is absent
            // throws KeyNotFoundException rather than returning null.
            if (cssType == ParameterIdFactory.ReadEncodedString(30038) || cssCatalogItem == ParameterIdFactory.ReadEncodedString(7459))
            {
                return cssFactory.CreateRhsg(paramCss[ParameterIdFactory.ReadEncodedString(7559)], paramCss[ParameterIdFactory.ReadEncodedString(30057)], material, ideCss);
            }
            if (cssType == ParameterIdFactory.ReadEncodedString(30060) || cssCatalogItem == ParameterIdFactory.ReadEncodedString(27874))
            {
                return cssFactory.CreateZee(paramCss[ParameterIdFactory.ReadEncodedString(30057)], paramCss[ParameterIdFactory.ReadEncodedString(30069)], paramCss[ParameterIdFactory.ReadEncodedString(30074)], paramCss[ParameterIdFactory.ReadEncodedString(30079)], paramCss[ParameterIdFactory.ReadEncodedString(30084)], paramCss[ParameterIdFactory.ReadEncodedString(30089)], material, ideCss);
            }
            if (cssType == ParameterIdFactory.ReadEncodedString(30145) || cssCatalogItem == ParameterIdFactory.ReadEncodedString(6043))
            {
                // This branch matches but deliberately yields no section, so the caller sees the
                // same null as for an unknown type.
                return null; // Not supported
            }
            if (cssType == ParameterIdFactory.ReadEncodedString(30092) || cssCatalogItem == ParameterIdFactory.ReadEncodedString(27877))
            {
                return cssFactory.CreateChs(paramCss[ParameterIdFactory.ReadEncodedString(30105)], material, ideCss);
            }
            if (cssType == ParameterIdFactory.ReadEncodedString(30108) || cssCatalogItem == ParameterIdFactory.ReadEncodedString(27883))
            {
                return cssFactory.CreateIi(paramCss[ParameterIdFactory.ReadEncodedString(7559)], paramCss[ParameterIdFactory.ReadEncodedString(30057)], paramCss[ParameterIdFactory.ReadEncodedString(30115)], paramCss[ParameterIdFactory.ReadEncodedString(30084)], material, ideCss);
            }
            if (cssType == ParameterIdFactory.ReadEncodedString(30120) || cssCatalogItem == ParameterIdFactory.ReadEncodedString(27886))
            {
                return cssFactory.CreateBoxed(paramCss[ParameterIdFactory.ReadEncodedString(30057)], paramCss[ParameterIdFactory.ReadEncodedString(7559)], paramCss[ParameterIdFactory.ReadEncodedString(30084)], paramCss[ParameterIdFactory.ReadEncodedString(30115)], material, ideCss);
            }
            if (cssType == ParameterIdFactory.ReadEncodedString(30154) || cssCatalogItem == ParameterIdFactory.ReadEncodedString(30161))
            {
                return null;
            }
            if (cssType == ParameterIdFactory.ReadEncodedString(30164) || cssCatalogItem == ParameterIdFactory.ReadEncodedString(30177))
            {
                // The first dimension is halved before it is passed on; for example, a stored 0.2
                // becomes 0.1.
                return cssFactory.CreateLsections(paramCss[ParameterIdFactory.ReadEncodedString(30105)] / 2.0, paramCss[ParameterIdFactory.ReadEncodedString(1014)], material, ideCss);
            }
            if (cssType == ParameterIdFactory.ReadEncodedString(30136) || cssCatalogItem == ParameterIdFactory.ReadEncodedString(27880))
            {
                return cssFactory.CreateI(paramCss[ParameterIdFactory.ReadEncodedString(7559)], paramCss[ParameterIdFactory.ReadEncodedString(30057)], material, ideCss);
            }
            if (cssType == ParameterIdFactory.ReadEncodedString(13904) || cssCatalogItem == ParameterIdFactory.ReadEncodedString(27889))
            {
                return cssFactory.CreateTsections(paramCss[ParameterIdFactory.ReadEncodedString(7559)], paramCss[ParameterIdFactory.ReadEncodedString(30180)], paramCss[ParameterIdFactory.ReadEncodedString(30183)], paramCss[ParameterIdFactory.ReadEncodedString(30186)], paramCss[ParameterIdFactory.ReadEncodedString(30193)], paramCss[ParameterIdFactory.ReadEncodedString(30202)], material, ideCss);
            }
            // The same type key is tested at the next branch. Because this branch comes first, the
            // next one is reached only through its catalog item while cssType does not match this
            // key.
            if (cssType == ParameterIdFactory.ReadEncodedString(30211) || cssCatalogItem == ParameterIdFactory.ReadEncodedString(27894))
            {
                // The same parameter key is passed in two argument pairs, so each pair receives
                // one value twice.
                return cssFactory.CreateUpe(paramCss[ParameterIdFactory.ReadEncodedString(30183)], paramCss[ParameterIdFactory.ReadEncodedString(7559)], paramCss[ParameterIdFactory.ReadEncodedString(30214)], paramCss[ParameterIdFactory.ReadEncodedString(30214)], paramCss[ParameterIdFactory.ReadEncodedString(30186)], paramCss[ParameterIdFactory.ReadEncodedString(30186)], material, ideCss);
            }
            if (cssType == ParameterIdFactory.ReadEncodedString(30211) || cssCatalogItem == ParameterIdFactory.ReadEncodedString(27904))
            {
                // This branch differs from the previous one only in the keys used for the third
                // and fourth arguments.
                return cssFactory.CreateUpe(paramCss[ParameterIdFactory.ReadEncodedString(30183)], paramCss[ParameterIdFactory.ReadEncodedString(7559)], paramCss[ParameterIdFactory.ReadEncodedString(30202)], paramCss[ParameterIdFactory.ReadEncodedString(30193)], paramCss[ParameterIdFactory.ReadEncodedString(30186)], paramCss[ParameterIdFactory.ReadEncodedString(30186)], material, ideCss);
            }
            // This branch matches on the type name alone, with no catalog item alternative.
            if (cssType == ParameterIdFactory.ReadEncodedString(30127))
            {
                double dim1 = paramCss[ParameterIdFactory.ReadEncodedString(30057)];
                double dim2 = paramCss[ParameterIdFactory.ReadEncodedString(7559)];
                double dim3 = paramCss[ParameterIdFactory.ReadEncodedString(30084)];
                double dim4 = paramCss[ParameterIdFactory.ReadEncodedString(30115)];
                // The third argument is derived rather than read. For example, dim1 = 0.3 and dim4
                // = 0.02 give 0.28, while dim3 and dim2 are passed in swapped order relative to
                // how they were read.
                return cssFactory.CreateBoxed(dim1, dim3, dim1 - dim4, dim2, material, ideCss);
            }

            // Reached only when no name matched any branch above.
            return null; // no classic cross section usable
        }
        
        /// <summary>
        /// Handles only one catalog item shape and falls back to a steel material rather than
        /// aluminium when the material id is unknown; otherwise the lookup, logging and trimming
        /// match the general method above.
        /// </summary>
        private static ICrossSection CreateIdeaSteelClosedCss(
            string cssType, string cssCatalogItem, IDictionary<string, double> paramCss,
            int ideCss, int ideMaterial,
            ICssFactory cssFactory, IMaterialFactory matFactory, IDictionary<int, IMaterial> mapMaterials)
        {
            IMaterial material = null;
            if (!mapMaterials.TryGetValue(ideMaterial, out material))
            {
                debug.ConsoleControl.AddMessage(
                new Guid(ParameterIdFactory.ReadEncodedString(28774)), 
                actualCssName);
                material = matFactory.CreateSteelEn1993_1_1_2005(MaterialCatalog.SteelEn1993_Fe360);
            }

            cssType = cssType.Trim(' ');
            cssCatalogItem = cssCatalogItem.Trim(' ');
            // Only the catalog item name is tested here; cssType is trimmed but never compared.
            if (cssCatalogItem == ParameterIdFactory.ReadEncodedString(27874))
            {
                // The branch requires exactly five entries in paramCss. Any other count skips it
                // and the method returns null, even when the catalog item matched.
                if (paramCss.Count == 5)
                {
                    double dim1 = paramCss[ParameterIdFactory.ReadEncodedString(30221)];
                    double dim2 = paramCss[ParameterIdFactory.ReadEncodedString(30186)];
                    double dim3 = paramCss[ParameterIdFactory.ReadEncodedString(30226)];
                    double dim4 = paramCss[ParameterIdFactory.ReadEncodedString(30214)];
                    double dim5 = paramCss[ParameterIdFactory.ReadEncodedString(30183)];
                    // The thickness values are scaled by 1000 and formatted into strings using an
                    // encoded format string; for example, dim2 = 0.008 becomes 8 before
                    // formatting. dim1 and the dim2 string are both passed twice, once for each of
                    // the first two parts.
                    return cssFactory.CreateThinWalledCss(material, dim1, string.Format(ParameterIdFactory.ReadEncodedString(30231), dim2 * (1000.0)), dim1, string.Format(ParameterIdFactory.ReadEncodedString(30231), dim2 * (1000.0)), dim3, string.Format(ParameterIdFactory.ReadEncodedString(30231), dim4 * (1000.0)), dim5, ideCss);
                }
            }

            return null; // no classic cross section usable
        }
    }
}
