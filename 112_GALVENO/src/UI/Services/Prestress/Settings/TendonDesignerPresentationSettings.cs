using GALVENO.Services.Concrete.ServicePoint.Results;

namespace GALVENO.UI.Services.Prestress.Settings
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    using GALVENO.Services.Prestress.ServicePoint.Setup;
    using CI.SingleCheckProject.StructuralModel.Setup;
    using GALVENO.StructuralModelPresenter.Presenter2D;
    using CI.Common;
    using GALVENO.UI.Common;
    using CI.ServiceTypes;
    using GALVENO.Services.Setup;
    using GALVENO.UI.Services.Prestress.Properties;

    /// <summary>
    /// Class for prestress settings.
    /// </summary>
    public class TendonDesignerPresentationSettings : CI.Common.NotifyPropertyChangedImpl, ISettings
    {
        /// <summary>
        /// Contains <see cref="DrawStressSettings"/> seting in binary representation 
        /// So it can be serialized to user.config
        /// </summary>
        public GALVENO.Services.Concrete.ServicePoint.Results.StressPointType drawStressSettings =
            GALVENO.Services.Concrete.ServicePoint.Results.StressPointType.Point1 |
            GALVENO.Services.Concrete.ServicePoint.Results.StressPointType.Point2;

        /// <summary>
        /// Initializes a new instance of the <see cref="TendonDesignerPresentationSettings"/> class.
        /// </summary>
        public TendonDesignerPresentationSettings()
        {
            // Each section is created, loaded from its stored values, then subscribed; a section
            // added here also needs to appear in Items to be saved.
            this.Tendon = new TendonPresentationSettings();
            this.Tendon.Reload();
            // Forwards the section's change under the same property name, so listeners on this
            // object see changes from every section.
            this.Tendon.PropertyChanged += this.PropertyChangedSendNext;

            this.Beam = new BeamPresentationSettings();
            this.Beam.Reload();
            this.Beam.PropertyChanged += this.PropertyChangedSendNext;

            this.Load = new LoadPresentationSettings();
            this.Load.Reload();
            this.Load.PropertyChanged += this.PropertyChangedSendNext;

            this.UncoiledView = new UncoiledViewPresentationSettings();
            this.UncoiledView.Reload();
            this.UncoiledView.PropertyChanged += this.PropertyChangedSendNext;

            this.Results = new ResultPresentationSettings();
            this.Results.Reload();
            this.Results.PropertyChanged += this.PropertyChangedSendNext;
        }

        #region Properties

        /// <summary>
        /// Gets items of the settings.
        /// </summary>
        public IEnumerable<ISettingsData> Items
        {
            get 
            {
                // The palette goes first when set; when null it is left out so Save never calls
                // into a missing item. Stress is never in the list and so is never saved.
                if (this.PalleteSetting != null)
                    return new ISettingsData[] { this.PalleteSetting as ISettingsData, this.Beam, this.Tendon, this.Load, this.UncoiledView, this.Results };
                else return new ISettingsData[] { this.Beam, this.Tendon, this.Load, this.UncoiledView, this.Results }; 
            }
        }

        /// <summary>
        /// Plain auto-property with no notification or persistence here.
        /// </summary>
        public int LastSelectedIndex { get; set; }

        /// <summary>
        /// Gets or sets tendon designer settings.
        /// </summary>
        public TendonPresentationSettings Tendon { get; set; }

        /// <summary>
        /// Gets or sets beam settings.
        /// </summary>
        public BeamPresentationSettings Beam { get; set; }
        
        /// <summary>
        /// Gets or sets load settings.
        /// </summary>
        public LoadPresentationSettings Load { get; set; }

        /// <summary>
        /// Gets or sets stress settings.
        /// </summary>
        public StressPresentationSettings Stress { get; set; }

        /// <summary>
        /// Gets or sets uncoiled view settings.
        /// </summary>
        public UncoiledViewPresentationSettings UncoiledView { get; set; }
        /// <summary>
        /// Gets or sets results settings.
        /// </summary>
        public ResultPresentationSettings Results { get; set; }

        /// <summary>
        /// Gets or sets a pen preferences settings.
        /// </summary>
        public IPaletteSettingItems PalleteSetting { get; set; }

        /// <summary>
        /// Gets or sets types of <see cref="StressPoint"/> to draw
        /// </summary>
        public GALVENO.Services.Concrete.ServicePoint.Results.StressPointType DrawStressSettings
        {
            get
            {
                return drawStressSettings;
            }
            set
            {
                // The setter toggles rather than replaces: a flag already set is cleared,
                // otherwise it is added. With Point1|Point2 stored, setting Point1 leaves Point2,
                // and setting Point1 again gives Point1|Point2.
                if (drawStressSettings != value)
                {
                    // switching bits on and off in case more then one stresspoint is active
                    if (drawStressSettings.HasFlag(value))
                        drawStressSettings &= ~value;
                    else
                        drawStressSettings |= value;
                    OnPropertyChanged(nameof(DrawStressSettings));
                }
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Get a text height from scale.
        /// </summary>
        /// <param name="height">A text height.</param>
        /// <param name="byDevice">A value indicating whether the size of display resolution is used.</param>
        /// <returns>The text height.</returns>
        public static double GetTextHeight(double height, bool byDevice)
        {
            // Device based heights become negative, thousandths of the value (3 gives -0.003);
            // otherwise 3% of the value (3 gives 0.09).
            return byDevice ? -height / 1000 : height * 3.0 / 100.0;
        }

        /// <summary>
        /// Save the settings.
        /// </summary>
        public void Save()
        {
            // Saves every section returned by Items, the palette included when it is set.
            foreach (ISettingsData data in this.Items)
            {
                data.Save();
            }
        }

        private void PropertyChangedSendNext(object sender, PropertyChangedEventArgs e)
        {
            this.OnPropertyChanged(e.PropertyName);
        }

        #endregion
    }
}
