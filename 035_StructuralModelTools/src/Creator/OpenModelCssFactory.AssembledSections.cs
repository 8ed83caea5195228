/*
 * Converts five kinds of assembled steel cross-sections into Open Model CrossSectionParameter
 * objects. Each method downcasts the ICrossSection it receives to one concrete type, copies its
 * Name and GenericType, sets a fixed CrossSectionType, and then appends named parameters whose
 * labels come from GetTranslatedString by numeric key. The methods share no state and only write
 * into the passed-in ooObj1, so the caller creates that object and picks the method matching the
 * section's runtime type. Parameters are appended in a fixed order and nothing is cleared first,
 * so calling a method twice on one object leaves duplicate entries.
 */
using System;
using System.Linq;
using GALVENO.StructModel.Libraries.CrossSection;
using CI.Geometry2D.Shapes.Steel;
using SyneLin.OpenModel.CrossSection;

namespace StructuralModelTools.Creator
{
    //=======================================
    /// <summary>
    /// Static class - includes functions for creating Open Model objects
    /// </summary>
    public static partial class OpenModelCssFactory
    {
        /// <summary>
        /// Precondition: smObj must be a CrossSection2Uc whose first composition component has a
        /// CssSteelChannel shape; otherwise an as-cast gives null and the next member access
        /// throws, and an empty component list makes First() throw InvalidOperationException.
        /// </summary>
        public static void ConvertCrossSection2Uc(CrossSectionParameter ooObj1, ICrossSection smObj)
        {
            var smObj01 = smObj as CrossSection2Uc;
            ooObj1.Name = smObj01.Name;
            ooObj1.GenericType = smObj01.GenericType;
            // Name, generic type and section type are set before the channel lookup, so a throw
            // there leaves ooObj1 with these three filled but no parameters.
            ooObj1.Type = CrossSectionType.CrossSectionUC;

            // Only the first component is read, so every channel dimension below comes from it,
            // while the height just below comes from the assembled section itself.
            var channel01 = smObj01.Composition.CssComponents.First().Shape as CssSteelChannel;
            {
                var p = new ParameterDouble
                {
                    Name = GetTranslatedString(45102),
                    Value = smObj01.Height
                };
                ooObj1.Parameters.Add(p);
            }
            {
                var p = new ParameterDouble();
                p.Name = GetTranslatedString(30057);
                p.Value = channel01.Width;
                ooObj1.Parameters.Add(p);
            }
            {
                var p = new ParameterDouble();
                p.Name = GetTranslatedString(45119);
                p.Value = channel01.Tft;
                ooObj1.Parameters.Add(p);
            }
            {
                // This entry and the last one are written as a fixed 0.0 rather than read from the
                // channel, which keeps the list at seven entries in a fixed order.
                var p = new ParameterDouble();
                p.Name = GetTranslatedString(30226);
                p.Value = 0.0;
                ooObj1.Parameters.Add(p);
            }
            {
                var p = new ParameterDouble();
                p.Name = GetTranslatedString(45124);
                p.Value = channel01.Tw;
                ooObj1.Parameters.Add(p);
            }
            {
                var p = new ParameterDouble();
                p.Name = GetTranslatedString(45129);
                p.Value = channel01.R1;
                ooObj1.Parameters.Add(p);
            }
            {
                var p = new ParameterDouble();
                p.Name = GetTranslatedString(45134);
                p.Value = 0.0;
                ooObj1.Parameters.Add(p);
            }
        }

