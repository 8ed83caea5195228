using System;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace CI.Common.Tools
{
	/// <summary>
	/// Pictures of WPF visuals (the reports' scenes laid out off screen).
	/// </summary>
	public static class BitmapFactory
	{
		/// <summary>
		/// Renders <paramref name="visual"/>, laid out at <paramref name="width"/> x <paramref name="height"/>
		/// device-independent units, at the resolution given and writes it as PNG into <paramref name="stream"/>.
		/// </summary>
		public static void WritePNG(Visual visual, Stream stream, int width, int height, double dpiX = 96, double dpiY = 96)
		{
			int pixelWidth = System.Math.Max(1, (int)System.Math.Ceiling(width * dpiX / 96.0));
			int pixelHeight = System.Math.Max(1, (int)System.Math.Ceiling(height * dpiY / 96.0));
			var bitmap = new RenderTargetBitmap(pixelWidth, pixelHeight, dpiX, dpiY, PixelFormats.Pbgra32);
			bitmap.Render(visual);
			var encoder = new PngBitmapEncoder();
			encoder.Frames.Add(BitmapFrame.Create(bitmap));
			encoder.Save(stream);
		}
	}
}
