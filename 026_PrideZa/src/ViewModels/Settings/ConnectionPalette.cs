/*
 * Edits the ten colors of a connection palette. PaletteSettingItem holds one named color with
 * change notification and a command that opens a modal color editor for it. SteelPaletteVM builds
 * its items from a PaletteSettingData model in a fixed order. Commit copies the item colors back
 * onto the model by position 0 to 9. GetDefaultSetting fills the items from the default data by
 * the same positions, and edits and resets reach the model only through Commit.
 */
using Telerik.Windows.Controls;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using SyneLin.Controls;
using System.ComponentModel;

namespace PrideZa.ViewModels.Settings
{
	public class PaletteSettingItem : INotifyPropertyChanged
	{
		private Color itemColor;

		/// <summary>
		/// Raises IsOpen only on an actual change, whereas ItemColor notifies on every assignment.
		/// </summary>
		private bool isOpen;

		private DelegateCommand openEditColorsCommand;

		public bool IsOpen
		{
			get
			{
				return this.isOpen;
			}
			set
			{
				if (this.isOpen != value)
				{
					this.isOpen = value;
					this.OnPropertyChanged("IsOpen");
				}
			}
		}

		public string Name { get; set; }

		public Color ItemColor
		{
			get
			{
				return this.itemColor;
			}
			set
			{
				this.itemColor = value;
				// Notifies even when the same color is assigned, so a reset to defaults always
				// refreshes the bound view.
				this.OnPropertyChanged("ItemColor");
			}
		}

		public DelegateCommand OpenEditColorsCommand
		{
			get
			{
				return this.openEditColorsCommand;
			}
			set
			{
				if (this.openEditColorsCommand != value)
				{
					this.openEditColorsCommand = value;
					this.OnPropertyChanged("OpenEditColorsCommand");
				}
			}
		}

		public PaletteSettingItem(string name, Color itemColor)
		{
			this.Name = name;
			// Sets the field directly, so no PropertyChanged is raised during construction.
			this.itemColor = itemColor;
			this.OpenEditColorsCommand = new DelegateCommand(delegate(object x)
			{
				this.OpenEditColorsDialog();
			});
		}

		private void OpenEditColorsDialog()
		{
			// The editor opens on the current color at a fixed width of 400, with the height
			// fitted to the content.
			SimpleWindow simpleWindow = new SimpleWindow();
			simpleWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
			RadColorEditor radColorEditor = new RadColorEditor();
			radColorEditor.Color = this.ItemColor;
			simpleWindow.Content = radColorEditor;
			simpleWindow.Width = 400.0;
			simpleWindow.SizeToContent = SizeToContent.Height;
			bool? flag = simpleWindow.ShowDialog();
			// ShowDialog returns a nullable bool, and both null and false count as a cancel that
			// leaves the color unchanged.
			if (flag.HasValue && flag.GetValueOrDefault())
			{
				this.ItemColor = radColorEditor.Color;
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string name)
		{
			// Copying the handler to a local first keeps the null check and the call on the same
			// delegate if the last subscriber detaches in between.
			PropertyChangedEventHandler propertyChangedEventHandler = this.PropertyChanged;
			if (propertyChangedEventHandler != null)
			{
				propertyChangedEventHandler(this, new PropertyChangedEventArgs(name));
			}
		}
	}

	public class SteelPaletteVM
	{
		private ConModeler.ConnectionPlugIn.PaletteSettingData model;

		private DelegateCommand getDefaultCommand;

