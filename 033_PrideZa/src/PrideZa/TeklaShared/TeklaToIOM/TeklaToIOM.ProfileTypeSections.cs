/*
 * Builds cross-section objects from Tekla parametric profile data. Each builder creates a
 * CrossSectionParameter, stamps it with the next value of the instance counter sectionIndex, and
 * attaches values derived from the material and the library profile item. It then reads the
 * profile's parameters by position and scales length values by 0.001. Height and extraZ go back to
 * the caller through ref arguments, while height, extraZ and two widths go to LilacCandle. Because
 * sectionIndex is post-incremented on every call, each section built in a run gets a distinct,
 * increasing index, even when its subtype branch differs.
 */
using Ica = SyneLin.OpenModel;
using M = SyneLin.OpenModel.Model;
using O = SyneLin.OpenModel.Geometry3D;
using System;
using System.Collections;
using System.Windows.Media.Media3D;
using PrideZa.TeklaShared.TeklaToIOM;
using Tekla.Structures.Catalogs;
using SyneLin.OpenModel.CrossSection;
using s = Tekla.Structures.Catalogs.ProfileItem.ProfileItemSubTypeEnum;
using Tekla.Structures.Model.UI;
using Beam = Tekla.Structures.Model.Beam;
using Tekla.Structures.Model;
using Point = Tekla.Structures.Geometry3d.Point;
using v = Tekla.Structures.Geometry3d.Vector;
using Pl = Tekla.Structures.Geometry3d.Plane;

namespace PrideZa.TeklaShared.TeklaToIOM
{
    public partial class TeklaToIOM
    {
        #region Cross section 

        /// <summary>
        /// Fetches the parameter at a zero-based position of the parametric profile by passing the
        /// ZephyrKey result and the index to SingletonHolder027. Because of the `as` cast, an entry
        /// that is not a ProfileItemParameter comes back as null instead of throwing.
        /// </summary>
        private static ProfileItemParameter ProfileParameterAt(ParametricProfileItem paramSection, int index)
        {
            return Holders.SingletonHolder027.Call(Holders.ZephyrKey.Call(paramSection), index) as ProfileItemParameter;
        }

        /// <summary>
        /// Callers get the created section as the return value and also receive height and extraZ
        /// through the ref arguments. Both ref values are overwritten in either branch.
        /// </summary>
        private CrossSection CreateSectionType19001(LibraryProfileItem profileItem, Hashtable parameters, SyneLin.OpenModel.Material.Material material, ParametricProfileItem paramSection, ProfileItem.ProfileItemSubTypeEnum subtype, ref double extraZ, ref double height)
        {
            CrossSectionParameter parameter = Holders.SelfHolder0332.Invoke();
            // Post-increment: this section receives the current counter value, and the next
            // builder call sees that value plus one.
            Holders.SharedHolder043.Call(parameter, sectionIndex++);
            Holders.SelfHolder0432.Call(parameter, Holders.ValueHolder008.Invoke(material));
            Holders.StaticHolder019.Call(parameter, Holders.Holder008.Call(profileItem));

            var modelSection = parameter;

            // Only the exact subtype value 19001 uses the five-parameter layout. Every other
            // subtype passed here is read with the seven-parameter layout below.
            if ((int)subtype == 19001)
            {
                var h = ProfileParameterAt(paramSection, 0);
                var b = ProfileParameterAt(paramSection, 1);
                var c = ProfileParameterAt(paramSection, 2);
                var t = ProfileParameterAt(paramSection, 3);
                var rotation = ProfileParameterAt(paramSection, 4);

                // Scaling by 0.001 turns a parameter value of 300 into a height of 0.3.
                height = Holders.SharedHolder102.Call(h) * 0.001;
                double x = Holders.SharedHolder102.Call(b) * 0.001;
                double y = Holders.SharedHolder102.Call(c) * 0.001;
                // In this layout, extraZ comes straight from the fourth parameter. For example, a
                // value of 8 yields 0.008.
                extraZ = Holders.SharedHolder102.Call(t) * 0.001;
                // Degrees become radians, so 90 becomes π/2, about 1.5708.
                double rotationRads = Holders.SharedHolder102.Call(rotation) * Math.PI / 180.0;

                Holders.LilacCandle.Invoke(modelSection, height, extraZ, x, y);
            }
            else
            {
                // The seven-parameter layout has an angle at position 4, a second thickness at 5
                // and the rotation at 6, so the rotation index differs from the five-parameter
                // case.
                var h = ProfileParameterAt(paramSection, 0);
                var b = ProfileParameterAt(paramSection, 1);
                var c = ProfileParameterAt(paramSection, 2);
                var t = ProfileParameterAt(paramSection, 3);
                var angle = ProfileParameterAt(paramSection, 4);
                var t2 = ProfileParameterAt(paramSection, 5);
                var rotation = ProfileParameterAt(paramSection, 6);

                height = Holders.SharedHolder102.Call(h) * 0.001;
                double x = Holders.SharedHolder102.Call(b) * 0.001;
                double y = Holders.SharedHolder102.Call(c) * 0.001;
                double thickness = Holders.SharedHolder102.Call(t) * 0.001;
                double angleValue = Holders.SharedHolder102.Call(angle);
                double secondThickness = Holders.SharedHolder102.Call(t2) * 0.001;
                double rotationRads = Holders.SharedHolder102.Call(rotation) * Math.PI / 180.0;

                // Here extraZ is not a single parameter. It is whatever Holder025 yields from the
                // scaled second thickness and the scaled first thickness.
                extraZ = Holders.Holder025.Invoke(secondThickness, thickness);
                Holders.LilacCandle.Invoke(modelSection, height, extraZ, x, y);
            }
            // The same object that received the index, material and profile values is returned,
            // with the LilacCandle step applied.
            return modelSection;
        }

