/*
 * Holds the style settings and point list for one plotted function and measures the rectangle
 * enclosing its points in drawing coordinates. Callers set Points and the style properties
 * directly, and both bounding-box methods map each point through ScenePointToDraw before
 * measuring.
 */
using System;
using System.Linq;
using System.Windows;
using System.Collections.Generic;
using static CI.SceneDrw2D.Scene2D;
using CI.BasicTypes;
using CI.Geometry2D;

namespace GALVENO.Graph2D
{
    ///<summary>This class implements the function graph class</summary>
public class FunctionGraph2D
    {
        #region Members

        string name;
        Pen pen;
        bool fill;
        Brush fillBrush;
        List<IPointGraph2D> points;
        bool displayInLegend;

        #endregion

        #region Constructors

        public FunctionGraph2D()
        {
            this.points = new List<IPointGraph2D>();
            this.pen = new Pen(System.Windows.Media.Colors.DarkGray, -0.0002);
            this.fill = true;
            this.fillBrush = null;
            this.displayInLegend=true;
        }

        #endregion

        #region Access

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public Pen Pen
        {
            get { return this.pen; }
            set { this.pen = value; }
        }

        public bool Fill
        {
            get { return this.fill;}
            set { this.fill = value;}
        }

        public Brush FillBrush
        {
            get { return this.fillBrush;}
            set { this.fillBrush = value;}
        }

        /// <summary>
        /// The getter returns the live list, so points added through it change what GetBoundingBox
        /// measures; the setter replaces the whole list.
        /// </summary>
        public List<IPointGraph2D> Points
        {
            get { return this.points; }
            set { this.points = value; }
        }

        public bool DisplayInLegend
        {
            get { return this.displayInLegend; }
            set { this.displayInLegend = value; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// An empty point list yields a zero-size rectangle at the origin, not Rect.Empty.
        /// </summary>
        public void GetBoundingBox(out Rect rectangle)
        {
            int length = this.points.Count();
            if (length < 1)
            {
                rectangle = new Rect(new Point(0, 0), new Point(0, 0));
                return;
            }

            // Seeds a zero-size rectangle at the first point's drawn position; seeding at the
            // origin instead would wrongly pull (0,0) into the box.
            Point max=new Point(), min=new Point();
            Point p = this.points[0].ScenePointToDraw();
            double minX = p.X;
            p = this.points[0].ScenePointToDraw();
            min = new Point(minX, p.Y);
            p = this.points[0].ScenePointToDraw();
            double maxX = p.X;
            p = this.points[0].ScenePointToDraw();
            max = new Point(maxX, p.Y);
            rectangle = new Rect(min, max);

            // Each remaining point widens the rectangle as needed, e.g. drawn points (1,2) then
            // (4,0) give X from 1 to 4 and Y from 0 to 2.
            for (int i = 1; i < length; i++)
            {
                rectangle.Union(this.points[i].ScenePointToDraw());
            }
        }

        /// <summary>
        /// The bounding box under the name SingleDataGraph2D10000 calls it by.
        /// </summary>
        public void GetBoundary(out Rect rectangle)
        {
            GetBoundingBox(out rectangle);
        }

        #endregion
    }
}
