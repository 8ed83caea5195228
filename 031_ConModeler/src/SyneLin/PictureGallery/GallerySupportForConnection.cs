/*
 * Renders a connection model's 3D scene to PNG pictures for a picture gallery, and builds gallery
 * items that record how to reproduce a view. The constructor works on the UI dispatcher thread. It
 * creates a tiny borderless window that hosts a WinForms viewport, plus a scene controller bound
 * to that viewport. CreateSnapshot copies the current drawing, check and camera settings into
 * key/value setup items of a new gallery item, then calls CreatePicture. CreatePicture reads the
 * same keys back, redraws the scene in the window, renders a bitmap and writes it as PNG. Keys
 * written by CreateSnapshot must match the keys CreatePicture looks up; a key that is not found
 * keeps the setup object's default.
 */
namespace SyneLin.PictureGallery
{
	using CI.GraphicModel;
	using CI.MVVMBase;
	using GALVENO.Presenter;
	using GALVENO.Services.Common;
	using ConModeler;
	using ConModeler.Connection;
	using ConModeler.ConnectionPlugIn;
	using ConModeler.ConnectionPlugIn.Service.Scene3D;
	using ConModeler.OperationalCommand;
	using ConModeler.Report.HtmlReport;
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Imaging;
	using System.IO;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Forms.Integration;
	using CI.Geometry3D;
	using SyneLin.PictureGallery.Model;
	using GALVENO.Results.Presenter;
	using GALVENO.Results;
	using GALVENO.Results.Presenter.CutSectionCanvas;
	using PrideZa.Diagnostics;
	using GALVENO.UI.Common;

	/// <summary>
	/// Gallery presenter for connection pictures; it owns one hidden render window, one viewport
	/// host and one scene controller, which are reused by every CreatePicture call until Dispose.
	/// </summary>
	public class GallerySupportForConnection : IGalleryItemPresenter, IDisposable
	{
		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("pictureGallery.gallerySupportForConnection");
		/// <summary>
		/// Written into PresenterID of every item that CreateSnapshot builds and returned by
		/// RegistrationID; it is static and writable, so all instances share one value.
		/// </summary>
		public static Guid registrationID = new Guid("{4E51E3DB-9654-49AE-A4C2-4EE6611762B2}");

		/// <summary>
		/// Created 1x1 pixels in the constructor; shown only while CreatePicture draws and renders,
		/// then hidden again, and closed in Dispose.
		/// </summary>
		private Window my3DWindow;
		private WindowsFormsHost ctrl = null;
		/// <summary>
		/// The host's child cast to IViewport; every camera, display and render call in this class
		/// goes through it.
		/// </summary>
		private IViewport viewPort = null;
		private IResultsSettings myResSetting = null;
		private IResultsData myResultData = null;
		/// <summary>
		/// Width and height in WPF units of the viewport host inside the render window.
		/// </summary>
		private const double ViewportWidth = 400;

		private const double ViewportHeight = 400;

		/// <summary>
		/// Expects context to be a ConnEditorItem: the "as" cast at the palette line gives null for
		/// any other type, and reading Owner would then throw. CreatePicture also casts context to
		/// IConnectionDataRepository.
		/// </summary>
		public GallerySupportForConnection(IConnEditorItem context)
		{
			// WPF and WinForms controls have thread affinity, so they are all built on the
			// application's dispatcher thread. Invoke blocks, so every field is assigned before
			// the constructor returns.
			System.Windows.Application.Current.Dispatcher.Invoke(() =>
			{
				this.context = context;

				this.ctrl = new WindowsFormsHost();
				this.ctrl.Child = GALVENO.EyeshotStarter.ViewPortCreator.CreatePlainViewPort();
				// If the created control did not implement IViewport, viewPort would be null and
				// the next line would throw.
				this.viewPort = this.ctrl.Child as IViewport;
				// Sets the viewport's starting look: 16-sample antialiasing, no shadows, no planar
				// reflections and no view cube. CreatePicture can override ShadowVisible from the
				// template.
				viewPort.FSAASamples = AntialiasingSamplesNumberType.SamplesNumber_16;
				viewPort.EnableAntiAliasing = true;
				viewPort.ShadowVisible = false;
				viewPort.PlanarReflections = false;
				viewPort.ShowViewCubeIcon = false;

				this.ctrl.Height = GallerySupportForConnection.ViewportHeight;
				this.ctrl.Width = GallerySupportForConnection.ViewportWidth;
				// The left margin of 600 places the viewport host to the right of the grid's
				// origin; the status text sits in a bordered box aligned top-right.
				this.ctrl.Margin = new Thickness(600, 0, 0, 0);

				Grid grid = new Grid();
				grid.Children.Add(ctrl);

				TextBlock tb = new TextBlock();
				tb.Text = "3D picture rendering...";
				tb.Margin = new Thickness(30, 30, 0, 0);

				Border border = new Border();
				border.BorderThickness = new System.Windows.Thickness(2);
				border.Child = tb;
				border.Height = 100;
				border.Width = 300;
				border.Margin = new Thickness(0);
				border.VerticalAlignment = VerticalAlignment.Top;
				border.HorizontalAlignment = HorizontalAlignment.Right;
				grid.Children.Add(border);

				// create window with 3D model
				GALVENO.Services.Common.Setup.Scene3DSetup my3DSetup = new GALVENO.Services.Common.Setup.Scene3DSetup();
				// The window is 1x1 pixels, kept out of the taskbar and not activated when shown.
				// Left is 10 when the setup reports an incompatible adapter and -200 otherwise.
				this.my3DWindow = new Window()
				{
					Content = grid,
					ShowInTaskbar = false,
					ShowActivated = false,
					Left = my3DSetup.IncompatibleAdapter ? 10 : -200,
					Top = 10,
					Width = 1,
					Height = 1,
					WindowStyle = WindowStyle.None,
					WindowState = WindowState.Normal,
					WindowStartupLocation = WindowStartupLocation.Manual
				};

				// The controller draws into the same viewport that CreatePicture later renders to
				// a bitmap; its palette comes from the editor item's owner and its text is scaled
				// by 2.
				this.mySceneController = new Scene3DController(this.viewPort);
				this.mySceneController.PresentationSetup.PaletteSetting = (context as ConnEditorItem).Owner.PaletteSettings;
				this.mySceneController.PresentationSetup.TextSizeScale = 2.0f;
			});
		}

