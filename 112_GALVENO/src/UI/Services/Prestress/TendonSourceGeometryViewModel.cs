/*
 * Defines an abstract view-model base for a tendon's source geometry and a settings wrapper that
 * can be copied. CreateViewModel checks the geometry's runtime interface and builds the matching
 * subclass, which receives the structural model and the tendon view model. The base holds the
 * tendon view model only weakly and keeps the source geometry captured at construction. Subclasses
 * supply the XY and XZ projection data and may override the main-view-model hooks, ExtendTendon
 * and Release.
 */
namespace GALVENO.UI.Services.Prestress {
	using System;
	using System.Windows;
	using System.Windows.Media.Media3D;
	using GALVENO.StructModel;
	using GALVENO.StructModel.Structure;
	
	public abstract class TendonSourceGeometryViewModel : CI.Common.NotifyPropertyChangedImpl {
		private GALVENO.StructModel.IStructuralModel structuralModel;

		private GALVENO.StructModel.Structure.ITendonSourceGeometry sourceGeometry;

		/// <summary>
		/// Held weakly, so this object does not keep the tendon view model alive; Tendon can
		/// therefore return null.
		/// </summary>
		private System.WeakReference tendon;

		public abstract GALVENO.UI.Services.Prestress.IProjectionDataVM DataProjectionXY {
			get;
		}

		public abstract GALVENO.UI.Services.Prestress.IProjectionDataVM DataProjectionXZ {
			get;
		}

		public TendonSourceGeometryViewModel(GALVENO.StructModel.IStructuralModel structuralModel, GALVENO.UI.Services.Prestress.TendonViewModel tendonVM) {
			this.structuralModel = structuralModel;
			tendon = new System.WeakReference(tendonVM);
			// Captured once; if the tendon's geometry is later replaced, SourceGeometry still
			// returns this earlier instance.
			sourceGeometry = tendonVM.Tendon.Geometry.SourceGeometry;
		}

		public static GALVENO.UI.Services.Prestress.TendonSourceGeometryViewModel CreateViewModel(GALVENO.StructModel.IStructuralModel structuralModel, GALVENO.UI.Services.Prestress.TendonViewModel tendonVM) {
			// The checks run in order, so a geometry implementing several of these interfaces gets
			// the first matching view model, and any other geometry type throws
			// NotSupportedException.
			GALVENO.StructModel.Structure.ITendonSourceGeometry geometry = tendonVM.Tendon.Geometry.SourceGeometry;
			if (geometry is GALVENO.StructModel.Structure.ITendonSourceGeometry2DSpans) {
				return new GALVENO.UI.Services.Prestress.TendonSourceGeometry2DSpansViewModel(structuralModel, tendonVM);
			}
			if (geometry is GALVENO.StructModel.Structure.ITendonSourceGeometry2DPolygons) {
				return new GALVENO.UI.Services.Prestress.TendonSourceGeometry2DPolygonsViewModel(structuralModel, tendonVM);
			}
			if (geometry is GALVENO.StructModel.Structure.ITendonSourceGeometryPretensionedGroupOnEdge) {
				return new GALVENO.UI.Services.Prestress.TendonSourceGeometryPretensionedGroupOnEdgeViewModel(structuralModel, tendonVM);
			}
			if (geometry is GALVENO.StructModel.Structure.ITendonSourceGeometryPretensionedGroupInLine) {
				return new GALVENO.UI.Services.Prestress.TendonSourceGeometryPretensionedGroupInLineViewModel(structuralModel, tendonVM);
			}
			throw new System.NotSupportedException("Not supported source geometry type");
		}

		public GALVENO.UI.Services.Prestress.TendonViewModel Tendon {
			get {
				// Null after Release, or once the tendon view model has been garbage-collected.
				return tendon != null ? tendon.Target as GALVENO.UI.Services.Prestress.TendonViewModel : null;
			}
		}

		internal GALVENO.StructModel.IStructuralModel StructuralModel {
			get {
				return structuralModel;
			}
		}

		internal GALVENO.StructModel.Structure.ITendonSourceGeometry SourceGeometry {
			get {
				return sourceGeometry;
			}
		}

		/// <summary>
		/// Clears the target and then drops the reference, so every later Tendon read yields null;
		/// overrides can release more.
		/// </summary>
		public virtual void Release() {
			if (tendon != null) {
				tendon.Target = null;
			}
			tendon = null;
		}

		public void NotifyPropertyChanged(string property) {
			// A null property name commits the structural model before the change event is raised
			// with null.
			if (property == null) {
				structuralModel.Commit();
			}
			base.OnPropertyChanged(property);
		}

		/// <summary>
		/// These hooks do nothing by default; subclasses override the ones they need.
		/// </summary>
		internal virtual void ConnectToMainVM(GALVENO.UI.Services.Prestress.TendonDesignerViewModel mainVM) {
		}

		internal virtual void DisconnectFromMainVM(GALVENO.UI.Services.Prestress.TendonDesignerViewModel mainVM) {
		}

		internal virtual void ExtendTendon(double beamLength) {
		}
	}

	public class TendonDesignerDocumentSettingViewModel : CI.DataModel.ICopyable {
		public TendonDesignerDocumentSettingViewModel(GALVENO.Prestress.TendonDesignerProject.ITendonDesignerDocumentSetting documentSettings, GALVENO.Services.Prestress.IDesignMemberDocumentSetting designMemberDocumentSettings) {
			DocumentSettings = documentSettings;
			DesignMemberDocumentSettings = designMemberDocumentSettings;
		}

		public GALVENO.Prestress.TendonDesignerProject.ITendonDesignerDocumentSetting DocumentSettings {
			get;
			set;
		}

		public GALVENO.Services.Prestress.IDesignMemberDocumentSetting DesignMemberDocumentSettings {
			get;
			set;
		}

		public object GetShallowCopy() {
			// The memberwise clone shares both settings objects, so each is replaced with its own
			// shallow copy; both must implement ICopyable or these calls throw.
			TendonDesignerDocumentSettingViewModel copy = (TendonDesignerDocumentSettingViewModel)MemberwiseClone();
			copy.DocumentSettings = (DocumentSettings as CI.DataModel.ICopyable).GetShallowCopy() as GALVENO.Prestress.TendonDesignerProject.ITendonDesignerDocumentSetting;
			copy.DesignMemberDocumentSettings = ((CI.DataModel.ICopyable)DesignMemberDocumentSettings).GetShallowCopy() as GALVENO.Services.Prestress.IDesignMemberDocumentSetting;
			return copy;
		}
	}
}
