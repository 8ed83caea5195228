/*
 * Turns a cross-section type value into the tree icon shown for it in a WPF binding. Convert
 * checks that the bound value is a CssType, picks a file name under the tree images folder for
 * that type, and returns a new BitmapImage built from the combined relative-or-absolute URI.
 * Anything it cannot map yields null, so the bound image stays empty. The mapping only runs from
 * type to image.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace GALVENO.LibrariesPresentationControler.NewCrossSection
{
    /// <summary>
    /// Holds no state; each call builds a fresh BitmapImage, so no image is cached or shared
    /// between bound elements.
    /// </summary>
    public class CssTypeToIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null input and any value that is not a boxed CssType both return null rather than
            // failing on the cast below, because the as-cast to a nullable enum gives null for any
            // other type.
            if (value == null || (value as CssType?) == null)
            {
                return null;
            }

            // Folder prefix that each file name is appended to; for CssType.MassiveT the result is
            // \Images\CssTree\CssMT.png.
            string DefImage = @"\Images\CssTree\";
            switch ((CssType)value)
            {
                // Stacked case labels share one icon: the massive group node uses the same image
                // as its rectangle entry.
                case CssType.MassiveCss:
                case CssType.MassiveRectangle:
                    return new System.Windows.Media.Imaging.BitmapImage(new Uri(String.Concat(DefImage, "CssM_H.png"), UriKind.RelativeOrAbsolute));
                case CssType.MassiveCircle:
                    return new System.Windows.Media.Imaging.BitmapImage(new Uri(String.Concat(DefImage, "CssMO.png"), UriKind.RelativeOrAbsolute));
                case CssType.MassiveI:
                    return new System.Windows.Media.Imaging.BitmapImage(new Uri(String.Concat(DefImage, "CssMI.png"), UriKind.RelativeOrAbsolute));
                case CssType.MassiveL:
                    return new System.Windows.Media.Imaging.BitmapImage(new Uri(String.Concat(DefImage, "CssML.png"), UriKind.RelativeOrAbsolute));
                case CssType.MassiveLrev:
                    return new System.Windows.Media.Imaging.BitmapImage(new Uri(String.Concat(DefImage, "CssMLrev.png"), UriKind.RelativeOrAbsolute));
                case CssType.MassiveT:
                    return new System.Windows.Media.Imaging.BitmapImage(new Uri(String.Concat(DefImage, "CssMT.png"), UriKind.RelativeOrAbsolute));
                case CssType.MassiveTrev:
                    return new System.Windows.Media.Imaging.BitmapImage(new Uri(String.Concat(DefImage, "CssMT_.png"), UriKind.RelativeOrAbsolute));
                case CssType.RolledCss:
                    return new System.Windows.Media.Imaging.BitmapImage(new Uri(String.Concat(DefImage, "CssTr.png"), UriKind.RelativeOrAbsolute));
                // The box group node and the flange box entry share CssBF.png.
                case CssType.BoxCss:
                case CssType.BoxFl:
                    return new System.Windows.Media.Imaging.BitmapImage(new Uri(String.Concat(DefImage, "CssBF.png"), UriKind.RelativeOrAbsolute));
                case CssType.BoxWeb:
                    return new System.Windows.Media.Imaging.BitmapImage(new Uri(String.Concat(DefImage, "CssBW.png"), UriKind.RelativeOrAbsolute));
                case CssType.Box2I:
                    return new System.Windows.Media.Imaging.BitmapImage(new Uri(String.Concat(DefImage, "CssBI.png"), UriKind.RelativeOrAbsolute));
                case CssType.Box2U:
                    return new System.Windows.Media.Imaging.BitmapImage(new Uri(String.Concat(DefImage, "CssB_d.png"), UriKind.RelativeOrAbsolute));
                case CssType.Box2U2PI:
                    return new System.Windows.Media.Imaging.BitmapImage(new Uri(String.Concat(DefImage, "CssBU.png"), UriKind.RelativeOrAbsolute));
                case CssType.Box2L:
                    return new System.Windows.Media.Imaging.BitmapImage(new Uri(String.Concat(DefImage, "CssBL.png"), UriKind.RelativeOrAbsolute));
                case CssType.Box4L:
                    return new System.Windows.Media.Imaging.BitmapImage(new Uri(String.Concat(DefImage, "CssB4L.png"), UriKind.RelativeOrAbsolute));
                case CssType.WeldedCss:
                case CssType.WeldedIAsym:
                    return new System.Windows.Media.Imaging.BitmapImage(new Uri(String.Concat(DefImage, "CssW.png"), UriKind.RelativeOrAbsolute));
                case CssType.WeldedI:
                    return new System.Windows.Media.Imaging.BitmapImage(new Uri(String.Concat(DefImage, "CssWI.png"), UriKind.RelativeOrAbsolute));
                case CssType.WeldedT:
                    return new System.Windows.Media.Imaging.BitmapImage(new Uri(String.Concat(DefImage, "CssWT.png"), UriKind.RelativeOrAbsolute));
                // The pair group node shares its icon with the open double-U pair.
                case CssType.PairCss:
                case CssType.Pair2Uo:
                    return new System.Windows.Media.Imaging.BitmapImage(new Uri(String.Concat(DefImage, "CssBan.png"), UriKind.RelativeOrAbsolute));
                case CssType.Pair2Uc:
                    return new System.Windows.Media.Imaging.BitmapImage(new Uri(String.Concat(DefImage, "CssBah.png"), UriKind.RelativeOrAbsolute));
                case CssType.Pair2Lt:
                    return new System.Windows.Media.Imaging.BitmapImage(new Uri(String.Concat(DefImage, "CssBgr.png"), UriKind.RelativeOrAbsolute));
                case CssType.Pair2Lu:
                    return new System.Windows.Media.Imaging.BitmapImage(new Uri(String.Concat(DefImage, "CssBgl.png"), UriKind.RelativeOrAbsolute));
                case CssType.Pair2I:
                    return new System.Windows.Media.Imaging.BitmapImage(new Uri(String.Concat(DefImage, "CssBI_.png"), UriKind.RelativeOrAbsolute));
                // GeneralCss gets the list icon, while MassiveGeneral and General share
                // CssGenr.png, so the general group node looks different from the entries under
                // it.
                case CssType.GeneralCss:
                    return new System.Windows.Media.Imaging.BitmapImage(new Uri(String.Concat(DefImage, "ListCssGen.png"), UriKind.RelativeOrAbsolute));
                case CssType.MassiveGeneral:
                case CssType.General:
                    return new System.Windows.Media.Imaging.BitmapImage(new Uri(String.Concat(DefImage, "CssGenr.png"), UriKind.RelativeOrAbsolute));

                // Any enum value without a case here gets no icon.
                default:
                    return null;
            }

        }

        /// <summary>
        /// Always returns null, so a binding that writes back from the image gets no type.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
