/*
 * Implements IConEditor as a thin service layer over a Unity container. The picture methods hand a
 * deferred scene builder to WsServicePicture, which renders it at the requested pixel size. The
 * calculation and result methods resolve an IConnectionEditor on every call and walk every
 * connection in the contract, rebuilding each one with CreateConnectionItem before acting on it.
 * The injected container and units provider are the only per-instance state, so behaviour depends
 * on what the container resolves at call time.
 */
using CI.Common;
using CI.Loading;
using CI.Material;
using CI.SceneDrw2D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Fastener;
using GALVENO.StructModel.Sync;
using GALVENO.UI.Presentation2D;
using GALVENO.UI.Presentation2D.CrossSection;
using ConModeler.ConnectionPlugIn;
using ConModeler.ConnectionPlugIn.Service.Tools;
using ConModeler.Data;
using SyneLin.Common;
using SyneLin.Connections.Components.DesignCodes;
using SyneLin.WsBase;
using SyneLin.WsLib;
using SyneLin.WsLib.PlugIn;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Gcss.Service;
using PrideZa.Diagnostics;
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using Unity;
using Unity.Lifetime;
using SyneLin.Controls;

namespace ConModeler
{
	class ConEditor : IConEditor
	{
		static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("conmodeler.coneditor");

		/// <summary>
		/// Key looked up in the shared DE data dictionary by BasicModuleAvailable.
		/// </summary>
		const int CodeCheckBasicModuleKey = 1032;

		IUnitsProvider myUnits;
		IUnityContainer myContainer;

		#region Constructors
		public ConEditor(IUnityContainer container, IUnitsProvider units)
		{
			myContainer = container;
			myUnits = units;
		}
		#endregion

		#region Picture
		public byte [] MainPicture (ConDataContract data, ConPresenterSetup drawingSetup, IntParam width, IntParam height)
		{
			// The scene lambda runs inside CreateOutput, so the drawing is built only when the
			// output is produced, at the unwrapped width and height.
			return WsServicePicture.CreateOutput(width.Value, height.Value, () => MainScene2D(data, drawingSetup));
		}

		public byte [] SectionPicture(ConDataContract data, IntParam sectionID, SectionPresenterSetup setup, IntParam width, IntParam height)
		{
			return WsServicePicture.CreateOutput(width.Value, height.Value, () => SectionScene2D(data, sectionID.Value, setup));
		}

		public Scene2D MainScene2D(ConDataContract data, ConPresenterSetup drawingSetup)
		{
			Scene2D scene = new Scene2D();

			scene.AddText("ConEditor.MainScene2D", 10, new Point());
			return scene;
		}

		public Scene2D SectionScene2D(ConDataContract data, int sectionID, SectionPresenterSetup setup)
		{
			Scene2D scene = new Scene2D();

			// An unknown section id, or a library id the factory cannot create, yields an empty
			// scene rather than an error.
			if(data.CrossSection.TryGetValue(sectionID, out CrossSectionData crossSectionData) == false)
				return scene;
			IMaterialContainerConversionTable table = new ConversionTableAdapter(data.Material);
			ICssItem crossSection = CssItemFactory.Create(crossSectionData.LibraryId);
			if (crossSection != null)
			{
				scene = crossSection.Picture(
					crossSectionData.ReadData(),
					(blk, css) =>
					{
						CrossSectionPresenterSetup sectionPresenterSetup = new CrossSectionPresenterSetup();
						CrossSectionPresenter.PresentCrossSection(css, blk, sectionPresenterSetup);
						// The outline is already in the block, so a centre line that cannot be
						// built for this shape only adds a red message. The message sits midway
						// between the block's top corners horizontally and at 1.5 times its top
						// vertically.
						try
						{
							CssCenterLinePresenter.PresentCenterLine(CssCenterLineFactory.CreateCenterLine(css), blk, false, false, 0);
						}
						catch (NotImplementedException ex)
						{
							Scene2D.FontPattern fp = new Scene2D.FontPattern() { Color = System.Windows.Media.Colors.Red };
							blk.AddText(ex.Message,
								-0.003,
								new Point((blk.Bounds.TopLeft.X + blk.Bounds.TopRight.X) * 0.5, blk.Bounds.Top * 1.5),
								beta: 0,
								fontPattern: fp);
						}
					},
					table);
			}
			return scene;
		}
		#endregion

		#region Service extensions
		public BoltAssemblyData GetBoltAssemblyData(FastenerMprlData mprlId, ConDataContract data)
		{
			IMaterialContainerConversionTable table = new ConversionTableAdapter(data.Material);
			// Material is wrapped in the same adapter used for section pictures and passed along
			// with the project's country code.
			return ConnectionModelHelperLite.GetBoltAssemblyData(
				myContainer, mprlId, data.ProjectData.CountryCode, table);
		}

