namespace SyneLin.Controls.CartesianChart.Model
{
    /// <summary>An axis's kind and title.</summary>
    public class AxisSetting
    {
        public enum AxisTypeEnum
        {
            /// <summary>A linear axis of values, with its ticks spread over the values' range.</summary>
            Value
        }

        public AxisTypeEnum AxisType { get; set; }

        public string Title { get; set; }

        /// <summary>The setting of an axis of values.</summary>
        public static AxisSetting InitY() => new AxisSetting { AxisType = AxisTypeEnum.Value };
    }
}
