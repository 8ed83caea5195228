using System;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;

namespace PrideZa.Controls
{
	internal static class CommonUtils
	{
		/// <summary>
		/// Writes a PNG of the picture scaled down to fit <paramref name="size"/> (keeping its proportions
		/// when <paramref name="keepRatio"/> is set); a smaller picture keeps its size.
		/// </summary>
		public static void GenerateThumbnail(string sourceFile, string targetFile, Size size, bool keepRatio)
		{
			var source = new BitmapImage();
			source.BeginInit();
			source.CacheOption = BitmapCacheOption.OnLoad;
			source.UriSource = new Uri(Path.GetFullPath(sourceFile));
			source.EndInit();

			double scaleX = Math.Min(1, size.Width / source.PixelWidth);
			double scaleY = Math.Min(1, size.Height / source.PixelHeight);
			if (keepRatio)
			{
				scaleX = scaleY = Math.Min(scaleX, scaleY);
			}

			var encoder = new PngBitmapEncoder();
			encoder.Frames.Add(BitmapFrame.Create(new TransformedBitmap(source, new System.Windows.Media.ScaleTransform(scaleX, scaleY))));
			using (FileStream stream = File.Create(targetFile))
			{
				encoder.Save(stream);
			}
		}
	}
}
