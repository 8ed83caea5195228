using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace GALVENO.UI.Common
{
	/// <summary>
	/// Finds elements in a window's tree and brings, places and redraws the program's windows.
	/// </summary>
	public static class CommonUIHelper
	{
		/// <summary>
		/// The first element of type T named name below parent, or null.
		/// </summary>
		public static T FindChild<T>(DependencyObject parent, string name) where T : FrameworkElement
		{
			return Descendants(parent).OfType<T>().FirstOrDefault(c => c.Name == name);
		}

		/// <summary>
		/// The first element of type T below parent whose Tag compares to tag as 0, or null.
		/// </summary>
		public static T FindChildByTag<T>(DependencyObject parent, object tag, Func<object, object, int> compare) where T : FrameworkElement
		{
			return Descendants(parent).OfType<T>().FirstOrDefault(c => c.Tag != null && compare(c.Tag, tag) == 0);
		}

		/// <summary>
		/// Every element of type T below parent, in tree order.
		/// </summary>
		public static IEnumerable<T> FindChildrenOfType<T>(DependencyObject parent) where T : DependencyObject
		{
			return Descendants(parent).OfType<T>().ToList();
		}

		/// <summary>
		/// Restores a minimized window and brings it above the others.
		/// </summary>
		public static void BringWindowToTop(Window window)
		{
			if (window == null)
				return;
			if (window.WindowState == WindowState.Minimized)
				window.WindowState = WindowState.Normal;
			window.Activate();
			window.Topmost = true;
			window.Topmost = false;
			window.Focus();
		}

		/// <summary>
		/// Measures and arranges the window's ribbons again.
		/// </summary>
		public static void RedrawRibbonLayout(Window window)
		{
			foreach (var ribbon in FindChildrenOfType<Fluent.Ribbon>(window))
			{
				ribbon.InvalidateMeasure();
				ribbon.InvalidateArrange();
			}
			window.UpdateLayout();
		}

		/// <summary>
		/// Shows child, owned by parent, at the top left corner of relativeElement on the screen.
		/// </summary>
		public static void ShowChildWindow(UIElement relativeElement, Window parent, Window child)
		{
			child.Owner = parent;
			if (relativeElement != null && PresentationSource.FromVisual(relativeElement) != null)
			{
				Point corner = relativeElement.PointToScreen(new Point(0, 0));
				child.WindowStartupLocation = WindowStartupLocation.Manual;
				child.Left = corner.X;
				child.Top = corner.Y;
			}
			child.Show();
		}

		private static IEnumerable<DependencyObject> Descendants(DependencyObject parent)
		{
			if (parent == null)
				yield break;
			var children = new List<DependencyObject>();
			int count = parent is Visual ? VisualTreeHelper.GetChildrenCount(parent) : 0;
			for (int i = 0; i < count; i++)
				children.Add(VisualTreeHelper.GetChild(parent, i));
			// Not yet rendered (or not a visual): the logical tree holds the children.
			if (count == 0)
				children.AddRange(LogicalTreeHelper.GetChildren(parent).OfType<DependencyObject>());
			foreach (var child in children)
			{
				yield return child;
				foreach (var below in Descendants(child))
					yield return below;
			}
		}
	}
}