		public WsLibData CreateDesignCode(GuidParam codeType)
		{
			var factory = new CodeSetupFactory(myContainer) as WsLibFactory<CodeSetupItem>;
			var ci = factory.CreateType(codeType.Value);
			// Settings stored under the code type's GUID string win over the factory default,
			// though the factory item is created either way. A stored object that is not
			// LibItemData leaves LibData null.
			object p = SyneLin.Common.SettingsStorage.ReadData(typeof(LibItemData), codeType.Value.ToString());

			WsLibData result = new WsLibData()
			{
				TypeId = codeType.Value,
				LibData = p != null ? p as LibItemData : ci.CreateDefine().InitData as LibItemData

			};
			return result;
		}
		#endregion

		#region
		protected bool BasicModuleAvailable()
		{
			// The flag counts as set only when the key exists and its value, read as uint, is
			// above zero; a missing key or null value gives false.
			if (CI.Common.DE.Instance.Data.TryGetValue(CodeCheckBasicModuleKey, out object codeBasicCmCalcAvailable))
			{
				if (null != codeBasicCmCalcAvailable && (uint)codeBasicCmCalcAvailable > 0)
					return true;
			}
			return false;
		}

		public void CalculateAll(ConDataContract data)
		{
			var _connEditor = myContainer.Resolve<IConnectionEditor>();

			// The editor's own check runs only when the flag is set; if that check fails, a
			// warning is shown and no connection is calculated.
			if (BasicModuleAvailable())
			{
				if (!_connEditor.CheckBasicModuleAvailable().Value)
				{
					MessageDialog.Warning(Properties.Resources.BasicLicenceWarning, null);
					return;
				}
			}

			CancellationTokenSource cancellationTokenSrc;

			// The status's cancellation source is captured by the handler below, so cancel
			// requests routed through the editor cancel this run's token.
			var status = new CI.Common.CalculationControl.CalulationStatusImpl();
			status.Total = 1;
			cancellationTokenSrc = status.Cancellation;
			EventHandler cancelHandler = (s, a) =>
			{
				cancellationTokenSrc.Cancel();
			};
			var token = cancellationTokenSrc.Token;

			// Registering with true here and unregistering with false in finally keeps the handler
			// attached only for this run, even when it fails.
			_connEditor.CancelHandler(cancelHandler, true);
			try
			{
				foreach (var item in data.Connections.Values)
				{
					ConnectionDataContract newData = data.CreateConnectionItem(item.Header.ConnectionID);
					// A true result alone does not mark the connection checked: IsChecked follows
					// whether the latest results hold any plate entries.
					if (_connEditor.PlasticAnalysisAll(newData, new BoolParam() { Value = false }).Value)
					{
						// smart connection could return true but there are not checkable checks (baseplate connection)
						CheckResultsData results = _connEditor.GetCheckResultsData(null);
						newData.HeaderData.IsChecked = results.Plates.Values.Any();
					}

					// Cancellation is checked only after a connection finishes, so the current one
					// completes. The resulting exception is caught below, logged like any other
					// failure, and the remaining connections are skipped.
					token.ThrowIfCancellationRequested();
				}
			}
			catch (Exception exc)
			{
				ideaLogger.LogError("Calculating plastic analysis failed", exc);
			}
			finally
			{
				_connEditor.CancelHandler(cancelHandler, false);
				status.Dispose();
			}
		}

		public void DeleteAllResults(ConDataContract data)
		{
			IConnectionEditor _connEditor = myContainer.Resolve<IConnectionEditor>();
			foreach (var item in data.Connections.Values)
			{
				// Each connection is rebuilt from the contract before its results are deleted,
				// then the matching live connection, if found, is flagged for refresh.
				ConnectionDataContract newData = data.CreateConnectionItem(item.Header.ConnectionID);
				_connEditor.DeleteResults(newData);
				var conn = (_connEditor as ConnectionEditor).GetConnection(item.Header.ConnectionID);
				if (conn != null)
				{
					conn.CanRefresh = true;
				}
			}

			// Only the active connection is refreshed immediately; the others are merely marked
			// CanRefresh.
			if (_connEditor.ActualConnection != null)
			{
				_connEditor.ActualConnection.CanRefresh = true;
				_connEditor.ActualConnection.Refresh();
			}
		}
		#endregion

		public string GetProjectDir()
		{
			// Reads the string registered in the container under the name ProjectWorkingDir.
			return myContainer.Resolve<string>("ProjectWorkingDir");
		}
	}
}
