namespace SyneLin.WsLibCssService.Gcss.Report.Views {
    using System;
    using System.Text;
    using System.Web;
    using System.Web.WebPages;
    using static System.Web.WebPages.HelperPage;
	
using CI.Common.UnitConverters;
using CI.Geometry2D;
using SyneLin.GcssModeler;
using System.Globalization;
using CI.Common;

using System.Resources;
using CI.Translation;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    public static class Characteristics {

        public static HelperResult WriteCharacteristicsTable(ProtocolModel model, CultureInfo requiredCulture){
            return new HelperResult(__razor_helper_writer => {
                var shape = model.CrossSectionShape;
                if (shape != null && shape.IsBeam)
                {
                    WriteTo(__razor_helper_writer, WriteCharacteristicsTable(model.LocalChars, requiredCulture));
                    return;
                }

                WriteTo(__razor_helper_writer, WriteCharacteristicsTableConcreteCss(model.LocalChars, requiredCulture));
            });
        }

        public static HelperResult WriteCharacteristicsTable(ICssCharacteristics localChars, CultureInfo requiredCulture){
            return new HelperResult(__razor_helper_writer => {
                var gConverter = new GLLConverter();
                var lengthConverter = new PLConverter();
                var areaConverter = new PLLConverter();
                var modulusConverter = new PLLLConverter();
                var inertiaConverter = new PLLLLConverter();
                var warpingConverter = new PLLLLLLConverter();
                var angleConverter = new AngleConverter();
                var gUnit = new HtmlString(gConverter.Convert(1d, typeof(string), "", requiredCulture).ToString());
                var lengthUnit = new HtmlString(lengthConverter.Convert(1d, typeof(string), "", requiredCulture).ToString());
                var areaUnit = new HtmlString(areaConverter.Convert(1d, typeof(string), "", requiredCulture).ToString());
                var modulusUnit = new HtmlString(modulusConverter.Convert(1d, typeof(string), "", requiredCulture).ToString());
                var inertiaUnit = new HtmlString(inertiaConverter.Convert(1d, typeof(string), "", requiredCulture).ToString());
                var warpingUnit = new HtmlString(warpingConverter.Convert(1d, typeof(string), "", requiredCulture).ToString());
                var angleUnit = new HtmlString(angleConverter.Convert(1d, typeof(string), "", requiredCulture).ToString());
                string gLabel = GALVENO.WpfTranslator.RStrings.GLabel;

                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, areaUnit);
                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, areaConverter.Convert(localChars.A, typeof(string), "", requiredCulture));
                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, areaConverter.Convert(localChars.Ay, typeof(string), "", requiredCulture));
                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, areaConverter.Convert(localChars.Az, typeof(string), "", requiredCulture));

                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, inertiaUnit);
                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, inertiaConverter.Convert(localChars.Iy, typeof(string), "", requiredCulture));
                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, inertiaConverter.Convert(localChars.Iz, typeof(string), "", requiredCulture));
                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, inertiaConverter.Convert(localChars.I1, typeof(string), "", requiredCulture));
                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, inertiaConverter.Convert(localChars.I2, typeof(string), "", requiredCulture));

                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, inertiaUnit);
                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, inertiaConverter.Convert(localChars.It, typeof(string), "", requiredCulture));

                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, inertiaUnit);
                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, inertiaConverter.Convert(localChars.Iyz, typeof(string), "", requiredCulture));

                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, modulusUnit);
                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, modulusConverter.Convert(localChars.Wy, typeof(string), "", requiredCulture));
                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, modulusConverter.Convert(localChars.Wz, typeof(string), "", requiredCulture));

                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, modulusUnit);
                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, modulusConverter.Convert(localChars.Wply, typeof(string), "", requiredCulture));
                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, modulusConverter.Convert(localChars.Wplz, typeof(string), "", requiredCulture));

                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, modulusUnit);
                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, modulusConverter.Convert(localChars.Sy, typeof(string), "", requiredCulture));
                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, modulusConverter.Convert(localChars.Sz, typeof(string), "", requiredCulture));

                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, lengthUnit);
                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, lengthConverter.Convert(localChars.Cy, typeof(string), "", requiredCulture));
                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, lengthConverter.Convert(localChars.Cz, typeof(string), "", requiredCulture));

                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, warpingUnit);
                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, warpingConverter.Convert(localChars.J1, typeof(string), "", requiredCulture));

                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, lengthUnit);
                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, lengthConverter.Convert(localChars.Ry, typeof(string), "", requiredCulture));
                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, lengthConverter.Convert(localChars.Rz, typeof(string), "", requiredCulture));
                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, lengthConverter.Convert(localChars.R1, typeof(string), "", requiredCulture));
                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, lengthConverter.Convert(localChars.R2, typeof(string), "", requiredCulture));

                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, lengthUnit);
                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, lengthConverter.Convert(localChars.ShearCenterY, typeof(string), "", requiredCulture));
                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, lengthConverter.Convert(localChars.ShearCenterZ, typeof(string), "", requiredCulture));

                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, angleUnit);
                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, angleConverter.Convert(localChars.Alpha, typeof(string), "", requiredCulture));

                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, gLabel);
                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, gUnit);
                WriteLiteralTo(__razor_helper_writer, "");
                WriteTo(__razor_helper_writer, gConverter.Convert(localChars.G, typeof(string), "", requiredCulture));
                WriteLiteralTo(__razor_helper_writer, "");
            });
        }

		public static HelperResult WriteCharacteristicsTableConcreteCss(ICssCharacteristics localChars, CultureInfo requiredCulture){
            return new HelperResult(__razor_helper_writer => {
		        var resMarn = GALVENO.Translation.WpfTranslatorStrings.ResourceManager;

                WriteLiteralTo(__razor_helper_writer, "    <h6>");
                WriteTo(__razor_helper_writer, resMarn.GetString("LOCAL_CHARS_TITLE_1", requiredCulture));
                WriteLiteralTo(__razor_helper_writer, ":</h6>\r\n    <table>\r\n        <tr>\r\n            <td>");
                WriteTo(__razor_helper_writer, resMarn.GetString("I1Label", requiredCulture));
                WriteLiteralTo(__razor_helper_writer, "</td>\r\n            <td>");
                WriteTo(__razor_helper_writer, resMarn.GetString("8to9_mm_4", requiredCulture));
                WriteLiteralTo(__razor_helper_writer, "");

                var aConverter = new PLLConverter();
                var a = (string)aConverter.Convert(localChars.A, typeof(double), "", requiredCulture);
                var aHtmlString = new HtmlString(aConverter.Convert(1d, typeof(string), "", requiredCulture).ToString());
                WriteLiteralTo(__razor_helper_writer, "</td>\r\n            <td>");
                WriteTo(__razor_helper_writer, a);
                WriteLiteralTo(__razor_helper_writer, "*10<sup>");
                WriteTo(__razor_helper_writer, aHtmlString);
                WriteLiteralTo(__razor_helper_writer, "</sup></td>\r\n            <td>");
                WriteTo(__razor_helper_writer, ReportHelpers.Symbol("", ""));
                WriteLiteralTo(__razor_helper_writer, "</td>\r\n        </tr>\r\n        <tr>\r\n            <td>");

                var wyConverter = new PLLLConverter();
                var wy = (string)wyConverter.Convert(localChars.Wy, typeof(double), "", requiredCulture);
                var wyHtmlString = new HtmlString(wyConverter.Convert(1d, typeof(string), "", requiredCulture).ToString());
                WriteLiteralTo(__razor_helper_writer, "</td>\r\n            <td>");
                WriteTo(__razor_helper_writer, wy);
                WriteLiteralTo(__razor_helper_writer, "*10<sup>");
                WriteTo(__razor_helper_writer, wyHtmlString);
                WriteLiteralTo(__razor_helper_writer, "</sup></td>\r\n            <td>");
                WriteTo(__razor_helper_writer, ReportHelpers.Symbol("", ""));
                WriteLiteralTo(__razor_helper_writer, "</td>\r\n        </tr>\r\n        <tr>\r\n            <td>");

                var wzConverter = new PLLLConverter();
                var wz = (string)wzConverter.Convert(localChars.Wz, typeof(double), "", requiredCulture);
                var wzHtmlString = new HtmlString(wzConverter.Convert(1d, typeof(string), "", requiredCulture).ToString());
                WriteLiteralTo(__razor_helper_writer, "</td>\r\n            <td>");
                WriteTo(__razor_helper_writer, wz);
                WriteLiteralTo(__razor_helper_writer, "*10<sup>");
                WriteTo(__razor_helper_writer, wzHtmlString);
                WriteLiteralTo(__razor_helper_writer, "</sup></td>\r\n            <td>");
                WriteTo(__razor_helper_writer, ReportHelpers.Symbol("", ""));
                WriteLiteralTo(__razor_helper_writer, "</td>\r\n        </tr>\r\n        <tr>\r\n            <td>");

                var iyConverter = new PLLLLConverter();
                var iy = (string)iyConverter.Convert(localChars.Iy, typeof(double), "", requiredCulture);
                var iyHtmlString = new HtmlString(iyConverter.Convert(1d, typeof(string), "", requiredCulture).ToString());
                WriteLiteralTo(__razor_helper_writer, "</td>\r\n            <td>");
                WriteTo(__razor_helper_writer, iy);
                WriteLiteralTo(__razor_helper_writer, "*10<sup>");
                WriteTo(__razor_helper_writer, iyHtmlString);
                WriteLiteralTo(__razor_helper_writer, "</sup></td>\r\n            <td>");
                WriteTo(__razor_helper_writer, ReportHelpers.Symbol("", ""));
                WriteLiteralTo(__razor_helper_writer, "</td>\r\n        </tr>\r\n        <tr>\r\n            <td>");

                var izConverter = new PLLLLConverter();
                var iz = (string)izConverter.Convert(localChars.Iz, typeof(double), "", requiredCulture);
                var izHtmlString = new HtmlString(izConverter.Convert(1d, typeof(string), "", requiredCulture).ToString());
                WriteLiteralTo(__razor_helper_writer, "</td>\r\n            <td>");
                WriteTo(__razor_helper_writer, iz);
                WriteLiteralTo(__razor_helper_writer, "*10<sup>");
                WriteTo(__razor_helper_writer, izHtmlString);
                WriteLiteralTo(__razor_helper_writer, "</sup></td>\r\n            <td>");
                WriteTo(__razor_helper_writer, ReportHelpers.Symbol("", ""));
                WriteLiteralTo(__razor_helper_writer, "</td>\r\n        </tr>\r\n        <tr>\r\n            <td>");

                var cyConverter = new PLConverter();
                var cy = (string)cyConverter.Convert(localChars.Cy, typeof(double), "", requiredCulture);
                var cyHtmlString = new HtmlString(cyConverter.Convert(1d, typeof(string), "", requiredCulture).ToString());
                WriteLiteralTo(__razor_helper_writer, "</td>\r\n            <td>");
                WriteTo(__razor_helper_writer, cy);
                WriteLiteralTo(__razor_helper_writer, "*10<sup>");
                WriteTo(__razor_helper_writer, cyHtmlString);
                WriteLiteralTo(__razor_helper_writer, "</sup></td>\r\n            <td>");
                WriteTo(__razor_helper_writer, ReportHelpers.Symbol("", ""));
                WriteLiteralTo(__razor_helper_writer, "</td>\r\n        </tr>\r\n        <tr>\r\n            <td>");

                var czConverter = new PLConverter();
                var cz = (string)czConverter.Convert(localChars.Cz, typeof(double), "", requiredCulture);
                var czHtmlString = new HtmlString(czConverter.Convert(1d, typeof(string), "", requiredCulture).ToString());
                WriteLiteralTo(__razor_helper_writer, "</td>\r\n            <td>");
                WriteTo(__razor_helper_writer, cz);
                WriteLiteralTo(__razor_helper_writer, "*10<sup>");
                WriteTo(__razor_helper_writer, czHtmlString);
                WriteLiteralTo(__razor_helper_writer, "</sup></td>\r\n            <td>");
                WriteTo(__razor_helper_writer, ReportHelpers.Symbol("", ""));
                WriteLiteralTo(__razor_helper_writer, "</td>\r\n        </tr>\r\n        <tr>\r\n            <td>");

                var ryConverter = new PLConverter();
                var ry = (string)ryConverter.Convert(localChars.Ry, typeof(double), "", requiredCulture);
                var ryHtmlString = new HtmlString(ryConverter.Convert(1d, typeof(string), "", requiredCulture).ToString());
                WriteLiteralTo(__razor_helper_writer, "</td>\r\n            <td>");
                WriteTo(__razor_helper_writer, ry);
                WriteLiteralTo(__razor_helper_writer, "*10<sup>");
                WriteTo(__razor_helper_writer, ryHtmlString);
                WriteLiteralTo(__razor_helper_writer, "</sup></td>\r\n            <td>");
                WriteTo(__razor_helper_writer, ReportHelpers.Symbol("", ""));
                WriteLiteralTo(__razor_helper_writer, "</td>\r\n        </tr>\r\n        <tr>\r\n            <td>");

                var rzConverter = new PLConverter();
                var rz = (string)rzConverter.Convert(localChars.Rz, typeof(double), "", requiredCulture);
                var rzHtmlString = new HtmlString(rzConverter.Convert(1d, typeof(string), "", requiredCulture).ToString());
                WriteLiteralTo(__razor_helper_writer, "</td>\r\n            <td>");
                WriteTo(__razor_helper_writer, rz);
                WriteLiteralTo(__razor_helper_writer, "*10<sup>");
                WriteTo(__razor_helper_writer, rzHtmlString);
                WriteLiteralTo(__razor_helper_writer, "");
            });
		}
    }
}
