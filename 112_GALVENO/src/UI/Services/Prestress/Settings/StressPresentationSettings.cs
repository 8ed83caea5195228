namespace GALVENO.UI.Services.Prestress.Settings
{
    using System.Linq.Expressions;
    using System.Windows.Media;

    using CI.SceneDrw2D;
    using static CI.SceneDrw2D.Scene2D;
    using GALVENO.Services.Concrete.ServicePoint.Results;

    using Common;
    using Properties;
    using Geometry;

    using Pen = CI.SceneDrw2D.Scene2D.Pen;

    /// <summary>
    /// Class for stresses presentation settings.
    /// </summary>
    public class StressPresentationSettings : CI.Common.SettingsDataBase
    {
        /// <summary>
        /// A default constructor, create a settings property.
        /// </summary>
        public StressPresentationSettings()
        {
            // Line width shared by all stress pens; the hatch pen below has width 0.
            const double Width = 0.01;
            // Defaults set directly on the fields, bypassing the setters, so no change
            // notifications are raised during construction.
            this.txtHeight = 3.0;
            this.txtSizeByDevice = true;
            this.autoTxt = false;
            this.PenMaxStress = new Pen(Colors.Red, Width);
            this.PenMinStress = new Pen(Colors.Green, Width);
            // Only the minimum stress pen is dashed; the maximum and per-point pens stay solid.
            this.PenMinStress.Dash(-0.002);
            this.PenStressMP = new Pen(Colors.Red, Width);
            this.PenStressPP = new Pen(Colors.Red, Width);
            this.PenStressMM = new Pen(Colors.Red, Width);
            this.PenStressPM = new Pen(Colors.Red, Width);
            this.Hatch = new Pen(Colors.Black, 0.0);
        }

        #region Properties

        /// <summary>
        /// Gets or sets the element pen for maximal stress line presentation.
        /// </summary>
        public Pen PenMaxStress { get; set; }

        /// <summary>
        /// Gets or sets the element pen for minimal stress
        /// </summary>
        public Pen PenMinStress { get; set; }

        /// <summary>
        /// Gets or sets the element pen for stress value in point M+ and P-.
        /// </summary>
        public Pen PenStressMP { get; set; }

        /// <summary>
        /// Gets or sets the element pen for stress value in point P+ and P+.
        /// </summary>
        public Pen PenStressPP { get; set; }

        /// <summary>
        /// Gets or sets the element pen for stress value in point M- and M-.
        /// </summary>
        public Pen PenStressMM { get; set; }

        /// <summary>
        /// Gets or sets the element pen for stress value in point P- and M+.
        /// </summary>
        public Pen PenStressPM { get; set; }

        /// <summary>
        /// Gets the element pen for presentation hatch.
        /// </summary>
        public Pen Hatch { get; private set; }

        /// <summary>
        /// Get pen for presention of a stresspoint attribute.
        /// </summary>
        /// <param name="pointAttribute">A point attribute.</param>
        /// <returns>A pen for the presentation.</returns>
        public Pen GetPen(GALVENO.Services.Concrete.ServicePoint.Results.PointAttribute pointAttribute)
        {
            // PPINT maps to the maximum stress pen and MMINT to the minimum stress pen; the other
            // four attributes each have their own pen.
            switch (pointAttribute)
            {
                case GALVENO.Services.Concrete.ServicePoint.Results.PointAttribute.PPINT:
                    return this.PenMaxStress;
                case GALVENO.Services.Concrete.ServicePoint.Results.PointAttribute.MMINT:
                    return this.PenMinStress;
                case GALVENO.Services.Concrete.ServicePoint.Results.PointAttribute.MP:
                    return this.PenStressMP;
                case GALVENO.Services.Concrete.ServicePoint.Results.PointAttribute.PP:
                    return this.PenStressPP;
                case GALVENO.Services.Concrete.ServicePoint.Results.PointAttribute.MM:
                    return this.PenStressMM;
                case GALVENO.Services.Concrete.ServicePoint.Results.PointAttribute.PM:
                    return this.PenStressPM;
                default:
                    // Any other attribute gets a new black pen on each call, so changes to it are
                    // not kept.
                    Pen pen = new Pen();
                    pen.Color = Colors.Black;
                    return pen;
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
                if (this.scale != value)
                {
                    this.scale = value;
                    NotifyPropertyChanged(nameof(this.Scale));
                }
            }
        }

        /// <summary>
        /// Gets or sets a height of a text.
        /// </summary>
        public double TxtHeight
        {
            get
            {
                return this.txtHeight;
            }
            set
            {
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
                if (this.txtSizeByDevice != value)
                {
                    this.txtSizeByDevice = value;
                    NotifyPropertyChanged(nameof(this.TxtSizeByDevice));
                    // Raised by literal name, yet this class defines no UnitTextSize, so the
                    // notification reaches no property of its own.
                    NotifyPropertyChanged("UnitTextSize");
                }
            }
        }

        #endregion
        #region Fields

        private double txtHeight;

        private bool txtSizeByDevice;

        private bool autoTxt;

        private double scale;
        #endregion
    }
}
