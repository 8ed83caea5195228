/*
 * Renders gallery pictures of a steel structure model off screen. The constructor builds, on the
 * WPF UI thread, a hidden 1×1 window that hosts a Windows Forms 3D viewport, plus a
 * Scene3DStructureController that draws into that viewport. CreatePicture collects results
 * settings and one connection repository per substructure from the data context. It then runs
 * RenderPicture synchronously on the UI thread, which reads keyed setup items from the template,
 * configures the viewport and controller, renders the scene and writes a PNG to the stream.
 * CreatePicture writes resultsData and resultSettings into fields that RenderPicture reads, so
 * calls must not overlap. Dispose tears the viewport objects down once, on the UI thread.
 */
using AnalysisModel;
using ConModeler.ConnectionPlugIn;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CI.GraphicModel;
using GALVENO.Results;
using GALVENO.Results.Presenter;
using CI.SceneDrw2D;
using GALVENO.UI;
using GALVENO.UI.Services.Concrete.Results;
using SyneLin.Connections.Structure;
using SyneLin.PictureGallery;
using SyneLin.PictureGallery.Model;
using PrideZa.Diagnostics;
using PrideZa.Structure;
using PrideZa.Structure.Presentation;
using PrideZa.Structure.Results;
using PrideZa.SMemberStore.States;
using PrideZa.SMember.Services.Scene3D;
using System.Windows.Forms.Integration;
using System.Windows.Controls;
using System.Windows;

namespace PrideZa.SMember.Services.Gallery
{
	/// <summary>
	/// This class implements the IGalleryItemPresenter interface. It provides for SMember
	/// to create pictures.
	/// </summary>
	public class GallerySupportForSMember : IGalleryItemPresenter, IDisposable
	{
		/// <summary>
		/// Width and height, in WPF device-independent units, given to the viewport host; the
		/// bitmaps written by RenderPicture use their own fixed pixel sizes.
		/// </summary>
		private const double ViewportSize = 400d;

		private static readonly IIdeaLogger Logger = LogProvider.CreateLogger(typeof(GallerySupportForSMember).FullName);

		/// <summary>
		/// Hidden off-screen window that owns the viewport host; it is shown only while
		/// RenderPicture draws and is hidden again at its end.
		/// </summary>
		private Window solidWindow;
		private WindowsFormsHost viewportHost;
		private IViewport viewport;
		/// <summary>
		/// Assigned only when CreatePicture finds results settings, so a later call without
		/// settings keeps the earlier value, and RenderPicture may still change its
		/// ShowOffsetDescriptors.
		/// </summary>
		private IResultsSettings resultSettings;
		/// <summary>
		/// Set on every CreatePicture call and null when the context's results are not FemResults;
		/// RenderPicture skips drawing results when it is null.
		/// </summary>
		private IResultsData resultsData;
		private Scene3DStructureController structureController;
		/// <summary>
		/// Guards Dispose so that the UI-thread teardown runs at most once.
		/// </summary>
		private bool disposed;

		/// <summary>
		/// Creates the presenter and its hidden viewport on the UI thread.
		/// </summary>
		public GallerySupportForSMember()
		{
			// Dispatcher.Invoke blocks until OnInitializeComponent has finished, so the viewport
			// and controller exist before the constructor returns; this requires a running WPF
			// Application.
			Application.Current.Dispatcher.Invoke(new Action(OnInitializeComponent));
		}

		#region IGalleryItemPresenter Members

