/*
 * Holds the display options for result graphs: an axis pen, text heights for axis labels and graph
 * values, rotations for two kinds of value labels, a device-size flag with a unit derived from it,
 * a legend toggle and a value depiction mode. The constructor points the base class's Settings at
 * the static Default instance of the matching class in the Properties namespace. Each setter
 * stores the value and raises PropertyChanged only when it differs from the current one, so
 * assigning an equal value is silent. The two rotation setters also clamp before comparing.
 */
using GALVENO.UI.Common;
using GALVENO.UI.Services.Prestress.Properties;
using System;

namespace GALVENO.UI.Services.Prestress.Settings
{
    /// <summary>
    /// Class for results presentation settings.
    /// </summary>
    public class ResultPresentationSettings : CI.Common.SettingsDataBase
    {
        /// <summary>
        /// A default constructor, create a settings property.
        /// </summary>
        public ResultPresentationSettings()
        {
            // Every instance is given the same static Default object, so all
            // ResultPresentationSettings instances refer to one shared settings store.
            this.Settings = GALVENO.UI.Services.Prestress.Properties.ResultPresentationSettings.Default;
        }

        #region Properties

        /// <summary>
        /// Gets or sets the element pen for axis presentation.
        /// </summary>
        public PenPresentation PenAxis
        {
            get
            {
                // The pen is created on first read, so the getter does not return null. If null is
                // assigned later, the next read creates a fresh default pen again.
                if (this.penAxis == null)
                {
                    this.penAxis = new PenPresentation();
                }
                return this.penAxis;
            }
            set
            {
                // PropertyChanged for PenAxis is raised only when the assigned pen differs from
                // the stored one under the != operator.
                if (this.penAxis != value)
                {
                    this.penAxis = value;
                    NotifyPropertyChanged(nameof(this.PenAxis));
                }
            }
        }

        /// <summary>
        /// Gets or sets an height of a text of axis label.
        /// </summary>
        public double TxtHeightAxis
        {
            get
            {
                return this.txtHeightAxis;
            }
            set
            {
                if (this.txtHeightAxis != value)
                {
                    this.txtHeightAxis = value;
                    NotifyPropertyChanged(nameof(this.TxtHeightAxis));
                }
            }
        }

        /// <summary>
        /// Gets or sets an height of a text of values presented in the graph.
        /// </summary>
        public double TxtHeightGraphValues
        {
            get
            {
                return this.txtHeightGraphValues;
            }
            set
            {
                if (this.txtHeightGraphValues != value)
                {
                    this.txtHeightGraphValues = value;
                    NotifyPropertyChanged(nameof(this.TxtHeightGraphValues));
                }
            }
        }

        public double TxtRotationGraphValue
        {
            get
            {
                return this.txtRotationGraphValue;
            }
            set
            {
                // The value is clamped to the range [-90, 90] before it is stored. For example,
                // 120 becomes 90 and -135 becomes -90.
                value = Math.Max(-90, value);
                value = Math.Min(90, value);

                // The comparison runs after clamping. If the stored value is 90 and 150 is
                // assigned, it clamps to 90 and no notification is sent.
                if (this.txtRotationGraphValue != value)
                {
                    this.txtRotationGraphValue = value;
                    NotifyPropertyChanged(nameof(this.TxtRotationGraphValue));
                }
            }
        }

        public double TxtRotationInternalForcesValue
        {
            get
            {
                return this.txtRotationInternalForcesValue;
            }
            set
            {
                // Uses the same clamp to [-90, 90] as TxtRotationGraphValue, applied independently
                // to the internal forces labels.
                value = Math.Max(-90, value);
                value = Math.Min(90, value);

                if (this.txtRotationInternalForcesValue != value)
                {
                    this.txtRotationInternalForcesValue = value;
                    NotifyPropertyChanged(nameof(this.TxtRotationInternalForcesValue));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the text size is given by the size of display resolution.
        /// </summary>
        public bool TxtSizeByDevice
        {
            get
            {
                return this.txtSizeByDevice;
            }
            set
            {
                if (this.txtSizeByDevice != value)
                {
                    this.txtSizeByDevice = value;
                    NotifyPropertyChanged(nameof(this.TxtSizeByDevice));
                    // UnitTextSize has no setter and is computed from TxtSizeByDevice, so this
                    // second notification is the only way bound views learn that it changed.
                    NotifyPropertyChanged(nameof(this.UnitTextSize));
                }
            }
        }

        public string UnitTextSize
        {
            get
            {
                return this.TxtSizeByDevice ? "mm" : string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the presentation of stresse legends will be displayed.
        /// </summary>
        public bool DisplayLegend
        {
            get
            {
                return this.displayLegend;
            }
            set
            {
                if (this.displayLegend != value)
                {
                    this.displayLegend = value;
                    NotifyPropertyChanged(nameof(this.DisplayLegend));
                }
            }
        }

        public TextDepiction ValuesDepiction
        {
            get
            {
                return this.valuesDepiction;
            }
            set
            {
                // A change notification is raised only when a different depiction value is
                // assigned.
                if (this.valuesDepiction != value)
                {
                    this.valuesDepiction = value;
                    NotifyPropertyChanged(nameof(this.ValuesDepiction));
                }
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// This field is filled lazily by the PenAxis getter and stays null until the first read or
        /// assignment.
        /// </summary>
        private PenPresentation penAxis;

        private double txtHeightAxis;

        private double txtHeightGraphValues;

        /// <summary>
        /// This field always holds an already-clamped value when it is set through the property.
        /// Writing the field directly would skip the [-90, 90] clamp.
        /// </summary>
        private double txtRotationGraphValue;

        private double txtRotationInternalForcesValue;

        private bool txtSizeByDevice;

        private bool displayLegend;

        private TextDepiction valuesDepiction;

        #endregion
    }
}
