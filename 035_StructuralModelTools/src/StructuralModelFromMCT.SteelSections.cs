/*
 * Builds or refreshes cross-sections in the structural model from lists of numeric parameters read
 * out of split text records. GetCssParams turns chosen fields into doubles, and each Create method
 * maps that list by position onto one factory call on structuralModel.CssFactory. Most Create
 * methods take an existing css: when it is null a new section is added with the given uid,
 * otherwise a factory overload reshapes the passed section. Several methods instead leave a
 * supplied css untouched and return it as is. Some methods derive dimensions or profile names from
 * the raw values before the factory call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;

namespace StructuralModelTools
{

    public partial class StructuralModelFromMCT
    {
        private GALVENO.StructModel.Libraries.CrossSection.ICrossSection CreateMprlSection(GALVENO.StructModel.IStructuralModel structuralModel, int uid, GALVENO.StructModel.Libraries.CrossSection.ICrossSection css, GALVENO.StructModel.Libraries.Material.IMaterial mater, string name)
        {
            // Only a null css leads to a new section; a supplied css is returned unchanged.
            if(css == null)
            {
                GALVENO.StructModel.Libraries.CrossSection.ICssFactory cssFactory = structuralModel.CssFactory;                
                string str = name;
                GALVENO.StructModel.Libraries.Material.IMaterial material = mater;
                Guid nGuid;
                // A uid of -1 gets Guid.Empty; any other uid gets a fresh Guid on every call.
                if (uid == -1) nGuid = Guid.Empty;
                else nGuid= Guid.NewGuid();
                int uid2 = uid;
                // The factory receives these five fixed component names for every section of this
                // kind, whatever the name and material.
                List<string> cssList = new List<string>();
                cssList.Add("1026-El");
                cssList.Add("2042-El");
                cssList.Add("1028-El");
                cssList.Add("2044-El");
                cssList.Add("2046-El");
                css = cssFactory.AddMprlSsection(str, material, nGuid, uid2, cssList);
            }

            return css;
        }
        /// <summary>
        /// The incoming css is ignored, so every call adds a new paired section to the factory.
        /// </summary>
        private GALVENO.StructModel.Libraries.CrossSection.ICrossSection CreatePairAngleSteel(GALVENO.StructModel.IStructuralModel structuralModel, int uid, GALVENO.StructModel.Libraries.CrossSection.ICrossSection css, GALVENO.StructModel.Libraries.Material.IMaterial mater, IList<double> cssParams)
        {
            double t = cssParams[0];
            double w = cssParams[1];
            double s_o = cssParams[2];
            double H = cssParams[3];
            double s = cssParams[4];
            css = structuralModel.CssFactory.AddPairAngleSteel(mater, w, t, s_o, 0.0001, 0.0001, false, s, uid);
            // Rolls the new section by PI radians, half a turn, after it is built.
            css.Roll(System.Math.PI);
            return css;
        }
        /// <summary>
        /// The incoming css is ignored and a new section is always added, with rref passed in two
        /// argument positions.
        /// </summary>
        private GALVENO.StructModel.Libraries.CrossSection.ICrossSection CreatePairChanelSteel(GALVENO.StructModel.IStructuralModel structuralModel, int uid, GALVENO.StructModel.Libraries.CrossSection.ICrossSection css, GALVENO.StructModel.Libraries.Material.IMaterial mater, IList<double> cssParams)
        {
            double t = cssParams[0];
            double H = cssParams[1];
            double rref = cssParams[2];
            double r = cssParams[3];
            double s = cssParams[4];
            css = structuralModel.CssFactory.AddPairChSteel(mater, H, t, rref, r, 0.0001, rref, 0, s, uid);
            return css;
        }

        /// <summary>
        /// Reads six values, but s_o and s are not passed to the factory.
        /// </summary>
        private GALVENO.StructModel.Libraries.CrossSection.ICrossSection CreateChanelSteel(GALVENO.StructModel.IStructuralModel structuralModel, int uid, GALVENO.StructModel.Libraries.CrossSection.ICrossSection css, GALVENO.StructModel.Libraries.Material.IMaterial mater, IList<double> cssParams)
        {
            double tw = cssParams[0];
            double H = cssParams[1];
            double rref = cssParams[2];
            double r = cssParams[3];
            double s_o = cssParams[4];
            double s = cssParams[5];
            if (css == null)
            {
                css = structuralModel.CssFactory.AddChSection(H, tw, rref, r, 0.0001, 0.0001, 0.0, mater, uid);
            }
            else
            {
                // Unlike the other update branches, this one uses the mater argument, not the
                // section's current material.
                structuralModel.CssFactory.AddChSection(css, H, tw, rref, r, 0.0001, 0.0001, 0.0, mater);
            }
            return css; ;
        }

        /// <summary>
        /// Expects six values in the order tw, tf, rref, r, bf, hs, and hands them to the factory
        /// in a different order.
        /// </summary>
        private GALVENO.StructModel.Libraries.CrossSection.ICrossSection CreateIsection(GALVENO.StructModel.IStructuralModel structuralModel, int uid, GALVENO.StructModel.Libraries.CrossSection.ICrossSection css, GALVENO.StructModel.Libraries.Material.IMaterial mater, IList<double> cssParams)
        {
            double tw = cssParams[0];
            double tf = cssParams[1];
            double rref = cssParams[2];
            double r = cssParams[3];
            double bf = cssParams[4];
            double hs = cssParams[5];
            if (css == null)
            {
                css = structuralModel.CssFactory.AddISection(tw, tf, bf, hs, r, rref, mater, uid);
            }
            else
            {
                // Reshapes the existing section and keeps the material of its first component, so
                // mater has no effect here.
                structuralModel.CssFactory.AddISection(css, tw, tf, bf, hs, r, rref, css.CssComponents.First().Material);
            }
            return css;
        }

        /// <summary>
        /// Expects six values in the order H, W, tw, tf_o, tf, r.
        /// </summary>
        private GALVENO.StructModel.Libraries.CrossSection.ICrossSection CreateIsectionSteel(GALVENO.StructModel.IStructuralModel structuralModel, int uid, GALVENO.StructModel.Libraries.CrossSection.ICrossSection css, GALVENO.StructModel.Libraries.Material.IMaterial mater, IList<double> cssParams)
        {
            double H = cssParams[0];
            double W = cssParams[1];
            double tw = cssParams[2];
            double tf_o = cssParams[3];
            double tf = cssParams[4];
            double r = cssParams[5];
            // A tf below 0.001 falls back to W.
            if(tf < 0.001)
            {
                tf = W;
            }
            // A r below 0.001 falls back to tf_o.
            if (r < 0.001)
            {
                r = tf_o;
            }
            // Subtracts tf_o and r from the overall height, e.g. H 0.3, tf_o 0.012, r 0.015 gives
            // Hs 0.273.
            double Hs = H - tf_o - r;
            // Each name is "St" plus the value times 1000, so 0.01 gives St10. The interpolation
            // uses the current culture, which sets the decimal separator in non-integer results.
            string profileName = "St" + $"{tf_o * 1000}";
            string profileName1 = "St" + $"{r * 1000}";
            string profileName2 = "St" + $"{tw * 1000}";
            // A supplied css is returned unchanged, and none of the derived values are applied to
            // it.
            if (css == null)
            {
                css = structuralModel.CssFactory.AddISectionSteel(mater, W,  profileName, tf,  profileName1, Hs,  profileName2,  uid);
            }
            
            return css;
        }

        private GALVENO.StructModel.Libraries.CrossSection.ICrossSection CreateOctagon(GALVENO.StructModel.IStructuralModel structuralModel, int uid, GALVENO.StructModel.Libraries.CrossSection.ICrossSection css, GALVENO.StructModel.Libraries.Material.IMaterial mater, IList<double> cssParams)
        {
            double r = cssParams[0];
            double h1 = cssParams[1];
            double h2 = cssParams[2];
            double h3 = cssParams[3];
            double cs = cssParams[4];
            if (css == null)
            {
                // A new polygon is built, after which its outline is checked for a leading segment
                // that ends where the outline starts.
                css = structuralModel.CssFactory.AddPolygon(r, h1, h2, h3, cs,
                    mater, uid);
                IRegion2D reg2d = css.CssComponents.FirstOrDefault().Geometry;
                if (reg2d.Outline.Segments.Any())
                {
                    // When the first segment's end matches the outline start within 1e-09, that
                    // segment has zero length and is removed from the outline.
                    if (reg2d.Outline.StartPoint.EqualsPoint(reg2d.Outline.Segments[0].EndPoint, 1e-09))
                    {
                        reg2d.Outline.Segments.RemoveAt(0);
                    }
                }
            }
            else
            {
                // The returned section is not used further; the method returns the css it was
                // given.
                ICrossSection cp = structuralModel.CssFactory.AddPolygon(css, r, h1, h2, h3, cs,
                     css.CssComponents.First().Material);
            }
            return css;
        }

        /// <summary>
        /// Expects four values in the order w, t, s_o, h.
        /// </summary>
        private GALVENO.StructModel.Libraries.CrossSection.ICrossSection CreateLsectionSteel(GALVENO.StructModel.IStructuralModel structuralModel, int uid, GALVENO.StructModel.Libraries.CrossSection.ICrossSection css, GALVENO.StructModel.Libraries.Material.IMaterial mater, IList<double> cssParams)
        {
            double w = cssParams[0];
            double t = cssParams[1];
            double s_o = cssParams[2];
            double h = cssParams[3];
            if (css == null)
            {
                css = structuralModel.CssFactory.AddAngelSteel(w, t, h, s_o, 0.0001, false, mater, uid);
                // Only a newly created section is rolled by a quarter turn, -PI/2. An updated
                // section keeps its current orientation.
                css.Roll(-System.Math.PI / 2);
            }
            else
            {
                structuralModel.CssFactory.AddAngelSteel(css, w, t, h, s_o, 0.0001, false, css.CssComponents.First().Material);
            }

            return css;
        }
        /// <summary>
        /// Expects four values in the order w, t, h1, h, and passes h before h1 to the factory.
        /// </summary>
        private GALVENO.StructModel.Libraries.CrossSection.ICrossSection CreateLsection(GALVENO.StructModel.IStructuralModel structuralModel, int uid, GALVENO.StructModel.Libraries.CrossSection.ICrossSection css, GALVENO.StructModel.Libraries.Material.IMaterial mater, IList<double> cssParams)
        {
            double w = cssParams[0];
            double t = cssParams[1];
            double h1 = cssParams[2];
            double h = cssParams[3];
            if (css == null)
            {
                css = structuralModel.CssFactory.AddAngel(w, t, h, h1, mater, uid);
            }
            else
            {
                structuralModel.CssFactory.AddAngel(css, w, t, h, h1, css.CssComponents.First().Material);
            }

            return css;
        }
        private GALVENO.StructModel.Libraries.CrossSection.ICrossSection CreateTsection(GALVENO.StructModel.IStructuralModel structuralModel, int uid, GALVENO.StructModel.Libraries.CrossSection.ICrossSection css, GALVENO.StructModel.Libraries.Material.IMaterial mater, IList<double> cssParams)
        {
            // The first two fields are swapped relative to the factory order: index 1 is w and
            // index 0 is tw.
            double w = cssParams[1];
            double tw = cssParams[0];
            double tf = cssParams[2];
            double h = cssParams[3];
            if (css == null)
            {
                css = structuralModel.CssFactory.AddTSection(w, tw, tf, h, mater, uid);
            }
            else
            {
                structuralModel.CssFactory.AddTSection(css, w, tw, tf, h, css.CssComponents.First().Material);
            }

            return css;
        }
        /// <summary>
        /// Expects four values in the order h1, w, tw, tf, and builds profile names for tf and tw
        /// the same way as CreateIsectionSteel.
        /// </summary>
        private GALVENO.StructModel.Libraries.CrossSection.ICrossSection CreateTsectionSteel(GALVENO.StructModel.IStructuralModel structuralModel, int uid, GALVENO.StructModel.Libraries.CrossSection.ICrossSection css, GALVENO.StructModel.Libraries.Material.IMaterial mater, IList<double> cssParams)
        {
            double w = cssParams[1];
            double h1 = cssParams[0];
            double tw = cssParams[2];
            double tf = cssParams[3];
            // h is the total height minus the flange, e.g. h1 0.2 and tf 0.01 give h 0.19.
            double h = h1 - tf;
            string profileNameTf = "St" + $"{tf * 1000}";
            string profileNameTw = "St" + $"{tw * 1000}";
            // A supplied css is returned unchanged.
            if (css == null)
            {
                css = structuralModel.CssFactory.AddTSectionSteel(mater, w, profileNameTf, h, profileNameTw, uid);
                
            }

            return css;
        }
        private GALVENO.StructModel.Libraries.CrossSection.ICrossSection CreateTsectionInverted(GALVENO.StructModel.IStructuralModel structuralModel, int uid, GALVENO.StructModel.Libraries.CrossSection.ICrossSection css, GALVENO.StructModel.Libraries.Material.IMaterial mater, IList<double> cssParams)
        {
            double tw = cssParams[0];
            double tf = cssParams[1];
            double w = cssParams[2];
            double h = cssParams[3];
            double hSkoba = cssParams[4];

            // Sums three parameters into H, e.g. tf 0.01, w 0.01, h 0.3 gives 0.32.
            double H = tf + w + h;
            // A section is built or updated only when tf and w agree within 0.001. Otherwise css
            // comes back as passed, which may be null.
            if (tf.EqualsDouble(w, 0.001))
            {
                if (css == null)
                {
                    // The fourth argument is tw minus hSkoba.
                    css = structuralModel.CssFactory.AddITSection(h, tw, H, tw - hSkoba,
                    mater, uid);
                }
                else
                {
                    structuralModel.CssFactory.AddITSection(css, h, tw, H, tw - hSkoba,
                        css.CssComponents.First().Material);
                }
            }

            return css;
        }
        /// <summary>
        /// Reads one field per entry of inx, at offset ind + shiftVer. For example, inx {3, 4} with
        /// shiftVer 1 reads separated[4] and separated[5], and an index past the array end throws.
        /// </summary>
        private IList<double> GetCssParams(string[] separated, int[] inx, int shiftVer)
        {
            var csPparams = new List<double>();
            NumberStyles style = NumberStyles.Any;
            foreach (var ind in inx)
            {
                double outData = 0;
                // The parse result is ignored, so a field that fails to parse as a number in any
                // style under the invariant culture becomes 0.
                Double.TryParse(separated[ind + shiftVer], style, CultureInfo.InvariantCulture, out outData);
                // Each value, including a failed-parse 0, goes through TryConvertUntis by
                // reference before it is stored.
                TryConvertUntis(ref outData);
                csPparams.Add(outData);
            }
            // The list keeps the order of inx, which the Create methods rely on when they read
            // values by position.
            return csPparams;
        }
    }
}