		/// <summary>
		/// Gets a unique identification of the plugin (generated at design time).
		/// </summary>
		public static Guid registrationID = new Guid("a420e507-ceb4-4f87-984c-ddb06932b8a8");
		/// <summary>
		/// Returns the shared static identifier, so every instance reports the same value.
		/// </summary>
		public Guid RegistrationID
		{
			get { return registrationID; }
		}
		/// <summary>
        /// Creates a selected picture in form of bitmap and store this into the specified file.
        /// </summary>
        /// <param name="pictureFileName">The picture file name.</param>
        /// <param name="template">The template of the settings used for creating the picture.</param>
        /// <param name="watermark">A string for the picture watermark.</param>
        /// <param name="scale">The picture scale.</param>
        /// <param name="dataContext">The datacontext</param>
        /// <returns>
        /// True - the processing was done, False - if not
        /// </returns>
        public bool CreatePicture(string pictureFileName, IPictureGalleryItem template, string watermark, double scale = 1, object dataContext = null)
        {
            // FileMode.Create creates or truncates the file before rendering starts, so the file
            // exists even when the render fails; an exception from opening the file is outside the
            // try and reaches the caller.
            using (var fs = new FileStream(pictureFileName, FileMode.Create, FileAccess.Write))
            {
                try
                {
                    return CreatePicture(fs, template, watermark, scale, dataContext);
                }
                catch (Exception ex)
                {
                    // Any failure in the stream overload, including one raised inside
                    // RenderPicture on the UI thread and passed back through Invoke, is logged
                    // with the template serialized to XML, and false is returned instead of
                    // rethrowing.
                    Logger.LogError($"Creating picture failed. File {pictureFileName}, setup='{template?.ToXmlString()}", ex);
                }
                return false;
            }
        }

		/// <summary>
		/// Creates a selected picture in form of bitmap.
		/// </summary>
		/// <param name="pictureStream">The picture stream.</param>
		/// <param name="template">The setup template of the picture.</param>
		/// <param name="watermark">A string for the picture watermark.</param>
		/// <param name="scale">The picture scale.</param>
        /// <param name="dataContext">The datacontext</param>
		/// <returns>True - the processing was done, False - if not</returns>
		public bool CreatePicture(Stream pictureStream, IPictureGalleryItem template, string watermark, double scale = 1, object dataContext = null)
		{
			// dataContext must be an IPresentationData whose InputSource is an
			// ISteelStructureModel; both are used below without null checks.
			var context = dataContext as IPresentationData;

			var results = context.GetResults();
			// Results that are not FemResults leave resultsData null, which later selects the
			// no-results path in RenderPicture.
			resultsData = (results as FemResults)?.ToResultsData();

			var drawSetup = new DrawingSetup();

			// When settings exist, they are stored in the field and set up to show visible
			// results: a default global setup for a 3D scene with the 2D location at the bottom,
			// and diagrams that show all force values with no fixed internal-force direction.
			if(resultsData?.GetResultsSettings() != null)
			{
				resultSettings = resultsData.GetResultsSettings();
				resultSettings.ApplyTypeSettings(TypeResults.Visible);

				// set general visible settings
				var generalSettings = ResultsSettingsGlobal.Default;
				generalSettings.SceneType = Type2DScene3DScene.Scene3D;
				generalSettings.Location2D = Results2DLocation.Bottom;

				// set the result settings
				resultSettings.GlobalSettings = generalSettings;
				resultSettings.DiagramsSettings.InternalForces.Direction = InternalForceDirection.Undefined;
				resultSettings.DiagramsSettings.DisplayValue = TypeForces.All;
				// This default is overridden in RenderPicture when the template has a
				// ShowOffsetDescriptors item.
				resultSettings.DiagramsSettings.ShowOffsetDescriptors = false;
			}

			// Keyed by substructure Id; Dictionary.Add throws on a repeated Id, and the file
			// overload catches and logs that failure.
			var sourceCollection = new Dictionary<int, IConnectionDataRepository>();
			var steelModel = context.InputSource as ISteelStructureModel;
			// Only connections that are IConnInSubstructModel are collected; other connection
			// types get no repository.
			foreach(var c in steelModel.Connections.OfType<IConnInSubstructModel>())
			{
				sourceCollection.Add(c.Substructure.Id, new ConnectionDataRepository(c));
			}

			// All viewport and WPF work happens on the UI thread, and Invoke waits for it, so the
			// stream has been written by the time true is returned.
			Application.Current.Dispatcher.Invoke(new Action(() => RenderPicture(template, drawSetup, context, sourceCollection, pictureStream, watermark)));

			return true;
		}

