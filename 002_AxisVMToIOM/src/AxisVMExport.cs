/*
 * Declares the export class's disposal logic and its state: a native AxisVM application pointer,
 * selection and conversion data, int-keyed cross-section and material maps, and version numbers.
 * Dispose(true) and the finalizer path each log a trace and then call Destroy.
 */
namespace AxisVMToIOM
{
	using AxisVM;
	using AxisVMToIOMLib;
	using SyneLin.OpenModel;
	using SyneLin.OpenModel.CrossSection;
	using SyneLin.OpenModel.Material;
	using PrideZa.Plugin;
	using sys = System;
	using sc = System.Collections.Generic;

	public partial class AxisVMExport : sys.IDisposable
	{
		private PrideZa.Diagnostics.IIdeaLogger ideaLogger;

		[sys.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
		protected unsafe virtual void Dispose([sys.Runtime.InteropServices.MarshalAs(sys.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			// The managed path returns early, so each call runs Destroy once, through exactly one
			// of the two branches.
			if (disposing)
			{
				this.DisposeManaged();
				return;
			}
			this.DisposeUnmanaged();
		}

		private unsafe void DisposeManaged()
		{
			ideaLogger.LogTrace("AxisVMApplication destructor.", null);
			this.Destroy();
			// Re-registers the object for finalization after Destroy has run.
			sys.GC.ReRegisterForFinalize(this);
		}

		private unsafe void DisposeUnmanaged()
		{
			ideaLogger.LogTrace("AxisVMApplication finalizer.", null);
			this.Destroy();
		}

		private unsafe IAxisVMApplication* m_iAxApp;
		private ImportSelectionItems m_selectionItem;
		private ConversionTable myConversionTable;
		private CountryCode m_countryCode;
		public ImportSelectionItems SelectionItem { get { return this.m_selectionItem; } }
		private RequestedItemsType m_RequestedType;
		public ConversionTable ConversionTableData { get { return this.myConversionTable; } set { this.myConversionTable = value; } }
		private sc.IDictionary<int, CrossSection> m_mapCss;
		/// <summary>
		/// Keyed by int, with each entry pairing materials with the cross section chosen for them.
		/// </summary>
		private sc.IDictionary<int, sc.IDictionary<Material, CrossSection>> m_mapMatCss;
		private sc.IDictionary<int, Material> m_mapMaterial;
		private int m_avmMajorVersion;
		private int m_avmMinorVersion;

		public void Dispose()
		{
			this.Dispose(true);
			// Runs after Dispose(true), so it cancels the finalizer re-registration made in
			// DisposeManaged.
			sys.GC.SuppressFinalize(this);
		}
	}
}
