/*
 * Wraps one library MaterialStrength as an editable row for the thickness dialog. Fu, Fy and the
 * thickness bounds are held in display units, and the wrapped Strength is written only when Save
 * is called. GetMaterialStrengthInternal builds a row by converting stresses and thickness through
 * the given value converters, and Save converts them back through the same converters. Changing
 * MaxThickness or Strength raises ThicknessUpdated as well as PropertyChanged, which is how the
 * dialog keeps neighbouring rows joined. BeforeThickness raises only PropertyChanged.
 */
using System;
using System.Globalization;
using System.Windows;
using SyneLin.MprlModel.Material;
using SyneLin.WsLibCssClient.Mprl;
using SyneLin.WsLibCssClient;
using System.ComponentModel;
using SyneLin.WsLibCssService;
using System.Windows.Data;
using GALVENO.StructModel.Sync;
using SyneLin.WsLibCssService.Service;
using SyneLin.Common;
using GALVENO.StructModel.Libraries.Material;

namespace PropertyGrid.Extra
{
    public class MaterialStrengthInternal : INotifyPropertyChanged
    {
        #region Fields
        private double maxThickness;

        public string MaxThicknessWrapper
        {
            get
            {
                // Without stored text the getter shows the number. Once text has been set, the
                // getter returns that text even if MaxThickness is later changed through its own
                // setter.
                if (string.IsNullOrEmpty(maxThicknessWrapper))
                {
                    return maxThickness.ToString();
                }
                return maxThicknessWrapper;
            }
            set
            {
                maxThicknessWrapper = value;
                // Commas become dots before an invariant parse, so "12,5" and "12.5" both set
                // MaxThickness to 12.5. Text that does not parse is kept for display while
                // MaxThickness keeps its old value.
                if (double.TryParse(maxThicknessWrapper.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out double r))
                {
                    MaxThickness = r;
                }
            }
        }

        private double fy;
        private double fu;
        private double beforeThickness;
        private MaterialStrength strength;
        private string maxThicknessWrapper;
        #endregion
        public event PropertyChangedEventHandler PropertyChanged;

        public event CollectionChangeEventHandler ThicknessUpdated;
        #region Construction
        #endregion
        #region Properties
        /// <summary>
        /// These plain properties raise no PropertyChanged; the dialog fills NextItemMaxThickness
        /// and CanEdit in UpdateItems.
        /// </summary>
        public double NextItemMaxThickness { get; set; }
        public string ThicknessHeader { get; set; }
        public string FyHeader { get; set; }
        public string FuHeader { get; set; }
        public bool CanEdit { get; set; }
        public double Fy
        {
            get { return fy; }
            set
            {
                fy = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Fy)));
            }
        }
        public double Fu
        {
            get { return fu; }
            set
            {
                fu = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Fu)));
            }
        }

        /// <summary>
        /// With BeforeThickness 16 and MaxThickness 40 this reads "16 &lt; t ≤ 40", using the
        /// current culture's number formatting.
        /// </summary>
        public string Thickness => $"{BeforeThickness} < t ≤ {MaxThickness}";

        public string ThicknessWithoutMaxStrength => $"{BeforeThickness} < t ≤ ";

        public double MaxThickness
        {
            get { return maxThickness; }
            set
            {
                maxThickness = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(MaxThickness)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Thickness)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ThicknessWithoutMaxStrength)));
                // The event carries the row as its element, which the dialog's handler casts back.
                ThicknessUpdated?.Invoke(this, new CollectionChangeEventArgs(CollectionChangeAction.Add, this));
            }
        }

        public MaterialStrength Strength
        {
            get { return strength; }
            set
            {
                strength = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Strength)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Thickness)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ThicknessWithoutMaxStrength)));
                // Replacing Strength also raises ThicknessUpdated, although MaxThickness itself is
                // unchanged.
                ThicknessUpdated?.Invoke(this, new CollectionChangeEventArgs(CollectionChangeAction.Add, this));
            }
        }
        public double BeforeThickness
        {
            get { return beforeThickness; }
            set
            {
                // No ThicknessUpdated is raised here, so the dialog can set a neighbour's lower
                // bound from inside its handler without triggering itself again.
                beforeThickness = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(BeforeThickness)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Thickness)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ThicknessWithoutMaxStrength)));
            }
        }

        #endregion
        #region Methods
        #endregion
        #region Other
        public static MaterialStrengthInternal GetMaterialStrengthInternal(MaterialStrength strg, double beforeThickness, string thicknessHeader, string fyHeader, string fuHeader, IValueConverter stressConv, IValueConverter thConv)
        {
            // Strength is assigned before the two bounds, and a new object has no subscribers yet,
            // so the ThicknessUpdated raised here reaches nobody. Converter output is turned to
            // text and parsed back with the current culture.
            return new MaterialStrengthInternal()
            {
                Fu = double.Parse(stressConv.Convert(strg.Fu, typeof(double), null, CultureInfo.CurrentCulture).ToString()),
                Fy = double.Parse(stressConv.Convert(strg.Fy, typeof(double), null, CultureInfo.CurrentCulture).ToString()),
                FuHeader = fuHeader,
                FyHeader = fyHeader,
                ThicknessHeader = thicknessHeader,
                Strength = strg,
                BeforeThickness = ConvertThickness(beforeThickness, thConv),
                MaxThickness = ConvertThickness(strg.MaxThickness, thConv)
            };
        }
        public static MaterialStrength GetMaterialStrength(MaterialStrengthInternal strg)
        {
            // Returns the very MaterialStrength the row wraps, so values written by Save are
            // visible through it.
            return strg.Strength;
        }

        public void Save(IValueConverter stressConv, IValueConverter thConv)
        {
            // Values are converted back from display units using the same culture that formatted
            // them.
            Strength.Fu = (double)stressConv.ConvertBack(Fu.ToString(), typeof(double), null, CultureInfo.CurrentCulture);
            Strength.Fy = (double)stressConv.ConvertBack(Fy.ToString(), typeof(double), null, CultureInfo.CurrentCulture);
            // ConvertThicknessBack passes infinity through untouched, so an open top range stays
            // infinite.
            Strength.MaxThickness = ConvertThicknessBack(MaxThickness, thConv);
            Strength.F = Strength.F;
        }

        private static double ConvertThickness(double inputValue, IValueConverter thConv)
        {
            // The converted value is rounded to two decimals, so 12.3456 becomes 12.35.
            return Math.Round(double.Parse(string.Format(thConv.Convert(inputValue, typeof(double), "double", CultureInfo.CurrentCulture).ToString())), 2);
        }

        private static double ConvertThicknessBack(double inputValue, IValueConverter thConv)
        {
            if (double.IsInfinity(inputValue))
            {
                return inputValue;
            }
            return (double)thConv.ConvertBack(inputValue.ToString(), typeof(double), null, CultureInfo.CurrentCulture);
        }
        #endregion
    }
}
