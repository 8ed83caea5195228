using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CI.SceneDrw2D;

namespace CI.ControlLibraryWpf.WpfPresenterScene2D
{
	/// <summary>
	/// Presents a 2D scene in a control: keeps the scene and the part of it in view, and tells the
	/// handlers which items the user clicks. It paints nothing (the renderer is not rebuilt).
	/// </summary>
	public class PresenterScene2D : IFrameworkDepend
	{
		/// <summary>
		/// A presenter drawing on <paramref name="canvas"/>.
		/// </summary>
		public PresenterScene2D(Canvas canvas)
		{
			Canvas = canvas;
		}

		/// <summary>
		/// Raised when the user clicks the scene (not while <see cref="StopUserEvents"/> is set).
		/// </summary>
		public event HitMouseDelegate OnHitMouse;

		/// <summary>
		/// Raised when the user clicks the scene (<see cref="OnHitMouse"/>).
		/// </summary>
		public event HitMouseDelegate HitMouse
		{
			add => OnHitMouse += value;
			remove => OnHitMouse -= value;
		}

		/// <summary>
		/// Raised when the cursor rests on a point of the scene.
		/// </summary>
		public event Action<Point> OnMouseSleep;

		/// <summary>
		/// The canvas drawn on.
		/// </summary>
		public Canvas Canvas { get; }

		/// <summary>
		/// The scene presented, or null.
		/// </summary>
		public Scene2D Scene { get; private set; }

		/// <summary>
		/// The part of the scene in view, in the scene's coordinates.
		/// </summary>
		public Rect ViewRect { get; private set; } = Rect.Empty;

		/// <summary>
		/// How the cursor's coordinates are shown.
		/// </summary>
		public StatusCoordShape CoordShapeFlag { get; set; } = StatusCoordShape.CoordShape;

		/// <summary>
		/// True to pass no clicks to the handlers.
		/// </summary>
		public bool StopUserEvents { get; set; }

		/// <summary>
		/// A text shown across the scene, e.g. of a student's version.
		/// </summary>
		public string WaterMark { get; set; }

		/// <summary>
		/// Presents <paramref name="scene"/>; unless <paramref name="keepView"/>, the whole of it comes into view.
		/// </summary>
		public void RewriteScene(Scene2D scene, bool keepView = false)
		{
			Scene = scene;
			if (!keepView || ViewRect.IsEmpty)
			{
				ZoomAll();
			}
		}

		/// <summary>
		/// Brings the whole scene into view, with the margin of the <see cref="PresenterMode"/> numbered
		/// <paramref name="dynmisc"/> (another number: <see cref="PresenterMode.Standard"/>).
		/// </summary>
		public void ZoomAll(int dynmisc = 0)
		{
			Rect rect = Scene?.ViewRect ?? Rect.Empty;
			if (rect.IsEmpty)
			{
				ViewRect = rect;
				return;
			}

			double margin;
			switch ((PresenterMode)dynmisc)
			{
				case PresenterMode.Tight:
				case PresenterMode.CoordinateFix:
					margin = 0.0;
					break;
				case PresenterMode.Labels:
					margin = 0.15;
					break;
				default:
					margin = 0.05;
					break;
			}

			double size = System.Math.Max(rect.Width, rect.Height);
			rect.Inflate(size * margin, size * margin);
			ViewRect = rect;
		}

		/// <summary>
		/// Calls <paramref name="handler"/> on each click (<see cref="OnHitMouse"/>).
		/// </summary>
		public void AssignHitMouse(HitMouseDelegate handler)
		{
			OnHitMouse += handler;
		}

		/// <summary>
		/// The data (else the tag, else the item itself) of each selectable item under <paramref name="pt"/>.
		/// </summary>
		public IList<object> HitTest(Point pt)
		{
			if (Scene == null)
			{
				return new List<object>();
			}

			return Scene.Items.Where(i => i.Selectable && i.Bounds.Contains(pt)).Select(i => i.Data ?? i.Tag ?? i).ToList();
		}

		/// <summary>
		/// The user has clicked <paramref name="pt"/> of the scene: the handlers get what lies there.
		/// </summary>
		public void Hit(Point pt)
		{
			if (!StopUserEvents)
			{
				OnHitMouse?.Invoke(this, HitTest(pt), pt);
			}
		}

		/// <summary>
		/// The cursor rests on <paramref name="pt"/> of the scene.
		/// </summary>
		public void Sleep(Point pt)
		{
			if (!StopUserEvents)
			{
				OnMouseSleep?.Invoke(pt);
			}
		}

		/// <summary>
		/// The point of the scene shown at <paramref name="pt"/> of a view <paramref name="width"/> by
		/// <paramref name="height"/> (the scene's y axis points up).
		/// </summary>
		public Point ToScene(Point pt, double width, double height)
		{
			if (ViewRect.IsEmpty || width <= 0.0 || height <= 0.0)
			{
				return pt;
			}

			double scale = System.Math.Max(ViewRect.Width / width, ViewRect.Height / height);
			return new Point(ViewRect.Left + pt.X * scale, ViewRect.Bottom - pt.Y * scale);
		}
	}
}
