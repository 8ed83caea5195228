/*
 * Wraps a PaletteSettingData in nine editable PaletteSettingItem entries, each pairing a resource
 * label with one model value. Edits stay in the items until Commit writes them back by position
 * and notifies. GetDefaultCommand reloads the items from newly created default settings and leaves
 * the model as it is. The constructor, Commit and GetDefaultSetting all depend on the same index
 * order of Items.
 */
using SyneLin.DRDesignPresenter;
using System.Collections.Generic;
using Telerik.Windows.Controls;
using ValroTra.Properties;

namespace PrideZa.ViewModels.Settings
{
	public class ConcretePaletteVM
	{
		/// <summary>
		/// Positions 0 to 8 are fixed by the constructor, and Commit and GetDefaultSetting address
		/// entries by index, so any reorder or insert must change all three methods together.
		/// </summary>
		public List<PaletteSettingItem> Items
		{
			get;
			set;
		}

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
				// Assigns only when a different command instance is given.
				if (this.getDefaultCommand != value)
				{
					this.getDefaultCommand = value;
				}
			}
		}

		public ConcretePaletteVM(PaletteSettingData model)
		{
			this.model = model;

			// The order here defines the index mapping. For example, index 3 holds NegativeRed and
			// index 8 holds CheckOffBrogThistleVioletRed.
			List<PaletteSettingItem> items = new List<PaletteSettingItem>();
			items.Add(new PaletteSettingItem(Resources.ConcreteNode, model.ConcreteNodeCheckAndMaterialColorGipsum));
			items.Add(new PaletteSettingItem(Resources.Stiffener, model.StiffenerGobo));
			items.Add(new PaletteSettingItem(Resources.Haunch, model.HaunchLemonChiffon));
			items.Add(new PaletteSettingItem(Resources.Negative, model.NegativeRed));
			items.Add(new PaletteSettingItem(Resources.GeometryError, model.GeometryErrorRed));
			items.Add(new PaletteSettingItem(Resources.Error, model.ErrorRed));
			items.Add(new PaletteSettingItem(Resources.New, model.NewBlue));
			items.Add(new PaletteSettingItem(Resources.Deleted, model.DeletedPaleVioletRed));
			items.Add(new PaletteSettingItem(Resources.CheckOff, model.CheckOffBrogThistleVioletRed));
			this.Items = items;

			// The command ignores its parameter and only resets the items. The model changes only
			// after a later Commit.
			this.GetDefaultCommand = new DelegateCommand((x) =>
			{
				this.GetDefaultSetting(); return;
			});
		}

		public void Commit()
		{
			if (this.model == null)
			{
				return;
			}

			// Each item's GetData goes back to the model property it was built from, by index.
			this.model.ConcreteNodeCheckAndMaterialColorGipsum = this.Items[0].GetData();
			this.model.StiffenerGobo = this.Items[1].GetData();
			this.model.HaunchLemonChiffon = this.Items[2].GetData();
			this.model.NegativeRed = this.Items[3].GetData();
			this.model.GeometryErrorRed = this.Items[4].GetData();
			this.model.ErrorRed = this.Items[5].GetData();
			this.model.NewBlue = this.Items[6].GetData();
			this.model.DeletedPaleVioletRed = this.Items[7].GetData();
			this.model.CheckOffBrogThistleVioletRed = this.Items[8].GetData();
			// Called once, after all nine values are set, so listeners see a complete palette.
			this.model.NotifyChanged();
		}

		private void GetDefaultSetting()
		{
			// Defaults come from a new settings object, and only the item values are overwritten.
			PaletteSettingData defaultSettings = EraSettings.CreateDefaultSettings();
			this.Items[0].SetData(defaultSettings.ConcreteNodeCheckAndMaterialColorGipsum);
			this.Items[1].SetData(defaultSettings.StiffenerGobo);
			this.Items[2].SetData(defaultSettings.HaunchLemonChiffon);
			this.Items[3].SetData(defaultSettings.NegativeRed);
			this.Items[4].SetData(defaultSettings.GeometryErrorRed);
			this.Items[5].SetData(defaultSettings.ErrorRed);
			this.Items[6].SetData(defaultSettings.NewBlue);
			this.Items[7].SetData(defaultSettings.DeletedPaleVioletRed);
			this.Items[8].SetData(defaultSettings.CheckOffBrogThistleVioletRed);
		}

		private PaletteSettingData model;

		private DelegateCommand getDefaultCommand;
	}
}
