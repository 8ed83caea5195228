using System.Collections.Generic;
using System.Linq;
using CI.Common.UnitConverters;
using Microsoft.Win32;
using Prism.Events;

namespace SyneLin.WsBase.Settings
{
	/// <summary>
	/// The view model of the units dialog: it edits a copy of the user's choice of units (of the
	/// kinds of quantity given, or all), which <see cref="Save"/> makes the one in use.
	/// </summary>
	public class WsUnitsVM
	{
		private readonly IEventAggregator eventAggregator;

		/// <summary>Edits <paramref name="settings"/> (a copy); <paramref name="filter"/> names the kinds shown, null all.</summary>
		public WsUnitsVM(UnitsSetting settings, IList<UnitsEnum> filter, IEventAggregator eventAggregator)
		{
			Settings = settings;
			Filter = filter ?? settings.Units.Keys.ToList();
			this.eventAggregator = eventAggregator;
		}

		/// <summary>Gets the choice being edited.</summary>
		public UnitsSetting Settings { get; }

		/// <summary>Gets the kinds of quantity the dialog shows.</summary>
		public IList<UnitsEnum> Filter { get; }

		/// <summary>Chooses the default units of a system: 0 metric, 1 imperial.</summary>
		public void SetDefault(int unitSystem)
		{
			Settings.Default(unitSystem);
		}

		/// <summary>Reads a choice of units from an XML file the user picks.</summary>
		public void Import()
		{
			var dialog = new OpenFileDialog { Filter = "Units (*.xml)|*.xml" };
			if (dialog.ShowDialog() == true)
			{
				Settings.Load(dialog.FileName);
			}
		}

		/// <summary>Writes the choice of units into an XML file the user picks.</summary>
		public void Export()
		{
			var dialog = new SaveFileDialog { Filter = "Units (*.xml)|*.xml", DefaultExt = ".xml" };
			if (dialog.ShowDialog() == true)
			{
				Settings.Save(dialog.FileName);
			}
		}

		/// <summary>Makes the choice the one in use, keeps it for the next runs and announces the change.</summary>
		public void Save()
		{
			UnitDataControler.Instance.RewriteSetting(Settings);
			Settings.Save();
			eventAggregator?.GetEvent<UnitsSettingsChangedEvent>().Publish(true);
		}
	}
}
