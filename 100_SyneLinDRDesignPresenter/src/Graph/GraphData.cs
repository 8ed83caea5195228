/*
 * Plain data holders that carry chart and tooltip results to a view, with no logic beyond storing
 * what they are given. The abstract base supplies the X and Z values, a WPF value converter and a
 * value name shared by both result kinds. A ChartDataValue pairs a value with a coefficient and a
 * SubCaseType. ResultChartData holds a list of such values, while ResultTooltipData holds exactly
 * one. Every property reads and writes its backing field directly, with no validation and no
 * change notification.
 */
using System;
using System.Collections.Generic;
using SyneLin.DRDesign;
using System.Windows;
using System.Windows.Data;

namespace SyneLin.DRDesignPresenter.Graph
{
    /// <summary>
    /// The constructor is protected, so instances come only from derived result types.
    /// </summary>
    public abstract class ResultBaseData
    {

        private double mpX;

        private double mpZ;

        /// <summary>
        /// Only stored here; nothing in this file calls Convert, so any conversion happens wherever
        /// the object is consumed.
        /// </summary>
        private System.Windows.Data.IValueConverter mpConverter;

        /// <summary>
        /// Starts as an empty string rather than null, though the setter accepts null like any
        /// other value.
        /// </summary>
        private string msValueName = string.Empty;

        protected ResultBaseData()
        {
        }

        public double X
        {
            get
            {
                return this.mpX;
            }
            set
            {
                this.mpX = value;
            }
        }

        public double Z
        {
            get
            {
                return this.mpZ;
            }
            set
            {
                this.mpZ = value;
            }
        }


        public System.Windows.Data.IValueConverter Converter
        {
            get
            {
                return this.mpConverter;
            }
            set
            {
                this.mpConverter = value;
            }
        }

        public string ValueName
        {
            get
            {
                return this.msValueName;
            }
            set
            {
                this.msValueName = value;
            }
        }
    }

    public class ChartDataValue
    {
        private double mpCoefficient;

        private double mpValue;

        /// <summary>
        /// Holds SubCaseType.NONE until a caller assigns a sub-case.
        /// </summary>
        private SubCaseType mpDisplayStyle = SubCaseType.NONE;

        public ChartDataValue()
        {
        }

        public SubCaseType SubCaseType
        {
            get
            {
                return this.mpDisplayStyle;
            }
            set
            {
                this.mpDisplayStyle = value;
            }
        }

        public double Coefficient
        {
            get
            {
                return this.mpCoefficient;
            }
            set
            {
                this.mpCoefficient = value;
            }
        }

        public double Value
        {
            get
            {
                return this.mpValue;
            }
            set
            {
                this.mpValue = value;
            }
        }
    }

    public class ResultChartData : ResultBaseData
    {
        /// <summary>
        /// Not created by the constructor, so Values is null until a list is assigned, and
        /// enumerating it before then throws.
        /// </summary>
        private IList<ChartDataValue> mpValues;

        public ResultChartData()
        {
        }

        public IList<ChartDataValue> Values
        {
            get
            {
                return this.mpValues;
            }
            set
            {
                this.mpValues = value;
            }
        }
    }

    public class ResultTooltipData : ResultBaseData
    {
        /// <summary>
        /// Null until assigned; readers of a fresh tooltip must check it before reading Coefficient
        /// or Value.
        /// </summary>
        private ChartDataValue mpValue;
        
        public ResultTooltipData()
        {
        }

        public ChartDataValue Value
        {
            get
            {
                return this.mpValue;
            }
            set
            {
                this.mpValue = value;
            }
        }
    }
}
