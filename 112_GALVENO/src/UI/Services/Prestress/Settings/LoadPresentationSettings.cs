using GALVENO.Services.Concrete.ServicePoint.Geometry;
using GALVENO.UI.Common;
using GALVENO.UI.Services.Prestress.Properties;

namespace GALVENO.UI.Services.Prestress.Settings
{
    /// <summary>
    /// Class for loads presentation settings.
    /// </summary>
    public class LoadPresentationSettings : CI.Common.SettingsDataBase
    {
        /// <summary>
        /// A default constructor, create a settings property.
        /// </summary>
        public LoadPresentationSettings()
        {
            // Points the base class at the generated user settings store, so Reload, Save and
            // Reset act on the load section of user.config.
            this.Settings = GALVENO.UI.Services.Prestress.Properties.LoadPresentationSettings.Default;
        }

        #region Properties

        /// <summary>
        /// Gets or sets the element pen for general loads presentation.
        /// </summary>
        public PenPresentation PenLoad
        {
            get 
            {
                // Never returns null: a missing pen, such as one absent from the settings store,
                // is replaced by a default PenPresentation on first read.
                if (this.penLoad == null)
                {
                    this.penLoad = new PenPresentation();
                }
                return this.penLoad; 
            }
            set
            {
                // Reference comparison, so assigning the same instance raises no notification, and
                // changes made inside the pen raise none here either.
                if (this.penLoad != value)
                {
                    this.penLoad = value;
                    NotifyPropertyChanged(nameof(this.PenLoad));
                }
            }
        }

        /// <summary>
        /// Gets or sets the element pen for envelope loads presentation.
        /// </summary>
        public PenPresentation PenEquivalentLoad
        {
            get 
            {
                // Same lazy default as PenLoad; the getter never hands out null.
                if (this.penEquivalentLoad == null)
                {
                    this.penEquivalentLoad = new PenPresentation();
                }
                return this.penEquivalentLoad; 
            }
            set
            {
                if (this.penEquivalentLoad != value)
                {
                    this.penEquivalentLoad = value;
                    NotifyPropertyChanged(nameof(this.PenEquivalentLoad));
                }
            }
        }

        /// <summary>
        /// Gets or sets the element pen for result loads presentation.
        /// </summary>
        public PenPresentation PenResultLoad
        {
            get 
            {
                // Same lazy default as PenLoad; the getter never hands out null.
                if (this.penResutlLoad == null)
                {
                    this.penResutlLoad = new PenPresentation();
                }
                return this.penResutlLoad; 
            }
            set
            {
                if (this.penResutlLoad != value)
                {
                    this.penResutlLoad = value;
                    NotifyPropertyChanged(nameof(this.PenResultLoad));
                }
            }
        }

        /// <summary>
        /// Gets or sets opacity [0..255] for general loads presentation.
        /// </summary>
        public byte OpacityLoad
        {
            // A byte holds the 0..255 range, so no clamping is needed; 0 is fully transparent and
            // 255 opaque.
            get
            {
                return this.opacityLoad;
            }
            set
            {
                if (this.opacityLoad != value)
                {
                    this.opacityLoad = value;
                    NotifyPropertyChanged(nameof(this.OpacityLoad));
                }
            }
        }

        /// <summary>
        /// Gets or sets opacity [0..255] for envelope loads presentation.
        /// </summary>
        public byte OpacityEquivalentLoad
        {
            get
            {
                return this.opacityEquivalentLoad;
            }
            set
            {
                if (this.opacityEquivalentLoad != value)
                {
                    this.opacityEquivalentLoad = value;
                    NotifyPropertyChanged(nameof(this.OpacityEquivalentLoad));
                }
            }
        }

        /// <summary>
        /// Gets or sets opacity [0..255] for result loads presentation.
        /// </summary>
        public byte OpacityResultLoad
        {
            get
            {
                return this.opacityResultLoad;
            }
            set
            {
                if (this.opacityResultLoad != value)
                {
                    this.opacityResultLoad = value;
                    NotifyPropertyChanged(nameof(this.OpacityResultLoad));
                }
            }
        }

        /// <summary>
        /// Gets or sets an height of a text.
        /// </summary>
        public double TxtHeight
        {
            get
            {
                return this.txtHeight;
            }
            set
            {
                // Exact double comparison; any different value, even one differing only by
                // rounding, raises a notification.
                if (this.txtHeight != value)
                {
                    this.txtHeight = value;
                    NotifyPropertyChanged(nameof(this.TxtHeight));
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
                // UnitTextSize depends on this flag, so both names are raised; otherwise a bound
                // unit label would keep showing the old unit.
                if (this.txtSizeByDevice != value)
                {
                    this.txtSizeByDevice = value;
                    NotifyPropertyChanged(nameof(this.TxtSizeByDevice));
                    NotifyPropertyChanged(nameof(this.UnitTextSize));
                }
            }
        }

        /// <summary>
        /// "mm" when the text size is device based, otherwise empty, as the text height is then
        /// relative to the scale.
        /// </summary>
        public string UnitTextSize
        {
            get
            {
                return this.TxtSizeByDevice ? "mm" : string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the presentation scale is automatic.
        /// </summary>
        public bool AutoTxt
        {
            get
            {
                return this.autoTxt;
            }
            set
            {
                if (this.autoTxt != value)
                {
                    this.autoTxt = value;
                    NotifyPropertyChanged(nameof(this.AutoTxt));
                }
            }
        }

        /// <summary>
        /// Gets or sets a presentation scale.
        /// </summary>
        public double Scale
        {
            get
            {
                return this.scale;
            }
            set
            {
                // Not range checked; a zero or negative scale is stored as given.
                if (this.scale != value)
                {
                    this.scale = value;
                    NotifyPropertyChanged(nameof(this.Scale));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value of interpolation weight.
        /// </summary>
        public double InterpolationWeight
        {
            get
            {
                return this.interpolationWeight;
            }
            set
            {
                if (this.interpolationWeight != value)
                {
                    this.interpolationWeight = value;
                    NotifyPropertyChanged(nameof(this.InterpolationWeight));
                }
            }
        }

        /// <summary>
        /// Gets or sets load placement.
        /// </summary>
        public LoadPlacement Placement
        {
            get
            {
                return this.placement;
            }
            set
            {
                // Enum comparison by value; a value outside the defined members is stored without
                // checking.
                if (this.placement != value)
                {
                    this.placement = value;
                    NotifyPropertyChanged(nameof(this.Placement));
                }
            }
        }

        #endregion

        #region Fields

        private PenPresentation penLoad;

        private PenPresentation penEquivalentLoad;

        private PenPresentation penResutlLoad;

        private byte opacityLoad;

        private byte opacityEquivalentLoad;

        private byte opacityResultLoad;

        private double txtHeight;

        private bool txtSizeByDevice;

        private bool autoTxt;

        private double scale;

        private double interpolationWeight;

        private LoadPlacement placement;

        #endregion
    }
}
