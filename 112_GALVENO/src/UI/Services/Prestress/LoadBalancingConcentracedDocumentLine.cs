/*
 * Holds one row of the concentrated unbalanced load table: a point load's three forces and three
 * moments, its position along the tendon, and a point number. The constructor hands everything to
 * Initialize. Initialize sets the name only for point number 1 and derives the position from the
 * load's point-on-line geometry.
 */
using System.ComponentModel.Composition;
using System.Runtime.CompilerServices;
using CI.ControlLibraryWpf;
using GALVENO.UI.Common;
using GALVENO.UI.Services;
using GALVENO.Services.Common;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using PrideZa.Support.GenericProgressWindow;
using GALVENO.UI.Common.Logging;
using CI.DataModelResults;
using PrideZa.PresentationResources;

namespace GALVENO.UI.Services.Prestress
{
    internal class LoadBalancingConcentracedDocumentLine
    {
        public LoadBalancingConcentracedDocumentLine(int number, ILoadInPoint loadInPoint, double addLength, ITendon tendon) 
        {
            Initialize(number, loadInPoint, addLength, tendon);
        }
        public string Name
        { 
            get;
            private set;
        }
        
        public int PointNumber
        { 
            get;
            set;
        }

        public double Position
        {
            get;
            private set;
        }

        public double Fx
        {
            get;
            private set;
        }
        
        public double Fy
        {
            get;
            private set;
        }
        
        public double Fz
        {
            get;
            private set;
        }

        public double Mx
        {
            get;
            private set;
        }
        
        public double My
        {
            get;
            private set;
        }
        
        public double Mz
        {
            get;
            private set;
        }

        /// <summary>
        /// loadInPoint must not be null, because its Geometry and load components are read
        /// unconditionally.
        /// </summary>
        private void Initialize(int number, ILoadInPoint loadInPoint, double addLength, ITendon tendon) 
        {
            this.PointNumber = number;
            // Only the first row gets a name: the tendon's name, or the AllTendons resource when
            // tendon is null. Later rows leave Name null.
            if (number == 1)
            {
                if (tendon != null)
                {
                    this.Name = tendon.Name;
                }
                else
                {
                    this.Name = Properties.Resources.AllTendons;
                }
            }

            IPointOnLine pol = loadInPoint.Geometry as IPointOnLine;
            // Position stays 0 when the geometry is not an IPointOnLine.
            this.Position = 0;
            if (pol != null)
            {
                double length = GeomOperation.GetLength(pol.PolyLine);
                // Relative position times polyline length plus the offset: 0.25 of an 8.0 line
                // with addLength 2.0 gives 0.25 × 8.0 + 2.0 = 4.0.
                this.Position = pol.RelativePositionFromStart * length + addLength;
            }
            this.Fx = loadInPoint.Fx;
            this.Fy = loadInPoint.Fy;
            this.Fz = loadInPoint.Fz;
            this.Mx = loadInPoint.Mx;
            this.My = loadInPoint.My;
            this.Mz = loadInPoint.Mz;
        }
    }
}