		public SteelPaletteVM(ConModeler.ConnectionPlugIn.PaletteSettingData model)
		{
			this.model = model;
			// The position of each entry is the contract that Commit and GetDefaultSetting index
			// by. For example, index 2 is Bolts and maps to ColorBolts, so reordering or inserting
			// an entry here needs the same change in both methods.
			this.Items = new List<PaletteSettingItem>
			{
				new PaletteSettingItem("General Joints", this.model.ColorGeneral),
				new PaletteSettingItem("Welds depend on primary members", this.model.ColorWeldPrim),
				new PaletteSettingItem("Bolts", this.model.ColorBolts),
				new PaletteSettingItem("Member in interaction", this.model.ColorMemberInic),
				new PaletteSettingItem("Member in precise check", this.model.ColorMemberSec),
				new PaletteSettingItem("Foundations", this.model.ColorFoundation),
				new PaletteSettingItem("Selection color", this.model.ColorSelValue),
				new PaletteSettingItem("Welds depend on subsidiary members", this.model.ColorWeldSec),
				new PaletteSettingItem("Loadbearing Members", this.model.ColorMemberPin),
				new PaletteSettingItem("Joints with warning", this.model.ColorWarning)
			};
			this.GetDefaultCommand = new DelegateCommand(delegate(object x)
			{
				this.GetDefaultSetting();
			});
		}

		/// <summary>
		/// Edits made in Items stay out of the model until this runs. Each line builds a fresh
		/// array from the list, and Items has a public setter, so a replacement list with fewer
		/// than ten entries throws IndexOutOfRangeException.
		/// </summary>
		public void Commit()
		{
			if (this.model == null)
			{
				return;
			}
			this.model.ColorGeneral = this.Items.ToArray()[0].ItemColor;
			this.model.ColorWeldPrim = this.Items.ToArray()[1].ItemColor;
			this.model.ColorBolts = this.Items.ToArray()[2].ItemColor;
			this.model.ColorMemberInic = this.Items.ToArray()[3].ItemColor;
			this.model.ColorMemberSec = this.Items.ToArray()[4].ItemColor;
			this.model.ColorFoundation = this.Items.ToArray()[5].ItemColor;
			this.model.ColorSelValue = this.Items.ToArray()[6].ItemColor;
			this.model.ColorWeldSec = this.Items.ToArray()[7].ItemColor;
			this.model.ColorMemberPin = this.Items.ToArray()[8].ItemColor;
			this.model.ColorWarning = this.Items.ToArray()[9].ItemColor;
		}

		/// <summary>
		/// Changes only the items and leaves the model as it is, so the defaults take effect once
		/// Commit is called.
		/// </summary>
		private void GetDefaultSetting()
		{
			ConModeler.ConnectionPlugIn.PaletteSettingData defaultPaletteSelectionData = ConModeler.ConnectionPlugIn.PaletteSettingData.GetDefaultPaletteSelectionData();
			this.Items.ToArray()[0].ItemColor = defaultPaletteSelectionData.ColorGeneral;
			this.Items.ToArray()[1].ItemColor = defaultPaletteSelectionData.ColorWeldPrim;
			this.Items.ToArray()[2].ItemColor = defaultPaletteSelectionData.ColorBolts;
			this.Items.ToArray()[3].ItemColor = defaultPaletteSelectionData.ColorMemberInic;
			this.Items.ToArray()[4].ItemColor = defaultPaletteSelectionData.ColorMemberSec;
			this.Items.ToArray()[5].ItemColor = defaultPaletteSelectionData.ColorFoundation;
			this.Items.ToArray()[6].ItemColor = defaultPaletteSelectionData.ColorSelValue;
			this.Items.ToArray()[7].ItemColor = defaultPaletteSelectionData.ColorWeldSec;
			this.Items.ToArray()[8].ItemColor = defaultPaletteSelectionData.ColorMemberPin;
			this.Items.ToArray()[9].ItemColor = defaultPaletteSelectionData.ColorWarning;
		}

		public List<PaletteSettingItem> Items { get; set; }

		public ConModeler.ConnectionPlugIn.PaletteSettingData Model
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
				// The setter raises no change notification, and the class has no PropertyChanged
				// event, so a command replaced after binding is not picked up by the view.
				if (this.getDefaultCommand != value)
				{
					this.getDefaultCommand = value;
				}
			}
		}
	}
}
