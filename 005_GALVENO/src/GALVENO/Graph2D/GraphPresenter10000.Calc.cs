/*
 * Grows a rectangle in place so it encloses a given point, one axis at a time, and declares the
 * label kinds the presenter uses.
 */
using System.Windows;
using CI.Geometry2D.PrimitiveShape;
using CI.Geometry2D.PrimitiveShape.Collections;
using CI.SceneDrw2D.Scenery.Shapes;
using CI.SceneDrw2D.PrimitiveShapes.Collections;
using CI.Geometry2D.SetOfPolylines;
using CI.DataModel;
using CI.Geometry2D.SetOfPolylines.Collections;
using CI.SceneDrw2D.Scenery.Collections;
using CI.SceneDrw2D.PrimitiveShapes;
using static CI.SceneDrw2D.Scene2D;
using App.Instances;
namespace GALVENO.Graph2D
{
    /// <summary>
    /// version 10 000
    /// </summary>
    public partial class GraphPresenter10000 : GraphPresenterBase
    {
        #region Class members
        public partial class Calc
        {
            /// <summary>
            /// A point already inside leaves box unchanged. Example: with X=0 and Width=10, a point
            /// at X=-5 gives X=-5 and Width=15, and a point at X=12 gives Width=12.
            /// </summary>
            internal static void GetMinMax(Point ptParam, ref Rect box)
            {
                if (ptParam.X < box.X)
                {
                    // Width grows before X moves, because the amount added is measured from the
                    // old left edge.
                    box.Width += (box.X - ptParam.X);
                    box.X = ptParam.X;
                }
                else if (ptParam.X > box.Right)
                {
                    box.Width = (ptParam.X - box.X);
                }
                if (ptParam.Y < box.Y)
                {
                    box.Height += (box.Y - ptParam.Y);
                    box.Y = ptParam.Y;
                }
                else if (ptParam.Y > box.Bottom)
                {
                    box.Height = ptParam.Y - box.Y;
                }
            }
        }

        /// <summary>
        /// Both equals Minimum plus Maximum; the later members take the implicit values 4 to 9, so
        /// they do not combine as flags.
        /// </summary>
        private enum LabelKind
        {
            None = 0,
            Minimum = 1,
            Maximum = 2,
            Both = 3,
            // Values that the presenter's pieces of another version name, after the enum's own.
            Repeated,
            Primary,
            Boundary,
            DiscreteValues,
            Gradient,
            ValuesScale,
        }
        #endregion
    }
}
