/*
 * Edits the colours of a palette through a list of named colour items. The constructor copies the
 * model's colours into the items in a fixed order. Commit copies them back by index and saves, and
 * the default command refills the items from the default palette without saving. The item order,
 * and so the indices in the constructor, Commit and GetDefaultSetting, must stay in step. The
 * SMember profile adds a thirteenth item for reinforcement.
 */
using SyneLin.Controls;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media;
using Telerik.Windows.Controls;
using ConModeler.ConnectionPlugIn;
using ConModeler.Properties;
using ConModeler.Settings;

namespace ConModeler.Main.View
{
    public class PaletteSettingVM
    {
        public enum PaletteProfile { Connection, SMember };

        private PaletteSettingData model;
        /// <summary>
        /// Decides whether the reinforcement item exists at index 12, which Commit and
        /// GetDefaultSetting check again.
        /// </summary>
        private PaletteProfile profile;

        public PaletteSettingVM(PaletteSettingData model, PaletteProfile profile)
        {
            this.model = model;
            this.profile = profile;

            // Positions 0 to 11 are fixed and mirrored by index in Commit and GetDefaultSetting.
            // The top background item is read from Background2 and the bottom one from
            // Background1.
            Items = new List<PaletteSettingItem>()
            {
                new PaletteSettingItem(Resource.Palette_Background_top, model.Background2),
                new PaletteSettingItem(Resource.Palette_Background_bottom, model.Background1),
                new PaletteSettingItem(Resource.Palette_Members, model.Members),
                new PaletteSettingItem(Resource.Palette_Plates, model.Plates),
                new PaletteSettingItem(Resource.Palette_Bolts, model.Bolts),
                new PaletteSettingItem(Resource.Palette_Welds, model.Welds),
                new PaletteSettingItem(Resource.Palette_Concrete, model.Concrete),
                new PaletteSettingItem(Resource.Palette_Timber, model.Timber),
                new PaletteSettingItem(Resource.Palette_Current, model.Current),
                new PaletteSettingItem(Resource.Palette_Support, model.Support),
                new PaletteSettingItem(Resource.Palette_Load, model.Load),
				new PaletteSettingItem(Resource.Palette_LeaderLine, model.LeaderLineText),
            };

            // The reinforcement item is only appended for SMember, so its index 12 exists only
            // under that profile.
            if (profile == PaletteProfile.SMember)
            {
                Items.Add(new PaletteSettingItem(Resource.Palette_Reinforcement, model.Reinforcement));
            }

            // Resetting to defaults changes only the items, so the change reaches the model only
            // after Commit.
            GetDefaultCommand = new DelegateCommand(x => GetDefaultSetting());
        }

        private DelegateCommand getDefaultCommand;
        public List<PaletteSettingItem> Items { get; set; }
        public PaletteSettingData Model
        {
            get
            {
                return this.model;
            }
        }
        #region Commands
        public DelegateCommand GetDefaultCommand
        {
            get 
            { 
                return getDefaultCommand; 
            }
            set 
            {
                if (getDefaultCommand != value) 
                { 
                    getDefaultCommand = value; 
                } 
            }
        }
        #endregion

        public void Commit()
        {
            if (model == null)
                return;

            // Each index writes back the model colour that filled the same position in the
            // constructor, for example Items[0] goes back to Background2.
            this.model.Background2 = Items[0].ItemColor;
            this.model.Background1 = Items[1].ItemColor;
            this.model.Members = Items[2].ItemColor;
            this.model.Plates = Items[3].ItemColor;
            this.model.Bolts = Items[4].ItemColor;
            this.model.Welds = Items[5].ItemColor;
            this.model.Concrete = Items[6].ItemColor;
            this.model.Timber = Items[7].ItemColor;
            this.model.Current = Items[8].ItemColor;
            this.model.Support = Items[9].ItemColor;
            this.model.Load = Items[10].ItemColor;
            this.model.LeaderLineText = Items[11].ItemColor;
            // The same profile test as the constructor guards Items[12], which does not exist
            // under the Connection profile.
            if (profile == PaletteProfile.SMember)
            {
                this.model.Reinforcement = Items[12].ItemColor;
            }

            // Saving happens only after every colour has been written into the model.
            PaletteSettingsDataManager.Save(this.model);
        }

        private void GetDefaultSetting()
        {
            // The default palette is read fresh each time, and only its colours are copied, not
            // the object itself.
            PaletteSettingData set = PaletteSettingsDataManager.Default();

            // The same index order as the constructor is used, so each row shows its default
            // colour.
            Items[0].ItemColor = set.Background2;
            Items[1].ItemColor = set.Background1;
            Items[2].ItemColor = set.Members;
            Items[3].ItemColor = set.Plates;
            Items[4].ItemColor = set.Bolts;
            Items[5].ItemColor = set.Welds;
            Items[6].ItemColor = set.Concrete;
            Items[7].ItemColor = set.Timber;
            Items[8].ItemColor = set.Current;
            Items[9].ItemColor = set.Support;
            Items[10].ItemColor = set.Load;
			Items[11].ItemColor = set.LeaderLineText;

            if (profile == PaletteProfile.SMember)
            {
                Items[12].ItemColor = set.Reinforcement;
            }
        }

        /// <summary>
        /// Holds one palette row and raises PropertyChanged so a bound view follows changes to its
        /// colour and open state.
        /// </summary>
        public class PaletteSettingItem : INotifyPropertyChanged
        {
            public PaletteSettingItem(string name, Color itemColor)
            {
                this.Name = name;
                this.itemColor = itemColor;

                OpenEditColorsCommand = new DelegateCommand(x => OpenEditColorsDialog());
            }

            private bool isOpen;
            public bool IsOpen
            {
                get
                {
                    return this.isOpen;
                }
                set
                {
                    // IsOpen raises a notification only when the value changes.
                    if (this.isOpen != value)
                    {
                        this.isOpen = value;
                        OnPropertyChanged("IsOpen");
                    }
                }
            }

            public string Name { get; set; }

            private Color itemColor;
            public Color ItemColor
            {
                get
                {
                    return this.itemColor;
                }
                set
                {
                    // ItemColor raises a notification on every set, even when the colour is the
                    // same.
                    this.itemColor = value;
                    OnPropertyChanged("ItemColor");
                }
            }

            private DelegateCommand openEditColorsCommand;
            public DelegateCommand OpenEditColorsCommand
            {
                get
                {
                    return openEditColorsCommand;
                }

                set
                {
                    if (openEditColorsCommand != value)
                    {
                        openEditColorsCommand = value;
                        OnPropertyChanged("OpenEditColorsCommand");
                    }
                }
            }

            private void OpenEditColorsDialog()
            {
                // A modal window holds a colour editor that starts from the item's current colour.
                SimpleWindow win = new SimpleWindow();
                win.Header = Resource.MoreColor;

                RadColorEditor editor = new RadColorEditor();
                editor.SelectedColor = this.ItemColor;
                
                win.Content = editor;
                win.Width = 400;
                win.ShowDialog();
                // Only an accepted dialog changes the colour; closing or cancelling keeps the old
                // one.
                if (win.DialogResult == true)
                {
                    this.ItemColor = editor.SelectedColor;
                }
            }

            public event PropertyChangedEventHandler PropertyChanged;
            protected void OnPropertyChanged(string name)
            {
                // The handler is copied to a local so that the null check and the call see the
                // same delegate, even if a subscriber is removed in between.
                var handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(name));
                }
            }
        }

        
    }
}
