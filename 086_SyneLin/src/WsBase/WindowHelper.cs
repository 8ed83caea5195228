using System;
using System.Globalization;
using System.IO;
using System.Windows;

namespace SyneLin.WsBase
{
	/// <summary>
	/// Keeps a window's place between runs: the place it had when it closed last (position, size
	/// and whether it was maximized), in a file of the user's local application data.
	/// </summary>
	public static class WindowHelper
	{
		public static void RestorePlacement(Window window)
		{
			string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CI", window.GetType().FullName + ".placement");
			if (File.Exists(path))
			{
				string[] values = File.ReadAllText(path).Split(';');
				double left, top, width, height;
				WindowState state;
				if (values.Length == 5
					&& double.TryParse(values[0], NumberStyles.Float, CultureInfo.InvariantCulture, out left)
					&& double.TryParse(values[1], NumberStyles.Float, CultureInfo.InvariantCulture, out top)
					&& double.TryParse(values[2], NumberStyles.Float, CultureInfo.InvariantCulture, out width)
					&& double.TryParse(values[3], NumberStyles.Float, CultureInfo.InvariantCulture, out height)
					&& Enum.TryParse(values[4], out state))
				{
					window.WindowStartupLocation = WindowStartupLocation.Manual;
					window.Left = left;
					window.Top = top;
					window.Width = width;
					window.Height = height;
					window.WindowState = state == WindowState.Minimized ? WindowState.Normal : state;
				}
			}

			window.Closing += (sender, e) =>
			{
				Rect bounds = window.RestoreBounds;
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				File.WriteAllText(path, string.Join(";", bounds.Left.ToString(CultureInfo.InvariantCulture), bounds.Top.ToString(CultureInfo.InvariantCulture),
					bounds.Width.ToString(CultureInfo.InvariantCulture), bounds.Height.ToString(CultureInfo.InvariantCulture), window.WindowState.ToString()));
			};
		}

		/// <summary>
		/// The main window keeps its place between runs (051's member module hands it the app's main
		/// window when it starts); with no window there is nothing to keep.
		/// </summary>
		public static void Initialize(Window window)
		{
			if (window != null)
			{
				RestorePlacement(window);
			}
		}
	}
}