		public Guid RegistrationID
		{
			get
			{
				return registrationID;
			}
		}

		/// <summary>
		/// Opens the file with FileMode.Create, so an existing file is truncated. Only exceptions
		/// from drawing and encoding are caught, logged with the file and template names, and
		/// turned into false. Errors while opening the file are outside the try and reach the
		/// caller.
		/// </summary>
		public bool CreatePicture(string pictureFileName, IPictureGalleryItem template, string watermark, double scale = 1.0, object dataContext = null)
		{
			using (FileStream fileStream = new FileStream(pictureFileName, FileMode.Create, FileAccess.Write))
			{
				try
				{
					return this.CreatePicture(fileStream, template, watermark, scale: scale, dataContext: dataContext);
				}
				catch (Exception e)
				{
					ideaLogger.LogError("CreatePicture fn:" + pictureFileName + ", templ:" + template?.Name, e);
				}
				return false;
			}
		}

		/// <summary>
		/// Writes the picture described by template.Setup to pictureStream. It first overwrites the
		/// repository's results settings to strains on a 3D surface at integration points, with
		/// normal force Nx and an undeformed mesh. This overload returns true whenever the
		/// dispatcher work completes; any exception inside it propagates out of Invoke to the
		/// caller.
		/// </summary>
		public bool CreatePicture(Stream pictureStream, IPictureGalleryItem template, string watermark, double scale = 1.0, object dataContext = null)
		{
			myResultData = (context as IConnectionDataRepository).ResultsData;
			myResSetting = myResultData.ResultsSettings;
			myResSetting.TypeResults = TypeResults.Strains;
			myResSetting.ResultsSettingsGlobal = new ResultsSettingsGlobal();
			myResSetting.ResultsSettingsGlobal.Type2DScene3DScene = Type2DScene3DScene.Scene3DSurface;
			myResSetting.ResultsSettingsGlobal.Location = Results2DLocation.Integration;
			myResSetting.ResultsSettingsGlobal.InternalForcesSettings.InternalForceDirection = InternalForceDirection.Normal_Nx;
			myResSetting.ResultsSettingsGlobal.TypeForces = TypeForces.Force;
			myResSetting.ResultsSettingsGlobal.MeshDeformed = false;

			// All scene and viewport work runs synchronously on the UI thread, so the stream is
			// fully written when this call returns.
			System.Windows.Application.Current.Dispatcher.Invoke( () =>
			{
				// show window with 3D model
				my3DWindow.Show();

				// init scene
				mySceneController.ClearScene();
				// Fresh setups start from their own class defaults; only keys present in the
				// template override them.
				var drawSetup = new ConnectionDrawingSetup();
				var checkSetup = new CheckSetupData();
				viewPort.HideOriginSymbol();
				viewPort.HideCoordinateSymbol();
				viewPort.BottomOverlayText = string.Empty;
				viewPort.Clear();

				// FirstOrDefault takes the first item with the key, so later duplicates are
				// ignored. Values are unboxed with direct casts, so the stored boxed type must
				// match the target (or, for an enum, its underlying integer type); otherwise
				// InvalidCastException is thrown.
				var setupItem = template.Setup.FirstOrDefault(x => x.Key == "Viewport.CameraProjectionType");
				viewPort.CameraProjectionType = setupItem == null ? CameraProjection.Parallel : (CameraProjection)setupItem.Value;

				setupItem = template.Setup.FirstOrDefault(x => x.Key == "Viewport.ShadowVisible");
				// Shadows stay off unless the template says otherwise, and missing keys fall back
				// to parallel projection and GhostAndLines display.
				viewPort.ShadowVisible = setupItem == null ? false : (bool)setupItem.Value;

				viewPort.HiddenLinesEntityColor();
				setupItem = template.Setup.FirstOrDefault(x => x.Key == "Viewport.DisplayTypeMode");
				viewPort.DisplayTypeMode = setupItem == null ? DisplayTypeMode.GhostAndLines : (DisplayTypeMode)setupItem.Value;

				setupItem = template.Setup.FirstOrDefault(x => x.Key == "Viewport.TypeOfView");
				if (setupItem != null)
				{
					viewPort.TypeOfView = (ViewType)setupItem.Value;
				}

				// set rotation, zoomFactoryDouble, cameraLocation, cameraLocation from definition
				bool customview = false;
				double customViewX = 0;
				setupItem = template.Setup.FirstOrDefault(x => x.Key == "Viewport.CameraRotation.X");
				if (setupItem != null)
				{
					customViewX = (double)setupItem.Value;
					customview = true;
				}

				double customViewY = 0;
				setupItem = template.Setup.FirstOrDefault(x => x.Key == "Viewport.CameraRotation.Y");
				if (setupItem != null)
				{
					customViewY = (double)setupItem.Value;
					customview = true;
				}

				double customViewZ = 0;
				setupItem = template.Setup.FirstOrDefault(x => x.Key == "Viewport.CameraRotation.Z");
				if (setupItem != null)
				{
					customViewZ = (double)setupItem.Value;
					customview = true;
				}

				double customViewW = 0;
				setupItem = template.Setup.FirstOrDefault(x => x.Key == "Viewport.CameraRotation.W");
				if (setupItem != null)
				{
					customViewW = (double)setupItem.Value;
					customview = true;
				}

				double locationX = 0;
				setupItem = template.Setup.FirstOrDefault(x => x.Key == "Viewport.CameraLocation.X");
				if (setupItem != null)
				{
					locationX = (double)setupItem.Value;
					customview = true;
				}

				double locationY = 0;
				setupItem = template.Setup.FirstOrDefault(x => x.Key == "Viewport.CameraLocation.Y");
				if (setupItem != null)
				{
					locationY = (double)setupItem.Value;
					customview = true;
				}

				double locationZ = 0;
				setupItem = template.Setup.FirstOrDefault(x => x.Key == "Viewport.CameraLocation.Z");
				if (setupItem != null)
				{
					locationZ = (double)setupItem.Value;
					customview = true;
				}

				double targetX= 0;
				setupItem = template.Setup.FirstOrDefault(x => x.Key == "Viewport.CameraTarget.X");
				if (setupItem != null)
				{
					targetX = (double)setupItem.Value;
					customview = true;
				}

				double targetY = 0;
				setupItem = template.Setup.FirstOrDefault(x => x.Key == "Viewport.CameraTarget.Y");
				if (setupItem != null)
				{
					targetY = (double)setupItem.Value;
					customview = true;
				}

				double targetZ = 0;
				setupItem = template.Setup.FirstOrDefault(x => x.Key == "Viewport.CameraTarget.Z");
				if (setupItem != null)
				{
					targetZ = (double)setupItem.Value;
					customview = true;
				}

				if (customview)
				{
					// Location, target and rotation are applied before drawing; only the location
					// is applied again after ZoomFit below.
					viewPort.CameraLocation = new Point3D(locationX, locationY, locationZ);
					viewPort.CameraTarget = new Point3D(targetX, targetY, targetZ);

					// The rotation is passed as four components in X, Y, Z, W order, the same
					// order in which CreateSnapshot stores Item1 to Item4.
					Tuple<double, double, double, double> rotation = new Tuple<double, double, double, double>(customViewX, customViewY, customViewZ, customViewW);

					viewPort.CameraRotation = rotation;
				}

				// create drawSetup
				setupItem = template.Setup.FirstOrDefault(x => x.Key == "DrawingSetup.ActualTaskID");
				if (setupItem != null)
				{
					// CreateSnapshot stores enum values as their names, so they are parsed back
					// with Enum.Parse; a name that does not exist in the enum throws
					// ArgumentException.
					drawSetup.ActualTaskID = (TaskIdent)Enum.Parse(typeof(TaskIdent), (string)setupItem.Value);
				}

				setupItem = template.Setup.FirstOrDefault(x => x.Key == "DrawingSetup.ActualViewType");
				if (setupItem != null)
				{
					drawSetup.ActualViewType = (TaskIdent)Enum.Parse(typeof(TaskIdent), (string)setupItem.Value);
				}
				else
				{
					// Without an explicit view type, the view type follows the task ID. For
					// example, a stored task "Loads" and no view-type key gives view type Loads.
					drawSetup.ActualViewType = drawSetup.ActualTaskID;
				}

				setupItem = template.Setup.FirstOrDefault(x => x.Key == "DrawingSetup.AnalysisModelDeformed");
				if (setupItem != null)
				{
					drawSetup.AnalysisModelDeformed = (bool)setupItem.Value;
				}

				setupItem = template.Setup.FirstOrDefault(x => x.Key == "DrawingSetup.DisplayLoad");
				if (setupItem != null)
				{
					drawSetup.DisplayLoad = (bool)setupItem.Value;
				}

				setupItem = template.Setup.FirstOrDefault(x => x.Key == "DrawingSetup.DisplayMemberLabel");
				if (setupItem != null)
				{
					drawSetup.DisplayMemberLabel = (bool)setupItem.Value;
				}

				setupItem = template.Setup.FirstOrDefault(x => x.Key == "DrawingSetup.DisplayPlateLabel");
				if (setupItem != null)
				{
					drawSetup.DisplayPlateLabel = (bool)setupItem.Value;
				}

				setupItem = template.Setup.FirstOrDefault(x => x.Key == "DrawingSetup.DrawBeamLCS");
				if (setupItem != null)
				{
					drawSetup.DrawBeamLCS = (bool)setupItem.Value;
				}

				setupItem = template.Setup.FirstOrDefault(x => x.Key == "DrawingSetup.PerspectiveProjection");
				if (setupItem != null)
				{
					drawSetup.PerspectiveProjection = (bool)setupItem.Value;
				}

				setupItem = template.Setup.FirstOrDefault(x => x.Key == "DrawingSetup.SceneView");
				if (setupItem != null)
				{
					drawSetup.SceneView = (eSceneView)Enum.Parse(typeof(eSceneView), (string)setupItem.Value);
				}

				setupItem = template.Setup.FirstOrDefault(x => x.Key == "DrawingSetup.SelectedPresentation");
				if (setupItem != null)
				{
					drawSetup.SelectedPresentation = (eSelectedPresentation)Enum.Parse(typeof(eSelectedPresentation), (string)setupItem.Value);
				}

				setupItem = template.Setup.FirstOrDefault(x => x.Key == "DrawingSetup.Transparency");
				if (setupItem != null)
				{
					drawSetup.Transparency = (eConnectionTransparency)Enum.Parse(typeof(eConnectionTransparency), (string)setupItem.Value);
				}

				setupItem = template.Setup.FirstOrDefault(x => x.Key == "DrawingSetup.ActualIdOfLoadEffect");
				if (setupItem != null)
				{
					drawSetup.ActualIdOfLoadEffect = (int)setupItem.Value;
				}

				setupItem = template.Setup.FirstOrDefault(x => x.Key == "DrawingSetup.ActualIdLoadCase");
				if (setupItem != null)
				{
					drawSetup.ActualIdLoadCase = (int)setupItem.Value;
				}

				setupItem = template.Setup.FirstOrDefault(x => x.Key == "DrawingSetup.ActualIdOfOPCommand");
				if (setupItem != null)
				{
					drawSetup.ActualIdOfOPCommand = (int)setupItem.Value;
				}

				setupItem = template.Setup.FirstOrDefault(x => x.Key == "DrawingSetup.BoltForces");
				if (setupItem != null)
				{
					drawSetup.BoltForces = (bool)setupItem.Value;
				}

				setupItem = template.Setup.FirstOrDefault(x => x.Key == "DrawingSetup.DeformationIncrease");
				if (setupItem != null)
				{
					drawSetup.DeformationIncrease = (double)setupItem.Value;
				}

				setupItem = template.Setup.FirstOrDefault(x => x.Key == "DrawingSetup.DrawMesh");
				if (setupItem != null)
				{
					drawSetup.DrawMesh = (bool) setupItem.Value;
				}

				setupItem = template.Setup.FirstOrDefault(x => x.Key == "DrawingSetup.IsClippingBox");
				if (setupItem != null)
				{
					drawSetup.IsClippingBox = (bool)setupItem.Value;
				}

				setupItem = template.Setup.FirstOrDefault(x => x.Key == "DrawingSetup.ActualClippingBoxId");
				if (setupItem != null)
				{
					drawSetup.ActualClippingBoxId = (int)setupItem.Value;
				}

				// draw scene
				if (drawSetup.Transparency != eConnectionTransparency.Drawing)
				{
					viewPort.HiddenLinesEntityColor();
					mySceneController.PresentationSetup.PaletteSetting = (context as ConnEditorItem).Owner.PaletteSettings;

					// Ghost maps to Ghost; every other non-Drawing value, such as Opaque or Mesh,
					// maps to GhostAndLines.
					mySceneController.PresentationSetup.PaletteSetting.TransparencySetting = drawSetup.Transparency == eConnectionTransparency.Ghost
						? Transparency.Ghost
						: Transparency.GhostAndLines;
					mySceneController.PresentationSetup.DrawMemberLabel = drawSetup.DisplayMemberLabel;
					mySceneController.PresentationSetup.DrawLoad = drawSetup.DisplayLoad;
					mySceneController.PresentationSetup.DrawBeamLCS = drawSetup.DrawBeamLCS;
					mySceneController.PresentationSetup.DrawPlateLabel = drawSetup.DisplayPlateLabel;
					mySceneController.PresentationSetup.DeformedStructure = drawSetup.AnalysisModelDeformed;
					// Clears the selection so no selected items are drawn in the picture.
					mySceneController.PresentationSetup.SelectedItems.Clear();

					// The loads view is used only when the view type is Loads and the load effect
					// ID is above 0; an ID of 0 falls through to the design view.
					if (drawSetup.ActualViewType == TaskIdent.Loads && drawSetup.ActualIdOfLoadEffect > 0)
					{
						mySceneController.DrawLoadsView(context as IConnectionDataRepository, drawSetup, false);
					}
					else
					{
						mySceneController.DrawDesignView(context as IConnectionDataRepository, drawSetup, checkSetup, context.ConnectionAnalysisSetup, false);
					}
				}
				else
				{
					// Result and check keys are read only in this branch, because only the check
					// view uses them.
					setupItem = template.Setup.FirstOrDefault(x => x.Key == "DrawingSetup.ResultNodesElements");
					if (setupItem != null)
					{
						drawSetup.ResultNodesElements = (eResultNodesElements)Enum.Parse(typeof(eResultNodesElements), (string)setupItem.Value);
					}

					setupItem = template.Setup.FirstOrDefault(x => x.Key == "CheckSetup.ActualIdLoadCase");
					if (setupItem != null)
					{
						checkSetup.ActualIdLoadCase = (int)setupItem.Value;
					}

					setupItem = template.Setup.FirstOrDefault(x => x.Key == "CheckSetup.ActualItemBucklingTable");
					if (setupItem != null)
					{
						checkSetup.ActualItemBucklingTable = (int) setupItem.Value;
					}

					setupItem = template.Setup.FirstOrDefault(x => x.Key == "CheckSetup.ActualItemTable");
					if (setupItem != null)
					{
						checkSetup.ActualItemTable = (int)setupItem.Value;
					}

					setupItem = template.Setup.FirstOrDefault(x => x.Key == "CheckSetup.ActualStiffness");
					if (setupItem != null)
					{
						checkSetup.ActualStiffness = (CheckSetupData.TypeStiffness)setupItem.Value;
					}

					setupItem = template.Setup.FirstOrDefault(x => x.Key == "CheckSetup.CurrentExtremCaseItemData");
					if (setupItem != null)
					{
						checkSetup.CurrentExtremCaseItemData = (int)setupItem.Value;
					}

					setupItem = template.Setup.FirstOrDefault(x => x.Key == "CheckSetup.SelectedTable");
					if (setupItem != null)
					{
						checkSetup.SelectedTable = (CheckSetupData.TypeTable)Enum.Parse(typeof(CheckSetupData.TypeTable), (string)setupItem.Value);
					}

					// When results are not ready, nothing is drawn. The empty scene is still
					// rendered below and the method still returns true.
					if (context.AnalysisResultsReady(drawSetup))
					{
						mySceneController.PresentationSetup.PaletteSetting = (context as ConnEditorItem).Owner.PaletteSettings;

						mySceneController.PresentationSetup.PaletteSetting.TransparencySetting = drawSetup.Transparency == eConnectionTransparency.Ghost
							? Transparency.Ghost
							: Transparency.GhostAndLines;

						drawSetup.AnalysisResultsReady = context.AnalysisResultsReady(drawSetup);
						viewPort.HiddenLinesEntityColor();
						// The results view forces Shaded display and ignores the template's
						// DisplayTypeMode.
						viewPort.DisplayTypeMode = DisplayTypeMode.Shaded;
						mySceneController.DrawCheckView(context as IConnectionDataRepository, drawSetup, checkSetup, context.ConnectionAnalysisSetup, false, false);
						viewPort.Invalidate();
					}
				}

				// Fits the drawn scene into the view first; the stored camera location, zoom
				// factor and camera distance are then applied on top of the fitted state.
				viewPort.ZoomFit();

				// after zoom fit
				if (customview)
				{
					// Restores the stored location so the fitted camera position does not replace
					// it.
					viewPort.CameraLocation = new Point3D(locationX, locationY, locationZ);
				}

				setupItem = template.Setup.FirstOrDefault(x => x.Key == "Viewport.ZoomFactor");
				if (setupItem != null)
				{
					viewPort.ZoomFactor = (double)setupItem.Value;
				}

				setupItem = template.Setup.FirstOrDefault(x => x.Key == "Viewport.CameraDistance");
				if (setupItem != null)
				{
					viewPort.CameraDistance = (double)setupItem.Value;
				}

				setupItem = template.Setup.FirstOrDefault(x => x.Key == "Viewport.WatermarkText");
				if (setupItem != null)
				{
					viewPort.WatermarkText = (string)setupItem.Value;
				}

				// Refresh and invalidate so the render below reflects every setting applied above.
				viewPort.RefreshScene();
				viewPort.Invalidate();

				// The model is rendered at 1000x1000 and reduced to 400x400. A 200x400 legend is
				// composed to its right, on a 600x400 canvas: the model covers x 0 to 399 and the
				// legend starts at x = image.Width = 400. The watermark argument is not used in
				// this branch.
				if (drawSetup.Transparency == eConnectionTransparency.Drawing)
				{
					using(Bitmap image = BitmapHelper.ResizeBitmap(this.viewPort.RenderToBitmap(1000, 1000), new System.Drawing.Size(400, 400)))
					{
						using (MemoryStream memoryStream = new MemoryStream())
						{
							// here we draw legend
							GALVENO.Services.Presentation2D.MasterScene masterScene = (this.context as ConnEditorItem).LegendScene(drawSetup, checkSetup);
							// The legend is encoded to PNG in memory and decoded again. The nested
							// usings keep the memory stream open for as long as GDI+ uses the
							// decoded image.
							ConnReportHelper.CreatePNGFileFromScene2D(masterScene, 200, 400, memoryStream);
							using(System.Drawing.Image imageLegend = System.Drawing.Image.FromStream(memoryStream))
							{
								using (Bitmap png = new Bitmap(600, 400))
								{
									using (Graphics grf = Graphics.FromImage(png))
									{
										grf.InterpolationMode = InterpolationMode.HighQualityBicubic;
										grf.DrawImage(image, 0, 0);
										grf.DrawImage(imageLegend, image.Width, 0);
										grf.Save();
									}

									png.Save(pictureStream, ImageFormat.Png);
								}
							}
						}
					}
				}
				else
				{
					// The output is 1000x1000 when a clipping box is active and 400x400 otherwise,
					// both taken from a 1000x1000 render.
					using (Bitmap image = BitmapHelper.ResizeBitmap(this.viewPort.RenderToBitmap(1000, 1000), new System.Drawing.Size(drawSetup.IsClippingBox ? 1000 : 400, drawSetup.IsClippingBox ? 1000 : 400)))
					{
						if (!string.IsNullOrEmpty(watermark))
						{
							// Moves the origin to the bottom-right corner and rotates by -45
							// degrees. The text is drawn ending at that corner, offset by a
							// measured string size, so it runs diagonally across the image. Alpha
							// 50 of 255 makes it faint light grey.
							Graphics g = Graphics.FromImage(image);
							g.TranslateTransform(image.Width, image.Height);
							g.RotateTransform(-45);
							g.SmoothingMode = SmoothingMode.AntiAlias;
							g.InterpolationMode = InterpolationMode.HighQualityBicubic;
							g.PixelOffsetMode = PixelOffsetMode.HighQuality;
							Font font = new Font("Tahoma", 48);
							SizeF stringSize = g.MeasureString("IDEA TorneRa EDUCATIONAL VERSION", font);
							SolidBrush brush = new SolidBrush(Color.FromArgb(50, 234, 234, 234));
							g.DrawString(watermark, font, brush, -stringSize.Width, -stringSize.Height);
							g.Flush();
							brush.Dispose();
							font.Dispose();
							g.Dispose();
						}

						image.Save(pictureStream, ImageFormat.Png);
					}
				}

				// Clears the scene and hides the window so the next call starts from an empty,
				// hidden viewport.
				mySceneController.ClearScene();
				my3DWindow.Hide();
			});

			return true;
		}

