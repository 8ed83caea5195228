/*
 * Turns one load on a line into a report row holding its begin and end distances, its load type
 * and either force or moment components. It also lets two such rows be combined. Initialize,
 * called by the constructor, fills a row once. The parameterless constructor serves Clone and
 * Merge, which set the private properties directly. Merge builds one row from two, taking forces
 * from the first and moments from the second.
 */
using CI.Geometry3D;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Services.Prestress.Properties;
using System;

namespace GALVENO.UI.Services.Prestress
{
    public class EquivalentDistributedLoadDocumentLine
    {
        public EquivalentDistributedLoadDocumentLine(int number,  ILoadOnLine loadOnLine, double addLength, ITendon tendon)
        {
            Initialize( number, loadOnLine, addLength, tendon);
        }

        /// <summary>
        /// Leaves every property at its default, so components not set later read as 0.
        /// </summary>
        public EquivalentDistributedLoadDocumentLine()
        {
            
        }

        #region Properties

        public string Name { get; private set; }

        public int PointNumber { get; set; }

        public double BeginPosition { get; private set; }

        public double EndPosition { get; private set; }

        public double  Fx { get; private set; }

        public double Fy { get; private set; }

        public double Fz { get; private set; }

        public double Mx { get; private set; }

        public double My { get; private set; }

        public double Mz { get; private set; }

        public LoadType LoadType { get; private set; }

        #endregion

        private void Initialize(int number,  ILoadOnLine loadOnLine, double addLength, ITendon tendon)
        {
            // As for concentrated rows, only row 1 is labelled, with the tendon name or the
            // all-tendons text.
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

            double lineLength = GeomOperation.GetLength(loadOnLine.GeometryPolyLine);

            // Both ends use the same polyline length and offset; e.g. relative 0.2 to 0.6 on a 10
            // m line with addLength 5 gives 0.2*10+5 = 7 to 0.6*10+5 = 11.
            BeginPosition = loadOnLine.RelativeBeginPosition * lineLength + addLength;
            EndPosition = loadOnLine.RelativeEndPosition * lineLength + addLength;
            PointNumber = number;
            LoadType = loadOnLine.Type;

            // Only the begin intensity Bimp is copied. A Force load fills Fx to Fz and leaves the
            // moments at 0, and a Moment load does the reverse.
            if (loadOnLine.Type == LoadType.Force)
            {
                Fx = loadOnLine.Bimp.X; 
                Fy = loadOnLine.Bimp.Y; 
                Fz = loadOnLine.Bimp.Z; 
            }

            if (loadOnLine.Type == LoadType.Moment)
            {
                Mx = loadOnLine.Bimp.X;
                My = loadOnLine.Bimp.Y;
                Mz = loadOnLine.Bimp.Z;
            }

            bool test = loadOnLine.Bimp.Equals(loadOnLine.Eimp);
        }

        /// <summary>
        /// Copies every property into a new instance made with the parameterless constructor.
        /// </summary>
        public EquivalentDistributedLoadDocumentLine Clone()
        {
            return new EquivalentDistributedLoadDocumentLine()
            {
                Name = Name,
                PointNumber = PointNumber,
                BeginPosition = BeginPosition,
                EndPosition = EndPosition,
                LoadType = LoadType,
                Fx = Fx,
                Fy = Fy,
                Fz = Fz,
                Mx = Mx,
                My = My,
                Mz = Mz

            };
         }

        /// <summary>
        /// Name and both positions come from eDL1. Forces are taken only if eDL1 is a Force line,
        /// and moments only if eDL2 is a Moment line; anything else stays 0. PointNumber and
        /// LoadType are not carried over, so the caller must number the result.
        /// </summary>
        public static EquivalentDistributedLoadDocumentLine Merge(
            EquivalentDistributedLoadDocumentLine eDL1, 
            EquivalentDistributedLoadDocumentLine eDL2)
        {
            EquivalentDistributedLoadDocumentLine temp = new EquivalentDistributedLoadDocumentLine();

            temp.Name = eDL1.Name;
            temp.BeginPosition = eDL1.BeginPosition;
            temp.EndPosition = eDL1.EndPosition;

			if (eDL1.LoadType == LoadType.Force)
			{
				temp.Fx = eDL1.Fx;
				temp.Fy = eDL1.Fy;
                temp.Fz = eDL1.Fz;
			}
			
			if (eDL2.LoadType == LoadType.Moment)
			{
				temp.Mx = eDL2.Mx;
				temp.My = eDL2.My;
				temp.Mz = eDL2.Mz;
			}

		    return temp;
        }
    }
}
