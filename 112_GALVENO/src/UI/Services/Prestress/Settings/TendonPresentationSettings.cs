/*
 * Holds three tendon pens (normal, element selected, span selected) and copies them to and from
 * the static TendonPresentationSettings.Default store in the Properties namespace. Reload and
 * Reset act on the store first and then pull its values into the fields through LoadFromSettings.
 * Save and SaveAs push the fields into the store first through SaveToSettings and then persist or
 * export it. Load imports a file into the store and then pulls from it. The constructor leaves all
 * pens null, so until values are loaded the getters create default pens on demand.
 */
using GALVENO.UI.Common;
using GALVENO.UI.Services.Prestress.Properties;
using System.Configuration;

namespace GALVENO.UI.Services.Prestress.Settings
{
    /// <summary>
    /// Class for a tendon settings.
    /// </summary>
    public class TendonPresentationSettings : CI.Common.SettingsDataBase
    {
        /// <summary>
        /// A default constructor.
        /// </summary>
        public TendonPresentationSettings()
        {
        }

        #region Properties

        /// <summary>
        /// Gets or sets a pen for a tendon presentation.
        /// </summary>
        public PenPresentation Pen
        {
            get
            {
                // The pen is created lazily on first read, so the getter does not return null. A
                // null stored value that was loaded from settings is also replaced here.
                if (this.pen == null)
                {
                    this.pen = new PenPresentation();
                }
                return this.pen;
            }
            set
            {
                if (this.pen != value)
                {
                    this.pen = value;
                    NotifyPropertyChanged(nameof(this.Pen));
                }
            }
        }

        /// <summary>
        /// Gets or sets a pen for a tendon presentation, if element is selected.
        /// </summary>
        public PenPresentation ActivePen
        {
            get
            {
                if (this.activePen == null)
                {
                    this.activePen = new PenPresentation();
                }
                return this.activePen;
            }
            set
            {
                if (this.activePen != value)
                {
                    this.activePen = value;
                    NotifyPropertyChanged(nameof(this.ActivePen));
                }
            }
        }

        /// <summary>
        /// Gets or sets a pen for a tendon presentation, if span is selected.
        /// </summary>
        public PenPresentation ActiveSpanPen
        {
            get
            {
                if (this.activeSpanPen == null)
                {
                    this.activeSpanPen = new PenPresentation();
                }
                return this.activeSpanPen;
            }
            set
            {
                if (this.activeSpanPen != value)
                {
                    this.activeSpanPen = value;
                    NotifyPropertyChanged(nameof(this.ActiveSpanPen));
                }
            }
        }

        #endregion

        #region Public Methods

        public override void Reload()
        {
            // ApplicationSettingsBase.Reload re-reads the persisted values into the store before
            // they are copied into the fields.
            GALVENO.UI.Services.Prestress.Properties.TendonPresentationSettings.Default.Reload();
            this.LoadFromSettings();
        }

        public override void Reset()
        {
            // The store is restored to its default values first, so the fields then receive those
            // defaults.
            GALVENO.UI.Services.Prestress.Properties.TendonPresentationSettings.Default.Reset();
            this.LoadFromSettings();
        }

        public override void Save()
        {
            // The order matters here. The fields are copied into the store before persisting,
            // otherwise Save would write the old store values and the edits would be lost.
            this.SaveToSettings();
            GALVENO.UI.Services.Prestress.Properties.TendonPresentationSettings.Default.Save();
        }

        public override void SaveAs(string filename)
        {
            // The same ordering applies as in Save, so the exported file contains the current
            // field values and not stale store values.
            this.SaveToSettings();

            ApplicationSettingsBase applicationSettingsBase = GALVENO.UI.Services.Prestress.Properties.TendonPresentationSettings.Default;
            Export(applicationSettingsBase, filename);
        }

        public override void Load(string filename)
        {
            ApplicationSettingsBase applicationSettingsBase = GALVENO.UI.Services.Prestress.Properties.TendonPresentationSettings.Default;
            // The import writes into the store, so LoadFromSettings must follow to bring the
            // imported pens into the fields.
            Import(applicationSettingsBase, filename);

            this.LoadFromSettings();
        }

        protected override void LoadFromSettings()
        {
            // The fields are assigned directly, which bypasses the setters and their individual
            // notifications. A single notification follows instead.
            this.pen = GALVENO.UI.Services.Prestress.Properties.TendonPresentationSettings.Default.Pen;
            this.activePen = GALVENO.UI.Services.Prestress.Properties.TendonPresentationSettings.Default.ActivePen;
            this.activeSpanPen = GALVENO.UI.Services.Prestress.Properties.TendonPresentationSettings.Default.ActiveSpanPen;
            // A null property name is the usual INotifyPropertyChanged signal that every property
            // may have changed, so bindings refresh all three pens.
            this.NotifyPropertyChanged(null);
        }

        protected override void SaveToSettings()
        {
            // The fields are written rather than the properties. A pen that was never read or
            // loaded is still null and is stored as null.
            GALVENO.UI.Services.Prestress.Properties.TendonPresentationSettings.Default.Pen = this.pen;
            GALVENO.UI.Services.Prestress.Properties.TendonPresentationSettings.Default.ActivePen = this.activePen;
            GALVENO.UI.Services.Prestress.Properties.TendonPresentationSettings.Default.ActiveSpanPen = this.activeSpanPen;
        }

        #endregion

        #region Fields

        private PenPresentation activePen;

        private PenPresentation activeSpanPen;

        private PenPresentation pen;

        #endregion
    }
}
