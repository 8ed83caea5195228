/*
 * Settings view model that exposes a steel palette as ten named PaletteSettingItem groups built
 * from a PaletteSettingData model. Items holds the groups in a fixed order: members, plates,
 * welds, bolts, anchors, stiffeners, openings, cuts, concrete blocks, grouts. Commit and
 * GetDefaultSetting both address the groups by position in that order, so the constructor's list
 * and the indexes used there must stay aligned. Commit copies each group back into the model and
 * saves it; GetDefaultCommand passes the default palette's lists to the groups.
 */
using System.Collections.Generic;
using System.Linq;
using ConModeler.ConnectionPlugIn;
using Telerik.Windows.Controls;

namespace PrideZa.ViewModels.Settings
{
    public class SteelPaletteVM
    {
        private PaletteSettingData model;

        private DelegateCommand getDefaultCommand;

        public SteelPaletteVM(PaletteSettingData model)
        {
            this.model = model;
            // Position in this list is the only link between a group and its model property;
            // reordering or inserting here shifts every index in Commit and GetDefaultSetting.
            this.Items = new List<PaletteSettingItem>
            {
                new PaletteSettingItem(StringRes.SteelPalette_Members, model.Members),
                new PaletteSettingItem(StringRes.SteelPalette_Plates, model.Plates),
                new PaletteSettingItem(StringRes.SteelPalette_Welds, model.Welds),
                new PaletteSettingItem(StringRes.SteelPalette_Bolts, model.Bolts),
                new PaletteSettingItem(StringRes.SteelPalette_Anchors, model.Anchors),
                new PaletteSettingItem(StringRes.SteelPalette_Stiffeners, model.Stiffeners),
                new PaletteSettingItem(StringRes.SteelPalette_Openings, model.Openings),
                new PaletteSettingItem(StringRes.SteelPalette_Cuts, model.Cuts),
                new PaletteSettingItem(StringRes.SteelPalette_ConcreteBlocks, model.ConcreteBlocks),
                new PaletteSettingItem(StringRes.SteelPalette_Grouts, model.Grouts)
            };
            // The command parameter is ignored; every invocation loads the same default palette.
            this.GetDefaultCommand = new DelegateCommand(x => this.GetDefaultSetting());
        }

        public List<PaletteSettingItem> Items { get; set; }

        public PaletteSettingData Model
        {
            get
            {
                return this.model;
            }
        }

        public DelegateCommand GetDefaultCommand
        {
            get
            {
                return this.getDefaultCommand;
            }
            set
            {
                // Assignment happens only for a different reference, and no change notification is
                // raised.
                if (this.getDefaultCommand != value)
                {
                    this.getDefaultCommand = value;
                }
            }
        }

        public void Commit()
        {
            // With no model, nothing is copied or saved.
            if (this.model == null)
            {
                return;
            }
            // ToList gives the model new list instances holding the current group contents.
            this.model.Members = this.Items[0].Items.ToList();
            this.model.Plates = this.Items[1].Items.ToList();
            this.model.Welds = this.Items[2].Items.ToList();
            this.model.Bolts = this.Items[3].Items.ToList();
            this.model.Anchors = this.Items[4].Items.ToList();
            this.model.Stiffeners = this.Items[5].Items.ToList();
            this.model.Openings = this.Items[6].Items.ToList();
            this.model.Cuts = this.Items[7].Items.ToList();
            this.model.ConcreteBlocks = this.Items[8].Items.ToList();
            this.model.Grouts = this.Items[9].Items.ToList();
            // Saving happens only after all ten lists have been written back.
            PaletteSettings.Save(this.model);
        }

        /// <summary>
        /// Neither the model nor the saved settings are written here; defaults reach
        /// PaletteSettings.Save only through a later Commit, which reads the groups back from
        /// Items.
        /// </summary>
        private void GetDefaultSetting()
        {
            PaletteSettingData paletteSettingData = PaletteSettings.GetDefault();
            PaletteSettingItem.CopyValues(this.Items[0].Items, paletteSettingData.Members);
            PaletteSettingItem.CopyValues(this.Items[1].Items, paletteSettingData.Plates);
            PaletteSettingItem.CopyValues(this.Items[2].Items, paletteSettingData.Welds);
            PaletteSettingItem.CopyValues(this.Items[3].Items, paletteSettingData.Bolts);
            PaletteSettingItem.CopyValues(this.Items[4].Items, paletteSettingData.Anchors);
            PaletteSettingItem.CopyValues(this.Items[5].Items, paletteSettingData.Stiffeners);
            PaletteSettingItem.CopyValues(this.Items[6].Items, paletteSettingData.Openings);
            PaletteSettingItem.CopyValues(this.Items[7].Items, paletteSettingData.Cuts);
            PaletteSettingItem.CopyValues(this.Items[8].Items, paletteSettingData.ConcreteBlocks);
            PaletteSettingItem.CopyValues(this.Items[9].Items, paletteSettingData.Grouts);
        }
    }
}