		/// <summary>
		/// Creates a picture of specified settings using communicator.
		/// </summary>
		/// <param name="templateDirTemp">The temporary template folder.</param>
		/// <param name="viewport">The viewport settings.</param>
		/// <param name="drawSetup">The drawing setup.</param>
		/// <param name="checkSetup">Additional settings.</param>
		/// <returns>The new setup.</returns>
		public IPictureGalleryItem CreateSnapshot(string templateDirTemp, IViewport viewport, ConnectionDrawingSetup drawSetup, CheckSetupData checkSetup)
		{
			// This presenter produces no snapshots; the method returns null for every input.
			return null;
		}

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			Dispose(true /* called by dispose */);

			// Take yourself off the Finalization queue
			// to prevent finalization code for this object
			// from executing a second time.
			GC.SuppressFinalize(this);
		}
		#endregion

		#region IDisposable

		/// <summary>
		/// IsRoot is true for an explicit Dispose call, and only then does the UI-thread teardown
		/// run; disposed is set in both cases, so a second call does nothing.
		/// </summary>
		protected virtual void Dispose(bool IsRoot)
		{
			if (!disposed)
			{
				if (IsRoot)
				{
					Application.Current.Dispatcher.Invoke(new Action(OnDisposed));
				}

				disposed = true;
			}
		}

		/// <summary>
		/// Releases the viewport, the controller and the hidden window.
		/// </summary>
		private void OnDisposed()
		{
			// Teardown runs in this order: the controller, then the window that contains the
			// viewport host, then the host itself.
			structureController.Dispose();
			structureController = null;

			solidWindow.Close();
			solidWindow = null;

			viewport = null;

			if (viewportHost != null)
			{
				viewportHost.Dispose();
			}
		}

		#endregion

		#region Methods
		/// <summary>
		/// Runs on the UI thread from the constructor. The resolved IStructureViewport is hosted as
		/// a 400×400 Windows Forms control with 16× antialiasing and a visible trihedron, while the
		/// grid, coordinate system and bounding box are hidden. A side Border holding an empty
		/// TextBlock sits in the same Grid. The window is 1×1, borderless, placed at −200,−200,
		/// kept out of the taskbar and not activated, so showing it during rendering does not take
		/// focus. The controller is created on the configured viewport with 2-unit lines and is
		/// initialized last.
		/// </summary>
		private void OnInitializeComponent()
		{
			//Create a WindowsFormsHost instance.
			var host = new WindowsFormsHost();

			//Set the child control for the WindowsFormsHost instance to be the viewport.
			host.Child = (System.Windows.Forms.Control)LibraryContainer.Resolve<IStructureViewport>();
			viewportHost = host;

			// Cast the generic viewport to the non-generic viewport.
			viewport = viewportHost.Child as IViewport;

			viewport.SetAntialiasingState(AntialiasingSamplesNumberType.X16);
			viewport.SetVisibleStateOfTrihedron(true);

			viewport.SetGridVisibleState(false);
			viewport.SetCoordinateSystemVisibleState(false);
			viewport.SetBoundingBoxVisibleState(false);

			viewportHost.Width = ViewportSize;
			viewportHost.Height = ViewportSize;
			viewportHost.Margin = new Thickness(600, 0, 0, 0);

			var grid = new Grid();
			grid.Children.Add(viewportHost);

			var ptTemp = new TextBlock();
			ptTemp.Text = "";
			ptTemp.Margin = new Thickness(30, 30, 0, 0);
			var txtMemp = ptTemp;
			var menus = new Border();
			menus.Padding = new Thickness(2);
			menus.Child = txtMemp;
			menus.Width = 100;
			menus.Height = 300;
			menus.Margin = new Thickness(0);
			menus.VerticalAlignment = VerticalAlignment.Top;
			menus.HorizontalAlignment = HorizontalAlignment.Right;
			var borderCol = menus;
			grid.Children.Add(borderCol);

			// Create the window
			var window = new Window();
			window.Content = grid;
			window.ShowInTaskbar = false;
			window.ShowActivated = false;
			window.Left = -200;
			window.Top = -200;
			window.Height = 1;
			window.Width = 1;
			window.WindowStyle = WindowStyle.None;
			window.WindowState = WindowState.Normal;
			window.WindowStartupLocation = WindowStartupLocation.Manual;
			solidWindow = window;

			structureController = new Scene3DStructureController(viewport);
			structureController.DrawingSettings.LineWidth = 2f;
			structureController.Initialize();
		}

