using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using CI.Common.UnitConverters;
using CI.Units;
using Prism.Events;
using Prism.Mvvm;

namespace SyneLin.WsBase.Controls
{
	/// <summary>
	/// The view model of the program's common preferences: the language of its texts, the unit system and
	/// the customer's logo. The preferences dialog edits it; <see cref="Save"/> writes it.
	/// </summary>
	public class WsAppPreferencesVM : BindableBase
	{
		private IEnumerable<LangRec> languages = Enumerable.Empty<LangRec>();
		private LangRec language;
		private EUnitSystem unitSystem;
		private string newCustLogo;

		/// <summary>
		/// Preferences whose changes are announced through <paramref name="eventAggregator"/> (may be null).
		/// </summary>
		public WsAppPreferencesVM(IEventAggregator eventAggregator)
		{
			EventAggregator = eventAggregator;
		}

		/// <summary>
		/// Preferences whose changes nobody is told of.
		/// </summary>
		public WsAppPreferencesVM() : this(null)
		{
		}

		/// <summary>
		/// The aggregator that announces changed units, or null.
		/// </summary>
		public IEventAggregator EventAggregator { get; }

		/// <summary>
		/// The languages offered.
		/// </summary>
		public IEnumerable<LangRec> Languages
		{
			get => this.languages;
			set => SetProperty(ref this.languages, value ?? Enumerable.Empty<LangRec>(), () => RaisePropertyChanged(nameof(LangList)));
		}

		/// <summary>
		/// The languages offered (<see cref="Languages"/>).
		/// </summary>
		public IEnumerable<LangRec> LangList
		{
			get => Languages;
			set => Languages = value;
		}

		/// <summary>
		/// The language chosen.
		/// </summary>
		public LangRec SelectedLanguage
		{
			get => this.language;
			set => SetProperty(ref this.language, value, () => { RaisePropertyChanged(nameof(SelectedLang)); RaisePropertyChanged(nameof(Language)); });
		}

		/// <summary>
		/// The language chosen (<see cref="SelectedLanguage"/>).
		/// </summary>
		public LangRec SelectedLang
		{
			get => SelectedLanguage;
			set => SelectedLanguage = value;
		}

		/// <summary>
		/// The language chosen (<see cref="SelectedLanguage"/>).
		/// </summary>
		public LangRec Language
		{
			get => SelectedLanguage;
			set => SelectedLanguage = value;
		}

		/// <summary>
		/// The language chosen (<see cref="SelectedLanguage"/>); the first one set is kept as
		/// <see cref="OriginalLang"/>.
		/// </summary>
		public LangRec Lang
		{
			get => SelectedLanguage;
			set
			{
				OriginalLang = OriginalLang ?? value;
				SelectedLanguage = value;
			}
		}

		/// <summary>
		/// The language the preferences were opened with.
		/// </summary>
		public LangRec OriginalLang { get; private set; }

		/// <summary>
		/// The unit system chosen; None leaves the units as they are.
		/// </summary>
		public EUnitSystem UnitSystem
		{
			get => this.unitSystem;
			set => SetProperty(ref this.unitSystem, value);
		}

		/// <summary>
		/// The file of the customer's logo now in use.
		/// </summary>
		public string CustLogo { get; set; }

		/// <summary>
		/// A file chosen as the customer's new logo, not yet accepted.
		/// </summary>
		public string NewCustLogo
		{
			get => this.newCustLogo;
			set => SetProperty(ref this.newCustLogo, value);
		}

		/// <summary>
		/// Offers the given languages.
		/// </summary>
		public void ApplyLanguages(IEnumerable<LangRec> langs)
		{
			Languages = langs;
		}

		/// <summary>
		/// The languages the program's texts exist in: English, whose texts the program holds itself, and each
		/// culture that has a folder of translated resources beside the program (or in <paramref name="folder"/>).
		/// </summary>
		public static IEnumerable<LangRec> GetLanguages(string folder = null)
		{
			folder = folder ?? AppDomain.CurrentDomain.BaseDirectory;
			var cultures = new List<CultureInfo> { CultureInfo.GetCultureInfo("en-US") };
			if (Directory.Exists(folder))
			{
				foreach (string dir in Directory.GetDirectories(folder).OrderBy(d => d, StringComparer.OrdinalIgnoreCase))
				{
					CultureInfo culture = FindCulture(Path.GetFileName(dir));
					if (culture != null && Directory.EnumerateFiles(dir, "*.resources.dll").Any() && cultures.All(c => c.TwoLetterISOLanguageName != culture.TwoLetterISOLanguageName))
					{
						cultures.Add(culture.IsNeutralCulture ? CultureInfo.CreateSpecificCulture(culture.Name) : culture);
					}
				}
			}

			return cultures.Select(c => new LangRec(CultureInfo.CurrentCulture.TextInfo.ToTitleCase(c.NativeName), c.Name)).ToArray();
		}

		/// <summary>
		/// Writes the unit system chosen into the unit settings (None leaves them as they are) and announces
		/// the change, stores the language chosen in the shared settings (the next start shows it) and makes
		/// it the one of the threads that start from now on.
		/// </summary>
		public void Save()
		{
			if (UnitSystem != EUnitSystem.None)
			{
				// The settings number the systems from zero, the enum from one after None.
				UnitDataControler.Instance.Setting.Default((int)UnitSystem - 1);
				UnitDataControler.Instance.RewriteSetting(UnitDataControler.Instance.Setting);
				UnitDataControler.Instance.Setting.Save();
				EventAggregator?.GetEvent<UnitsSettingsChangedEvent>().Publish(true);
			}

			if (SelectedLanguage != null)
			{
				Properties.SharedAppSettings.Default.UILanguage = SelectedLanguage.Lang;
				Properties.SharedAppSettings.Default.Save();
				CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo(SelectedLanguage.Lang);
			}
		}

		/// <summary>
		/// Shows the program's texts in the language chosen from now on.
		/// </summary>
		public void Apply()
		{
			if (SelectedLanguage != null)
			{
				System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(SelectedLanguage.Lang);
			}
		}

		private static CultureInfo FindCulture(string name)
		{
			try
			{
				return string.IsNullOrEmpty(name) || name == CultureInfo.InvariantCulture.Name ? null : CultureInfo.GetCultureInfo(name);
			}
			catch (CultureNotFoundException)
			{
				return null;
			}
		}
	}
}
