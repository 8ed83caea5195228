namespace GALVENO.UI.Services.Prestress.Properties
{
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
	internal sealed partial class ResultPresentationSettings : global::System.Configuration.ApplicationSettingsBase {
		private static ResultPresentationSettings defaultInstance = ((ResultPresentationSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new ResultPresentationSettings())));

		public static ResultPresentationSettings Default {
			get {
				return defaultInstance;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("3")]
		public double TxtHeightAxis {
			get {
				return ((double)(this["TxtHeightAxis"]));
			}
			set {
				this["TxtHeightAxis"] = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool TxtSizeByDevice {
			get {
				return ((bool)(this["TxtSizeByDevice"]));
			}
			set {
				this["TxtSizeByDevice"] = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("#FF00FF00, 1, 1, True, Continuous")]
		public global::GALVENO.UI.Common.PenPresentation PenAxis {
			get {
				return ((global::GALVENO.UI.Common.PenPresentation)(this["PenAxis"]));
			}
			set {
				this["PenAxis"] = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("3.5")]
		public double TxtHeightGraphValues {
			get {
				return ((double)(this["TxtHeightGraphValues"]));
			}
			set {
				this["TxtHeightGraphValues"] = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("90")]
		public double TxtRotationGraphValue {
			get {
				return ((double)(this["TxtRotationGraphValue"]));
			}
			set {
				this["TxtRotationGraphValue"] = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool DisplayLegend {
			get {
				return ((bool)(this["DisplayLegend"]));
			}
			set {
				this["DisplayLegend"] = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("Extreme")]
		public global::GALVENO.UI.Services.Prestress.TextDepiction ValuesDepiction {
			get {
				return ((global::GALVENO.UI.Services.Prestress.TextDepiction)(this["ValuesDepiction"]));
			}
			set {
				this["ValuesDepiction"] = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("0")]
		public double TxtRotationInternalForcesValue {
			get {
				return ((double)(this["TxtRotationInternalForcesValue"]));
			}
			set {
				this["TxtRotationInternalForcesValue"] = value;
			}
		}
	}
}