		/// <summary>
		/// Returns the first setup item whose key matches exactly, or null when none does; every
		/// lookup below treats null as "keep the current or default value".
		/// </summary>
		private static SetupItem FindSetupItem(IPictureGalleryItem template, string key)
		{
			return template.SetupItems.Find(item => item.Key == key);
		}

		/// <summary>
		/// Creates the picture by parameters specified in the template.
		/// </summary>
		private void RenderPicture(IPictureGalleryItem template, DrawingSetup drawSetup, IPresentationData context, Dictionary<int, IConnectionDataRepository> sourceCollection, Stream pictureStream, string watermark)
		{
			// The window is shown for the render and hidden at the end; the controller and
			// viewport are cleared so that nothing from a previous picture remains.
			solidWindow.Show();
			structureController.Clear();

			// Connection setup with default project settings, used only by the results drawing and
			// the legend.
			var connectionSetup = new ConnectionSetup();
			connectionSetup.ProjectSettings = ProjectSettings.Default;
			IConnectionSetup setup = connectionSetup;

			viewport.Clear();
			viewport.SetTitle(string.Empty);
			viewport.ResetView();

			// Get cameraviews (for example trimetric).
			var item = FindSetupItem(template, "CameraProjection");
			// Missing items fall back to perspective projection, a hidden grid and rendered
			// display mode; a missing background leaves the viewport's current view type.
			viewport.SetCameraProjectionTyp(item != null ? (CameraProjection)item.Value : CameraProjection.Perspective);

			item = FindSetupItem(template, "ShowGrid");
			viewport.SetGridVisibleState(item != null && (bool)item.Value);
			viewport.Invalidate();

			item = FindSetupItem(template, "DisplayMode");
			viewport.SetNormalDisplayMode(item == null ? DisplayTypeMode.Rendered : (DisplayTypeMode)item.Value);

			// Background
			item = FindSetupItem(template, "Background");
			if(item != null)
			{
				viewport.SetViewTyp((ViewType)item.Value);
			}

			#region Fonts

			// Set when any of the ten font items exists; all three fonts are then applied, and
			// each absent component is 0. Example: if only FontModelScale = 1.5 is present, the
			// model font is (0, 0, 1.5), the forces font is (0, 0, 0) and the labelling font is
			// (0, 0, 0, 0).
			var containsFonts = false;

			item = FindSetupItem(template, "FontLabelName");
			double fontLabelName = 0;
			if (item != null)
			{
				// The unboxing cast requires the item value to be a boxed double; a boxed int or a
				// string throws InvalidCastException, and the same holds for the other direct
				// casts below.
				fontLabelName = (double)item.Value;
				containsFonts = true;
			}

			item = FindSetupItem(template, "FontLabelNumber");
			double fontLabelDigits = 0;
			if (item != null)
			{
				fontLabelDigits = (double)item.Value;
				containsFonts = true;
			}

			item = FindSetupItem(template, "FontGradientText");
			double fontGradientTextScale = 0;
			if (item != null)
			{
				fontGradientTextScale = (double)item.Value;
				containsFonts = true;
			}

			item = FindSetupItem(template, "FontLabelScale");
			double fontLabelScale = 0;
			if (item != null)
			{
				fontLabelScale = (double)item.Value;
				containsFonts = true;
			}

			item = FindSetupItem(template, "FontModelName");
			double fontModelName = 0;
			if (item != null)
			{
				fontModelName = (double)item.Value;
				containsFonts = true;
			}

			item = FindSetupItem(template, "FontModelNumber");
			double fontModelDigits = 0;
			if (item != null)
			{
				fontModelDigits = (double)item.Value;
				containsFonts = true;
			}

			item = FindSetupItem(template, "FontModelScale");
			double fontModelScale = 0;
			if (item != null)
			{
				fontModelScale = (double)item.Value;
				containsFonts = true;
			}

			item = FindSetupItem(template, "FontForceName");
			double fontForcesName = 0;
			if (item != null)
			{
				fontForcesName = (double)item.Value;
				containsFonts = true;
			}

			item = FindSetupItem(template, "FontForceNumber");
			double fontForcesDigits = 0;
			if (item != null)
			{
				fontForcesDigits = (double)item.Value;
				containsFonts = true;
			}

			item = FindSetupItem(template, "FontForceScale");
			double fontForcesScale = 0;
			if (item != null)
			{
				fontForcesScale = (double)item.Value;
				containsFonts = true;
			}

			if(containsFonts)
			{
				viewport.SetModelFont(Tuple.Create(fontModelName, fontModelDigits, fontModelScale));
				viewport.SetForcesFont(Tuple.Create(fontForcesName, fontForcesDigits, fontForcesScale));
				viewport.SetLabellingFont(new Tuple<double, double, double, double>(fontLabelName, fontLabelDigits, fontGradientTextScale, fontLabelScale));
			}

			#endregion

			var resultsSetup = new ResultsDrawingSetup();

			// Sets the drawing setup and, when present, the cached results settings, overriding
			// the false value written in CreatePicture.
			item = FindSetupItem(template, "ShowOffsetDescriptors");
			if (item != null)
			{
				resultsSetup.ShowOffsetDescriptors = (bool)item.Value;
				if (resultSettings != null)
				{
					resultSettings.DiagramsSettings.ShowOffsetDescriptors = (bool)item.Value;
				}
			}

			item = FindSetupItem(template, "ShowMemberLabels");
			if (item != null)
			{
				drawSetup.ShowMemberLabels = (bool)item.Value;
			}

			item = FindSetupItem(template, "ShowDimensions");
			if (item != null)
			{
				drawSetup.ShowDimensions = (bool)item.Value;
			}

			item = FindSetupItem(template, "ShowLoads");
			if (item != null)
			{
				drawSetup.ShowLoads = (bool)item.Value;
			}

			item = FindSetupItem(template, "ShowSupports");
			if (item != null)
			{
				drawSetup.ShowSupports = (bool)item.Value;
			}

			item = FindSetupItem(template, "ShowLocalAxes");
			if (item != null)
			{
				drawSetup.ShowLocalAxes = (bool)item.Value;
			}

			item = FindSetupItem(template, "ShowSections");
			if (item != null)
			{
				drawSetup.ShowSections = (bool)item.Value;
			}

			item = FindSetupItem(template, "ResultsType");
			if (item != null)
			{
				// Enum-valued items are stored as strings and parsed by name; this Enum.Parse
				// overload is case-sensitive and throws on an unknown name.
				resultsSetup.ResultsType = (ResultsType)Enum.Parse(typeof(ResultsType), (string)item.Value);
			}

			item = FindSetupItem(template, "RenderingMode");
			if (item != null)
			{
				drawSetup.RenderingMode = (RenderingMode)Enum.Parse(typeof(RenderingMode), (string)item.Value);
			}

			item = FindSetupItem(template, "Transparency");
			if (item != null)
			{
				drawSetup.Transparency = (int)item.Value;
			}

			item = FindSetupItem(template, "ResultsScale");
			if (item != null)
			{
				resultsSetup.Scale = (double)item.Value;
			}

			item = FindSetupItem(template, "ShowValues");
			if (item != null)
			{
				resultsSetup.ShowValues = (bool)item.Value;
			}

			item = FindSetupItem(template, "ShowExtremes");
			if (item != null)
			{
				resultsSetup.ShowExtremes = (bool)item.Value;
			}

			item = FindSetupItem(template, "InternalForce");
			if (item != null)
			{
				resultsSetup.InternalForce = (InternalForces1D)Enum.Parse(typeof(InternalForces1D), (string)item.Value);
			}

			item = FindSetupItem(template, "ConcreteCheck");
			if (item != null)
			{
				var checkResult = (CheckResultInx)Enum.Parse(typeof(CheckResultInx), (string)item.Value);
				// ConcreteSettings is read into a local, changed and assigned back, which keeps
				// the change even if the property returns a copy of a value type.
				var concreteSettings = resultsSetup.ConcreteSettings;
				concreteSettings.CheckResult = checkResult;
				resultsSetup.ConcreteSettings = concreteSettings;
			}

			item = FindSetupItem(template, "ConcreteValue");
			if (item != null)
			{
				var valueType = (ConcretePresentationValueType)Enum.Parse(typeof(ConcretePresentationValueType), (string)item.Value);
				var concreteSettings = resultsSetup.ConcreteSettings;
				concreteSettings.ValueType = valueType;
				resultsSetup.ConcreteSettings = concreteSettings;
			}

			// Every mode other than Results draws only the model. Solid makes members opaque and
			// every other non-results mode makes them transparent, and labels, dimensions, loads
			// and results scale are copied to the controller before UpdateModel.
			if (drawSetup.RenderingMode != RenderingMode.Results)
			{
				viewport.Invalidate();
				structureController.DrawingSettings.MemberSettings.Transparency = drawSetup.RenderingMode == RenderingMode.Solid ? Transparency.Opaque : Transparency.Transparent;
				structureController.DrawingSettings.ShowMemberLabels = drawSetup.ShowMemberLabels;
				structureController.DrawingSettings.ShowDimensions = drawSetup.ShowDimensions;
				structureController.DrawingSettings.ShowLoads = drawSetup.ShowLoads;
				structureController.DrawingSettings.ResultsScale = resultsSetup.Scale;
				structureController.DrawingSettings.Labels.Clear();
				structureController.UpdateModel(context, drawSetup, resultsSetup, sourceCollection, false, null);
			}
			else
			{
				// Load case, combination and analysis items are read only in Results mode.
				item = FindSetupItem(template, "LoadCase");
				if (item != null)
				{
					resultsSetup.LoadCaseId = (int)item.Value;
				}

				item = FindSetupItem(template, "Combination");
				if (item != null)
				{
					resultsSetup.CombinationId = (int)item.Value;
				}

				item = FindSetupItem(template, "AnalysisType");
				if (item != null)
				{
					var analysisType = (SolverAnalysisType)Enum.Parse(typeof(SolverAnalysisType), (string)item.Value);
					// AnalysisType and ModelType each start a fresh SetupAnalysisType and copy the
					// other field from the current setup, so setting one keeps the other; when
					// both are present, ModelType is applied second and keeps the AnalysisType
					// already set.
					var analysisSetup = default(SetupAnalysisType);
					analysisSetup.AnalysisType = analysisType;
					var currentSetup = resultsSetup.AnalysisSetup;
					analysisSetup.ModelType = currentSetup.ModelType;
					resultsSetup.AnalysisSetup = analysisSetup;
				}

				item = FindSetupItem(template, "ModelType");
				if (item != null)
				{
					var modelType = (StructureModelType)Enum.Parse(typeof(StructureModelType), (string)item.Value);
					var analysisSetup = default(SetupAnalysisType);
					var currentSetup = resultsSetup.AnalysisSetup;
					analysisSetup.AnalysisType = currentSetup.AnalysisType;
					analysisSetup.ModelType = modelType;
					resultsSetup.AnalysisSetup = analysisSetup;
				}

				// Without FemResults nothing is drawn here, but a picture is still rendered and
				// saved below.
				if (resultsData != null)
				{
					viewport.Invalidate();
					structureController.UpdateResults(context, drawSetup, resultsSetup, sourceCollection, setup, false, ResultsDisplayOptions.Default, null);
					viewport.UpdateControl();
				}
			}

			// Fitting runs first so that the template's zoom, rotation and view state below
			// override it; the model font is set again after fitting, but the forces and labelling
			// fonts are not.
			viewport.ZoomFit();
			if (containsFonts)
			{
				viewport.SetModelFont(Tuple.Create(fontModelName, fontModelDigits, fontModelScale));
			}

			item = FindSetupItem(template, "Zoom");
			if (item != null)
			{
				viewport.SetZoomFactor((double)item.Value);
			}

			item = FindSetupItem(template, "Rotation");
			if (item != null)
			{
				viewport.SetRotationAngle((double)item.Value);
			}

			item = FindSetupItem(template, "ViewState");
			if (item != null)
			{
				viewport.SetViewState((string)item.Value);
			}

			viewport.Refresh();
			viewport.UpdateControl();

			// In Results mode, a 1000×1000 render is scaled to 500×600 and a legend 200 wide is
			// placed to its right, giving a 700×600 PNG; no watermark is drawn in this mode.
			if (drawSetup.RenderingMode == RenderingMode.Results)
			{
				int captureWidth = 500;
				int captureHeigth = 600;
				using (var source = viewport.RenderToBitmap(1000, 1000))
				using (var img = new System.Drawing.Bitmap(source, new System.Drawing.Size(captureWidth, captureHeigth)))
				{
					Scene2D Sc2 = null;
					var imgStream = new MemoryStream();

					// The results legend is used only for the Results type on a three-dimensional
					// model; every other case builds a connection legend, with HasResults true
					// when the context's results convert to results data.
					if (resultsSetup.ResultsType == ResultsType.Results && resultsSetup.AnalysisSetup.ModelType == StructureModelType.ThreeDimensional)
					{
						Sc2 = LegendSceneFactory.CreateResultsLegend(context, resultsSetup);
					}
					else
					{
						var conSet = new ConnectionDrawingSetup();
						var data = (context.GetResults() as FemResults)?.ToResultsData();
						conSet.HasResults = data != null;
						drawSetup.Apply(resultsSetup, conSet);

						var chSetup = new CheckSetupData();
						chSetup.ResultsTypeDisplay = 1;
						chSetup.NoResultsState = CheckSetupData.TypeTable.Hide;
						chSetup.DisplayState = 1;
						resultsSetup.Apply(chSetup);

						Sc2 = LegendSceneFactory.CreateConnectionLegend(context, conSet, chSetup, setup);
					}

					// The legend is rendered at 200×350 into the memory stream and reloaded as an
					// image; the merged bitmap is 600 tall, so the area below the legend keeps the
					// new bitmap's transparent pixels.
					Sc2.CreateBitmap(200d, 350d, imgStream, false);
					using (var logo = System.Drawing.Image.FromStream(imgStream))
					{
						using (var mergedBmp = new System.Drawing.Bitmap(captureWidth + 200, captureHeigth))
						{
							using (var gr = System.Drawing.Graphics.FromImage(mergedBmp))
							{
								gr.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
								gr.DrawImage(img, 0, 0);
								// The legend's x position is img.Width, which is 500, so the
								// legend starts where the capture ends.
								gr.DrawImage(logo, img.Width, 0);
								gr.Save();
							}
							mergedBmp.Save(pictureStream, System.Drawing.Imaging.ImageFormat.Png);
						}
					}

					img.Dispose();
					imgStream.Close();
					imgStream.Dispose();
				}
			}
			else
			{
				// In all other modes, the 1000×1000 render is scaled to 600×600 and saved as a
				// PNG, with an optional watermark.
				using (var source = viewport.RenderToBitmap(1000, 1000))
				using (var bmp = new System.Drawing.Bitmap(source, new System.Drawing.Size(600, 600)))
				{
					if (!string.IsNullOrEmpty(watermark))
					{
						#region Draw Watermark
						using (var gr = System.Drawing.Graphics.FromImage(bmp))
						{
							// The origin moves to the centre (300, 300) and the drawing is rotated
							// by −45°, so the text runs diagonally, rising to the right.
							gr.TranslateTransform(bmp.Width / 2, bmp.Height / 2);
							gr.RotateTransform(-45.0f);

							gr.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
							gr.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
							gr.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

							using (var fontWatermark = new System.Drawing.Font("Arial", 48f))
							using (var watermarkBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(50, 234, 234, 234)))
							{
								// The offset is measured from the literal word Watermark rather
								// than from the given text, so it is the same for every watermark
								// string; the text is drawn in Arial 48 with an alpha of 50 out of
								// 255.
								var watermarkSize = gr.MeasureString("Watermark", fontWatermark);

								gr.DrawString(watermark, fontWatermark, watermarkBrush, -watermarkSize.Width, -watermarkSize.Height);
							}
						}
						#endregion
					}
					bmp.Save(pictureStream, System.Drawing.Imaging.ImageFormat.Png);
				}
			}

			// Clearing the controller and hiding the window return the shared viewport to an
			// empty, hidden state for the next call.
			structureController.Clear();
			solidWindow.Hide();
		}
		#endregion
	} // The SMember provider class ends here.
}
