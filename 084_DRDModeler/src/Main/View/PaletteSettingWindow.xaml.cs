/*
 * PaletteSettingVM turns a PaletteSettingData model into ten named color entries in a fixed order,
 * converting each stored color to a WPF media color. Each entry's command opens a modal color
 * editor, and the chosen color is kept only when the dialog returns a true result. Commit copies
 * the entry colors back into the model by position and persists them with WriteSetting.
 * GetDefaultCommand refills the entries from Proxy.GetDefaultPaletteSetting, and the model stays
 * unchanged until Commit is called.
 */
using DRDModeler.DRDPlugIn;
using SyneLin.Controls;
using SyneLin.DRDesignPresenter;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace DRDModeler.Main.View
{
    public class PaletteSettingVM
    {
        public class PaletteSettingItem : INotifyPropertyChanged
        {
            System.Windows.Media.Color itemColor;
            bool isOpen;
            Telerik.Windows.Controls.DelegateCommand openEditColorsCommand;

            public PaletteSettingItem(string name, System.Windows.Media.Color itemColor)
            {
                Name = name;
                this.itemColor = itemColor;
                // The command ignores its parameter and opens the color dialog on every execute.
                OpenEditColorsCommand = new Telerik.Windows.Controls.DelegateCommand(x =>
                    OpenEditColorsDialog());
            }

            public bool IsOpen
            {
                get
                {
                    return isOpen;
                }
                set
                {
                    // Notification is raised only on a real change, so setting the same value
                    // again does not trigger bound views.
                    if (isOpen != value)
                    {
                        isOpen = value;
                        OnPropertyChanged("IsOpen");
                    }
                }
            }            

            public string Name { get; set; }

            public System.Windows.Media.Color ItemColor {
                get
                {
                    return itemColor;
                }
                set
                {
                    // Unlike IsOpen, this setter raises PropertyChanged on every assignment, even
                    // when the color is the same, which refreshes bound views after
                    // GetDefaultSetting or the dialog.
                    itemColor = value;
                    OnPropertyChanged("ItemColor");
                }
            }
            public Telerik.Windows.Controls.DelegateCommand OpenEditColorsCommand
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

            /// <summary>
            /// The editor starts on the entry's current color, and the dialog is owned by the main
            /// window so it stays in front of it. On cancel or close, the entry keeps its old
            /// color.
            /// </summary>
            private void OpenEditColorsDialog()
            {
                var win = new SimpleWindow();
                win.Owner = Application.Current.MainWindow;

                Telerik.Windows.Controls.RadColorEditor colorSelector = new Telerik.Windows.Controls.RadColorEditor();
                colorSelector.SelectedColor = this.ItemColor;
                win.Content = colorSelector;
                win.Width = 400;
                bool? res = win.ShowDialog();

                if (res.IsTrue())
                {
                    this.ItemColor = colorSelector.SelectedColor;
                }
            }

            public event PropertyChangedEventHandler PropertyChanged;
            protected void OnPropertyChanged(string name)
            {
                // Copying the event to a local makes the null check and the call use the same
                // delegate, even if a subscriber detaches in between.
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(name));
                }
            }
        }

        private PaletteSettingData model { get; set; }

        /// <summary>
        /// The order of Items sets the indices that Commit and GetDefaultSetting use: for example,
        /// "Tank" is index 4 and maps to TankC in both. Adding, removing or reordering an entry
        /// means changing all three places together. The constructor reads the model's colors, so a
        /// null model fails here.
        /// </summary>
        public PaletteSettingVM(PaletteSettingData model)
        {
            this.model = model;
            this.Items = new List<PaletteSettingItem>();
            this.Items.Add(new PaletteSettingItem("Start", model.StartC.ToMediaColor()));
            this.Items.Add(new PaletteSettingItem("End", model.EndC.ToMediaColor()));
            this.Items.Add(new PaletteSettingItem("SubDiagram", model.SubDiagramC.ToMediaColor()));
            this.Items.Add(new PaletteSettingItem("Fork/Join", model.ForkJoinC.ToMediaColor()));
            this.Items.Add(new PaletteSettingItem("Tank", model.TankC.ToMediaColor()));
            this.Items.Add(new PaletteSettingItem("Activity", model.ActivityC.ToMediaColor()));
            this.Items.Add(new PaletteSettingItem("Flow", model.FlowC.ToMediaColor()));
            this.Items.Add(new PaletteSettingItem("Note", model.NoteC.ToMediaColor()));
            this.Items.Add(new PaletteSettingItem("Input/Output", model.InOutC.ToMediaColor()));
            this.Items.Add(new PaletteSettingItem("Connection", model.ConnectionC.ToMediaColor()));
            this.GetDefaultCommand = new Telerik.Windows.Controls.DelegateCommand(x =>
                GetDefaultSetting());
        }

        public List<PaletteSettingItem> Items { get; set; }

        public PaletteSettingData Model { get { return model; } }

        public Telerik.Windows.Controls.DelegateCommand GetDefaultCommand { get; set; }

        /// <summary>
        /// Commit writes nothing when there is no model. Otherwise it maps Items[0] through
        /// Items[9] onto the model's colors and then persists them. It expects Items to still hold
        /// at least ten entries in the constructor's order, because the list has a public setter.
        /// </summary>
        public void Commit()
        {
            if (model == null) return;

            model.StartC = this.Items[0].ItemColor.ToWsColor();
            model.EndC = this.Items[1].ItemColor.ToWsColor();
            model.SubDiagramC = this.Items[2].ItemColor.ToWsColor();
            model.ForkJoinC = this.Items[3].ItemColor.ToWsColor();
            model.TankC = this.Items[4].ItemColor.ToWsColor();
            model.ActivityC = this.Items[5].ItemColor.ToWsColor();
            model.FlowC = this.Items[6].ItemColor.ToWsColor();
            model.NoteC = this.Items[7].ItemColor.ToWsColor();
            model.InOutC = this.Items[8].ItemColor.ToWsColor();
            model.ConnectionC = this.Items[9].ItemColor.ToWsColor();
            model.WriteSetting();
        }

        /// <summary>
        /// Only the entries change here, so the defaults are shown but not saved. The model and the
        /// stored setting get them only if Commit runs afterwards. Each assignment raises ItemColor
        /// notification for its entry.
        /// </summary>
        private void GetDefaultSetting()
        {
            PaletteSettingData defaultSetting = Proxy.GetDefaultPaletteSetting();

            this.Items[0].ItemColor = defaultSetting.StartC.ToMediaColor();
            this.Items[1].ItemColor = defaultSetting.EndC.ToMediaColor();
            this.Items[2].ItemColor = defaultSetting.SubDiagramC.ToMediaColor();
            this.Items[3].ItemColor = defaultSetting.ForkJoinC.ToMediaColor();
            this.Items[4].ItemColor = defaultSetting.TankC.ToMediaColor();
            this.Items[5].ItemColor = defaultSetting.ActivityC.ToMediaColor();
            this.Items[6].ItemColor = defaultSetting.FlowC.ToMediaColor();
            this.Items[7].ItemColor = defaultSetting.NoteC.ToMediaColor();
            this.Items[8].ItemColor = defaultSetting.InOutC.ToMediaColor();
            this.Items[9].ItemColor = defaultSetting.ConnectionC.ToMediaColor();
        }
    }
}