		/// <summary>
		/// Builds a gallery item from the live viewport and setups, then renders its PNG into
		/// templateDirTemp. It returns null if rendering reports false or anything throws (the
		/// error is logged). It changes the passed viewport's display mode and drawSetup's
		/// transparency in the Design case below.
		/// </summary>
		public IPictureGalleryItem CreateSnapshot(string templateDirTemp, CI.GraphicModel.IViewport viewport, ConnectionDrawingSetup drawSetup, CheckSetupData checkSetup)
		{
			IPictureGalleryController galleryController = this.context.GetPictureGalleryController();
			IPictureGalleryItem snapItem;
			try
			{
				// For Design task views of Loads or Geometry, display becomes GhostAndLines.
				// Transparency becomes Opaque unless it is Ghost, Mesh or Drawing; the
				// non-short-circuit & gives the same result as && here because all operands are
				// plain comparisons.
				if (drawSetup.ActualTaskID == TaskIdent.Design)
				{
					if (drawSetup.ActualViewType == TaskIdent.Loads || drawSetup.ActualViewType == TaskIdent.Geometry)
					{
						viewport.DisplayTypeMode = CI.GraphicModel.DisplayTypeMode.GhostAndLines;
						if (drawSetup.Transparency != eConnectionTransparency.Ghost &
							drawSetup.Transparency != eConnectionTransparency.Mesh &
							drawSetup.Transparency != eConnectionTransparency.Drawing)
						{
							drawSetup.Transparency = eConnectionTransparency.Opaque;
						}
					}
				}

				// Multiplies the stored zoom factor; at 1.0 a zoom of 2.5 is stored as 2.5.
				double modelResizeFactor = 1.0;

				// save snapshot
				System.IO.Directory.CreateDirectory(templateDirTemp);

				// A new GUID gives a unique name; the thumbnail file name is the same as the
				// picture's.
				string snapshotFileName = System.Guid.NewGuid().ToString() + ".png";
				string thumbnailFileName = snapshotFileName;
				string tempPictureFileName = Path.Combine(templateDirTemp, snapshotFileName);

				snapItem = galleryController.GetFactory().CreateItem();

				// setup snapshots
				snapItem.Name = CreateDefaultNameOfPicture(drawSetup);
				snapItem.ThumbnailFileName = thumbnailFileName;
				snapItem.PresenterID = RegistrationID;

				// Enum values are stored as names for Enum.Parse in CreatePicture; bools, ints and
				// doubles are stored boxed, and ValueType records a type name as text.
				snapItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.ActualTaskID", Value = drawSetup.ActualTaskID.ToString(), ValueType = typeof(string).ToString() });
				snapItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.ActualViewType", Value = drawSetup.ActualViewType.ToString(), ValueType = typeof(string).ToString() });
				snapItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.AnalysisModelDeformed", Value = drawSetup.AnalysisModelDeformed, ValueType = typeof(bool).ToString() });
				snapItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.DisplayLoad", Value = drawSetup.DisplayLoad, ValueType = typeof(bool).ToString() });
				snapItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.DisplayMemberLabel", Value = drawSetup.DisplayMemberLabel, ValueType = typeof(bool).ToString() });
				snapItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.DisplayPlateLabel", Value = drawSetup.DisplayPlateLabel, ValueType = typeof(bool).ToString() });
				snapItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.DrawBeamLCS", Value = drawSetup.DrawBeamLCS, ValueType = typeof(bool).ToString() });
				snapItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.PerspectiveProjection", Value = drawSetup.PerspectiveProjection, ValueType = typeof(bool).ToString() });
				snapItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.SceneView", Value = drawSetup.SceneView.ToString(), ValueType = typeof(string).ToString() });
				snapItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.SelectedPresentation", Value = drawSetup.SelectedPresentation.ToString(), ValueType = typeof(string).ToString() });
				snapItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.Transparency", Value = drawSetup.Transparency.ToString(), ValueType = typeof(string).ToString() });

				snapItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.ActualIdLoadCase", Value = drawSetup.ActualIdLoadCase, ValueType = typeof(int).ToString() });
				snapItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.ActualIdOfLoadEffect", Value = drawSetup.ActualIdOfLoadEffect, ValueType = typeof(int).ToString() });
				snapItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.ActualIdOfOPCommand", Value = drawSetup.ActualIdOfOPCommand, ValueType = typeof(int).ToString() });
				snapItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.BoltForces", Value = drawSetup.BoltForces, ValueType = typeof(bool).ToString() });
				snapItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.DeformationIncrease", Value = drawSetup.DeformationIncrease, ValueType = typeof(double).ToString() });
				snapItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.DrawMesh", Value = drawSetup.DrawMesh, ValueType = typeof(double).ToString() });
				snapItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.ResultNodesElements", Value = drawSetup.ResultNodesElements.ToString(), ValueType = typeof(eResultNodesElements).ToString() });
				snapItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.ActualClippingBoxId", Value = drawSetup.ActualClippingBoxId, ValueType = typeof(int).ToString() });
				snapItem.Setup.Add(new SetupItem() { Key = "DrawingSetup.IsClippingBox", Value = drawSetup.IsClippingBox, ValueType = typeof(bool).ToString() });

				// Check settings are optional; without them, CreatePicture keeps CheckSetupData
				// defaults.
				if (checkSetup != null)
				{
					snapItem.Setup.Add(new SetupItem() { Key = "CheckSetup.ActualIdLoadCase", Value = checkSetup.ActualIdLoadCase, ValueType = typeof(int).ToString() });
					snapItem.Setup.Add(new SetupItem() { Key = "CheckSetup.ActualItemBucklingTable", Value = checkSetup.ActualItemBucklingTable, ValueType = typeof(int).ToString() });
					snapItem.Setup.Add(new SetupItem() { Key = "CheckSetup.ActualItemTable", Value = checkSetup.ActualItemTable, ValueType = typeof(int).ToString() });
					snapItem.Setup.Add(new SetupItem() { Key = "CheckSetup.ActualStiffness", Value = checkSetup.ActualStiffness, ValueType = typeof(int).ToString() });
					snapItem.Setup.Add(new SetupItem() { Key = "CheckSetup.CurrentExtremCaseItemData", Value = checkSetup.CurrentExtremCaseItemData, ValueType = typeof(int).ToString() });
					snapItem.Setup.Add(new SetupItem() { Key = "CheckSetup.SelectedTable", Value = checkSetup.SelectedTable.ToString(), ValueType = typeof(string).ToString() });
				}

				// Viewport enums are stored as ints, and CreatePicture unboxes them straight back
				// into enum casts.
				snapItem.Setup.Add(new SetupItem() { Key = "Viewport.DisplayTypeMode", Value = (int)viewport.DisplayTypeMode, ValueType = typeof(int).ToString() });
				snapItem.Setup.Add(new SetupItem() { Key = "Viewport.CameraProjectionType", Value = (int)viewport.CameraProjectionType, ValueType = typeof(int).ToString() });
				snapItem.Setup.Add(new SetupItem() { Key = "Viewport.CameraDistance", Value = viewport.CameraDistance, ValueType = typeof(double).ToString() });
				snapItem.Setup.Add(new SetupItem() { Key = "Viewport.TypeOfView", Value = (int)viewport.TypeOfView, ValueType = typeof(int).ToString() });
				// The camera is captured as rotation, location and target components, which are
				// the ten keys CreatePicture uses to set customview.
				Tuple<double, double, double, double> cameraRotation = viewport.CameraRotation;
				snapItem.Setup.Add(new SetupItem() { Key = "Viewport.CameraRotation.X", Value = cameraRotation.Item1, ValueType = typeof(double).ToString() });
				snapItem.Setup.Add(new SetupItem() { Key = "Viewport.CameraRotation.Y", Value = cameraRotation.Item2, ValueType = typeof(double).ToString() });
				snapItem.Setup.Add(new SetupItem() { Key = "Viewport.CameraRotation.Z", Value = cameraRotation.Item3, ValueType = typeof(double).ToString() });
				snapItem.Setup.Add(new SetupItem() { Key = "Viewport.CameraRotation.W", Value = cameraRotation.Item4, ValueType = typeof(double).ToString() });
				IPoint3D cameraLocation = viewport.CameraLocation;
				snapItem.Setup.Add(new SetupItem() { Key = "Viewport.CameraLocation.X", Value = cameraLocation.X, ValueType = typeof(double).ToString() });
				snapItem.Setup.Add(new SetupItem() { Key = "Viewport.CameraLocation.Y", Value = cameraLocation.Y, ValueType = typeof(double).ToString() });
				snapItem.Setup.Add(new SetupItem() { Key = "Viewport.CameraLocation.Z", Value = cameraLocation.Z, ValueType = typeof(double).ToString() });
				IPoint3D cameraTarget = viewport.CameraTarget;
				snapItem.Setup.Add(new SetupItem() { Key = "Viewport.CameraTarget.X", Value = cameraTarget.X, ValueType = typeof(double).ToString() });
				snapItem.Setup.Add(new SetupItem() { Key = "Viewport.CameraTarget.Y", Value = cameraTarget.Y, ValueType = typeof(double).ToString() });
				snapItem.Setup.Add(new SetupItem() { Key = "Viewport.CameraTarget.Z", Value = cameraTarget.Z, ValueType = typeof(double).ToString() });
				snapItem.Setup.Add(new SetupItem() { Key = "Viewport.ZoomFactor", Value = viewport.ZoomFactor * modelResizeFactor, ValueType = typeof(double).ToString() });
				snapItem.Setup.Add(new SetupItem() { Key = "Viewport.WatermarkText", Value = viewport.WatermarkText, ValueType = typeof(string).ToString() });

				// save png
				if (!CreatePicture(tempPictureFileName, snapItem, null))
				{
					snapItem = null;
				}
			}
			catch (Exception ex)
			{
				ideaLogger.LogError("CreateSnapshot dir:" + templateDirTemp, ex);
				snapItem = null;
			}

			return snapItem;
		}

