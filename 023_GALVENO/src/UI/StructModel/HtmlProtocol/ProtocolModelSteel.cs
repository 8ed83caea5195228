/*
 * Holds the structural model and the picture and result options for an HTML protocol, and renders
 * a cross-section into a PNG file in the output directory. The constructor sets a default picture
 * size of 600 by 400 and the Design result type. PreparePrintObjectForDocumentItem builds the
 * drawing in WPF controls that never appear on screen. It lays them out by hand with Measure,
 * Arrange and UpdateLayout, then writes the bitmap using the model's DpiX and DpiY.
 */
using CI.ControlLibraryWpf;
using CI.ControlLibraryWpf.Controls;
using GALVENO.Graph2D;
using CI.ProjectData;
using CI.SceneDrw2D;
using GALVENO.Services.Steel;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.Presentation2D;
using GALVENO.UI.Presentation2D.CrossSection;
using GALVENO.UI.Presentation2D.Member;
using GALVENO.UI.Presentation2D.Surface;
using GALVENO.UI.StructModel.HtmlProtocol.Tables.BOM;
using GALVENO.UI.StructModel.Report;
using GALVENO.UI.StructModel.Report.Data;
using GALVENO.UI.UiServices;
using GALVENO.UI.UiServices.ReportData;
using PrideZa.ReportTools;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace GALVENO.UI.StructModel.HtmlProtocol
{
	public class ProtocolModelSteel : UI.Common.HtmlProtocol.ProtocolModelBase
	{
		private IStructuralModel structModel;

		public ProtocolModelSteel(IStructuralModel structModel, string outputDir)
			: base(outputDir)
		{
			this.structModel = structModel;
			this.PictureHeight = 400;
			this.PictureWidth = 600;
			this.TypeResultsDMDG = TypeResultsDMDG.Design;
		}
		/// <summary>
		/// Get structural Model 
		/// </summary>
		public IStructuralModel StructuralModel
		{
			get
			{
				return structModel;
			}
		}
		public Int32 ActualDesignItem { set; get; }

		public bool SummaryWsReport { set; get; }

		public TypeResultsDMDG TypeResultsDMDG { set; get; }
		// Result output type
		public ResultOutputType ResultOutputType { set; get; }
		// Gets the BOM model
		public BOMReportModel BOMModel { set; get; }

		public void PreparePrintObjectForDocumentItem(ICrossSection css, string sceneDescription, double pictWidth, double pictHeight, string outFileName)
		{
			// Run the screen rendering 
			string fn = Path.Combine(this.OutputDir, outFileName);
			SceneControl2D dg = new SceneControl2D();
			dg.Background = Brushes.White;
			dg.MainCanvas.Background = new SolidColorBrush(Colors.White);
			dg.Width = 250;
			dg.Height = 300;
			// Measure and Arrange with an explicit size give the control a layout even though it
			// is never placed in a window.
			dg.Measure(new Size(dg.Width, dg.Height));
			dg.Arrange(new Rect(new System.Windows.Size(dg.Width, dg.Height)));
			// Scene needs to be shown 
			BlockUIContainer b = new BlockUIContainer(dg);
			dg.HorizontalAlignment = HorizontalAlignment.Left;
			dg.UpdateLayout();

			dg.PresenterScene.StopUserEvents = true;

			Scene2D s1 = new Scene2D();

			CrossSectionPresenterSetup psetup = new CrossSectionPresenterSetup();
			psetup.DimensionSetup.SetSizeAboutOutputDevice();
			psetup.DimensionSetup.DimensionTextHeight = 3.5e-3;

			double dimTresh = 1.5;
			// Dimension lines are drawn only when either bound exceeds 1.5, in the units of
			// css.Bounds: a 2.0 by 0.8 section gets Standard lines, while a 1.2 by 1.4 section
			// gets None.
			psetup.DimensionSetup.DimLineType = (css.Bounds.Height > dimTresh || css.Bounds.Width > dimTresh) ? CssDimLineType.Standard : CssDimLineType.None;

			CrossSectionPresenter.PresentCrossSection(css, s1, psetup);
			Grid g = new Grid();
			GALVENO.ControlLibraryWpf.Controls.TwoScene2DControl ts2d = new GALVENO.ControlLibraryWpf.Controls.TwoScene2DControl();
			ts2d.Margin = new Thickness(0);
			g.Children.Add(ts2d);
			g.Width = pictWidth;
			g.Height = pictHeight;
			// The grid is laid out at exactly pictWidth by pictHeight, and those same values,
			// truncated to int, size the written bitmap.
			g.Measure(new Size(pictWidth, pictHeight));
			Rect r = new Rect(new Size(pictWidth, pictHeight));
			g.Arrange(r);
			ts2d.SceneLeft = s1;
			ts2d.Split = 1;
			// Layout is refreshed after the scene is assigned, so that the captured image contains
			// the cross-section.
			g.UpdateLayout();
			// FileMode.CreateNew throws an IOException when the file already exists, so each
			// outFileName must be new within OutputDir.
			using (FileStream fs1 = new FileStream(fn, FileMode.CreateNew))
			{
				WpfBitmapFactory.WritePNG(g, fs1, (int)g.Width, (int)g.Height, this.DpiX, this.DpiY);
				fs1.Close();
			}
		}
	}
}
