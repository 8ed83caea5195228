namespace GALVENO.UI.Services.Prestress.Properties
{
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
	internal sealed partial class TendonPresentationSettings : global::System.Configuration.ApplicationSettingsBase {
		private static TendonPresentationSettings defaultInstance = ((TendonPresentationSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new TendonPresentationSettings())));

		public static TendonPresentationSettings Default {
			get {
				return defaultInstance;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("#FF0000CD, 1, 1, True, Continuous")]
		public global::GALVENO.UI.Common.PenPresentation Pen {
			get {
				return ((global::GALVENO.UI.Common.PenPresentation)(this["Pen"]));
			}
			set {
				this["Pen"] = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("#FFFF0000, 1, 2, True, Continuous")]
		public global::GALVENO.UI.Common.PenPresentation ActivePen {
			get {
				return ((global::GALVENO.UI.Common.PenPresentation)(this["ActivePen"]));
			}
			set {
				this["ActivePen"] = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("#FFFF0000, 1, 4, True, Continuous")]
		public global::GALVENO.UI.Common.PenPresentation ActiveSpanPen {
			get {
				return ((global::GALVENO.UI.Common.PenPresentation)(this["ActiveSpanPen"]));
			}
			set {
				this["ActiveSpanPen"] = value;
			}
		}
	}
}
