/*
 * Converts a WINDOWPLACEMENT to and from text made of six comma-separated fields: length, flags,
 * showCmd, minimum point, maximum point and normal rectangle. Points are written as "x y" and the
 * rectangle as "left top right bottom", so "44,0,1,-1 -1,-1 -1,10 20 810 620" gives showCmd 1 and
 * a normal rectangle of 10,20 to 810,620. Parsing expects exactly this layout: a missing field
 * throws IndexOutOfRangeException and a non-number throws from int.Parse.
 */
using GALVENO.UI.Common;
using System;

namespace SyneLin.PlugIn.Framework
{
	static class NativeStructTools
	{
		public static NativeMethods.WINDOWPLACEMENT WindowPlacementFromString(string str)
		{
			// Splitting on commas is sound because the inner points and rectangle separate their
			// numbers with spaces.
			string[] substr = str.Split(new char[] { ',' });
			return new NativeMethods.WINDOWPLACEMENT
			{
				length = int.Parse(substr[0]),
				flags = int.Parse(substr[1]),
				showCmd = int.Parse(substr[2]),
				minPosition = PointFromString(substr[3]),
				maxPosition = PointFromString(substr[4]),
				normalPosition = RectFromString(substr[5]),
			};
		}

		public static string WindowsPlacementToString(NativeMethods.WINDOWPLACEMENT wp)
		{
			return string.Format("{0},{1},{2},{3},{4},{5}", wp.length, wp.flags, wp.showCmd,
				ToString(wp.minPosition), ToString(wp.maxPosition), ToString(wp.normalPosition));
		}

		private static NativeMethods.POINT PointFromString(string str)
		{
			string[] substr = str.Split(new char[] { ' ' });
			return new NativeMethods.POINT(int.Parse(substr[0]), int.Parse(substr[1]));
		}

		private static NativeMethods.RECT RectFromString(string str)
		{
			string[] substr = str.Split(new char[] { ' ' });
			return new NativeMethods.RECT
			{
				left = int.Parse(substr[0]),
				top = int.Parse(substr[1]),
				right = int.Parse(substr[2]),
				bottom = int.Parse(substr[3]),
			};
		}

		private static string ToString(NativeMethods.POINT p)
		{
			return string.Format("{0} {1}", p.x, p.y);
		}

		private static string ToString(NativeMethods.RECT r)
		{
			return string.Format("{0} {1} {2} {3}", r.left, r.top, r.right, r.bottom);
		}
	}
}
