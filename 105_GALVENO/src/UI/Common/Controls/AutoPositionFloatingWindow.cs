using System;
using System.Windows;

namespace GALVENO.UI.Common.Controls
{
	/// <summary>
	/// A borderless tool window owned by the main window that floats over an anchor element (the
	/// scene) and keeps to one of its corners: at TopLeft the offsets are measured right and down
	/// from the anchor's top-left corner; at BottomRight the window's right edge sits on the anchor's
	/// right edge moved by HorizontalOffset, and its bottom edge VerticalOffset above the anchor's
	/// bottom. It moves again whenever the owner moves or the anchor or the window changes size.
	/// </summary>
	public class AutoPositionFloatingWindow : Window
	{
		private readonly FrameworkElement anchor;
		private readonly FloatingWindowPositionMode positionMode;

		public AutoPositionFloatingWindow(Window owner, FrameworkElement anchor, FloatingWindowPositionMode positionMode)
		{
			this.anchor = anchor;
			this.positionMode = positionMode;
			Owner = owner;
			WindowStyle = WindowStyle.None;
			ResizeMode = ResizeMode.NoResize;
			ShowInTaskbar = false;
			SizeToContent = SizeToContent.WidthAndHeight;
			if (owner != null)
			{
				owner.LocationChanged += (s, e) => UpdatePosition();
			}
			if (anchor != null)
			{
				anchor.SizeChanged += (s, e) => UpdatePosition();
			}
			SizeChanged += (s, e) => UpdatePosition();
			Loaded += (s, e) => UpdatePosition();
			Closed += (s, e) => IsClosed = true;
		}

		public double HorizontalOffset { get; set; }

		public double VerticalOffset { get; set; }

		/// <summary>True once the window has been closed; a closed window can't be shown again.</summary>
		public bool IsClosed { get; private set; }

		/// <summary>
		/// Places the window at its corner of the anchor; nothing is done while the anchor is not
		/// on screen.
		/// </summary>
		public void UpdatePosition()
		{
			if (IsClosed || anchor == null || PresentationSource.FromVisual(anchor) == null)
			{
				return;
			}
			Point topLeft = anchor.PointToScreen(new Point(0, 0));
			Point bottomRight = anchor.PointToScreen(new Point(anchor.ActualWidth, anchor.ActualHeight));
			switch (positionMode)
			{
				case FloatingWindowPositionMode.BottomRight:
					Left = bottomRight.X - ActualWidth + HorizontalOffset;
					Top = bottomRight.Y - ActualHeight - VerticalOffset;
					break;
				default:
					Left = topLeft.X + HorizontalOffset;
					Top = topLeft.Y + VerticalOffset;
					break;
			}
		}
	}
}
