/*
 * Holds WPF plot settings: GraphSetup gathers axis converters, axis texts, axis scales, a list of
 * per-curve CurveSetting entries and a list of UserValueInGraph points. Each class keeps its data
 * in plainly named properties and also has alias properties that forward to that same storage, so
 * reading or writing an alias reads or writes the underlying property. The copy constructors let a
 * setup be duplicated before it is changed.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    public class CurveSetting
    {
        /// <summary>
        /// Color is not a parameter, so every curve built here starts black and has to be
        /// recoloured through Color afterwards.
        /// </summary>
        public CurveSetting(int index, double dashSize, string desc)
        {
            Index = index;
            DashSize = dashSize;
            Description = desc;
            Color = Colors.Black;
        }

        /// <summary>Copie konstruktor.</summary>
        /// <param name="source">Zdroj pro kopii.</param>
        public CurveSetting(CurveSetting source)
        {
            // Color is a value type, so this copy shares no state with source; source must not be
            // null.
            Index = source.Index;
            DashSize = source.DashSize;
            Description = source.Description;
            Color = source.Color;
        }

        public Int32 Index { get; set; }
        public double DashSize { get; set; }
        public string Description { get; set; }
        public Color Color { get; set; }

        // The names under which 008's PresentGraphs reads a curve's setting.
        public Int32 CurvatureIndex => Index;
        public double AddCurveScale => DashSize;
        public string CurveText => Description;
        public Color CurveColor => Color;
    }

    public class UserValueInGraph
    {
        /// <summary>
        /// Both label flags start enabled, so a caller hides a label through LabelXValue,
        /// LabelYValue or their aliases.
        /// </summary>
        public UserValueInGraph(Point x, Point y)
        {
            Xvalue = x;
            Yvalue = y;
            LabelXValue = true;
            LabelYValue = true;
        }

        public System.Windows.Point Xvalue { get; set; }
        public System.Windows.Point Yvalue { get; set; }
        public bool LabelXValue { get; set; }
        public bool LabelYValue { get; set; }

        // The names under which 008's PresentGraphs reads and clears a user value.
        public System.Windows.Point Point => Xvalue;
        public System.Windows.Point PointEnd => Yvalue;
        /// <summary>
        /// The bool aliases have setters that write through, so setting AxisXLabel to false also
        /// sets LabelXValue to false, and the same holds for the Y pair.
        /// </summary>
        public bool AxisXLabel { get => LabelXValue; set => LabelXValue = value; }
        public bool AxisYLabel { get => LabelYValue; set => LabelYValue = value; }
    }

    public class GraphSetup
    {
        /// <summary>
        /// The defaults are no converters, empty texts and lists, black user values, both axis
        /// scales at 0.001 and a null MinPercDistToLabelUseValue.
        /// </summary>
        public GraphSetup()
        {

            ConvertorX = null;
            ConvertorY = null;
            ConvertXValuesToDay = false;
            AxisXLabel = string.Empty;
            AxisYLabel = string.Empty;
            CurvesSetting = new List<CurveSetting>();
            Header = string.Empty;
            UserValues = new List<UserValueInGraph>();
            UserValuesColor = Colors.Black;
            LabelXAxisRotated = false;
            LabelBeginning = true;
            MinPercDistToLabelUseValue = null;
            ScaleAxisX = 0.001;
            ScaleAxisY = 0.001;
        }

        /// <summary>Copie konstruktor.</summary>
        /// <param name="source">Zdroj pro kopii.</param>
        public GraphSetup(GraphSetup source)
        {
            ConvertorX = source.ConvertorX;
            ConvertorY = source.ConvertorY;
            ConvertXValuesToDay = source.ConvertXValuesToDay;
            AxisXLabel = source.AxisXLabel;
            AxisYLabel = source.AxisYLabel;
            // Each curve setting is copied through the CurveSetting copy constructor, so
            // recolouring a curve in the copy leaves source unchanged.
            CurvesSetting = new List<CurveSetting>();
            foreach(CurveSetting item in source.CurvesSetting)
            {
                CurvesSetting.Add(new CurveSetting(item));
            }
            Header = source.Header;
            // This builds a new list that holds the same UserValueInGraph instances. Changing a
            // label flag on an item is seen by both setups, while adding or removing items in one
            // list does not affect the other.
            UserValues = new List<UserValueInGraph>(source.UserValues);
            UserValuesColor = source.UserValuesColor;
            LabelXAxisRotated = source.LabelXAxisRotated;
            LabelBeginning = source.LabelBeginning;
            MinPercDistToLabelUseValue = source.MinPercDistToLabelUseValue;
            ScaleAxisX = source.ScaleAxisX;
            ScaleAxisY = source.ScaleAxisY;
        }

        /// <summary>
        /// A copied setup holds the same converter instances as its source, because the copy
        /// constructor assigns these references directly.
        /// </summary>
        public IValueConverter ConvertorX { get; set; }
        public IValueConverter ConvertorY { get; set; }
        public bool ConvertXValuesToDay { get; set; }
        public string AxisXLabel { get; set; }
        public string AxisYLabel { get; set; }
        public IList<CurveSetting> CurvesSetting { get; set; }
        public string Header { get; set; }

        public IList<UserValueInGraph> UserValues { get; set; }
        public Color UserValuesColor { get; set; }

        public bool LabelXAxisRotated { get; set; }

        public bool LabelBeginning { get; set; }

        /// <summary>
        /// If percentage distance to labels is under this value, for show is used real value.
        /// </summary>
        public double? MinPercDistToLabelUseValue { get; set; }

        public double ScaleAxisX { get; set; }
        public double ScaleAxisY { get; set; }

        // The names under which 008's PresentGraphs reads the setup and sets its scales.
        public IValueConverter AxisXConverter => ConvertorX;
        public IValueConverter AxisYConverter => ConvertorY;
        public bool IsAxisXTime => ConvertXValuesToDay;
        public bool IsAxisXLbl => LabelXAxisRotated;
        public bool IsAxisYVert => LabelBeginning;
        public double? MinDist => MinPercDistToLabelUseValue;
        public string AxisXUnitLabel => AxisXLabel;
        public string GraphScaleUnit => AxisYLabel;
        public string GraphScaleLabel => Header;
        /// <summary>
        /// This returns the same list instance as CurvesSetting rather than a snapshot, so curves
        /// added later also appear through it.
        /// </summary>
        public IEnumerable<CurveSetting> CurvesSetup => CurvesSetting;
        /// <summary>
        /// Both scale aliases have setters that write straight to ScaleAxisX and ScaleAxisY.
        /// </summary>
        public double GraphScaleAxisX { get => ScaleAxisX; set => ScaleAxisX = value; }
        public double GraphScaleAxisY { get => ScaleAxisY; set => ScaleAxisY = value; }
    }
}
