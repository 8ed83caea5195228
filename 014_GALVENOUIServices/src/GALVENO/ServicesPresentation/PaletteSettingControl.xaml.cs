/*
 * Lets the user edit a palette setting by binding the view to a clone of the supplied object, so
 * edits change only the copy until Commit copies each palette item back into the original by
 * index. Setting the model replaces both the original and the clone. This happens directly,
 * through the palette constructor, or through OnModelChanged. Reset, Save and Load act on the
 * clone through ISettingsData, and Cancel does nothing, so discarded edits just stay on the clone.
 */
using System;
using System.Windows;
using CI.Common;
using GALVENO.Services.Setup;
using GALVENO.ServiceTypes;
using GALVENO.UI.Common;
using GALVENO.UI.Services;


using Unity;

namespace GALVENO.ServicesPresentation
{
    /// <summary>
    /// Interaction logic for PaletteSettingControl.xaml
    /// </summary>
    public partial class PaletteSettingControl : SettingsPagePresenter, IObjectPresenter
    {
        /// <summary>
        /// Holds the original model item that PresentedModelItem returns; its palette items are
        /// overwritten only in Commit.
        /// </summary>
        object paletteSetting = null;
        object presentedInstance = null;

        [InjectionConstructor]
        public PaletteSettingControl()
        {
            InitializeComponent();
        } // Constructor

        public PaletteSettingControl(IPaletteSettingItems palette)
        {
            InitializeComponent();
            PresentedModelItem = palette;
        } // Constructor


        public object PresentedModelItem
        {
            get { return paletteSetting; }
            set
            {
                // A null value, or one that does not implement ICloneable, throws here before
                // either field is changed.
                this.presentedInstance = ((ICloneable)value).Clone();
                this.paletteSetting = value;

                //this should always be set from the caller.
                //On initialisation is the right place to do it.
                this.DataContext = presentedInstance;
            }
        }


        public object PresentedInstance
        {
            get { return this.presentedInstance; }
        }


        public bool WorkWithClone
        {
            get { return false; }
        }


        public override bool Commit()
        {
            IPaletteSettingItems source = ((IPaletteSettingItems)this.presentedInstance);
            IPaletteSettingItems target = ((IPaletteSettingItems)this.paletteSetting);

            int nItems = source.PaletteItems.Count;
            // The loop runs over the clone's item count, so the original needs at least as many
            // items: with 4 items in the clone and 3 in the original, index 3 throws.
            for (int idx = 0; idx < nItems; idx++)
			{
                IPaletteItem sourceItem = source.PaletteItems[idx];
                target.PaletteItems[idx].Copy(sourceItem);
            }

            return true;
        }

        public override void Cancel()
        {

        }

        protected override void OnModelChanged(object oldValue, object newValue)
        {
            base.OnModelChanged(oldValue, newValue);
            this.PresentedModelItem = newValue;
        }

        public override void Reset()
        {
            //Next line is the simplest way to reconstruct the settings to a clean up state.
            (this.PresentedInstance as ISettingsData).Reset();
        }

        /// <summary>
        /// Writes the clone, so edits not yet committed are included in the saved file.
        /// </summary>
        public override void Save()
        {
            string fileName = FileDialogHelper.SaveFile(GALVENO.UI.Services.Properties.Resources.SettingsXmlFileFilter, GALVENO.UI.Services.Properties.Resources.SettingsXmlFileTitle, "");
            if (fileName != null)
            {
                (this.PresentedInstance as ISettingsData).SaveAs(fileName);
            }
        }

        /// <summary>
        /// Loads into the clone, so the loaded values reach the original only after Commit.
        /// </summary>
        public override void Load()
        {
            string fileName = FileDialogHelper.OpenFile(GALVENO.UI.Services.Properties.Resources.SettingsXmlFileFilter, GALVENO.UI.Services.Properties.Resources.SettingsXmlFileTitle);
            if (fileName != null)
            {
                (this.PresentedInstance as ISettingsData).Load(fileName);
            }
        }

        private void ObjectViewModelControlBase_Loaded(object sender, RoutedEventArgs e)
        {
        }
    } // class
} // Namespace
