/*
 * Wraps a material strength record for display: the factory converts Fu and Fy through a supplied
 * value converter, builds a thickness range label, and keeps the source record privately so
 * GetMaterialStrength can return it unchanged.
 */
using System;
using System.Text;
using System.Windows.Data;

namespace PropertyGrid.Models.PropertyItemModels
{
    public struct MaterialStrengthInternal
    {
        public string ThicknessHeader { get; set; }

        public string FyHeader { get; set; }

        public string FuHeader { get; set; }

        public double Fy { get; set; }

        public double Fu { get; set; }

        public string Thickness { get; set; }

        /// <summary>
        /// Holds the source record for the round trip; a default-constructed struct leaves it null.
        /// </summary>
        private SyneLin.MprlModel.Material.MaterialStrength Strength { get; set; }

        public static MaterialStrengthInternal GetMaterialStrengthInternal(SyneLin.MprlModel.Material.MaterialStrength strg, double beforeThickness, string thicknessHeader, string fyHeader, string fuHeader, IValueConverter converter)
        {
            // Fu and Fy are converted, turned to text and parsed in the current culture, so a null
            // or unparsable converter result throws; bounds are scaled by 1e3, so 0.01 and 0.02
            // give "10 < t ≤ 20".
            MaterialStrengthInternal result = new MaterialStrengthInternal()
            {
                Fu = double.Parse(converter.Convert(strg.Fu, typeof(double), null, System.Globalization.CultureInfo.CurrentCulture).ToString()),
                Fy = double.Parse(converter.Convert(strg.Fy, typeof(double), null, System.Globalization.CultureInfo.CurrentCulture).ToString()),
                Thickness = $"{beforeThickness * 1e3} < t ≤ {strg.MaxThickness * 1e3}",
                FuHeader = fuHeader,
                FyHeader = fyHeader,
                ThicknessHeader = thicknessHeader,
                Strength = strg
            };
            return result;

        }

        public static SyneLin.MprlModel.Material.MaterialStrength GetMaterialStrength(MaterialStrengthInternal strg)
        {
            return strg.Strength;
        }
    }
}
