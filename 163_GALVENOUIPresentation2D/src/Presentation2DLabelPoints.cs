using GALVENO.StructModel.Loading;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace GALVENO.UI.Presentation2D
{
	/// <summary>
	/// Interier diagram all points
	/// </summary>
	public class InterDiagramLabelPoints
	{
		/// <summary>
		/// Creates instance
		/// </summary>
		public InterDiagramLabelPoints()
		{
		}

		/// <summary>
		/// Creates instance
		/// </summary>
		public InterDiagramLabelPoints(Point point, string label, LabelPointType type, double N, double My, double Mz)
		{
			this.PointDraw = point;
			this.LabelPoint = label;
			this.TypePoint = type;
			this.N = N;
			this.My = My;
			this.Mz = Mz;
			// The additional label starts empty rather than null, so it can be shown or joined
			// without a null check.
			LabelPointAdd = string.Empty;
		}

		/// <summary>
		/// Gets or set of localtions
		/// </summary>
		public Point PointDraw { get; set; }

		/// <summary>
		/// Gets or sets type of point
		/// </summary>
		public LabelPointType TypePoint { get; set; }

		/// <summary>
		/// Gets or sets label of the point
		/// </summary>
		public string LabelPoint { get; set; }

		/// <summary>
		/// Gets or sets additional label of the point
		/// </summary>
		public string LabelPointAdd { get; set; }

		/// <summary>
		/// Gets or sets normal force
		/// </summary>
		public double N { get; set; }

		/// <summary>
		/// Gets or sets bending moment
		/// </summary>
		public double My { get; set; }

		/// <summary>
		/// Gets or sets bending moment
		/// </summary>
		public double Mz { get; set; }
	}

	internal abstract class ConstructionStageLCSegment
	{
		/// <summary>
		/// Constructor
		/// </summary>
		internal ConstructionStageLCSegment()
		{
			OnBackGround = false;
			BackGroundColor = Colors.Gray;
			SegmentColor = Colors.Black;
		}

		/// <summary>
		/// Gets or sets beginning of the segment
		/// </summary>
		internal Point Beg { get; set; }

		/// <summary>
		/// Gets or sets end of the segment
		/// </summary>
		internal Point End { get; set; }

		/// <summary>
		/// Gets or sets reference to the load case
		/// </summary>
		internal ILoadCase LoadCase { get; set; }

		/// <summary>
		/// Gets or sets reference to the load cases
		/// </summary>
		internal IList<ILoadCase> LoadCases { get; set; }

		/// <summary>
		/// Gets or sets color of the segment
		/// </summary>
		internal Color SegmentColor { get; set; }

		/// <summary>
		/// Gets or sets on the ground flag
		/// </summary>
		internal bool OnBackGround { get; set; }

		/// <summary>
		/// Gets or sets color of the segment on the back ground
		/// </summary>
		private Color BackGroundColor { get; set; }

		/// <summary>
		/// Gets color of the segment
		/// </summary>
		internal Color ColorPoint
		{
			get
			{
				// A segment placed on the background is always drawn gray, whatever colour the
				// subclass set.
				if (!OnBackGround)
					return SegmentColor;
				else
					return this.BackGroundColor;
			}
		}

		/// <summary>
		/// Draws segment
		/// </summary>
		internal abstract CI.SceneDrw2D.Scene2D Draw();
	}

	/// <summary>
	/// Line brase of the ILSegment
	/// </summary>
	internal class ConstructionStageLCSegmentLineBase : ConstructionStageLCSegment
	{
		/// <summary>
		/// Constructor
		/// </summary>
		internal ConstructionStageLCSegmentLineBase()
			: base() 
		{
			// The base line overrides the default black with dark gray, and it never receives an
			// end mark or label.
			SegmentColor = Colors.DarkGray;
		}

		/// <summary>
		/// Draws segment
		/// </summary>
		internal override CI.SceneDrw2D.Scene2D Draw()
		{
			CI.SceneDrw2D.Scene2D Draw = new CI.SceneDrw2D.Scene2D();
			// Widths and sizes in this file are passed as negative values, and they are used the
			// same way in every segment, so a new segment should follow the same sign.
			CI.SceneDrw2D.Scene2D.Pen p = new CI.SceneDrw2D.Scene2D.Pen(this.ColorPoint, -0.0005);
			p.Dash(-0.0025);
			Draw.AddLine(Beg, End, p);
			return Draw;
		}
	}

	/// <summary>
	/// Variable load case
	/// </summary>
	internal class ConstructionStageLCSegmentLineVCaseR : ConstructionStageLCSegment
	{

		/// <summary>
		/// Constructor
		/// </summary>
		internal ConstructionStageLCSegmentLineVCaseR()
			: base() 
		{
			SegmentColor = Colors.Red;
		}

		/// <summary>
		/// Draws segment
		/// </summary>
		internal override CI.SceneDrw2D.Scene2D Draw()
		{
			CI.SceneDrw2D.Scene2D Draw = new CI.SceneDrw2D.Scene2D();
			CI.SceneDrw2D.Scene2D.Pen p = new CI.SceneDrw2D.Scene2D.Pen(this.ColorPoint, -0.0005);
			p.Dash(-0.0025);
			Draw.AddLine(Beg, End, p);
			Draw.AddMark(End, CI.SceneDrw2D.Scene2D.MarkShape.Speace, -0.005, this.ColorPoint);

			var drawText = new CI.SceneDrw2D.Scene2D();
			if (LoadCase != null)
			{
				drawText.AddText(LoadCase.Name, -0.0035, End, 0, CI.SceneDrw2D.Scene2D.TextAlign.MiddleCenter, new CI.SceneDrw2D.Scene2D.FontPattern(string.Empty, this.ColorPoint, CI.SceneDrw2D.Scene2D.FontStyle.Normal, Colors.White));
			}
			else
			{
				// Without a load case there is no label, so the plain line and mark are returned
				// without the grid wrapper.
				return Draw;
			}

			CI.SceneDrw2D.Scene2D MarkAndText = new CI.SceneDrw2D.Scene2D();
			CI.SceneDrw2D.Scene2D[,] blk = new CI.SceneDrw2D.Scene2D[2, 1];
			blk[0, 0] = Draw;
			blk[1, 0] = drawText;
			// The mark and line go in the first grid row and the label in the second, so the text
			// is placed apart from the mark instead of on top of it.
			MarkAndText.AddBlockInsertGrid(blk, 0, default(Point), -0.001);
			return MarkAndText;
		}
	}

	/// <summary>
	/// Variable load case in residual
	/// </summary>
	internal class ConstructionStageLCSegmentLineVCaseP : ConstructionStageLCSegment
	{

		/// <summary>
		/// Constructor
		/// </summary>
		internal ConstructionStageLCSegmentLineVCaseP()
			: base() 
		{
			SegmentColor = Colors.Red;
		}

		/// <summary>
		/// Draws segment
		/// </summary>
		internal override CI.SceneDrw2D.Scene2D Draw()
		{
			CI.SceneDrw2D.Scene2D Draw = new CI.SceneDrw2D.Scene2D();
			CI.SceneDrw2D.Scene2D.Pen p = new CI.SceneDrw2D.Scene2D.Pen(this.ColorPoint, -0.0005);
			// This is the only labelled segment drawn solid, with no dash on the pen, which sets
			// residual cases apart from the dashed variable ones.
			Draw.AddLine(Beg, End, p);
			Draw.AddMark(End, CI.SceneDrw2D.Scene2D.MarkShape.Speace, -0.005, this.ColorPoint);

			var drawText = new CI.SceneDrw2D.Scene2D();
			if (LoadCase != null)
			{
				drawText.AddText(LoadCase.Name, -0.0035, End, 0, CI.SceneDrw2D.Scene2D.TextAlign.MiddleCenter, new CI.SceneDrw2D.Scene2D.FontPattern(string.Empty, this.ColorPoint, CI.SceneDrw2D.Scene2D.FontStyle.Normal, Colors.White));
			}
			else
			{
				// Without a load case there is no label, so the plain line and mark are returned
				// without the grid wrapper.
				return Draw;
			}

			CI.SceneDrw2D.Scene2D MarkAndText = new CI.SceneDrw2D.Scene2D();
			CI.SceneDrw2D.Scene2D[,] blk = new CI.SceneDrw2D.Scene2D[2, 1];
			blk[0, 0] = Draw;
			blk[1, 0] = drawText;
			MarkAndText.AddBlockInsertGrid(blk, 0, default(Point), -0.001);
			return MarkAndText;
		}
	}

	/// <summary>
	/// Parabola segment for residual ILCase
	/// </summary>
	internal class ConstructionStageLCSegmentParabola : ConstructionStageLCSegment
	{

		/// <summary>
		/// Constructor
		/// </summary>
		internal ConstructionStageLCSegmentParabola() 
		{
			SegmentColor = Colors.Red;
		}

		/// <summary>
		/// Gets or sets points between switch over segments 
		/// </summary>
		internal IList<ConstructionStageLCSegment> MiddlePoint { get; set; }

		/// <summary>
		/// Draws parabola
		/// </summary>
		internal override CI.SceneDrw2D.Scene2D Draw()
		{
			CI.SceneDrw2D.Scene2D Draw = new CI.SceneDrw2D.Scene2D();
			CI.SceneDrw2D.Scene2D.Pen p = new CI.SceneDrw2D.Scene2D.Pen(this.ColorPoint, -0.0005);
			double Tx = End.X - Beg.X;
			double Ty = End.Y - Beg.Y;

			// A transition with no vertical extent is not drawn at all: callers receive null
			// rather than an empty scene, so the result must be checked before it is combined.
			if (System.Math.Abs(Ty) < 0.00001)
				return null;

			int n = 20;
			Point Old = new Point(Beg.X, Beg.Y);
			double t;
			Point New;
			for (int i = 1; i < n; i++)
			{
				// The expression reduces to i / n, so t runs from 0.05 to 0.95 in steps of 0.05
				// for n = 20.
				t = i * Ty / n / Ty;
				// X follows Tx * (1 - sqrt(1 - t^2)), which stays near Beg.X at first and bends
				// sharply towards End.X as t nears 1. At t = 0.5 the X offset is about 0.134 * Tx
				// while Y is already halfway.
				New = new Point(Beg.X + Tx - Tx * System.Math.Sqrt(1 - System.Math.Pow(t, 2)), Beg.Y + i * Ty / n);
				Draw.AddLine(Old, New, p);
				Old = new Point(New.X, New.Y);
			}
			// The loop stops one step short, so the last chord is drawn to the exact end point.
			// This keeps the curve closed even where the loop's step would not land exactly on
			// End.
			Draw.AddLine(Old, new Point(Beg.X + Tx, Beg.Y + Ty), p);
			return Draw;
		}
	}

	/// <summary>
	/// Variable load case
	/// </summary>
	internal class ConstructionStageLCSegmentVariableLC : ConstructionStageLCSegment
	{
		/// <summary>
		/// Constructor
		/// </summary>
		internal ConstructionStageLCSegmentVariableLC()
			: base() 
		{
			SegmentColor = Colors.Red;
		}

		/// <summary>
		/// Draws segment
		/// </summary>
		internal override CI.SceneDrw2D.Scene2D Draw()
		{
			CI.SceneDrw2D.Scene2D Draw = new CI.SceneDrw2D.Scene2D();
			CI.SceneDrw2D.Scene2D.Pen p = new CI.SceneDrw2D.Scene2D.Pen(this.ColorPoint, -0.0005);
			p.Dash(-0.0025);
			Draw.AddLine(Beg, End, p);
			Draw.AddMark(End, CI.SceneDrw2D.Scene2D.MarkShape.Speace, -0.005, this.ColorPoint);

			var drawText = new CI.SceneDrw2D.Scene2D();
			if (this.LoadCases != null && this.LoadCases.Any())
			{
				// When every load case has an empty name, no name is found and an empty label
				// is used instead.
				var Name = this.LoadCases.Select(n => n.Name).FirstOrDefault(s => !string.IsNullOrEmpty(s)) ?? string.Empty;
				// With more than one case, only the first named one is shown, followed by ", ..."
				// to signal the rest.
				if (LoadCases.Count > 1)
					Name = string.Format("{0}, ...",Name);
				drawText.AddText(Name, -0.0035, End, 0, CI.SceneDrw2D.Scene2D.TextAlign.MiddleCenter, new CI.SceneDrw2D.Scene2D.FontPattern(string.Empty, this.ColorPoint, CI.SceneDrw2D.Scene2D.FontStyle.Normal, Colors.White));
			}
			else
			{
				return Draw;
			}

			CI.SceneDrw2D.Scene2D MarkAndText = new CI.SceneDrw2D.Scene2D();
			CI.SceneDrw2D.Scene2D[,] blk = new CI.SceneDrw2D.Scene2D[2, 1];
			blk[0, 0] = Draw;
			blk[1, 0] = drawText;
			MarkAndText.AddBlockInsertGrid(blk, 0, default(Point), -0.001);
			return MarkAndText;
		}
	}
}
