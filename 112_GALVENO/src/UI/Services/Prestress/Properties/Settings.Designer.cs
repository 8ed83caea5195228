namespace GALVENO.UI.Services.Prestress.Properties
{
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
	internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
		private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

		public static Settings Default {
			get {
				return defaultInstance;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("600")]
		public double WindowHeight {
			get {
				return ((double)(this["WindowHeight"]));
			}
			set {
				this["WindowHeight"] = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("800")]
		public double WindowWidth {
			get {
				return ((double)(this["WindowWidth"]));
			}
			set {
				this["WindowWidth"] = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("0")]
		public double WindowLeft {
			get {
				return ((double)(this["WindowLeft"]));
			}
			set {
				this["WindowLeft"] = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("0")]
		public double WindowTop {
			get {
				return ((double)(this["WindowTop"]));
			}
			set {
				this["WindowTop"] = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("Normal")]
		public global::System.Windows.WindowState WindowState {
			get {
				return ((global::System.Windows.WindowState)(this["WindowState"]));
			}
			set {
				this["WindowState"] = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string AppLayout {
			get {
				return ((string)(this["AppLayout"]));
			}
			set {
				this["AppLayout"] = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string AppLayoutDefault {
			get {
				return ((string)(this["AppLayoutDefault"]));
			}
			set {
				this["AppLayoutDefault"] = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("False")]
		public bool AutoColapsExpanders {
			get {
				return ((bool)(this["AutoColapsExpanders"]));
			}
			set {
				this["AutoColapsExpanders"] = value;
			}
		}
	}
}
