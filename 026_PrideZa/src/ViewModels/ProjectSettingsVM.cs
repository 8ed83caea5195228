/*
 * Edits a project's settings for a Redux-backed view. The constructor copies each field of the
 * given ProjectSettingsCBT into a backing field. Each property setter writes the new value into
 * that same settings object, then updates its own field and raises change notices, so the caller's
 * object is changed as the user edits. The choice lists depend on other properties: CountryCodes
 * depends on ProjectType and the active region, and NationalAnnexCollection and
 * DesignWorkingTimeCollection depend on CountryCode and NationalAnnex. That is why those setters
 * re-announce the derived lists.
 */
using GALVENO;
using CI.Common.UnitConverters;
using GALVENO.Services.Setup;
using GALVENO.StructModel;
using GALVENO.UI.Common.Mvvm;
using SyneLin.WsLibCssService;
using PrideZa.Store;
using PrideZa.Store.States.Actions;
using Prism.Services.Dialogs;
using Redux;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.ViewModels
{
	internal class ProjectSettingsVM : ReduxViewModelBase<PrideZa.Store.States.State>
	{
		/// <summary>
		/// Full list of steel codes; CountryCodes narrows it to a single code when certain regions
		/// are active.
		/// </summary>
		private static readonly KeyValuePair<CountryCode, string>[] steelDesignCodeCollection = new KeyValuePair<CountryCode, string>[8]
		{
			new KeyValuePair<CountryCode, string>(CountryCode.CEN, null),
			new KeyValuePair<CountryCode, string>(CountryCode.AISC, null),
			new KeyValuePair<CountryCode, string>(CountryCode.ANSI, null),
			new KeyValuePair<CountryCode, string>(CountryCode.AS, null),
			new KeyValuePair<CountryCode, string>(CountryCode.BS, null),
			new KeyValuePair<CountryCode, string>(CountryCode.CHN, null),
			new KeyValuePair<CountryCode, string>(CountryCode.IND, null),
			new KeyValuePair<CountryCode, string>(CountryCode.SIA, null)
		};

		/// <summary>
		/// Subcodes with their localized labels, exposed unchanged through DesignSubcodes.
		/// </summary>
		private static readonly KeyValuePair<AmericanSubcode, string>[] designSubcodeCollection = new KeyValuePair<AmericanSubcode, string>[4]
		{
			new KeyValuePair<AmericanSubcode, string>(AmericanSubcode.LRFD, Messages.TXT_SUBCODE_LRFD),
			new KeyValuePair<AmericanSubcode, string>(AmericanSubcode.ASD, Messages.TXT_SUBCODE_ASD),
			new KeyValuePair<AmericanSubcode, string>(AmericanSubcode.LSD, Messages.TXT_SUBCODE_LSD),
			new KeyValuePair<AmericanSubcode, string>(AmericanSubcode.NEKP, Messages.TXT_SUBCODE_NEKP)
		};

		/// <summary>
		/// The only code offered for project types other than Steel.
		/// </summary>
		private static readonly KeyValuePair<CountryCode, string>[] concreteDesignCodeCollection = new KeyValuePair<CountryCode, string>[1]
		{
			new KeyValuePair<CountryCode, string>(CountryCode.CEN, null)
		};

		/// <summary>
		/// Single-entry lists returned in place of the full steel list when region 50 or region 52
		/// is active.
		/// </summary>
		private static readonly KeyValuePair<CountryCode, string>[] chnCollection = new KeyValuePair<CountryCode, string>[1]
		{
			new KeyValuePair<CountryCode, string>(CountryCode.CHN, null)
		};

		private static readonly KeyValuePair<CountryCode, string>[] indCollection = new KeyValuePair<CountryCode, string>[1]
		{
			new KeyValuePair<CountryCode, string>(CountryCode.IND, null)
		};

		/// <summary>
		/// All annex values, offered only while the country code is CEN.
		/// </summary>
		private static readonly Array nationalAnnexCollection = Enum.GetValues(typeof(NationalAnnexCode));

		private string myName;

		private string myDescription;

		private string myProjectPath;

		private CountryCode myCountrycode;

		private MaterialType myProjectType;

		private NationalAnnexCode myNationalAnnex;

		private AmericanSubcode myDesignSubcode;

		private bool myEnableFatigue;

		private bool myEnableFireResistance;

		private int myDesignWorkingTime;

		private double myRelativeHumidity;

		private ProjectSettingsCBT mySettings;

		public PrideZa.Store.ProjectSettingsCBT ProjectSettingsCBT => mySettings;

		public string Name
		{
			get
			{
				return myName;
			}
			set
			{
				mySettings.ProjectName = value;
				SetProperty(ref myName, value, "Name");
			}
		}

		/// <summary>
		/// Description is written back to the settings object like the other fields.
		/// </summary>
		public string Description
		{
			get
			{
				return myDescription;
			}
			set
			{
				mySettings.Description = value;
				SetProperty(ref myDescription, value, "Description");
			}
		}

		public string ProjectPath
		{
			get
			{
				return myProjectPath;
			}
			set
			{
				mySettings.SolutionPath = value;
				SetProperty(ref myProjectPath, value, "ProjectPath");
			}
		}

		public CountryCode CountryCode
		{
			get
			{
				return myCountrycode;
			}
			set
			{
				// The available annexes and working times depend on the code, so both derived
				// lists are re-announced after the change.
				mySettings.CountryCode = value;
				SetProperty(ref myCountrycode, value, "CountryCode");
				NotifyPropertyChanged("NationalAnnexCollection");
				NotifyPropertyChanged("DesignWorkingTimeCollection");
			}
		}

		public AmericanSubcode DesignSubcode
		{
			get
			{
				// Unknown is shown as LRFD, but the backing field and the settings object keep
				// Unknown until a value is set.
				if (myDesignSubcode == AmericanSubcode.Unknown)
				{
					return AmericanSubcode.LRFD;
				}
				return myDesignSubcode;
			}
			set
			{
				mySettings.DesignSubcode = value;
				SetProperty(ref myDesignSubcode, value, "DesignSubcode");
			}
		}

		public MaterialType ProjectType
		{
			get
			{
				return myProjectType;
			}
			set
			{
				mySettings.ProjectType = value;
				SetProperty(ref myProjectType, value, "ProjectType");
				// The country resets to the first entry of CountryCodes, which already reflects
				// the new type because the field was set above. For example, switching to a
				// non-steel type gives CEN, and switching to Steel with region 50 active gives
				// CHN. The reset goes through the CountryCode setter, so the settings object and
				// the derived-list notices follow too.
				CountryCode = CountryCodes.FirstOrDefault().Key;
			}
		}

		public NationalAnnexCode NationalAnnex
		{
			get
			{
				return myNationalAnnex;
			}
			set
			{
				mySettings.NationalAnnex = value;
				SetProperty(ref myNationalAnnex, value, "NationalAnnex");
				// Working times depend on the annex as well as the country, so the lists are
				// re-announced here too.
				NotifyPropertyChanged("NationalAnnexCollection");
				NotifyPropertyChanged("DesignWorkingTimeCollection");
			}
		}

		public bool EnableFatigue
		{
			get
			{
				return myEnableFatigue;
			}
			set
			{
				mySettings.EnableFatigue = value;
				SetProperty(ref myEnableFatigue, value, "EnableFatigue");
			}
		}

		public bool EnableFireResistance
		{
			get
			{
				return myEnableFireResistance;
			}
			set
			{
				mySettings.EnableFireResistance = value;
				SetProperty(ref myEnableFireResistance, value, "EnableFireResistance");
			}
		}

		public int DesignWorkingTime
		{
			get
			{
				return myDesignWorkingTime;
			}
			set
			{
				mySettings.DesignWorkingTime = value;
				SetProperty(ref myDesignWorkingTime, value, "DesignWorkingTime");
			}
		}

		public double RelativeHumidity
		{
			get
			{
				return myRelativeHumidity;
			}
			set
			{
				mySettings.RelativeHumidity = value;
				SetProperty(ref myRelativeHumidity, value, "RelativeHumidity");
			}
		}

		public KeyValuePair<CountryCode, string>[] CountryCodes
		{
			get
			{
				// Region checks apply only to steel; region 50 is tested before 52, so if both are
				// active the CHN list is returned.
				if (ProjectType == MaterialType.Steel)
				{
					if (RegionCodeManager.IsActiveRegion(50))
					{
						return chnCollection;
					}
					if (RegionCodeManager.IsActiveRegion(52))
					{
						return indCollection;
					}
					return steelDesignCodeCollection;
				}
				return concreteDesignCodeCollection;
			}
		}

		public KeyValuePair<AmericanSubcode, string>[] DesignSubcodes => designSubcodeCollection;

		public Array NationalAnnexCollection
		{
			get
			{
				// Every code other than CEN gets null rather than an empty array.
				if (CountryCode != CountryCode.CEN)
				{
					return null;
				}
				return nationalAnnexCollection;
			}
		}

		/// <summary>
		/// Computed on every read; the country code and annex setters raise its change notice.
		/// </summary>
		public IList<int> DesignWorkingTimeCollection => CountryCode.GetDesignWorkingTimes(NationalAnnex);

		public ProjectSettingsVM(ProjectSettingsCBT settings, IStore<PrideZa.Store.States.State> store)
			: base(store)
		{
			// The reference is kept and edited in place by the setters. Fields are assigned
			// directly, so setter side effects such as the country reset in ProjectType do not run
			// during construction.
			mySettings = settings;
			myName = settings.ProjectName;
			myDescription = settings.Description;
			myProjectPath = settings.SolutionPath;
			myCountrycode = settings.CountryCode;
			myProjectType = settings.ProjectType;
			myNationalAnnex = settings.NationalAnnex;
			myDesignSubcode = settings.DesignSubcode;
			myDesignWorkingTime = settings.DesignWorkingTime;
			myRelativeHumidity = settings.RelativeHumidity;
			myEnableFatigue = settings.EnableFatigue;
			myEnableFireResistance = settings.EnableFireResistance;
		}
	}
}