        /// <summary>
        /// Writes just two parameters, the shape's full name as a string and then the section
        /// height; smObj must be a CrossSection2Lu or the cast yields null and the next line
        /// throws.
        /// </summary>
        public static void ConvertCrossSection2Lu(CrossSectionParameter ooObj1, ICrossSection smObj)
        {

            var smObj01 = smObj as CrossSection2Lu;
            ooObj1.Name = smObj01.Name;
            ooObj1.GenericType = smObj01.GenericType;

            ooObj1.Type = CrossSectionType.CrossSectionUniformLeg;
            {
                var p = new ParameterString();
                p.Name = GetTranslatedString(44971);
                p.Value = smObj01.Shape.GetFullName();
                ooObj1.Parameters.Add(p);
            }
            {
                var p = new ParameterDouble();
                p.Name = GetTranslatedString(45102);
                p.Value = smObj01.Height;
                ooObj1.Parameters.Add(p);
            }
        }
        /// <summary>
        /// Uses the same two-parameter layout and label keys as ConvertCrossSection2Lu, differing
        /// only in the source type CrossSection2Lt and the Tee section type.
        /// </summary>
        public static void ConvertCrossSection2Lt(CrossSectionParameter ooObj1, ICrossSection smObj) 
        {
            var smObj01 = smObj as CrossSection2Lt;
            ooObj1.Name = smObj01.Name;
            ooObj1.GenericType = smObj01.GenericType;

            ooObj1.Type = CrossSectionType.CrossSectionTee;
            {
                var p = new ParameterString();
                p.Name = GetTranslatedString(44971);
                p.Value = smObj01.Shape.GetFullName(); 
                ooObj1.Parameters.Add(p);
            }
            {
                var p = new ParameterDouble();
                p.Name = GetTranslatedString(45102);
                p.Value = smObj01.Height;
                ooObj1.Parameters.Add(p);
            }
        }

        /// <summary>
        /// Copies seven dimensions straight from a CrossSectionBoxFl, each under its own label key;
        /// an smObj of any other type gives a null cast and a throw on the next line.
        /// </summary>
        public static void ConvertCrossSectionBoxFl(CrossSectionParameter ooObj1, ICrossSection smObj)
        {
            var smObj01 = smObj as CrossSectionBoxFl;
            ooObj1.Name = smObj01.Name;
            ooObj1.GenericType = smObj01.GenericType;

            ooObj1.Type = CrossSectionType.CrossSectionBoxFl;
            {
                var p = new ParameterDouble();
                p.Name = GetTranslatedString(45167);
                p.Value = smObj01.Height;
                ooObj1.Parameters.Add(p);
            }
            {
                var p = new ParameterDouble();
                p.Name = GetTranslatedString(45200);
                p.Value = smObj01.Width;
                ooObj1.Parameters.Add(p);
            }
            {
                // The label keys used here for T and, further down, for Tw are reused by
                // ConvertCrossSectionWeldedI for ThicknessOfFlange and ThicknessOfWeb.
                var p = new ParameterDouble();
                p.Name = GetTranslatedString(45235);
                p.Value = smObj01.T;
                ooObj1.Parameters.Add(p);
            }

            {
                var p = new ParameterDouble();
                p.Name = GetTranslatedString(45254);
                p.Value = smObj01.Tf;
                ooObj1.Parameters.Add(p);
            }

            {
                var p = new ParameterDouble();
                p.Name = GetTranslatedString(45277);
                p.Value = smObj01.Tw;
                ooObj1.Parameters.Add(p);
            }

            {
                var p = new ParameterDouble();
                p.Name = GetTranslatedString(45302);
                p.Value = smObj01.D;
                ooObj1.Parameters.Add(p);
            }

            {
                var p = new ParameterDouble();
                p.Name = GetTranslatedString(45343);
                p.Value = smObj01.T1;
                ooObj1.Parameters.Add(p);
            }
        }
        /// <summary>
        /// Writes four parameters from a CrossSectionWeldedI, starting with HaunchAngle; as in the
        /// other methods, an smObj of another type makes the next line throw.
        /// </summary>
        public static void ConvertCrossSectionWeldedI(CrossSectionParameter ooObj1, ICrossSection smObj)
        {
            var smObj01 = smObj as CrossSectionWeldedI;
            ooObj1.Name = smObj01.Name;
            ooObj1.GenericType = smObj01.GenericType;

            ooObj1.Type = CrossSectionType.CrossSectionWeldedI;
            {
                var p = new ParameterDouble();
                p.Name = GetTranslatedString(45386);
                p.Value = smObj01.HaunchAngle;
                ooObj1.Parameters.Add(p);
            }
            {
                var p = new ParameterDouble();
                p.Name = GetTranslatedString(45235);
                p.Value = smObj01.ThicknessOfFlange;
                ooObj1.Parameters.Add(p);
            }
            {
                var p = new ParameterDouble();
                p.Name = GetTranslatedString(45277);
                p.Value = smObj01.ThicknessOfWeb;
                ooObj1.Parameters.Add(p);
            }
            {
                var p = new ParameterDouble();
                p.Name = GetTranslatedString(45409);
                p.Value = smObj01.WidthViewTop;
                ooObj1.Parameters.Add(p);
            }
        }
    }
}