		/// <summary>
		/// Returns the picture caption from the task and transparency. Drawing transparency under
		/// Design or Results uses the result caption; other Results views use the Geometry caption;
		/// unknown tasks use the Screenshot caption.
		/// </summary>
		private string CreateDefaultNameOfPicture(ConnectionDrawingSetup drawSetup)
		{
			// Setup name of picture
			switch (drawSetup.ActualTaskID)
			{
				case TaskIdent.Design:
					if (drawSetup.Transparency != eConnectionTransparency.Drawing)
					{
						OpCommandData operCommand;
						// Uses the name of the operation command with the stored ID; if there is
						// none, it falls back to the header name, " - " and the design data
						// caption.
						if ((this.context as IConnectionDataRepository).DataWs.OpCommands.TryGetValue(drawSetup.ActualIdOfOPCommand, out operCommand))
						{
							return operCommand.Name;
						}
						else
						{
							return (this.context as IConnectionDataRepository).DataWs.HeaderData.Name + " - " + ConModeler.Properties.Resources.DesignData;
						}
					}
					else
					{
						return this.GetResultCaption(drawSetup);
					}

				case TaskIdent.Geometry:
					return ConModeler.Properties.Resources.Geometry;

				case TaskIdent.Results:
					if (drawSetup.Transparency != eConnectionTransparency.Drawing)
					{
						return ConModeler.Properties.Resources.Geometry;
					}
					else
					{
						return this.GetResultCaption(drawSetup);
					}

				case TaskIdent.Loads:
					string ncase = ConModeler.Properties.Resources.Load;
					LoadEffectData data;
					// Adds the load case name after a comma and two spaces when the ID is found;
					// for example, a load caption "Load" and a case named "LE1" give "Load,  LE1".
					if ((this.context as IConnectionDataRepository).DataWs.Loads.TryGetValue(drawSetup.ActualIdLoadCase, out data))
					{
						ncase += ",  " + data.Name;
					}

					return ncase;

				default:
					return ConModeler.Properties.Resources.Screenshot;
			}
		}

