// Part of the 2D scene control's stand-in. The renderer that paints a scene is not rebuilt: a
// picture of a scene is an empty (white) PNG of the size asked for; nothing of the scene is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CI.ControlLibraryWpf.WpfPresenterScene2D;
using CI.SceneDrw2D;

namespace CI.ControlLibraryWpf
{
	/// <summary>
	/// Writes a picture of a 2D scene (with its legend) as PNG into a stream.
	/// </summary>
	public static class PngFromScene2D
	{
		public static void Go(Scene2D scene, Scene2D legend, StatusCoordShape coordShape, double width, double height, Stream stream)
		{
			Go(scene, legend, coordShape, null, null, width, height, stream);
		}

		/// <summary>The items of <paramref name="leftOff"/> are left out of the picture, those of <paramref name="leftOn"/> kept.</summary>
		public static void Go(Scene2D scene, Scene2D legend, StatusCoordShape coordShape, IEnumerable<ISceneItem[]> leftOff, IEnumerable<ISceneItem[]> leftOn, double width, double height, Stream stream)
		{
			int pixelWidth = System.Math.Max(1, (int)System.Math.Round(width));
			int pixelHeight = System.Math.Max(1, (int)System.Math.Round(height));
			var pixels = new byte[pixelWidth * pixelHeight * 4];
			for (int i = 0; i < pixels.Length; i++)
			{
				pixels[i] = 0xFF;
			}

			var encoder = new PngBitmapEncoder();
			encoder.Frames.Add(BitmapFrame.Create(BitmapSource.Create(pixelWidth, pixelHeight, 96, 96, PixelFormats.Bgra32, null, pixels, pixelWidth * 4)));
			encoder.Save(stream);
		}
	}
}
