using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using CI.Units;

namespace CI.Common.UnitConverters
{
	/// <summary>
	/// The user's choice of units: for each kind of quantity the index of its unit (0 metric,
	/// 1 imperial where there is one) and its decimals. It is kept in an XML file of the user's
	/// local application data.
	/// </summary>
	public class UnitsSetting : IUnitSetting
	{
		/// <summary>The file of the choice; the Ws programs (<see cref="UnitDataControler.IsWsSettings"/>) keep theirs apart.</summary>
		private static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CI", UnitDataControler.IsWsSettings ? "WsUnitsSetting.xml" : "UnitsSetting.xml");

		/// <summary>Initializes a new instance of the <see cref="UnitsSetting"/> class with the choice that the units hold now.</summary>
		public UnitsSetting(UnitsData units)
		{
			foreach (var item in units.Data)
			{
				this.Units[item.Key] = item.Units.IndexOf(item.SelectedUnit);
				this.Decimals[item.Key] = item.Decimals;
			}
		}

		private UnitsSetting()
		{
		}

		/// <summary>Gets the setting the units are shown in now.</summary>
		public static UnitsSetting Current => UnitDataControler.Instance.Setting;

		/// <summary>Gets the index of the unit chosen for each kind of quantity.</summary>
		public Dictionary<UnitsEnum, int> Units { get; } = new Dictionary<UnitsEnum, int>();

		/// <summary>Gets the decimals chosen for each kind of quantity.</summary>
		public Dictionary<UnitsEnum, int> Decimals { get; } = new Dictionary<UnitsEnum, int>();

		/// <summary>Gets or sets the system of units: setting it chooses that system's default units.</summary>
		public EUnitSystem UnitsSystem
		{
			get => this.IsImperialUnitSystem() ? EUnitSystem.Imperial : this.IsMetricUnitSystem() ? EUnitSystem.Metric : EUnitSystem.None;
			set => this.Default(value == EUnitSystem.Imperial ? 1 : 0);
		}

		/// <summary>The unit system (<see cref="UnitsSystem"/>), under the name 095's start sets it by.</summary>
		public EUnitSystem UnitSystem
		{
			get => this.UnitsSystem;
			set => this.UnitsSystem = value;
		}

		/// <inheritdoc/>
		public bool IsMetricUnitSystem()
		{
			return this.Units.Values.All(i => i == 0);
		}

		/// <inheritdoc/>
		public bool IsImperialUnitSystem()
		{
			var data = UnitDataControler.Instance.UnitsData.Data;
			return this.Units.All(p => data[(int)p.Key].Units.Count < 2 || p.Value == 1);
		}

		/// <inheritdoc/>
		public void Default(int unitSystem)
		{
			foreach (var item in UnitDataControler.Instance.UnitsData.Data)
			{
				this.Units[item.Key] = System.Math.Max(0, System.Math.Min(unitSystem, item.Units.Count - 1));
			}

			if (ReferenceEquals(this, UnitDataControler.Instance.Setting))
			{
				UnitDataControler.Instance.RewriteSetting(this);
			}
		}

		/// <summary>Returns a copy to edit, apart from this setting.</summary>
		public UnitsSetting Copy()
		{
			var copy = new UnitsSetting();
			foreach (var pair in this.Units)
			{
				copy.Units[pair.Key] = pair.Value;
				copy.Decimals[pair.Key] = this.Decimals[pair.Key];
			}

			return copy;
		}

		/// <inheritdoc/>
		public void Save()
		{
			this.Save(FilePath);
		}

		/// <summary>Writes the choice into the XML file <paramref name="path"/>.</summary>
		public void Save(string path)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			new XElement(
				"Units",
				this.Units.Select(p => new XElement("Unit", new XAttribute("Key", p.Key), new XAttribute("Index", p.Value), new XAttribute("Decimals", this.Decimals[p.Key]))))
				.Save(path);
		}

		/// <summary>Reads the choice kept by <see cref="Save()"/>, where there is one, into this setting.</summary>
		internal void Load()
		{
			this.Load(FilePath);
		}

		/// <summary>Reads the choice written by <see cref="Save(string)"/> into the XML file <paramref name="path"/>, where it exists, into this setting.</summary>
		public void Load(string path)
		{
			if (!File.Exists(path))
			{
				return;
			}

			foreach (var element in XElement.Load(path).Elements("Unit"))
			{
				if (Enum.TryParse((string)element.Attribute("Key"), out UnitsEnum key))
				{
					this.Units[key] = (int)element.Attribute("Index");
					this.Decimals[key] = (int)element.Attribute("Decimals");
				}
			}
		}
	}
}