		/// <summary>
		/// Builds a result caption from the selected presentation plus an optional ",  name" suffix
		/// for the stored load case. Presentations that are not listed return the Screenshot
		/// caption with no suffix.
		/// </summary>
		private string GetResultCaption(ConnectionDrawingSetup drawSetup)
		{
			string loadCase = string.Empty;
			LoadEffectData data;
			if ((this.context as IConnectionDataRepository).DataWs.Loads.TryGetValue(drawSetup.ActualIdLoadCase, out data))
			{
				loadCase = ",  " + data.Name;
			}

			switch (drawSetup.SelectedPresentation)
			{
				case eSelectedPresentation.EquivalentStrain:
					return ConModeler.Properties.Resources.EqStrainCaption + loadCase;

				case eSelectedPresentation.StrainControl:
					return ConModeler.Properties.Resources.StrainCheck + loadCase;

				case eSelectedPresentation.EquivalentStress:
					return ConModeler.Properties.Resources.EqStressCaption + loadCase;

				case eSelectedPresentation.StressControl:
					return ConModeler.Properties.Resources.StressCheck + loadCase;

				case eSelectedPresentation.FoundationSupportingForces:
					return ConModeler.Properties.Resources.FondationStress + loadCase;

				case eSelectedPresentation.FoundationBearing:
					return ConModeler.Properties.Resources.FoundationStressCheck + loadCase;

				case eSelectedPresentation.BucklingControl:
					return ConModeler.Properties.Resources.Buckling + loadCase;

				case eSelectedPresentation.OverallControl:
					return ConModeler.Properties.Resources.OverallCheck + loadCase;

				default:
					return ConModeler.Properties.Resources.Screenshot;
			}
		}


		#region IDisposable Support
		/// <summary>
		/// Makes repeated Dispose calls do nothing after the first.
		/// </summary>
		private bool disposed = false;

		/// <summary>
		/// Set in the constructor and used through casts to ConnEditorItem and
		/// IConnectionDataRepository across the class.
		/// </summary>
		private IConnEditorItem context;
		private Scene3DController mySceneController;

		/// <summary>
		/// Releases the render resources, then suppresses finalization for this object.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}

		/// <summary>
		/// With disposing true, it disposes the controller, closes the window and disposes the host
		/// on the UI thread, as the window requires. With disposing false, it only sets the flag.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					System.Windows.Application.Current.Dispatcher.Invoke(() =>
					{
						mySceneController.Dispose();
						mySceneController = null;

						my3DWindow.Close();
						my3DWindow = null;

						this.viewPort = null;

						if (this.ctrl != null)
						{
							if (this.ctrl != null)
							{
								this.ctrl.Dispose();
							}
						}
					});
				}

				disposed = true;
			}
		}
		#endregion
	}
}
