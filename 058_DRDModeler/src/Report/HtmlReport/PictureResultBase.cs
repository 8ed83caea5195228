namespace DRDModeler.Report.HtmlReport;

using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using DRDModeler.DRDPlugIn;
using CI.SceneDrw2D;
using DRDModeler.Report.HtmlReport.Tools;
using GALVENO;

/// <summary>
/// This class is base for all main result pictures in DRD and EMB - not drawings
/// </summary>
public abstract class PictureResultBase : PictureBase
{
	/// <summary>
	/// The pointer to model data
	/// </summary>
	protected CheckSetupData CheckSetupData { get; set; }

	/// <summary>
	/// The pointer to check results data
	/// </summary>
	protected CheckResultsData CheckResultsData { get; set; }

	/// <summary>
	/// The pointer to idrdEditorItem
	/// </summary>
	protected IDRDEditorItem Item { get; set; }

	/// <summary>
	/// Gets the result legend as <see cref="CI.SceneDrw2D.Scene2D"/>
	/// </summary>
	/// <value>The legend scene.</value>
	public CI.SceneDrw2D.Scene2D LegendScene { get; protected set; }

	/// <summary>
	/// Maximal exceeded value to count with
	/// </summary>
	protected double ExceededScaleZ { get; set; }

	/// <summary>
	/// Initializes a new instance of the <see cref="DRDModeler.Report.HtmlReport.PictureResultBase"/> class.
	/// </summary>
	/// <param name="item">Item.</param>
	/// <param name="outputDir">Path to output directory.</param>
	/// <param name="checkSetupData">Check setup data.</param>
	/// <param name="checkResultsData">Check results data.</param>
	/// <param name="pictureScale">Picture resolution scale.</param>
	/// <param name="exceededScaleZ">Exceeded scale z.</param>
	/// <param name="createSceneInCtor">whether create scene in constructor or implement later in childs</param>
	protected PictureResultBase(IDRDEditorItem item, string outputDir, CheckSetupData checkSetupData, CheckResultsData checkResultsData, double pictureScale, double exceededScaleZ, bool createSceneInCtor = true)
		: base(item.DRDesignModel2D, outputDir, pictureScale)
	{
		this.CheckSetupData = checkSetupData;
		this.CheckResultsData = checkResultsData;
		this.Item = item;
		// A zero exceeded scale is replaced by 1, so the stored value is never zero.
		this.ExceededScaleZ = exceededScaleZ.IsZero() ? 1 : exceededScaleZ;
		// When false, the derived class must build the scene itself, for example after its own
		// fields are set, because the base constructor runs before them.
		if (createSceneInCtor)
		{
			this.CreatePictureScene();
		}
	}

	/// <summary>
	/// Adds to scene legend for check results.
	/// </summary>
	/// <param name="resultScene">Result scene.</param>
	protected void AddLegendToScene(CI.SceneDrw2D.Scene2D resultScene)
	{
		Scene2D resultsLegendScene = this.Item.CheckResultsLegendScene();
		// The legend is scaled to the height of the result scene; a 200 high scene and a 50 high
		// legend give a ratio of 4.
		double scaleRatio = (resultScene.Bounds.Height / resultsLegendScene.Bounds.Height);
		// The legend goes to the right of the result scene, with the x position pushed out a
		// further 3 percent by the 1.03 factor.
		Point positin = new Point((resultScene.Bounds.Right + resultsLegendScene.Bounds.Width * scaleRatio) * 1.03, resultScene.Bounds.Top + resultsLegendScene.Bounds.Top);
		resultScene.AddBlockInsert(resultsLegendScene, scaleRatio, 0, positin, string.Empty, null, string.Empty);
	}

	/// <summary>
	/// Converts to HTML string with table declaration.
	/// </summary>
	/// <returns>The HTML string.</returns>
	/// <param name="cultureInfo">Culture info.</param>
	/// <param name="setMaximalHeight">Set maximal height.</param>
	/// <param name="legendScene">Legend scene.</param>
	public string ToHtmlStringResult(CultureInfo cultureInfo, int setMaximalHeight = 0, CI.SceneDrw2D.Scene2D legendScene = null)
	{
		// Null is returned when there is nothing to print: no scene, a zero or negative size, or
		// no scene items.
		if (this.PictureScene == null || this.SceneWidth.IsGreater(0) == false || SceneHeight.IsGreater(0) == false || this.PictureScene.SceneItems.Count() == 0)
		{
			return null;
		}

		bool isLegend = legendScene != null;
		Scene2D drawingScene = legendScene != null ? legendScene : this.PictureScene;

		double resize = 1.0f;
		double heightRatio = this.SceneHeight / this.SceneWidth;
		double textHeightCorrection = Tools.DRDesignReportHelper.GetHeightCorrection(this.SceneWidth, this.SceneHeight);
		// The 1.03 here matches the legend gap factor, and the legend width is taken off, so the
		// result picture and the legend fit in the maximal report width.
		int pictureWidth = (int)((PictureBase.ReportPictureMaxWidth / 1.03 - PictureBase.ReportPictureResultsLegendWidth) * this.PictureScale);
		// The height follows the scene aspect ratio but is capped by setMaximalHeight, or by the
		// report maximum when that is 0.
		int pictureHeight = Math.Min(setMaximalHeight == 0 ? PictureBase.ReportPictureMaxHeight : setMaximalHeight, (int)(pictureWidth * heightRatio * resize * textHeightCorrection));

		// A legend ignores the scene aspect ratio and uses its own fixed shape, roughly 3.5 times
		// as high as wide.
		if (isLegend)
		{
			if (setMaximalHeight != 0)
			{
				pictureHeight = setMaximalHeight;
				pictureWidth = (int)(setMaximalHeight / 3.5);
			}
			else
			{
				// The scale is at least 0.6, so at scale 0.5 the legend is still 210 by 60 pixels.
				double scale = Math.Max(this.PictureScale, 0.6);
				pictureHeight = (int)(350 * scale);
				pictureWidth = (int)(100 * scale);
			}
		}

		// A new GUID gives each PNG a unique name in the output directory, so pictures never
		// overwrite each other.
		string relativePicturePath = Guid.NewGuid().ToString();
		string fullPicturePath = Path.Combine(this.OutputDir, relativePicturePath) + ".png";
		double dpiCoeficient = 0;
		var ret = DRDesignReportHelper.CreateCompactBlockAroundElement(DRDesignReportHelper.PrintSceneToPngAndGetPath(pictureWidth, pictureHeight, fullPicturePath, dpiCoeficient, drawingScene, true).ToString());

		return ret;
	}
}