        /// <summary>
        /// Follows the same structure as the 19001 builder. The only difference is that the short
        /// five-parameter layout is chosen when the subtype's integer value is 22001.
        /// </summary>
        private CrossSection CreateSectionType22001(LibraryProfileItem profileItem, Hashtable parameters, SyneLin.OpenModel.Material.Material material, ParametricProfileItem paramSection, ProfileItem.ProfileItemSubTypeEnum subtype, ref double extraZ, ref double height)
        {
            CrossSectionParameter parameter = Holders.SelfHolder0332.Invoke();
            Holders.SharedHolder043.Call(parameter, sectionIndex++);
            Holders.SelfHolder0432.Call(parameter, Holders.ValueHolder008.Invoke(material));
            Holders.StaticHolder019.Call(parameter, Holders.Holder008.Call(profileItem));

            var modelSection = parameter;

            // Any subtype other than 22001 falls through to the seven-parameter reading in the
            // else branch.
            if ((int)subtype == 22001)
            {
                var h = ProfileParameterAt(paramSection, 0);
                var b = ProfileParameterAt(paramSection, 1);
                var c = ProfileParameterAt(paramSection, 2);
                var t = ProfileParameterAt(paramSection, 3);
                var rotation = ProfileParameterAt(paramSection, 4);

                height = Holders.SharedHolder102.Call(h) * 0.001;
                double x = Holders.SharedHolder102.Call(b) * 0.001;
                double y = Holders.SharedHolder102.Call(c) * 0.001;
                extraZ = Holders.SharedHolder102.Call(t) * 0.001;
                double rotationRads = Holders.SharedHolder102.Call(rotation) * Math.PI / 180.0;

                Holders.LilacCandle.Invoke(modelSection, height, extraZ, x, y);
            }
            else
            {
                var h = ProfileParameterAt(paramSection, 0);
                var b = ProfileParameterAt(paramSection, 1);
                var c = ProfileParameterAt(paramSection, 2);
                var t = ProfileParameterAt(paramSection, 3);
                var angle = ProfileParameterAt(paramSection, 4);
                var t2 = ProfileParameterAt(paramSection, 5);
                var rotation = ProfileParameterAt(paramSection, 6);

                height = Holders.SharedHolder102.Call(h) * 0.001;
                double x = Holders.SharedHolder102.Call(b) * 0.001;
                double y = Holders.SharedHolder102.Call(c) * 0.001;
                double thickness = Holders.SharedHolder102.Call(t) * 0.001;
                double angleValue = Holders.SharedHolder102.Call(angle);
                double secondThickness = Holders.SharedHolder102.Call(t2) * 0.001;
                double rotationRads = Holders.SharedHolder102.Call(rotation) * Math.PI / 180.0;

                // As in the 19001 builder, extraZ for the seven-parameter layout comes from
                // Holder025 applied to the second and first thicknesses.
                extraZ = Holders.Holder025.Invoke(secondThickness, thickness);
                Holders.LilacCandle.Invoke(modelSection, height, extraZ, x, y);
            }
            return modelSection;
        }

        /// <summary>
        /// Reads a nine-parameter layout with no subtype branching. The subtype argument does not
        /// affect which positions are read.
        /// </summary>
        private CrossSection CreateSectionFromParameters(LibraryProfileItem profileItem, Hashtable parameters, SyneLin.OpenModel.Material.Material material, ParametricProfileItem paramSection, ProfileItem.ProfileItemSubTypeEnum subtype, ref double extraZ, ref double height)
        {
            CrossSectionParameter parameter = Holders.SelfHolder0332.Invoke();
            Holders.SharedHolder043.Call(parameter, sectionIndex++);
            Holders.SelfHolder0432.Call(parameter, Holders.ValueHolder008.Invoke(material));
            Holders.StaticHolder019.Call(parameter, Holders.Holder008.Call(profileItem));

            // The positions are fixed: 0 height, 1 top width, 2 bottom width, 3 web thickness, 4
            // and 5 flange thicknesses, 6 radius, 7 tolerance and 8 rotation. A profile whose
            // parameters are ordered differently would feed the wrong values into the section.
            var h = ProfileParameterAt(paramSection, 0);
            var btop = ProfileParameterAt(paramSection, 1);
            var bbot = ProfileParameterAt(paramSection, 2);
            var tw = ProfileParameterAt(paramSection, 3);
            var tftop = ProfileParameterAt(paramSection, 4);
            var tfbot = ProfileParameterAt(paramSection, 5);
            var r = ProfileParameterAt(paramSection, 6);
            var btol = ProfileParameterAt(paramSection, 7);
            var rotation = ProfileParameterAt(paramSection, 8);

            height = Holders.SharedHolder102.Call(h) * 0.001;
            double bfi = Holders.SharedHolder102.Call(btop) * 0.001;
            double bft = Holders.SharedHolder102.Call(bbot) * 0.001;
            // extraZ is taken from the web-thickness position (index 3) and scaled by 0.001.
            extraZ = Holders.SharedHolder102.Call(tw) * 0.001;
            double tfi = Holders.SharedHolder102.Call(tftop);
            double ta = Holders.SharedHolder102.Call(tfbot);
            double radius = Holders.SharedHolder102.Call(r);
            double tol = Holders.SharedHolder102.Call(btol);
            double rotationRads = Holders.SharedHolder102.Call(rotation) * Math.PI / 180.0;

            // LilacCandle receives the scaled height, extraZ, and the top and bottom widths in
            // that order. These are the same four slots the other builders fill with height,
            // extraZ, x and y.
            Holders.LilacCandle.Invoke(parameter, height, extraZ, bfi, bft);
            return parameter;
        }

        #endregion
    }
}
