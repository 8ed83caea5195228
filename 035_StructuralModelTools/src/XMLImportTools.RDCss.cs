/*
 * Maps a reinforcing bar type string to a fixed diameter, then has the supplied cross-section
 * factory build a bar cross-section from that diameter, the steel material and the ideCss value.
 * The lookup is a plain switch inside one private static helper, with no shared state and no
 * required call order. The diameter is scaled down by 1000 only at the factory call. Type strings
 * outside the table produce null instead of an object, and that null is the only signal a caller
 * gets that the type is unsupported.
 */
using GALVENO.StructModel;
using GALVENO.StructModel.CrossSections;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;

namespace StructuralModelTools
{
    public partial class XMLImportTools
    {
        #region  Private methods

        /// <summary>
        /// Creates reinforcing bar cross-section for 2D design
        /// </summary>
        /// <param name="cssType">Cross-section type</param>
        /// <param name="cssFactory">Structural model cross-section factory</param>
        /// <param name="material">Steel material</param>
        private static ICrossSection CreateRDCss(string cssType, ICssFactory cssFactory, IMatSteel material, int ideCss)
        {
            // diameter of reinforcing bar
            double rDiameter = 0.0;
            // C# compares a string switch by exact, case-sensitive equality with each constant's
            // value, so a type string that differs from a listed constant only in case or
            // surrounding whitespace falls through to default. A null cssType also reaches default
            // rather than throwing.
            switch (cssType) {
                // Each case assigns the number carried in its constant's name. A new bar size
                // needs its own case here, or the method returns null for it.
                case CrossSectionsTypes.B8: 
                    rDiameter = 8;
                    break;
                case CrossSectionsTypes.B10: 
                    rDiameter = 10;
                    break;
                case CrossSectionsTypes.B12:
                    rDiameter = 12;
                    break;
                case CrossSectionsTypes.B13:
                    rDiameter = 13;
                    break;
                case CrossSectionsTypes.B14:
                    rDiameter = 14;
                    break;
                case CrossSectionsTypes.B15:
                    rDiameter = 15;
                    break;
                case CrossSectionsTypes.B16:
                    rDiameter = 16;
                    break;
                case CrossSectionsTypes.B17:
                    rDiameter = 17;
                    break;
                case CrossSectionsTypes.B18:
                    rDiameter = 18;
                    break;
                case CrossSectionsTypes.B19:
                    rDiameter = 19;
                    break;
                case CrossSectionsTypes.B20:
                    rDiameter = 20;
                    break;
                case CrossSectionsTypes.B21:
                    rDiameter = 21;
                    break;
                case CrossSectionsTypes.B22:
                    rDiameter = 22;
                    break;
                case CrossSectionsTypes.B23:
                    rDiameter = 23;
                    break;
                case CrossSectionsTypes.B24:
                    rDiameter = 24;
                    break;
                case CrossSectionsTypes.B25:
                    rDiameter = 25;
                    break;
                case CrossSectionsTypes.B26:
                    rDiameter = 26;
                    break;
                case CrossSectionsTypes.B27:
                    rDiameter = 27;
                    break;
                case CrossSectionsTypes.B28:
                    rDiameter = 28;
                    break;
                // The table skips sizes: there is no case between B28 and B30, and gaps recur
                // further up, such as between B32 and B34. A size that is not listed returns null
                // even when it lies inside the covered range.
                case CrossSectionsTypes.B30:
                    rDiameter = 30;
                    break;
                case CrossSectionsTypes.B31:
                    rDiameter = 31;
                    break;
                case CrossSectionsTypes.B32:
                    rDiameter = 32;
                    break;
                case CrossSectionsTypes.B34:
                    rDiameter = 34;
                    break;
                case CrossSectionsTypes.B35:
                    rDiameter = 35;
                    break;
                case CrossSectionsTypes.B36:
                    rDiameter = 36;
                    break;
                case CrossSectionsTypes.B37:
                    rDiameter = 37;
                    break;
                case CrossSectionsTypes.B38:
                    rDiameter = 38;
                    break;
                // Above B40 the steps between listed sizes widen and become uneven, for example
                // B42, B44, B45, B47 and B48.
                case CrossSectionsTypes.B40:
                    rDiameter = 40;
                    break;
                case CrossSectionsTypes.B42:
                    rDiameter = 42;
                    break;
                case CrossSectionsTypes.B44:
                    rDiameter = 44;
                    break;
                case CrossSectionsTypes.B45:
                    rDiameter = 45;
                    break;
                case CrossSectionsTypes.B47:
                    rDiameter = 47;
                    break;
                case CrossSectionsTypes.B48:
                    rDiameter = 48;
                    break;
                case CrossSectionsTypes.B50:
                    rDiameter = 50;
                    break;
                case CrossSectionsTypes.B52:
                    rDiameter = 52;
                    break;
                case CrossSectionsTypes.B53:
                    rDiameter = 53;
                    break;
                case CrossSectionsTypes.B55:
                    rDiameter = 55;
                    break;
                case CrossSectionsTypes.B60:
                    rDiameter = 60;
                    break;
                case CrossSectionsTypes.B63:
                    rDiameter = 63;
                    break;
                case CrossSectionsTypes.B65:
                    rDiameter = 65;
                    break;
                case CrossSectionsTypes.B70:
                    rDiameter = 70;
                    break;
                case CrossSectionsTypes.B75:
                    rDiameter = 75;
                    break;
                case CrossSectionsTypes.B80:
                    rDiameter = 80;
                    break;
                case CrossSectionsTypes.B85:
                    rDiameter = 85;
                    break;
                case CrossSectionsTypes.B90:
                    rDiameter = 90;
                    break;
                case CrossSectionsTypes.B95:
                    rDiameter = 95;
                    break;
                case CrossSectionsTypes.B100:
                    rDiameter = 100;
                    break;
                // From B100 upward the sizes go in steps of 10, up to B200, which is the largest
                // case.
                case CrossSectionsTypes.B110:
                    rDiameter = 110;
                    break;
                case CrossSectionsTypes.B120:
                    rDiameter = 120;
                    break;
                case CrossSectionsTypes.B130:
                    rDiameter = 130;
                    break;
                case CrossSectionsTypes.B140:
                    rDiameter = 140;
                    break;
                case CrossSectionsTypes.B150:
                    rDiameter = 150;
                    break;
                case CrossSectionsTypes.B160:
                    rDiameter = 160;
                    break;
                case CrossSectionsTypes.B170:
                    rDiameter = 170;
                    break;
                case CrossSectionsTypes.B180:
                    rDiameter = 180;
                    break;
                case CrossSectionsTypes.B190:
                    rDiameter = 190;
                    break;
                case CrossSectionsTypes.B200:
                    rDiameter = 200;
                    break;
                // An unrecognised type ends the method with null before the factory is called, so
                // no cross-section is created and the initial 0.0 in rDiameter is never passed on.
                // Callers have to treat null as an unsupported bar type.
                default:
                    return null;
            }
            // The factory receives the table value divided by 1000, so B16 yields 16 / 1000 =
            // 0.016. Because rDiameter is a double, the division is floating-point; with integers,
            // 16 / 1000 would truncate to 0. The material and ideCss are passed on unchanged, and
            // whatever the factory returns becomes the method's result.
            return cssFactory.CreateReinforcingBarByDiameter(rDiameter / 1000, material, ideCss);
        }

        #endregion
    }

}
