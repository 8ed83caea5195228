using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace GALVENO.UI.Common.Controls
{
	/// <summary>
	/// Window helpers over the window's handle (Windows only).
	/// </summary>
	public static class WindowExtensions
	{
		private const int GWL_STYLE = -16;
		private const int WS_SYSMENU = 0x80000;
		private const int WS_MAXIMIZEBOX = 0x10000;
		private const int WS_MINIMIZEBOX = 0x20000;

		/// <summary>
		/// Hides the system menu of the window, and with it the close button; call it once the handle
		/// exists (OnSourceInitialized).
		/// </summary>
		public static void HideSysMenu(this Window window)
		{
			IntPtr hwnd = new WindowInteropHelper(window).Handle;
			SetWindowLong(hwnd, GWL_STYLE, GetWindowLong(hwnd, GWL_STYLE) & ~WS_SYSMENU);
		}

		/// <summary>
		/// Hides the window's minimize and maximize boxes (the close button stays); call it once the
		/// handle exists (OnSourceInitialized).
		/// </summary>
		public static void HideMinimizeAndMaximizeButtons(this Window window)
		{
			IntPtr hwnd = new WindowInteropHelper(window).Handle;
			SetWindowLong(hwnd, GWL_STYLE, GetWindowLong(hwnd, GWL_STYLE) & ~WS_MAXIMIZEBOX & ~WS_MINIMIZEBOX);
		}

		[DllImport("user32.dll")]
		private static extern int SetWindowLong(IntPtr hwnd, int index, int value);

		[DllImport("user32.dll")]
		private static extern int GetWindowLong(IntPtr hwnd, int index);
	}
}
