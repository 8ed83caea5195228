/*
 * Turns one concentrated load in a point into a flat report row holding its position along the
 * member and its six force and moment components. The constructor hands everything to Initialize,
 * which fills the read-only properties once. Only PointNumber can be set afterwards. The caller
 * numbers the rows, and row 1 also carries the tendon label.
 */
using CI.Geometry3D;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Services.Prestress.Properties;
using System.Linq;

namespace GALVENO.UI.Services.Prestress
{
   public class EquivalentConcentratedLoadSectionDocumentLine
    {
        public EquivalentConcentratedLoadSectionDocumentLine(int number, ILoadInPoint loadInPoint, double addLength, ITendon tendon)
        {
            Initialize(number, loadInPoint, addLength, tendon);
        }

        #region Properties

        public string Name { get; private set; }

        public int PointNumber { get; set; }

        public double Position { get; private set; }

        public double  Fx { get; private set; }

        public double Fy { get; private set; }

        public double Fz { get; private set; }

        public double Mx { get; private set; }

        public double My { get; private set; }

        public double Mz { get; private set; }

        #endregion

        /// <summary>
        /// Initialize properties of the line from the load in point
        /// </summary>
        /// <param name="number"></param>
        /// <param name="loadInPoint"></param>
        /// <param name="addLength"></param>
        /// <param name="tendon"></param>
        private void Initialize(int number, ILoadInPoint loadInPoint, double addLength, ITendon tendon)
        {
            PointNumber = number;

            // Only the first row gets a label: the tendon's name, or the all-tendons text when no
            // tendon is given. Every other row leaves Name null.
            if (number == 1)
            {
                if (tendon != null)
                {
                    Name = tendon.Name;
                }
                else
                {
                    Name = Resources.AllTendons;
                }
            }

            // Geometry that is not an IPointOnLine keeps Position at 0.
            IPointOnLine lineGeom = loadInPoint.Geometry as IPointOnLine;

            Position = 0;

            if (lineGeom != null)
            {
                double lineLength = GeomOperation.GetLength(lineGeom.PolyLine);

                // Relative position times polyline length gives a distance, which is then shifted
                // by addLength; e.g. 0.25 on an 8 m line with addLength 2 gives 0.25*8+2 = 4.
                Position = lineGeom.RelativePositionFromStart * lineLength + addLength;
            }

            Fx = loadInPoint.Fx;
            Fy = loadInPoint.Fy;
            Fz = loadInPoint.Fz;
            Mx = loadInPoint.Mx;
            My = loadInPoint.My;
            Mz = loadInPoint.Mz;
        }
    }
}
