/*
 * View model for the shared first-run settings, the UI language and the unit system, bound as the
 * DataContext of the SharedSettingEditorControl it creates. The constructor builds a fixed list of
 * culture code and display name pairs. It picks the starting language from the saved UILanguage,
 * or else from the current culture, and takes the unit system from the caller. Commit writes both
 * choices to SharedAppSettings and saves them. It then resets the unit data controller to the
 * chosen system's defaults, saves that and applies it. Dispose detaches the control from this
 * object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using GALVENO;
using CI.Common;
using CI.Units;
using SyneLin.WsBase.Properties;
using PrideZa.Translation;
using Resources = PrideZa.Translation.Resources;

namespace SyneLin.WsBase.Settings
{
	internal class SharedSettingEditor : NotifyPropertyChangedImpl, ICustomSettingsEditor, IDisposable
	{
		/// <summary>
		/// <param name="defaultUnit">For new users the default unit must be defined</param>
		/// </summary>
		public SharedSettingEditor(EUnitSystem defaultUnit = EUnitSystem.Metric)
		{
			// Keys are compared with culture names. English comes first because index 0 is the
			// fallback language.
			myLangLst = new List<KeyValuePair<string, string>>()
			{
				new KeyValuePair<string, string>("en", Resources.PreferencesControl_English       ),
				new KeyValuePair<string, string>("cs", Resources.PreferencesControl_Czech         ),
				new KeyValuePair<string, string>("sk", Resources.PreferencesControl_Slovak        ),
				new KeyValuePair<string, string>("nl", Resources.PreferencesControl_Dutch         ),
				new KeyValuePair<string, string>("de", Resources.PreferencesControl_German        ),
				new KeyValuePair<string, string>("pl", Resources.PreferencesControl_Polish        ),
				new KeyValuePair<string, string>("it", Resources.PreferencesControl_Italian       ),
				new KeyValuePair<string, string>("es", Resources.PreferencesControl_Spanish       ),
				new KeyValuePair<string, string>("ru", Resources.PreferencesControl_Russian       ),
				new KeyValuePair<string, string>("fr", Resources.PreferencesControl_French        ),
				new KeyValuePair<string, string>("zh-CN", Resources.PreferencesControl_Chinese    ),
				new KeyValuePair<string, string>("hu", Resources.PreferencesControl_Hungarian     ),
				new KeyValuePair<string, string>("ro", Resources.PreferencesControl_Romanian      )
			};
			
			string currentLang = SharedAppSettings.Default.UILanguage;
			if (String.IsNullOrEmpty(currentLang))
				currentLang = System.Globalization.CultureInfo.CurrentCulture.Name;

			mySelectedUnitSystem = defaultUnit;

			// When nothing matches, FirstOrDefault returns the default pair with a null key and
			// value, and the next line tests for that.
			KeyValuePair<string, string> uiLang = this.myLangLst.FirstOrDefault(item => item.Key == currentLang);
			if (uiLang.Equals(new KeyValuePair<string, string>()))
			{
				// For example, "de-AT" has a dash at index 2, so it is cut to "de" and German is
				// found. "pt-BR" becomes "pt", finds nothing and falls back to English. A name
				// without a dash, such as "pt", skips this block and keeps the empty pair.
				int x = currentLang.IndexOf('-');
				if (x > 0)
				{
					currentLang = currentLang.Substring(0, x);
					uiLang = this.myLangLst.FirstOrDefault(item => item.Key == currentLang);
					if (uiLang.Equals(new KeyValuePair<string, string>()))
						uiLang = this.myLangLst[0];
				}
			}
			Language = uiLang;

			myEditor = new SharedSettingEditorControl();
			myEditor.DataContext = this;
		}

		~SharedSettingEditor()
		{
			Dispose(false);
		}

		#region Public Properties
		public IList<KeyValuePair<CountryCode, string>> DesignCodeLst { get; private set; }

		public EUnitSystem SelectedUnitSystem
		{
			get
			{
				return mySelectedUnitSystem;
			}
			set 
			{
				mySelectedUnitSystem = value;
				OnPropertyChanged("SelectedUnitSystem");
			}
		}

		public KeyValuePair<string, string> Language
		{
			get
			{
				return myLanguage;
			}
			set
			{
				myLanguage = value;
				OnPropertyChanged("Language");
			}
		}

		public IList<KeyValuePair<string, string>> LanguageLst
		{
			get
			{
				return myLangLst;
			}
		}

		public System.Windows.Controls.Control Editor
		{
			get
			{
				return myEditor;
			}
		}

		#endregion

		#region Public functions

		/// <summary>
		/// save local to setting
		/// </summary>
		public void Commit()
		{
			var app = SharedAppSettings.Default;

			app.UILanguage = Language.Key;
			// The unit system is stored as its enum name, for example "Metric".
			app.DefaultUnitSystem = SelectedUnitSystem.ToString();
			
			app.Save();

			// The controller's default set is chosen by the enum's numeric value minus one, so an
			// enum value of 1 selects index 0.
			CI.Common.UnitConverters.UnitDataControler.Instance.Setting.Default((int)SelectedUnitSystem-1);
			CI.Common.UnitConverters.UnitDataControler.Instance.Setting.Save();
			// Passes the controller's own Setting back to it so the reset defaults take effect;
			// WsUnitsDlg makes the same call with its edited copy.
			CI.Common.UnitConverters.UnitDataControler.Instance.RewriteSetting(CI.Common.UnitConverters.UnitDataControler.Instance.Setting);			
		}
		#endregion

		#region Private Fields

		private EUnitSystem mySelectedUnitSystem;
		private KeyValuePair<string, string> myLanguage;
		private IList<KeyValuePair<string, string>> myLangLst;
		private Control myEditor;
		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private bool disposed;
		protected virtual void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					// Clearing the DataContext stops the control's bindings from holding a
					// reference to this object.
					Editor.DataContext = null;
					myEditor = null;
				}
				disposed = true;
			}

		}
		#endregion
	}
}
