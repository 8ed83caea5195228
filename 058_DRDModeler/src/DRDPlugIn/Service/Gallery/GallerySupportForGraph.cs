/*
 * Gallery presenter that renders a load deformation curves chart for a DRD editor context into PNG
 * pictures and builds gallery snapshots. CreatePicture reads the drawing and check setups stored
 * in a gallery item, fetches check results through the context and draws the chart viewport scaled
 * from a fixed 500 by 300 size. CreateSnapshot fills a new gallery item with the given setups,
 * asks another registered presenter for the scene picture, renders this chart, and stacks the two
 * into one PNG in a temporary directory. The context passed to the constructor serves every call
 * and is released on Dispose.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Drawing;

using SyneLin.Controls;
using SyneLin.Controls.CartesianChart.Model;
using SyneLin.Controls.CartesianChart.PresentationStrategy;
using SyneLin.Controls.Tools;
using SyneLin.DRDesign;
using SyneLin.DRDesignPresenter;
using SyneLin.PictureGallery;
using SyneLin.PictureGallery.Model;
using SyneLin.PictureGallery.Gallery;
using SyneLin.Point;
using SyneLin.OpenModel.Result;

namespace DRDModeler.DRDPlugIn.Service.Gallery
{
	public class GallerySupportForGraph : IGalleryItemPresenter, IDisposable
	{
		/// <summary>
		/// Errors from both picture-building paths are logged here and swallowed, so those methods
		/// return false or null instead of throwing.
		/// </summary>
		private static readonly PrideZa.Diagnostics.IIdeaLogger ideaLogger = PrideZa.Diagnostics.IdeaDiagnostics.GetLogger(
			"pictureGallery.GallerySupportForDRDGraph");

		#region constants

		/// <summary>
		/// Base viewport size in pixels at scale 1; CreatePicture multiplies both by scale and
		/// truncates, so scale 1.5 gives 750 by 450 and scale 0.333 gives 166 by 99.
		/// </summary>
		private const double viewportWidth = 500;
		private const double viewportHeight = 300;

		#endregion

		#region fields

		/// <summary>
		/// Value returned by RegistrationID and stamped on items made by CreateSnapshot as
		/// PresenterID; as a public static field it can be reassigned, which changes both at once.
		/// </summary>
		public static Guid registrationID = new Guid("{932763D7-1B2B-4A67-AA9A-8519C17164E7}");

		/// <summary>
		/// Editor context through which every picture method reads check results, chart data, the
		/// 2D model and the gallery controller.
		/// </summary>
		private DRDEditorItem myContext;
		#endregion
		
		#region constructors and destructor

		public GallerySupportForGraph(DRDEditorItem context)
		{
			myContext = context;
		}

		#endregion
		
		#region abstract implementations

		/// <summary>
		/// Presenter ID
		/// </summary>
		public Guid RegistrationID
		{
			get
			{
				return registrationID;
			}
		}

		/// <summary>
		/// The file is created or truncated before drawing, then the stream overload does the work;
		/// its exceptions are logged with the file and template names and become false, while a
		/// failure to open the file itself reaches the caller.
		/// </summary>
		public bool CreatePicture(string pictureFileName, IPictureGalleryItem template, string watermark = null, double scale = 1, object dataContext = null)
		{
			using (FileStream pictureStream = new FileStream(pictureFileName, FileMode.Create, FileAccess.Write))
			{
				try
				{
					return CreatePicture(pictureStream, template, watermark, scale, dataContext);
				}
				catch (Exception ex)
				{
					ideaLogger.LogError("CreatePicture fn:" + pictureFileName + ", templ:" + (template != null ? template.Name : null), ex);
				}
				return false;
			}
		}

		/// <summary>
		/// Creates picture of the load deformation curves diagram
		/// </summary>
		/// <param name="pictureStream">stream where picture will be stored</param>
		/// <param name="template">one of items in library</param>
		/// <param name="watermark">watermark in a picture</param>
		/// <param name="scale">size of picture</param>
		/// <param name="dataContext">not used</param>
		public bool CreatePicture(Stream pictureStream, IPictureGalleryItem template, string watermark = null, double scale = 1, object dataContext = null)
		{
			// The setups start as fresh default objects and are then overwritten from the
			// template's stored data by GalleryItemHelper, so the template decides which results
			// are charted.
			RadChartViewPresenter newPresenter = new RadChartViewPresenter();

			DRDDrawingSetup yDrawingSetup = new DRDDrawingSetup();
			CheckSetupData checkSetup = new CheckSetupData();

			GalleryItemHelper.FillDrawingSetup(template, yDrawingSetup);
			GalleryItemHelper.FillCheckSetup(template, checkSetup);

			// Without check results nothing is drawn or written, so the caller gets false and an
			// untouched stream.
			var yCheckData = this.myContext.GetCheckResultsData(checkSetup, false);
			if (yCheckData == null)
			{
				return false;
			}

			// Create diagram
			PaletteSettingData paletteSettingsData = new PaletteSettingData();
			CartesianChartModel newModel = CheckChartFactory.CreateLoadDeformationCurvesDiagram(myContext.GetResultChartData(
				myContext.DRDesignOperations.DRDesignModel2D,
				checkSetup, yDrawingSetup, paletteSettingsData, yCheckData, yDrawingSetup.MarkSelectedPointCoordinatesX, yDrawingSetup.MarkSelectedPointCoordinatesY
			));

			newPresenter.CreateChart(newModel);
			// The PNG goes into the caller's stream; this method does not rewind it afterwards,
			// which is why CreateSnapshot resets Position before reading the picture back.
			DrawControlIntoPNGCommand.Execute(new DrawControlIntoPNGCommandArg
			{
				Control = newPresenter.GetViewport(),
				FileStream = pictureStream,
				Height = (int)(viewportHeight * scale),
				Width = (int)(viewportWidth * scale)
			});

			return true;
		}

		#endregion

		#region methods

		/// <summary>
		/// Creates a gallery item with a picture of the graph above the 2D scene
		/// </summary>
		/// <param name="templateDirTemp">path to temporary directory, where the picture is stored</param>
		public IPictureGalleryItem CreateSnapshot(string templateDirTemp, DRDDrawingSetup drawSetup, LoadsSetupData loadsSetup, ReinforSetupData reinfSetup, CheckSetupData checkSetup)
		{
			// The controller is fetched before the try block, so an exception here propagates
			// instead of being logged.
			IPictureGalleryController galleryController = myContext.GetPictureGalleryController();
			try
			{
				// Creates directory in temporary directory
				Directory.CreateDirectory(templateDirTemp);

				// Initializes names of files
				string pictureFileNameWithoutPath = Guid.NewGuid().ToString() + ".png";
				// A new GUID per call gives each snapshot a unique PNG name; the item stores only
				// the file name, not the directory.
				string pictureFileName = Path.Combine(templateDirTemp, pictureFileNameWithoutPath);

				// Create item of gallery
				IPictureGalleryItem galleryItem = galleryController.GetFactory().CreateItem();

				// Adds data which is specific for library.Drawer
				galleryItem.Name = GallerySupportForDRD.CreateDefaultNameOfPicture(drawSetup, checkSetup, myContext);
				galleryItem.ThumbnailFileName = pictureFileNameWithoutPath;
				galleryItem.PresenterID = registrationID;

				// The setups and the 2D detailed check scene type are written into the item before
				// any picture is made, because this presenter's CreatePicture below reads its
				// drawing and check setups back out of the item.
				GalleryItemHelper.AddDrawSetupData(drawSetup, galleryItem);
				GalleryItemHelper.AddLoadsSetupData(loadsSetup, galleryItem);
				GalleryItemHelper.AddReinfSetupData(reinfSetup, galleryItem);
				GalleryItemHelper.AddCheckSetupData(checkSetup, galleryItem);
				GalleryItemHelper.AddSceneTypeData(eGallerySceneType.Scene2DDetailedCheck, galleryItem);

				Image imgDrDModeler;
				using (MemoryStream memoryStream = new MemoryStream())
				{
					// Uses the first presenter registered under that fixed ID for the scene
					// picture of the same item; First throws when none is registered, which ends
					// in the catch and a null result.
					galleryController.GetPresenter(new Guid("{1250BE48-7B9A-4E01-A108-794B2C0B24BA}")).First().CreatePicture(memoryStream, galleryItem);
					memoryStream.Position = 0;
					using (Image imgFromStream = Image.FromStream(memoryStream))
					{
						// The picture is copied into a new Bitmap because an Image from
						// Image.FromStream needs its stream to stay open; the copy outlives the
						// disposed MemoryStream.
						imgDrDModeler = new Bitmap(imgFromStream);
					}
				}

				Image imgGraph = null;
				using (MemoryStream memoryStreamGraph = new MemoryStream())
				{
					// The boolean result is not checked: when no check results exist nothing is
					// written, Image.FromStream throws on the empty stream, and the snapshot ends
					// as null.
					this.CreatePicture(memoryStreamGraph, galleryItem);
					memoryStreamGraph.Position = 0;
					using (Image imgFromStream = Image.FromStream(memoryStreamGraph))
					{
						imgGraph = new Bitmap(imgFromStream);
					}
				}

				// combie result images together
				Bitmap bmmResult = new Bitmap(Math.Max(imgDrDModeler.Width, imgGraph.Width), imgDrDModeler.Height + imgGraph.Height);
				using (Graphics grResult = Graphics.FromImage(bmmResult))
				{
					// The graph sits at the origin and the scene below it; a 500 by 300 graph with
					// an 800 by 600 scene gives an 800 by 900 canvas with the scene drawn from y =
					// 300, and the area right of the narrower image stays unpainted.
					grResult.DrawImage(imgGraph, 0, 0);
					grResult.DrawImage(imgDrDModeler, 0, imgGraph.Height);
				}
				bmmResult.Save(pictureFileName);
				bmmResult.Dispose();
				imgGraph.Dispose();
				imgDrDModeler.Dispose();

				return galleryItem;
			}
			catch (Exception ex)
			{
				ideaLogger.LogError("CreateSnapshot dir:" + templateDirTemp, ex);
			}

			return null;
		}

		#region IDisposable Support
		private bool disposedValue = false;

		/// <summary>
		/// Only the context reference is dropped; disposedValue turns repeat calls into no-ops, and
		/// within this class only Dispose() calls this, always with true.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				if (disposing)
				{
					myContext = null;
				}

				disposedValue = true;
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
		#endregion
	}
}
