/*
 * Turns a reinforcement bar cross-section type string into a round cross-section object. The
 * single static helper matches the string against the RND_ constants of reinforcementBarCssType,
 * takes the bar diameter from the matched case, and divides it by 1000. It then hands that
 * diameter, the given steel material and the given id to the cross-section factory and returns
 * what the factory produces. Unknown type strings yield null, and the factory is not called for
 * them.
 */
using GALVENO.StructModel.Libraries.CrossSection;
using CI.StructuralElements;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Result;
using SyneLin.OpenModel.Structure;

namespace StructuralModelTools
{
    public partial class XMLImportTools
    {
        /// <summary>
        /// Returns the factory's result for a listed type, or null when cssType matches none of the
        /// listed constants; material and ideCss are passed to the factory unchanged and are not
        /// checked here.
        /// </summary>
        private static ICrossSection CreateRNDCss(string cssType, GALVENO.StructModel.Libraries.CrossSection.ICssFactory cssFactory, GALVENO.StructModel.Libraries.Material.IMatSteel material, int ideCss)
        {
            // The initial zero is never used for a factory call: every path that leaves the switch
            // without returning has assigned a listed diameter first.
            double dia = 0;
            // This is a switch on a string, so each case must be a constant string member of
            // reinforcementBarCssType. A null cssType matches no case and falls to default.
            switch (cssType)
            {
                // In every case the assigned value is the number in the constant's suffix, for
                // example RND_10 gives 10.
                case reinforcementBarCssType.RND_10:
                    dia = 10;
                    break;
                case reinforcementBarCssType.RND_12:
                    dia = 12;
                    break;
                case reinforcementBarCssType.RND_14:
                    dia = 14;
                    break;
                case reinforcementBarCssType.RND_15:
                    dia = 15;
                    break;
                case reinforcementBarCssType.RND_16:
                    dia = 16;
                    break;
                case reinforcementBarCssType.RND_18:
                    dia = 18;
                    break;
                case reinforcementBarCssType.RND_20:
                    dia = 20;
                    break;
                case reinforcementBarCssType.RND_22:
                    dia = 22;
                    break;
                case reinforcementBarCssType.RND_24:
                    dia = 24;
                    break;
                case reinforcementBarCssType.RND_25:
                    dia = 25;
                    break;
                case reinforcementBarCssType.RND_26:
                    dia = 26;
                    break;
                case reinforcementBarCssType.RND_27:
                    dia = 27;
                    break;
                case reinforcementBarCssType.RND_28:
                    dia = 28;
                    break;
                // The diameters are not evenly spaced. Only the listed sizes are accepted, so
                // values such as 32, 230 or 550 would go to default.
                case reinforcementBarCssType.RND_30:
                    dia = 30;
                    break;
                case reinforcementBarCssType.RND_35:
                    dia = 35;
                    break;
                case reinforcementBarCssType.RND_40:
                    dia = 40;
                    break;
                case reinforcementBarCssType.RND_45:
                    dia = 45;
                    break;
                case reinforcementBarCssType.RND_50:
                    dia = 50;
                    break;
                case reinforcementBarCssType.RND_60:
                    dia = 60;
                    break;
                case reinforcementBarCssType.RND_70:
                    dia = 70;
                    break;
                case reinforcementBarCssType.RND_80:
                    dia = 80;
                    break;
                case reinforcementBarCssType.RND_90:
                    dia = 90;
                    break;
                case reinforcementBarCssType.RND_100:
                    dia = 100;
                    break;
                case reinforcementBarCssType.RND_110:
                    dia = 110;
                    break;
                case reinforcementBarCssType.RND_120:
                    dia = 120;
                    break;
                case reinforcementBarCssType.RND_130:
                    dia = 130;
                    break;
                case reinforcementBarCssType.RND_140:
                    dia = 140;
                    break;
                case reinforcementBarCssType.RND_150:
                    dia = 150;
                    break;
                case reinforcementBarCssType.RND_160:
                    dia = 160;
                    break;
                case reinforcementBarCssType.RND_170:
                    dia = 170;
                    break;
                case reinforcementBarCssType.RND_180:
                    dia = 180;
                    break;
                case reinforcementBarCssType.RND_190:
                    dia = 190;
                    break;
                case reinforcementBarCssType.RND_200:
                    dia = 200;
                    break;
                // Above 200 the steps widen and become irregular (220, 240, 250, 260, 280 and so
                // on up to 500). A size between listed ones is not rounded to the nearest listed
                // size.
                case reinforcementBarCssType.RND_220:
                    dia = 220;
                    break;
                case reinforcementBarCssType.RND_240:
                    dia = 240;
                    break;
                case reinforcementBarCssType.RND_250:
                    dia = 250;
                    break;
                case reinforcementBarCssType.RND_260:
                    dia = 260;
                    break;
                case reinforcementBarCssType.RND_280:
                    dia = 280;
                    break;
                case reinforcementBarCssType.RND_300:
                    dia = 300;
                    break;
                case reinforcementBarCssType.RND_320:
                    dia = 320;
                    break;
                case reinforcementBarCssType.RND_350:
                    dia = 350;
                    break;
                case reinforcementBarCssType.RND_380:
                    dia = 380;
                    break;
                case reinforcementBarCssType.RND_400:
                    dia = 400;
                    break;
                case reinforcementBarCssType.RND_420:
                    dia = 420;
                    break;
                case reinforcementBarCssType.RND_450:
                    dia = 450;
                    break;
                case reinforcementBarCssType.RND_500:
                    dia = 500;
                    break;
                // Returning null here leaves the caller to handle an unsupported or null type. No
                // exception is thrown, and the factory is never reached.
                default:
                    return null;
            }
            // This scales the matched diameter down by a factor of 1000 before the factory call.
            // For example, RND_16 gives 16 and becomes 0.016, and RND_500 gives 500 and becomes
            // 0.5.
            dia /= 1000;
            // Whatever cssFactory.CreateRND returns is passed straight back to the caller. The
            // scaled diameter, the material and ideCss are its only inputs from this method.
            return cssFactory.CreateRND(dia, material, ideCss);
        }
    }
}
