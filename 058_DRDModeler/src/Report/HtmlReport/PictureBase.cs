/*
 * Base class for report pictures that draw a 2D scene to a PNG file and return the HTML that shows
 * it. Subclasses build PictureScene and set SceneWidth and SceneHeight in CreatePictureScene,
 * which the constructor calls by default. ToHtmlString sizes the image from the scene's aspect
 * ratio and the scale, and ToHtmlStringSetHeight uses a fixed width with a given height. Both
 * write a new file under OutputDir on each call.
 */
using System;
using System.Globalization;
using System.IO;
using static GALVENO.Extension;
using CI.Geometry;
using CI.SceneDrw2D;
using GALVENO.UI.Common.HtmlProtocol;
using DRDModeler.Report.HtmlReport.Tools;
using SyneLin.DRDesign;

namespace DRDModeler.Report.HtmlReport
{
	public abstract class PictureBase : HtmlBlock
	{
		/// <summary>
		/// Pixel limits: full-width pictures are 700 wide at scale 1 and never taller than 600.
		/// </summary>
		public static readonly int ReportPictureMaxWidth = 700;
		public static readonly int ReportPictureMaxHeight = 600;
		public static readonly int ReportPictureResultsLegendWidth = 100;
		public static readonly int ReportPictureMaxHeightBrief = 350;

		/// <summary>
		/// A scale of zero within 1e-9 becomes 1, so the width is never zero.
		/// </summary>
		protected PictureBase(IDRModel2D model, string outputDir, double scale, bool showGrid, bool createSceneInCtor = true)
		{
			PictureScale = scale.IsZero(1e-9) ? 1d : scale;
			ShowGrid = showGrid;
			Model = model;
			OutputDir = outputDir;

			// The abstract method runs before the derived constructor body, so pass false when the
			// scene needs state set there.
			if (createSceneInCtor)
			{
				CreatePictureScene();
			}
		}

		protected abstract void CreatePictureScene();

		public Scene2D PictureScene { get; protected set; }

		protected IDRModel2D Model { get; set; }
		protected string OutputDir { get; set; }
		protected double PictureScale { get; set; }
		protected bool ShowGrid { get; set; }

		protected double SceneWidth { get; set; }
		protected double SceneHeight { get; set; }
		

		public override string ToHtmlString(CultureInfo cultureInfo)
		{
			// Returns null when there is no scene or a non-positive size, so no file is written.
			if (PictureScene == null || !SceneWidth.IsGreater(0d) || !SceneHeight.IsGreater(0d))
				return null;

			var ratio = 1d;

			var sceneRatio = SceneHeight / SceneWidth;
			var heightCorrection = DRDesignReportHelper.GetHeightCorrection(SceneWidth, SceneHeight);
			var width = (int)(ReportPictureMaxWidth * PictureScale);
			// For a 200 by 100 scene at scale 1, width is 700 and the ratio is 0.5, giving 350
			// times the height correction, capped at 600.
			var height = Math.Min(ReportPictureMaxHeight, (int)((width * sceneRatio * ratio) * heightCorrection ));
			// A new guid per call gives each PNG a unique name, so repeated calls never overwrite
			// a file.
			var imageName = Guid.NewGuid().ToString();
			var pathPart = Path.Combine(OutputDir, imageName) + ".png";

			const double textHeight = 0;

			return DRDesignReportHelper.CreateCompactBlockAroundElement(DRDesignReportHelper.PrintSceneToPngAndGetPath(width, height, pathPart, textHeight, PictureScene).ToString());
		}

		/// <summary>
		/// Width is fixed at 700 whatever PictureScale is, and only the height is checked for being
		/// positive.
		/// </summary>
		public string ToHtmlStringSetHeight(CultureInfo cultureInfo, int setMaxHeight)
		{
			if (PictureScene == null || !SceneHeight.IsGreater(0d))
				return null;

			var imageName = Guid.NewGuid().ToString();
			var pathPart = Path.Combine(OutputDir, imageName) + ".png";

			const double textHeight = 0;

			return DRDesignReportHelper.CreateCompactBlockAroundElement(DRDesignReportHelper.PrintSceneToPngAndGetPath(ReportPictureMaxWidth, setMaxHeight, pathPart, textHeight, PictureScene).ToString());
		}
		public override object GetExplanations()
		{
			return null;
		}


	}
}
