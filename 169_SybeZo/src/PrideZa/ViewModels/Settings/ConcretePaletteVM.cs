/*
 * Exposes a concrete palette's nine colors as editable PaletteSettingItem entries and moves colors
 * between those items and a PaletteSettingData model. The constructor copies the model's colors
 * into Items in a fixed order. Commit writes the items back into the model by position and then
 * passes the model to ComponentInfo.NavigateRegistry. The default command overwrites only the
 * items, using a PaletteSettingData obtained from PageStack.NavigateRegistry. Items and model are
 * matched purely by list position, so all three places that list the colors must keep the same
 * order.
 */
namespace PrideZa.ViewModels.Settings
{
    using System.Collections.Generic;
    using Telerik.Windows.Controls;
    using SybeZo;
    using SyneLin.DRDesignPresenter;

    public class ConcretePaletteVM
    {
        private PaletteSettingData model;

        private DelegateCommand getDefaultCommand;

        public ConcretePaletteVM(PaletteSettingData model)
        {
            this.model = model;
            // The order fixes each color's index: FinalColor1 to FinalColor4 at 0 to 3, PointColor
            // 4, FailedColor 5, WarningColor 6, ConnectableColor 7, NotConnectableColor 8.
            Items = new List<PrideZa.ViewModels.Settings.PaletteSettingItem>();
            Items.Add(new PaletteSettingItem(PrideZa.ConnectionPresenter.Controls.OptionsWindow.ResourseKeys.FinalColor1, model.FinalColor1));
            Items.Add(new PaletteSettingItem(PrideZa.ConnectionPresenter.Controls.OptionsWindow.ResourseKeys.FinalColor2, model.FinalColor2));
            Items.Add(new PaletteSettingItem(PrideZa.ConnectionPresenter.Controls.OptionsWindow.ResourseKeys.FinalColor3, model.FinalColor3));
            Items.Add(new PaletteSettingItem(PrideZa.ConnectionPresenter.Controls.OptionsWindow.ResourseKeys.FinalColor4, model.FinalColor4));
            Items.Add(new PaletteSettingItem(PrideZa.ConnectionPresenter.Controls.OptionsWindow.ResourseKeys.PointColor, model.PointColor));
            Items.Add(new PaletteSettingItem(PrideZa.ConnectionPresenter.Controls.OptionsWindow.ResourseKeys.FailedColor, model.FailedColor));
            Items.Add(new PaletteSettingItem(PrideZa.ConnectionPresenter.Controls.OptionsWindow.ResourseKeys.WarningColor, model.WarningColor));
            Items.Add(new PaletteSettingItem(PrideZa.ConnectionPresenter.Controls.OptionsWindow.ResourseKeys.ConnectableColor, model.ConnectableColor));
            Items.Add(new PaletteSettingItem(PrideZa.ConnectionPresenter.Controls.OptionsWindow.ResourseKeys.NotConnectableColor, model.NotConnectableColor));
            // The command parameter is ignored, and executing the command changes only the items;
            // the model keeps its old colors until Commit runs.
            GetDefaultCommand = new DelegateCommand(x => GetDefaultSetting());
        }

        /// <summary>
        /// The list is publicly settable, but Commit and GetDefaultSetting index 0 to 8 directly. A
        /// replacement list with fewer than nine entries makes them throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public List<PaletteSettingItem> Items { get; set; }

        public PaletteSettingData Model
        {
            get { return model; }
        }

        public DelegateCommand GetDefaultCommand
        {
            get
            {
                return getDefaultCommand;
            }
            set
            {
                // Setting the same instance again is skipped, and no change notification is raised
                // in either case.
                if (getDefaultCommand != value)
                {
                    getDefaultCommand = value;
                }
            }
        }

        public void Commit()
        {
            if (model == null)
            {
                return;
            }

            // Values are written back by position, so the color held by Items[4] becomes
            // model.PointColor.
            model.FinalColor1 = Items[0].ItemColor;
            model.FinalColor2 = Items[1].ItemColor;
            model.FinalColor3 = Items[2].ItemColor;
            model.FinalColor4 = Items[3].ItemColor;
            model.PointColor = Items[4].ItemColor;
            model.FailedColor = Items[5].ItemColor;
            model.WarningColor = Items[6].ItemColor;
            model.ConnectableColor = Items[7].ItemColor;
            model.NotConnectableColor = Items[8].ItemColor;
            ComponentInfo.NavigateRegistry(model);
        }

        private void GetDefaultSetting()
        {
            // Each default is assigned through the ItemColor setter, so every item runs its setter
            // logic once.
            PaletteSettingData obj = PageStack.NavigateRegistry();
            Items[0].ItemColor = obj.FinalColor1;
            Items[1].ItemColor = obj.FinalColor2;
            Items[2].ItemColor = obj.FinalColor3;
            Items[3].ItemColor = obj.FinalColor4;
            Items[4].ItemColor = obj.PointColor;
            Items[5].ItemColor = obj.FailedColor;
            Items[6].ItemColor = obj.WarningColor;
            Items[7].ItemColor = obj.ConnectableColor;
            Items[8].ItemColor = obj.NotConnectableColor;
        }
    }
}
