namespace GALVENO.UI.Services.Prestress.Properties
{
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
	internal sealed partial class UncoiledViewPresentationSettings : global::System.Configuration.ApplicationSettingsBase {
		private static UncoiledViewPresentationSettings defaultInstance = ((UncoiledViewPresentationSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new UncoiledViewPresentationSettings())));

		public static UncoiledViewPresentationSettings Default {
			get {
				return defaultInstance;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("1")]
		public double ScaleFactorXY {
			get {
				return ((double)(this["ScaleFactorXY"]));
			}
			set {
				this["ScaleFactorXY"] = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("1")]
		public double ScaleFactorXZ {
			get {
				return ((double)(this["ScaleFactorXZ"]));
			}
			set {
				this["ScaleFactorXZ"] = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool ViewXY {
			get {
				return ((bool)(this["ViewXY"]));
			}
			set {
				this["ViewXY"] = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool ViewXZ {
			get {
				return ((bool)(this["ViewXZ"]));
			}
			set {
				this["ViewXZ"] = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool DimensionLines {
			get {
				return ((bool)(this["DimensionLines"]));
			}
			set {
				this["DimensionLines"] = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("ActualTendon")]
		public global::GALVENO.UI.Services.Prestress.Settings.DrawDetailingTendonShape TendonShape {
			get {
				return ((global::GALVENO.UI.Services.Prestress.Settings.DrawDetailingTendonShape)(this["TendonShape"]));
			}
			set {
				this["TendonShape"] = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("4")]
		public double TxtHeightHeader {
			get {
				return ((double)(this["TxtHeightHeader"]));
			}
			set {
				this["TxtHeightHeader"] = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("3")]
		public double TxtHeightDim {
			get {
				return ((double)(this["TxtHeightDim"]));
			}
			set {
				this["TxtHeightDim"] = value;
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
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool TendonPointsLabel {
			get {
				return ((bool)(this["TendonPointsLabel"]));
			}
			set {
				this["TendonPointsLabel"] = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool BeamAxis {
			get {
				return ((bool)(this["BeamAxis"]));
			}
			set {
				this["BeamAxis"] = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool MemberNumber {
			get {
				return ((bool)(this["MemberNumber"]));
			}
			set {
				this["MemberNumber"] = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("GrigSetInX")]
		public global::GALVENO.Prestress.TendonDesignerProject.TendonPointsDimType TendonPointsDimType {
			get {
				return ((global::GALVENO.Prestress.TendonDesignerProject.TendonPointsDimType)(this["TendonPointsDimType"]));
			}
			set {
				this["TendonPointsDimType"] = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("1")]
		public double TendonDimGridDistX {
			get {
				return ((double)(this["TendonDimGridDistX"]));
			}
			set {
				this["TendonDimGridDistX"] = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("Tendon")]
		public global::GALVENO.Prestress.TendonDesignerProject.PositionXFrom TendonDimPositionXFrom {
			get {
				return ((global::GALVENO.Prestress.TendonDesignerProject.PositionXFrom)(this["TendonDimPositionXFrom"]));
			}
			set {
				this["TendonDimPositionXFrom"] = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("Centre")]
		public global::GALVENO.StructModel.Structure.VerticalDistanceFrom TendonDimGridXVertDist {
			get {
				return ((global::GALVENO.StructModel.Structure.VerticalDistanceFrom)(this["TendonDimGridXVertDist"]));
			}
			set {
				this["TendonDimGridXVertDist"] = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("False")]
		public bool LabelSegmentCurvature {
			get {
				return ((bool)(this["LabelSegmentCurvature"]));
			}
			set {
				this["LabelSegmentCurvature"] = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		public global::GALVENO.Prestress.TendonDesignerProject.TendonDimLineGridYZSetting TendonDimLineGridY {
			get {
				return ((global::GALVENO.Prestress.TendonDesignerProject.TendonDimLineGridYZSetting)(this["TendonDimLineGridY"]));
			}
			set {
				this["TendonDimLineGridY"] = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		public global::GALVENO.Prestress.TendonDesignerProject.TendonDimLineGridYZSetting TendonDimLineGridZ {
			get {
				return ((global::GALVENO.Prestress.TendonDesignerProject.TendonDimLineGridYZSetting)(this["TendonDimLineGridZ"]));
			}
			set {
				this["TendonDimLineGridZ"] = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("TendonAxis")]
		public global::GALVENO.Prestress.TendonDesignerProject.TendonOnXBeamDistRelatedTo TendonVerticalPositionRelatedTo {
			get {
				return ((global::GALVENO.Prestress.TendonDesignerProject.TendonOnXBeamDistRelatedTo)(this["TendonVerticalPositionRelatedTo"]));
			}
			set {
				this["TendonVerticalPositionRelatedTo"] = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("0.01")]
		public double GridBarDiameter {
			get {
				return ((double)(this["GridBarDiameter"]));
			}
			set {
				this["GridBarDiameter"] = value;
			}
		}
	}
}
